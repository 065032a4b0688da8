/*
 * Loads special gun definitions from specialGunInfo.xml and looks them up by gun type. LoadConfig
 * turns each tab-separated line of section guninfo into a SpecialGunAttribute and appends it to
 * BY_ConfGameData. ParseConfig then rebuilds the public static dictionary from that list. The
 * attribute's GetName and GetInfo translate the stored keys through TextLib.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using Happy_BuYu.Data;
using Sdk;
using Utilities;

namespace Happy_BuYu.GlobalVO
{
    [Serializable]
    public class SpecialGunAttribute
    {
        // 物品种类。             
        public int m_iGunType;

        // 物品名。
        public string m_szName;

        // 道具物品图标名。
        public string iconName;

        // 物品品格。
        public int m_iGunStar;

        // GUI物品名
        public string name_IconName;

        // 物品数目
        public int m_iUnknownNum;
        
        public string m_szGunDes;

        public string m_szGunDetail;

        // 含有主动技能。
        public List<int> m_listActiveSkill = new List<int>();

        // 主动技能开放等级。
        public List<int> m_listActiveSkillLevel = new List<int>();

        // 含有被动技能。
        public List<int> m_listPassiveSkill = new List<int>();

        // 被动技能开放等级。
        public List<int> m_listPassiveSkillLevel = new List<int>();

        public SpecialGunAttribute()
        {

        }


        /// <summary>
        /// Reads columns 0 to 7 with no length check, so a shorter line throws
        /// ArgumentOutOfRangeException. The skill lists are appended to, not cleared, so calling
        /// Init twice on one object doubles them. The passive skill lists, m_iGunStar,
        /// m_iUnknownNum and m_szGunDes are not set here.
        /// </summary>
        public void Init(List<string> list_StrArr)
        {
            m_iGunType = int.Parse(list_StrArr[0]);     //枪ID 
            m_szName = list_StrArr[1];                  //枪名称
            iconName = list_StrArr[2];                  //枪图标
            int[] cyInt = Tools.splitStrToIntArr(list_StrArr[3], "|", false);      //枪含有的主动技能           
            for (int i = 0; i < cyInt.Length; i++)
            {
                m_listActiveSkill.Add(cyInt[i]);
            }
            int[] cyInt1 = Tools.splitStrToIntArr(list_StrArr[4], "|", false);      //枪含有的主动技能开发等级
            for (int j = 0; j < cyInt1.Length; j++)
            {
                m_listActiveSkillLevel.Add(cyInt1[j]);
            }
            name_IconName = list_StrArr[5];    // GUI物品名
            // Replaces the value read from column 1, so column 6 is the name GetName translates.
            m_szName = list_StrArr[6];         //  名       
            m_szGunDetail = list_StrArr[7];    // 详情
        }
        public string GetName()
        {
            return TextLib.GetText(m_szName);
        }
        public string GetInfo()
        {
            return TextLib.GetText(m_szGunDetail);
        }
    }

    public class BY_SpecialGunProfiles
    {
        
        /// <summary>
        /// Public and mutable by any caller; ParseConfig clears and refills it.
        /// </summary>
        public static Dictionary<int, SpecialGunAttribute> m_dicSpecialGunAttri = new Dictionary<int, SpecialGunAttribute>();

        // 枪种类(m_iShotModelType)都不是BY_GlobalData.unit_speacial的，就表示没有拥有过任何激光炮
        public static List<int> m_lisShotModelType = new List<int>();

        /// <summary>
        /// A repeated m_iGunType makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public static bool ParseConfig(BY_ConfGameData data)
        {
            m_dicSpecialGunAttri.Clear();
            //读取并配置
            foreach (SpecialGunAttribute attri in data.m_listSpecialGunAttri)
            {
                m_dicSpecialGunAttri.Add(attri.m_iGunType, attri);
            }
            return true;
        }

        /// <summary>
        /// The key matched is m_iGunType, read from column 0; null when absent.
        /// </summary>
        public static SpecialGunAttribute GetEquipmentBaseAtt(int iEquipmentID)
        {
            if (m_dicSpecialGunAttri.ContainsKey(iEquipmentID))
            {
                return m_dicSpecialGunAttri[iEquipmentID];
            }
            return null;
        }
        public static void LoadConfig(Utilities.ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
        {
            string strPath = string.Empty;

            strPath = File.ReadAllText(Application.dataPath + "/Games_Resource/BY/Common/config/specialGunInfo.xml");//加载配置文件

            m_pConfReader.LoadStr(strPath); int i1 = 0;

            // Keys index_1 to index_500 are read, and empty ones are skipped.
            while (i1 < 500)//循环读取xml里的信息
            {
                i1++;
                string infoLine = m_pConfReader.GetString("guninfo", string.Format("index_{0}", i1), string.Empty);
                if (string.IsNullOrEmpty(infoLine))
                {
                    continue;
                }

                List<string> list_Info = Tools.SplitToStrArr(infoLine, '\t');
                if (list_Info == null)
                {
                    continue;
                }

                //初始化
                SpecialGunAttribute gunAttri = new SpecialGunAttribute();
                gunAttri.Init(list_Info);
                m_ConfGameData.m_listSpecialGunAttri.Add(gunAttri);
            }


        }
    }
}
