using System.Collections.Generic;
using Happy_BuYu.Data;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// Player (fishing) levels.
    /// </summary>
    public class BY_GameLevelProfiles
    {
        private static List<int> m_listLevelUpExperience = new List<int>();

        public static bool ParseConfig(BY_ConfGameData data)
        {
            m_listLevelUpExperience = data.m_listLevelUpExperience;
            return true;
        }

        /// <summary>
        /// Experience needed to leave level iLevel; 0 for a level with none configured.
        /// </summary>
        public static int GetUpExperience(int iLevel)
        {
            if (iLevel < 0 || iLevel >= m_listLevelUpExperience.Count)
            {
                return 0;
            }
            return m_listLevelUpExperience[iLevel];
        }
    }
}
