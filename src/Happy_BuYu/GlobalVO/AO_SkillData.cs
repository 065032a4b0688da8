/*
 * LoadConfig reads the rows of AO_skillCof.xml into the game config data. ParseConfig later takes
 * that list as the static m_listSkill and hands each of the four known skill types to its AO_Param
 * field, so LoadConfig must run first. GetSkillByType then searches the same list.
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
    /// AdvanceOn skill table (AO_skillCof.xml): gives AO_Param its four skills.
    /// </summary>
    public class AO_SkillData
    {
        private const string TAG = "AO_SkillData ";

        public static List<AO_Skill> m_listSkill = new List<AO_Skill>();

        public static bool ParseConfig(BY_ConfGameData data)
        {
            // The config list itself is kept, not a copy, so later additions to
            // data.m_listAO_Skill show up here.
            m_listSkill = data.m_listAO_Skill;
            for (int i = 0; i < m_listSkill.Count; i++)
            {
                AO_Skill skill = m_listSkill[i];
                if (skill.type == AO_Skill.TYPE_FROZEN)
                {
                    // If two rows share a type, the later row ends up in AO_Param, while
                    // GetSkillByType returns the earlier one. Rows of other types stay only in the
                    // list.
                    AO_Param.skill_frozen = skill;
                }
                else if (skill.type == AO_Skill.TYPE_LOCK)
                {
                    AO_Param.skill_lock = skill;
                }
                else if (skill.type == AO_Skill.TYPE_VIOLENT)
                {
                    AO_Param.skill_violent = skill;
                }
                else if (skill.type == AO_Skill.TYPE_MORE)
                {
                    AO_Param.skill_more = skill;
                }
            }
            return true;
        }

        public static AO_Skill GetSkillByType(int type)
        {
            for (int i = 0; i < m_listSkill.Count; i++)
            {
                if (m_listSkill[i].type == type)
                {
                    return m_listSkill[i];
                }
            }
            // Null when no row has that type, so callers must check.
            return null;
        }

        /// <summary>
        /// Reads index_1 to index_20 of the info section; empty entries are skipped.
        /// </summary>
        public static void LoadConfig(ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
        {
            // The file is read straight from under Application.dataPath. If it is missing,
            // File.ReadAllText throws and nothing is added.
            string strPath = File.ReadAllText(Application.dataPath + "/Games_Resource/BY/Common/config/AO_skillCof.xml");
            m_pConfReader.LoadStr(strPath);
            int i1 = 0;
            // i1 is raised before the read, so the keys run from index_1 to index_20. Gaps in the
            // numbering are allowed.
            while (i1 < 20)
            {
                i1++;
                string infoLine = m_pConfReader.GetString("info", string.Format("index_{0}", i1), string.Empty);
                if (string.IsNullOrEmpty(infoLine))
                {
                    continue;
                }
                // Columns are TAB-separated. A null split result skips the row.
                List<string> list_Info = Tools.SplitToStrArr(infoLine, '\t');
                if (list_Info == null)
                {
                    continue;
                }
                AO_Skill skill = new AO_Skill();
                skill.InitByConfig(list_Info);
                m_ConfGameData.m_listAO_Skill.Add(skill);
            }
        }
    }
}
