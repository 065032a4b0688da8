/*
 * Defines active and passive skill records and indexes them by skill type. LoadConfig reads active
 * skills from skillCof.xml into BY_ConfGameData. ParseConfig then builds one dictionary from the
 * active list and another from the passive list held in the same data object. Lookups return null
 * for an unknown type.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Happy_BuYu.Data;
using Sdk;
using Utilities;

namespace Happy_BuYu.GlobalVO
{
    [Serializable]
    public class ActiveSkillAttribute
    {
        /// <summary>
        /// 技能类型。
        /// </summary>
        public int m_iSkillType;

        /// <summary>
        /// 技能名称。
        /// </summary>
        public string m_strSkillName;
        
        /// <summary>
        /// 技能冷却时间。
        /// </summary>
        public int m_iCdTime;

        /// <summary>
        /// 技能价格。
        /// </summary>
        public int m_iPrice;

        /// <summary>
        /// 描述。
        /// </summary>
        public List<string> m_listDes = new List<string>();

        /// <summary>
        /// 增加的效果。
        /// </summary>
        public List<string> m_listEff = new List<string>();
    }

    // 被动技能数值不在此配置，在枪的属性配置。
    [Serializable]
    public class PassiveSkillAttribute
    {
        /// <summary>
        /// 技能类型。
        /// </summary>
        public int m_iSkillType;

        /// <summary>
        /// 技能名称。
        /// </summary>
        public string m_strSkillName;

        /// <summary>
        /// 增加生命上限值。
        /// </summary>
        public List<int> m_listAddMaxHp = new List<int>();

        /// <summary>
        /// 增加狂暴状态持续时间（毫秒）。
        /// </summary>
        public List<int> m_listAddSkillTime = new List<int>();

        /// <summary>
        /// 被弹射炮弹加速%；
        /// </summary>
        public List<int> m_listShotReboundAddSpeed = new List<int>();

        /// <summary>
        /// 免疫电鳗概率%。
        /// </summary>
        public List<int> m_listAddImmuneRate = new List<int>();

        /// <summary>
        /// 描述。
        /// </summary>
        public List<string> m_listDes = new List<string>();

        /// <summary>
        /// 增加的效果。
        /// </summary>
        public List<string> m_listEff = new List<string>();
    }

    public class BY_SkillProfiles
    {
        /// <summary>
        /// 主动技能类型。
        /// </summary>
        public enum ActiveSkill
        {
            SKILL_TWO_SHOT = 104,           // 点射（双射）
            SKILL_THREE_SHOT = 105,         // 三射
            SKILL_VIOLENT_ONE = 106,        // 狂暴1
            SKILL_VIOLENT_TWO = 107         // 狂暴2
        };

        /// <summary>
        /// 被动技能类型。
        /// </summary>
        public enum PassiveSkill
        {
            SKILL_IMMUNITY = 200,           // 免疫技能
            SKILL_REBOUND_ADD_SPEED = 201,  // 反弹加速
            SKILL_ADD_MAX_BLOOD = 202,      // 加最大生命值
            SKILL_ADD_POWER_TIME = 203      // 加狂暴持续时间
        };

        /// <summary>
        /// Both dictionaries are keyed by each record's m_iSkillType and rebuilt on every
        /// ParseConfig.
        /// </summary>
        private static Dictionary<int, ActiveSkillAttribute> m_dicActiveSkillAttri = new Dictionary<int, ActiveSkillAttribute>();
        private static Dictionary<int, PassiveSkillAttribute> m_dicPassiveSkillAttri = new Dictionary<int, PassiveSkillAttribute>();

        /// <summary>
        /// Each dictionary is cleared just before its own loop. A repeated skill type throws
        /// ArgumentException from Add. If that happens in the active loop, the passive dictionary
        /// keeps its previous contents.
        /// </summary>
        public static bool ParseConfig(BY_ConfGameData data)
        {
            m_dicActiveSkillAttri.Clear();
            //读取主动技能并配置。            
            foreach (ActiveSkillAttribute attri in data.m_listActiveSkillAttri)
            {
                m_dicActiveSkillAttri.Add(attri.m_iSkillType, attri);
            }

            m_dicPassiveSkillAttri.Clear();
            //读取被动技能并配置。            
            foreach (PassiveSkillAttribute attri in data.m_listPassiveSkillAttri)
            {
                m_dicPassiveSkillAttri.Add(attri.m_iSkillType, attri);
            }

            return true;
        }

        /// <summary>
        /// Returns the stored record, not a copy; null when the type is absent.
        /// </summary>
        public static PassiveSkillAttribute GetPassiveSkillAttri(int iSkillType)
        {
            if (m_dicPassiveSkillAttri.ContainsKey(iSkillType))
            {
                return m_dicPassiveSkillAttri[iSkillType];
            }

            return null;
        }

        public static ActiveSkillAttribute GetActiveSkillAttri(int iSkillType)
        {
            if (m_dicActiveSkillAttri.ContainsKey(iSkillType))
            {
                return m_dicActiveSkillAttri[iSkillType];
            }

            return null;
        }

        /// <summary>
        /// Reads the active skills (skillCof.xml, [active] index_1..index_20: type, name, cooldown
        /// in milliseconds, price in diamonds) into the config data.
        /// </summary>
        public static void LoadConfig(ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
        {
            m_pConfReader.LoadStr(System.IO.File.ReadAllText(Application.dataPath + "/Games_Resource/BY/Common/config/skillCof.xml"));
            // Fixed range index_1 to index_20 of section active; absent keys are skipped, and
            // anything above index_20 is never read.
            for (int i = 1; i <= 20; i++)
            {
                string infoLine = m_pConfReader.GetString("active", "index_" + i, string.Empty);
                // The empty check runs before splitting, so a missing key never reaches
                // Tools.SplitToStrArr.
                List<string> list_Info = string.IsNullOrEmpty(infoLine) ? null : Tools.SplitToStrArr(infoLine, '\t');
                // Lines with fewer than four fields are skipped rather than throwing, because the
                // reads below use indexes 0 to 3. A non-numeric type, cooldown or price still
                // throws FormatException.
                if (list_Info == null || list_Info.Count < 4)
                {
                    continue;
                }
                // Only these four fields are set, so m_listDes and m_listEff stay empty lists.
                ActiveSkillAttribute attri = new ActiveSkillAttribute();
                attri.m_iSkillType = int.Parse(list_Info[0]);
                attri.m_strSkillName = list_Info[1];
                attri.m_iCdTime = int.Parse(list_Info[2]);
                attri.m_iPrice = int.Parse(list_Info[3]);
                // Appends without clearing, so a second load into the same data object duplicates
                // types and makes ParseConfig throw.
                m_ConfGameData.m_listActiveSkillAttri.Add(attri);
            }
        }
    }
}
