using System;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// One aquarium level: the experience needed to reach it from the level below and the tank
    /// capacity it gives.
    /// </summary>
    [Serializable]
    public class AQ_Upgrade
    {
        public int lv;//等级
        public int needExp;//从上一级升到本级需要的经验
        public int capacity;//鱼缸容量
    }
}
