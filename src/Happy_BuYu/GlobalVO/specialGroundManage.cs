/*
 * Holds special ground records and finds one by its idNum. ParseConfig stores a reference to the
 * data object's list rather than copying it, so later changes to that list show here without
 * reparsing.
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
    public class SpecialGroundAttribute
    {
        public int idNum;
        public string name;
        public string iconName;
        public string fishBgTexName;          // 界背景名
        public string info;
        public SpecialGroundAttribute()
        {

        }

        public string GetName()
        {
            return TextLib.GetText(name);
        }
        public string GetInfo()
        {
            return TextLib.GetText(info);
        }
    }

    public class BY_SpecialGroundProfiles
    {
        private static List<SpecialGroundAttribute> m_dicSpecialGroundList = new List<SpecialGroundAttribute>();

        public static bool ParseConfig(BY_ConfGameData data)
        {
            m_dicSpecialGroundList = data.m_listSpecialGroundAttri;
            //读取并配置
            
            return true;
        }


        /// <summary>
        /// A linear scan returning the first match, so with duplicate idNum values the later
        /// entries are unreachable; null when none matches.
        /// </summary>
        public static SpecialGroundAttribute GetGroundBaseAtt(int iGroundID)
        {
            for (int i = 0; i < m_dicSpecialGroundList.Count; ++i)
            {
                if (m_dicSpecialGroundList[i].idNum == iGroundID)
                {
                    return m_dicSpecialGroundList[i];
                }
            }
            return null;
        }
    }
}
