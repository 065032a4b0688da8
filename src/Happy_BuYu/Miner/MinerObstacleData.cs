using System;
using UnityEngine;

namespace Happy_BuYu.Miner
{
    /// <summary>
    /// One row of the golden-miner obstacle table; the number doubles as a prop number.
    /// </summary>
    [Serializable]
    public class MinerObstacleData
    {
        public int num;//编号
        public int modelNum;//模型编号
        public int score;//分数
        public int[] collisionSize;//碰撞宽，高
        public float dragSpeedScale;//拖回速度比例
        public Vector3 v3_startPos;//世界坐标
        public Vector3 StartPos_2D;//2D坐标
        public float bodyScale;//模型缩放
    }
}
