namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// One club member (Faction.homeboys). The member list reply fills the contributions and the
    /// position; the extended list adds name, head, level and login time.
    /// </summary>
    public class HomeBoy
    {
        /// <summary>
        /// Club position, as the member list reply and UI_Faction.position carry it: 2 is the
        /// leader and 1 the vice, who both may manage; 3 is a common member.
        /// </summary>
        public enum HomeBoyPosition
        {
            Type_vice = 1,
            Type_Admin = 2,
            Type_Common = 3,
        }

        public int userID;
        public string nickName = string.Empty;
        public int lv;
        public int lv_vip;
        public int sex;
        public string headIconUrl = string.Empty;
        public HomeBoyPosition position = HomeBoyPosition.Type_Common;
        /// <summary> Java time (ms) of the last login; negative while online </summary>
        public long loginTime;

        public int gongixian;               // 贡献
        public int weekContribution;        // 本周贡献
        public int todayContribution;       // 今日贡献
        public int yesterdayContribution;   // 昨日贡献
        public int redPacketAwardMoney;     // 今天抢到的红包

        /// <summary>
        /// Leader first, then the vice, then the common members; the same position by contribution.
        /// </summary>
        public static int CompareByPosition(HomeBoy a, HomeBoy b)
        {
            int result = PositionOrder(a.position).CompareTo(PositionOrder(b.position));
            if (result != 0)
            {
                return result;
            }
            return b.gongixian.CompareTo(a.gongixian);
        }

        /// <summary>
        /// Highest contribution first.
        /// </summary>
        public static int CompareByGongixian(HomeBoy a, HomeBoy b)
        {
            return b.gongixian.CompareTo(a.gongixian);
        }

        /// <summary>
        /// Largest red packet won first.
        /// </summary>
        public static int CompareByRedCount(HomeBoy a, HomeBoy b)
        {
            return b.redPacketAwardMoney.CompareTo(a.redPacketAwardMoney);
        }

        private static int PositionOrder(HomeBoyPosition position)
        {
            if (position == HomeBoyPosition.Type_Admin)
            {
                return 0;
            }
            if (position == HomeBoyPosition.Type_vice)
            {
                return 1;
            }
            return 2;
        }
    }
}
