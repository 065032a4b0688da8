using System;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// One of the six prizes of a free lottery level (lotteryCof.xml): prop id (0 gold, 1
    /// diamonds) and number.
    /// </summary>
    [Serializable]
    public class LotteryAwardAttribute
    {
        public int iAwardLvl;
        public int iPropID;
        public int iPropNum;
    }
}
