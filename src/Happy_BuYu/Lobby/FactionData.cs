using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Happy_BuYu.Data;
using Sdk;
using Utilities;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Club level table (one record a level: the member cap) and club flag table, from
    /// factionCof.xml through the GameConfig asset.
    /// </summary>
    [Serializable]
    public class FactionData
    {
        private const string TAG = "FactionData ";

        public int lv;
        public int memberCount;    // 成员上限

        private static List<FactionData> m_listFactionData = new List<FactionData>();
        private static List<FactionFlagData> m_listFactionFlagData = new List<FactionFlagData>();

        public static bool ParseConfig(BY_ConfGameData data)
        {
            m_listFactionData = data.m_listFactionData;
            m_listFactionFlagData = data.m_listFactionFlagData;
            return true;
        }

        /// <summary>
        /// The record of a club level; null when the table has no such level.
        /// </summary>
        public static FactionData GetFactionDataByLv(int lv)
        {
            for (int i = 0; i < m_listFactionData.Count; i++)
            {
                if (m_listFactionData[i].lv == lv)
                {
                    return m_listFactionData[i];
                }
            }
            CPrint.printError(TAG + "GetFactionDataByLv() no level " + lv);
            return null;
        }

        /// <summary>
        /// The flag with this number; null when there is none.
        /// </summary>
        public static FactionFlagData GetFactionFlagByNum(int num)
        {
            for (int i = 0; i < m_listFactionFlagData.Count; i++)
            {
                if (m_listFactionFlagData[i].num == num)
                {
                    return m_listFactionFlagData[i];
                }
            }
            CPrint.printError(TAG + "GetFactionFlagByNum() no flag " + num);
            return null;
        }

        /// <summary>
        /// Every flag in table order, which is number order (the settings lists index by num - 1).
        /// </summary>
        public static List<FactionFlagData> GetAllFactionFlagData()
        {
            return m_listFactionFlagData;
        }

        /// <summary>
        /// Reads [level] index_n = "lv, member cap" and [flag] index_n = "num, sprite" (tab
        /// separated), each from index_1 up to the first missing entry.
        /// </summary>
        public static void LoadConfig(ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
        {
            string strPath = File.ReadAllText(Application.dataPath + "/Games_Resource/BY/Common/config/factionCof.xml");
            m_pConfReader.LoadStr(strPath);
            for (int i = 1; ; i++)
            {
                List<string> list_Info = Tools.SplitToStrArr(m_pConfReader.GetString("level", "index_" + i, string.Empty), '\t');
                if (list_Info == null || list_Info.Count < 2)
                {
                    break;
                }
                FactionData factionData = new FactionData();
                factionData.lv = int.Parse(list_Info[0]);
                factionData.memberCount = int.Parse(list_Info[1]);
                m_ConfGameData.m_listFactionData.Add(factionData);
            }
            for (int i = 1; ; i++)
            {
                List<string> list_Info = Tools.SplitToStrArr(m_pConfReader.GetString("flag", "index_" + i, string.Empty), '\t');
                if (list_Info == null || list_Info.Count < 2)
                {
                    break;
                }
                FactionFlagData flagData = new FactionFlagData();
                flagData.num = int.Parse(list_Info[0]);
                flagData.icon_flag = list_Info[1];
                m_ConfGameData.m_listFactionFlagData.Add(flagData);
            }
        }
    }
}
