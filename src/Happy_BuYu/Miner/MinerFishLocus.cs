using System;
using UnityEngine;

namespace Happy_BuYu.Miner
{
    /// <summary>
    /// A swim track start: the layer it belongs to and its world and 2D start positions.
    /// </summary>
    [Serializable]
    public class MinerFishLocus
    {
        public int num;//轨迹编号
        public byte layer;//游动层
        public Vector3 v3_startPos;//世界坐标起点
        public Vector3 StartPos_2D;//2D坐标起点
    }
}
