using System.Collections.Generic;
using Happy_BuYu.Data;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// Operation settings: first-charge pack, month card, relief wait times and the first-charge
    /// offer's days after registering.
    /// </summary>
    public class BY_OperationProfiles
    {
        public static List<OperationPropAttribute> m_lisFirstPackageAttri = new List<OperationPropAttribute>();
        public static List<OperationPropAttribute> m_lisMonthCardAttri = new List<OperationPropAttribute>();
        public static int m_iFirstChargeLimitDays = 0;
        private static List<int> m_listReliefTime = new List<int>();

        public static bool ParseConfig(BY_ConfGameData data)
        {
            m_lisFirstPackageAttri = data.m_lisFirstPackageAttri;
            m_lisMonthCardAttri = data.m_lisMonthCardAttri;
            m_listReliefTime = data.m_listReliefTime;
            m_iFirstChargeLimitDays = data.m_iFirstChargeLimitDays;
            return true;
        }

        /// <summary>
        /// Seconds to wait for the iIndex-th relief (from 1); 0 outside the configured ones.
        /// </summary>
        public static int GetReliefTimeIndex(int iIndex)
        {
            if (iIndex < 1 || iIndex > m_listReliefTime.Count)
            {
                return 0;
            }
            return m_listReliefTime[iIndex - 1];
        }

        /// <summary>
        /// operationCof.xml: the days after registering before the first-charge offer shows, the
        /// month card's daily award (prop id, number) and the new player's sailing gift (起航礼包:
        /// three goods a login day, prop id, number).
        /// </summary>
        public static void LoadConfig(Utilities.ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
        {
            m_pConfReader.LoadStr(System.IO.File.ReadAllText(UnityEngine.Application.dataPath + "/Games_Resource/BY/Common/config/operationCof.xml"));
            m_ConfGameData.m_iFirstChargeLimitDays = m_pConfReader.GetInt("info", "firstChargeLimitDays", 0);
            for (int i = 1; i <= 100; i++)
            {
                string[] arr = m_pConfReader.GetString("monthcard", "index_" + i, string.Empty).Split('\t');
                if (arr.Length < 2)
                {
                    continue;
                }
                OperationPropAttribute attri = new OperationPropAttribute();
                attri.iPropID = int.Parse(arr[0]);
                attri.iPropNum = int.Parse(arr[1]);
                m_ConfGameData.m_lisMonthCardAttri.Add(attri);
            }
            for (int i = 1; i <= 100; i++)
            {
                string[] arr = m_pConfReader.GetString("firstpackage", "index_" + i, string.Empty).Split('\t');
                if (arr.Length < 2)
                {
                    continue;
                }
                OperationPropAttribute attri = new OperationPropAttribute();
                attri.iPropID = int.Parse(arr[0]);
                attri.iPropNum = int.Parse(arr[1]);
                m_ConfGameData.m_lisFirstPackageAttri.Add(attri);
            }
            // The seconds a player waits for the first, second … relief of the day in the room.
            for (int i = 1; i <= 10; i++)
            {
                int iSeconds = m_pConfReader.GetInt("relief", "index_" + i, -1);
                if (iSeconds >= 0)
                {
                    m_ConfGameData.m_listReliefTime.Add(iSeconds);
                }
            }
        }
    }
}
