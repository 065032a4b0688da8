using System.Collections.Generic;
using Happy_BuYu.Data;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// Tips shown on the loading screen.
    /// </summary>
    public class BY_LoadTipsProfiles
    {
        private static List<string> m_listLoadTips = new List<string>();
        private static System.Random m_random = new System.Random();

        public static bool ParseConfig(BY_ConfGameData data)
        {
            m_listLoadTips = data.m_listLoadTips;
            return true;
        }

        /// <summary>
        /// One of the tips at random; empty when none is configured.
        /// </summary>
        public static string GetRandomTips()
        {
            if (m_listLoadTips == null || m_listLoadTips.Count == 0)
            {
                return string.Empty;
            }
            return m_listLoadTips[m_random.Next(m_listLoadTips.Count)];
        }
    }
}
