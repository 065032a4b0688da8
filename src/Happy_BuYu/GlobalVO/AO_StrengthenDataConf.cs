/*
 * LoadConfig reads the rows of AO_strengthenCof.xml into the game config data. ParseConfig then
 * takes that list as the static m_listStrengthen, and the lookups search it by strengthening type
 * and level.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Happy_BuYu.Data;
using Sdk;
using Utilities;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// AdvanceOn strengthening table (AO_strengthenCof.xml), looked up by type and level.
    /// </summary>
    public class AO_StrengthenDataConf
    {
        private const string TAG = "AO_StrengthenDataConf ";

        public static List<AO_StrengthenData> m_listStrengthen = new List<AO_StrengthenData>();

        public static bool ParseConfig(BY_ConfGameData data)
        {
            // The same list object is kept, not a copy.
            m_listStrengthen = data.m_listAO_StrengthenData;
            return true;
        }

        public static AO_StrengthenData GetStrengthenData(AO_StrengthenData.Type_AO_Strengthen type, int lv)
        {
            for (int i = 0; i < m_listStrengthen.Count; i++)
            {
                // Both the type and the level must match. The first matching row wins and later
                // duplicates are never reached.
                if (m_listStrengthen[i].type == type && m_listStrengthen[i].lv == lv)
                {
                    return m_listStrengthen[i];
                }
            }
            // Null when the pair is missing; GetAddValue_AO_Strengthen turns that into 0.
            return null;
        }

        /// <summary>
        /// What the strengthening adds at that level; 0 at level 0 or for a level not in the table.
        /// </summary>
        public static float GetAddValue_AO_Strengthen(AO_StrengthenData.Type_AO_Strengthen type, int lv)
        {
            AO_StrengthenData data = GetStrengthenData(type, lv);
            return data == null ? 0f : data.addValue;
        }

        /// <summary>
        /// Reads index_1 to index_200 of the info section; empty entries are skipped.
        /// </summary>
        public static void LoadConfig(ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
        {
            string strPath = File.ReadAllText(Application.dataPath + "/Games_Resource/BY/Common/config/AO_strengthenCof.xml");
            m_pConfReader.LoadStr(strPath);
            int i1 = 0;
            // i1 is raised before the read, so the keys run from index_1 to index_200. A row past
            // index_200 is never read.
            while (i1 < 200)
            {
                i1++;
                string infoLine = m_pConfReader.GetString("info", string.Format("index_{0}", i1), string.Empty);
                if (string.IsNullOrEmpty(infoLine))
                {
                    continue;
                }
                // A null split result skips the row, and the other rows still load.
                List<string> list_Info = Tools.SplitToStrArr(infoLine, '\t');
                if (list_Info == null)
                {
                    continue;
                }
                AO_StrengthenData data = new AO_StrengthenData();
                data.InitByConfig(list_Info);
                m_ConfGameData.m_listAO_StrengthenData.Add(data);
            }
        }
    }
}
