using System;

namespace Happy_BuYu.Miner
{
    /// <summary>
    /// One row of the golden-miner fish table.
    /// </summary>
    [Serializable]
    public class MinerFishData
    {
        public int num;//编号
        public int fishType;//鱼类型（模型）编号
        public int score;//分数
        public float swimSpeed;//游速
        public float dragSpeedScale;//拖回速度比例
        public float markBodyScale;//身体标记
        public int[] collisionSize;//碰撞宽，高
        public float bodyScale;//模型缩放
    }
}
