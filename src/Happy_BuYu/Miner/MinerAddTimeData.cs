using System;

namespace Happy_BuYu.Miner
{
    /// <summary>
    /// Price and gain of one extension bought on the time-running-out panel; the n-th purchase of
    /// a level uses the n-th row.
    /// </summary>
    [Serializable]
    public class MinerAddTimeData
    {
        public int[] BuyPrice;//价格：货币类型，数量
        public int[] AddTimeOrStep;//增加的时间，步数
    }
}
