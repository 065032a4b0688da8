using System.Collections.Generic;
using Happy_BuYu.Data;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// Match (sports meeting) settings: the awards by rank order, the match rules, the forge
    /// privilege and the rooms where the match is open.
    /// </summary>
    public class BY_MatchProfiles
    {
        private static List<MatchAttribute> m_listMatchAttri = new List<MatchAttribute>();
        private static MatchConfAttribute m_matchConf = new MatchConfAttribute();
        private static MatchPrivilege m_matchPrivilege = new MatchPrivilege();
        private static List<int> m_listMatchOpenRoom = new List<int>();

        public static bool ParseConf(BY_ConfGameData data)
        {
            m_listMatchAttri = data.m_listMatchAttri;
            m_matchConf = data.m_matchConf;
            m_matchPrivilege = data.m_matchPrivilege;
            m_listMatchOpenRoom = data.m_listMatchOpenRoom;
            return true;
        }

        public static bool GetIsOpenRoom(int iRoomType)
        {
            return m_listMatchOpenRoom.Contains(iRoomType);
        }

        public static MatchConfAttribute GetMatchConf()
        {
            return m_matchConf;
        }

        /// <summary>
        /// The award of rank order iOrder (from 0); null outside the configured ones.
        /// </summary>
        public static MatchAttribute GetMatchAttrByOrder(int iOrder)
        {
            if (iOrder < 0 || iOrder >= m_listMatchAttri.Count)
            {
                return null;
            }
            return m_listMatchAttri[iOrder];
        }

        public static MatchPrivilege GetMatchPrivilege()
        {
            return m_matchPrivilege;
        }
    }
}
