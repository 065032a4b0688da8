/*
 * Holds a test flag and a whitelist of user ids, both taken from BY_ConfGameData by ParseConfig.
 * isInWhiteList scans the list linearly and returns false when it is empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Sdk;
using Happy_BuYu.Data;
using Happy_BuYu;

namespace Happy_BuYu.GlobalVO
{
    public class BY_TestProfiles
    {
        public static int m_isTest = 0;
        public static List<int> m_WhiteList = new List<int>();

        public static bool ParseConfig(BY_ConfGameData data)
        {
            m_isTest = data.m_isTest;
            // The list is shared by reference with the config data.
            m_WhiteList = data.m_WhiteList;
            return true;
        }

        public static bool isInWhiteList(int iUserId)
        {
            for (int i = 0; i < m_WhiteList.Count; ++i)
            {
                if (iUserId == m_WhiteList[i])
                {
                    return true;
                }
            }
            return false;
        }
    }
}
