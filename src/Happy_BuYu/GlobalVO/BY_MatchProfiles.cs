using System.Collections.Generic;
using System.IO;
using Happy_BuYu.Data;
using UnityEngine;
using Utilities;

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

        /// <summary>
        /// Reads the forge privilege (matchCof.xml [privilege]): the score bonus the forge panel
        /// shows for a gun bet.
        /// </summary>
        public static void LoadConfig(ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
        {
            m_pConfReader.LoadStr(File.ReadAllText(Application.dataPath + "/Games_Resource/BY/Common/config/matchCof.xml"));
            m_ConfGameData.m_matchPrivilege.m_iMinBetAdd = m_pConfReader.GetInt("privilege", "minBetAdd", 0);
            m_ConfGameData.m_matchPrivilege.m_iPerBetAdd = m_pConfReader.GetInt("privilege", "perBetAdd", 0);
            m_ConfGameData.m_matchPrivilege.m_iPerAdd = m_pConfReader.GetInt("privilege", "perAdd", 0);
            m_ConfGameData.m_matchPrivilege.m_iMaxAdd = m_pConfReader.GetInt("privilege", "maxAdd", 0);
        }

        /// <summary>
        /// Reads the awards by rank order (matchCof.xml [award] index_1.., "prop id TAB
        /// description"), which the match panel lists.
        /// </summary>
        public static void LoadConfig_Award(ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
        {
            m_pConfReader.LoadStr(File.ReadAllText(Application.dataPath + "/Games_Resource/BY/Common/config/matchCof.xml"));
            for (int i = 1; i <= 100; i++)
            {
                string infoLine = m_pConfReader.GetString("award", "index_" + i, string.Empty);
                if (string.IsNullOrEmpty(infoLine))
                {
                    continue;
                }
                string[] arr = infoLine.Split('\t');
                MatchAttribute attri = new MatchAttribute();
                attri.m_iAwardType = int.Parse(arr[0]);
                attri.m_szAwardDescribe = arr.Length > 1 ? arr[1] : string.Empty;
                m_ConfGameData.m_listMatchAttri.Add(attri);
            }
        }
    }
}
