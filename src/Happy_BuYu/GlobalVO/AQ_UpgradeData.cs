using System.Collections.Generic;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// The aquarium level table, in ascending level order; filled by AQ_Data.ParseConfig.
    /// </summary>
    public class AQ_UpgradeData
    {
        public static List<AQ_Upgrade> m_listUpgrade = new List<AQ_Upgrade>();

        /// <summary>
        /// The level above the given one, or null at the top level.
        /// </summary>
        public static AQ_Upgrade GetNextUpgrade(AQ_Upgrade cur)
        {
            int curLv = cur == null ? 0 : cur.lv;
            for (int i = 0; i < m_listUpgrade.Count; i++)
            {
                if (m_listUpgrade[i].lv == curLv + 1)
                {
                    return m_listUpgrade[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The highest level whose accumulated experience totalExp reaches.
        /// </summary>
        public static AQ_Upgrade GetUpgradeByExp(int totalExp)
        {
            AQ_Upgrade result = null;
            int exp = totalExp;
            for (int i = 0; i < m_listUpgrade.Count; i++)
            {
                if (exp < m_listUpgrade[i].needExp)
                {
                    break;
                }
                exp -= m_listUpgrade[i].needExp;
                result = m_listUpgrade[i];
            }
            return result;
        }

        /// <summary>
        /// Experience gathered inside the current level: the total less what the levels reached
        /// took. For example, levels needing 0, 100, 200 and a total of 150 leave 50.
        /// </summary>
        public static int GetCurExp(int totalExp)
        {
            int exp = totalExp;
            for (int i = 0; i < m_listUpgrade.Count; i++)
            {
                if (exp < m_listUpgrade[i].needExp)
                {
                    break;
                }
                exp -= m_listUpgrade[i].needExp;
            }
            return exp;
        }
    }
}
