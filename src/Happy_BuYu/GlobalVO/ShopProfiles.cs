/*
 * Declares the shop's sell and buy row types and exposes the buy rows by goods ID. LoadConfig
 * parses shopCof.xml lines into SysBuyAttribute objects and appends them to BY_ConfGameData.
 * ParseConfig afterwards points the static list at that same data list, so lookups see exactly
 * what was loaded.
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
    /// <summary>
    /// PD配置的出售表。
    /// </summary>
    [Serializable]
    public class SysSellAttribute
    {
        /// <summary>
        /// 物品类型。
        /// </summary>
        public int m_iGoodsType;

        /// <summary>
        /// 物品ID
        /// </summary>
        public int m_iGoodsID;

        /// <summary>
        /// 物品价格类型：0金币、1红宝石。
        /// </summary>
        public int m_iPriceType;

        /// <summary>
        /// 物品售价。
        /// </summary>
        public int m_iSellPrice;

        /// <summary>
        /// 物品单组数量。
        /// </summary>
        public int m_iSellGroupNum;

        /// <summary>
        /// 0表示不特价，1表示特价。
        /// </summary>
        public bool m_bSpe;

        /// <summary>
        /// 物品开始出售时间。
        /// </summary>
        public string m_szStartTime;

        /// <summary>
        /// 物品停止出售时间。
        /// </summary>
        public string m_szEndTime;
    }
    /// <summary>
    /// PD配置的收购表。
    /// </summary>
    [Serializable]
    public class SysBuyAttribute
    {
        /// <summary>
        /// 物品ID。
        /// </summary>
        public int m_iGoodsID;

        /// <summary>
        /// 物品价格。
        /// </summary>
        public int m_iBuyPrice;

        /// <summary>
        /// 物品单组数量。
        /// </summary>
        public int m_iBuyGroupNum;

        public SysBuyAttribute()
        {

        }

        /// <summary>
        /// Reads columns 0 to 2, so a line needs at least three, and int.Parse throws
        /// FormatException on non-numeric text. A null or empty list returns early and leaves
        /// zeros.
        /// </summary>
        public void InitByConfig(List<string> list_Info)
        {
            if (list_Info == null || list_Info.Count <= 0)
            {
                return;
            }
            m_iGoodsID = int.Parse(list_Info[0]);
            m_iBuyPrice = int.Parse(list_Info[1]);
            m_iBuyGroupNum = int.Parse(list_Info[2]);
        }
    }

    public class BY_ShopProfiles
    {
        /// <summary>
        /// After ParseConfig this is the data object's own list, not a copy.
        /// </summary>
        private static List<SysBuyAttribute> m_listSysBuyAttri = new List<SysBuyAttribute>();

        public enum GOODS_TYPE
        {
            /// <summary>
            /// 道具类型。
            /// </summary>
            PROP_TYPE = 1,

            /// <summary>
            /// 装备类型。
            /// </summary>
            EQUIPMENT_TYPE = 2,
        } 

        public static bool ParseConfig(BY_ConfGameData data)
        {
            // Assigns the reference, so later additions to data.m_listSysBuyAttri are visible here
            // without reparsing.
            m_listSysBuyAttri = data.m_listSysBuyAttri;
            //读取并配置
         

            return true;
        }

        /// <summary>
        /// A linear scan that returns the first row with the ID, so with duplicate IDs the later
        /// rows are never found; null when none matches.
        /// </summary>
        public static SysBuyAttribute GetSysBuyAttri(int iGoodsID)
        {
            for (int i = 0; i < m_listSysBuyAttri.Count; ++i)
            {
                if (m_listSysBuyAttri[i].m_iGoodsID == iGoodsID)
                {
                    return m_listSysBuyAttri[i];
                }
            }

            return null;
        }

        public static void LoadConfig(Utilities.ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
        {
            string strPath = string.Empty;

            strPath = File.ReadAllText(Application.dataPath + "/Games_Resource/BY/Common/config/shopCof.xml");//加载配置文件

            m_pConfReader.LoadStr(strPath); int i1 = 0;

            // Reads index_1 to index_100 of section info and skips empty keys.
            while (i1 < 100)//循环读取xml里的信息
            {
                i1++;
                string infoLine = m_pConfReader.GetString("info", string.Format("index_{0}", i1), string.Empty);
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
                SysBuyAttribute buyAttri = new SysBuyAttribute();
                buyAttri.InitByConfig(list_Info);
                // Rows are kept in file index order, which decides which duplicate GetSysBuyAttri
                // finds.
                m_ConfGameData.m_listSysBuyAttri.Add(buyAttri);
            }


        }
    }
}
