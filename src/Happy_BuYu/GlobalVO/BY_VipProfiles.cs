/*
 * VIP tier table. LoadConfig builds a new list from vipCof.xml into BY_ConfGameData, ParseConfig
 * adopts that list, and the lookups scan it linearly. GetVipLevel and GetIsMaxVipLev read the last
 * element, so they throw ArgumentOutOfRangeException on an empty list. GetVipLevel also relies on
 * tiers ordered by rising charge and consecutive levels.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Sdk;
using Happy_BuYu.Data;
using Happy_BuYu;
namespace Happy_BuYu.GlobalVO
{
    public class BY_VipProfiles
    {
        public static List<VipAttribute> m_lisVipAttribute = new List<VipAttribute>();
        public static bool ParseConfig(BY_ConfGameData data)
        {
            m_lisVipAttribute = data.m_listVipAttri;
            return true;
        }

        public static int GetVipLevel(int iChargeNum)
        {
            for (int i = 0; i < m_lisVipAttribute.Count; ++i)
            {
                // The first tier whose charge exceeds the input gives that tier's level minus one.
                // Example with tiers (0,0), (1,100), (2,500): charge 300 gives 1 and charge 50
                // gives 0. Charge 500 finds no higher tier, so it falls through to the last level,
                // 2.
                if (m_lisVipAttribute[i].iChargeNum > iChargeNum)
                {
                    return m_lisVipAttribute[i].iVipLevel-1;
                }
            }
            return m_lisVipAttribute[m_lisVipAttribute.Count - 1].iVipLevel;
        }

        public static int GetVipLevelByGun(int iGunID)
        {
            for (int i = 0; i < m_lisVipAttribute.Count; ++i)
            {
                if (m_lisVipAttribute[i].iGunID == iGunID)
                {
                    return m_lisVipAttribute[i].iVipLevel;
                }
            }
            // -1 means no tier has this gun. GetChargeNum and GetVipGunID use -1 the same way for
            // an unknown level.
            return -1;
        }

        public static int GetChargeNum(int iVipLevel)
        {
            for (int i = 0; i < m_lisVipAttribute.Count; ++i)
            {
                if (m_lisVipAttribute[i].iVipLevel == iVipLevel)
                {
                    return m_lisVipAttribute[i].iChargeNum;
                }
            }
            return -1;
        }

        public static int GetVipGunID(int iVipLevel)
        {
            for (int i = 0; i < m_lisVipAttribute.Count; ++i)
            {
                if (m_lisVipAttribute[i].iVipLevel == iVipLevel)
                {
                    return m_lisVipAttribute[i].iGunID;
                }
            }
            return -1;
        }

        public static bool GetIsMaxVipLev(int iVipLevel)
        {
            // Any level at or above the last tier's level counts as maximum.
            if (iVipLevel >= m_lisVipAttribute[m_lisVipAttribute.Count - 1].iVipLevel)
            {
                return true;
            }
            return false;
        }
    
        /// <summary>
        /// The tiers of vipCof.xml (level, charge in fen, cannon, skill, privilege and match
        /// score text keys), rising; they replace the asset's default tier.
        /// </summary>
        public static void LoadConfig(Utilities.ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
        {
            m_pConfReader.LoadStr(System.IO.File.ReadAllText(UnityEngine.Application.dataPath + "/Games_Resource/BY/Common/config/vipCof.xml"));
            List<VipAttribute> list = new List<VipAttribute>();
            // Keys index_1 to index_100 are scanned, and entries with fewer than six tab fields
            // are skipped. int.Parse throws on a non-numeric level, charge, gun or skill field.
            for (int i = 1; i <= 100; i++)
            {
                List<string> list_Info = Tools.SplitToStrArr(m_pConfReader.GetString("info", "index_" + i, string.Empty), '\t');
                if (list_Info == null || list_Info.Count < 6)
                {
                    continue;
                }
                VipAttribute attri = new VipAttribute();
                attri.iVipLevel = int.Parse(list_Info[0]);
                attri.iChargeNum = int.Parse(list_Info[1]);
                attri.iGunID = int.Parse(list_Info[2]);
                attri.iSkillId = int.Parse(list_Info[3]);
                attri.szPrivilegeDes = list_Info[4];
                attri.szMatchScoreDes = list_Info[5];
                list.Add(attri);
            }
            m_ConfGameData.m_listVipAttri = list;
        }
    }

    [System.Serializable]
    public class VipAttribute
    {
        public int iVipLevel;//VIP等级
        public int iChargeNum;//充值人民币数
        public int iGunID;//炮台解锁
        public int iSkillId;//技能ID
        /// <summary>
        /// 玩法权限，特权描述
        /// </summary>
        public string szPrivilegeDes;
        /// <summary>
        /// 比赛积分描述
        /// </summary>
        public string szMatchScoreDes;
    }

}
