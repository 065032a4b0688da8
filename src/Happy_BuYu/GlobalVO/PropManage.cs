/*
 * Indexes item (prop) definitions read from propCof.xml and answers lookups by numeric prop ID for
 * the rest of the game. LoadConfig parses each tab-separated config line into a PropDescription
 * and appends it to the BY_ConfGameData list. ParseConfig then rebuilds the static ID-keyed
 * dictionary and a map of first-acquisition prompts from that list, so LoadConfig must run before
 * ParseConfig. The lookup methods return a fallback (null, 0, -1 or empty) for IDs not in the
 * dictionary. The Is/Check switch helpers test fixed ID constants without consulting the config.
 * GetPropPromptContent hands out each prompt once per user and remembers the shown ones in
 * PlayerPrefs.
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
    /// 道具管理类
    /// </summary>
    public class BY_PropManage
    {
        #region -----------为跨游戏调用道具定义的接口--------------
        /// <summary> 钱袋奖券ID </summary>
        public const int g_iPookPoint = 0;

        /// <summary> 红宝石ID</summary>
        public const int g_iRedGemID = 1;

        /// <summary> 奖券ID,财神币ID </summary>
        public const int g_Coupon = 2, g_ClubMoney = 3;

        /// <summary> 金币、选手币ID </summary>
        public const int g_FishCoin = 6;

        /// <summary> 一星奖券, 二星奖券 ,三星奖券 ,四星奖券 </summary>
        public const int g_Coupon_1 = 29;
        /// <summary>
        /// Derived IDs run consecutively from g_Coupon_1: 30, then 31 through 35 for g_Coupon_3 to
        /// g_Coupon_7.
        /// </summary>
        public const int g_Coupon_2 = g_Coupon_1 + 1;
        public const int g_Coupon_3 = g_Coupon_1 + 2,
                         g_Coupon_4 = g_Coupon_1 + 3,
                         g_Coupon_5 = g_Coupon_1 + 4,
                         g_Coupon_6 = g_Coupon_1 + 5,
                         g_Coupon_7 = g_Coupon_1 + 6;

        /// <summary> 一星金币、 二星金币、 三星金币、 四星金币</summary>
        public const int g_Gold_1 = 37;
        /// <summary>
        /// Each gold ID is one above the previous, giving 38 through 42 for g_Gold_2 to g_Gold_6.
        /// </summary>
        public const int g_Gold_2 = g_Gold_1 + 1;
        public const int g_Gold_3 = g_Gold_2 + 1,
                         g_Gold_4 = g_Gold_3 + 1,
                         g_Gold_5 = g_Gold_4 + 1,
                         g_Gold_6 = g_Gold_5 + 1;

        /// <summary> 一星钻石、 二星钻石、 三星钻石、 四星钻石</summary>
        public const int g_Diamond_1 = 43;
        /// <summary>
        /// Same pattern as the gold IDs: 44 through 48 for g_Diamond_2 to g_Diamond_6.
        /// </summary>
        public const int g_Diamond_2 = g_Diamond_1 + 1;
        public const int g_Diamond_3 = g_Diamond_2 + 1,
                         g_Diamond_4 = g_Diamond_3 + 1,
                         g_Diamond_5 = g_Diamond_4 + 1,
                         g_Diamond_6 = g_Diamond_5 + 1;

        /// <summary>  首冲奖励ID, 会员ID </summary>        
        public const int g_FirstPay = 49;
        /// <summary>
        /// Evaluates to 50.
        /// </summary>
        public const int g_Month = g_FirstPay + 1;

        public const int m_sc_iLotteryTicketID       = 51;
        public const int g_TiLi                      = 52;
        public const int g_Bean = 53;
        #endregion

        public const int g_iActivityCoin             = 299;
        public const int g_iMedicalCardID            = 300;
        public const int g_iAntidoteCardID           = 301;
        public const int g_iFighterCardID            = 302;
        public const int g_iBomberCardID             = 303;
        public const int g_iSpSuppleCardID           = 304;
        public const int m_sc_iAddSpeedCardID        = 305;
        public const int m_sc_iViolentCardID         = 306;
        public const int m_sc_iWeakAddSpeedCardID    = 307;
 		public const int m_sc_iLockScreenCardID      = 309;   	
        public const int m_sc_iLockFishCardID = 310;
        public const int g_Dynamic = 308;
        public const int m_sc_iBombAllScreenCardID   = 321;    
        public const int m_sc_iBombHalfScreenCardID  = 322;
        public const int m_sc_iElectricFishPropID    = 323;   

        public const int m_sc_iBlueCrystal           = 350;
        public const int m_sc_iYellowCrystal         = 351;
        public const int m_sc_iRedCrystal            = 352;
        public const int m_sc_iPurpleCrystal         = 353;
        public const int m_sc_iCrystalEssence        = 354;
        public const int m_sc_iSolutionBoxID         = 360;
        public const int m_sc_iMedicalBubblesID      = 361;
        public const int m_sc_iMedicalBoxID          = 362;
        public const int m_sc_iGourdID               = 364;
        public const int m_sc_iMineID                = 365;
        public const int m_sc_iViolentBottle         = 367;
        public const int m_sc_iNukeCardID            = 368;
        public const int m_sc_iGunShot99ID           = 369;
        public const int m_sc_iGunShot99NumID        = 370;

        public const int m_sc_i50CallCard            = 401;
        public const int m_sc_i100CallCard           = 402;
        public const int m_sc_i200CallCard           = 403;
        public const int m_sc_i1000JdCard            = 404;
        public const int m_sc_i600JdCard             = 405;
        public const int m_sc_i300JdCard             = 406;

        public const int g_JoinCoupon_chu           = 501;
        public const int g_JoinCoupon_zhong           = 502;
        public const int g_JoinCoupon_gao           = 503;
        public const int g_JoinCoupon_jingying         = 504;

        //活动的罐子
        public const int m_sc_iActivttyJar           = 611;    
        public const int m_sc_iCallCharge            = 615;


		public const int m_sc_iBronzeGunBase         = 606;
        public const int m_sc_iSliveGunBase          = 607;
        public const int m_sc_iGoldGunBase           = 608;
        public const int m_sc_iDiamondGunBase        = 609;

        public const int m_sc_iCopperBoxID           = 603;    
        public const int m_sc_iSilverBoxID           = 604;    
        public const int m_sc_iTreasureBoxID         = 605;    

        /// <summary> 捕鱼场景内: 钻石、青铜炮座、活动金币、核弹、锁定 </summary>
        public const int GEM_ID = g_iRedGemID;
        /// <summary>
        /// These aliases hold the same values as the constants they name (GEM_ID is 1, NBOMB_ID is
        /// 368). A switch therefore cannot list an alias and its source as separate cases, because
        /// C# rejects duplicate case labels.
        /// </summary>
        public const int GUN_BASE_ID = m_sc_iBronzeGunBase;
        public const int GOLD_ID = g_iActivityCoin;
        public const int NBOMB_ID = m_sc_iNukeCardID;
        public const int LOCK_ID = m_sc_iLockFishCardID;

        /// <summary>
        /// Prefix of the PlayerPrefs key that marks a first-get prompt as shown;
        /// GetPropPromptContent appends the prop ID and then the user ID.
        /// </summary>
        private const string PROP_PROMPT = "BY_propPrompta";
        /// <summary>
        /// Filled only by ParseConfig and keyed by PropDescription.iPropID; every ID lookup below
        /// reads from here.
        /// </summary>
        private static Dictionary<int, PropDescription> m_dicPropDes = new Dictionary<int, PropDescription>();
        /// <summary>
        /// Prompts not yet shown. ParseConfig fills it, and GetPropPromptContent prunes and
        /// consumes it.
        /// </summary>
        private static Dictionary<int, string> m_dicPorpPromptMap = new Dictionary<int,string>();
        /// <summary>
        /// Face values for charge cards with IDs 21 through 28, in ID order; see
        /// GetChargeCardAmount.
        /// </summary>
        private static int[] m_sc_iCallChargeMoney = { 10, 20, 30, 50, 100, 200, 300, 500};
        /// <summary>
        /// False until GetPropPromptContent has removed the prompts already recorded in
        /// PlayerPrefs. ParseConfig resets it because it refills the map.
        /// </summary>
        private static bool m_bPropPromptInit = false;
        public static bool ParseConfig(BY_ConfGameData data)
        {
            // Both maps are cleared first, so a reparse replaces earlier data instead of merging
            // with it.
            m_dicPropDes.Clear();
            m_dicPorpPromptMap.Clear();
          
            //读取并配置
            foreach (PropDescription attri in data.m_lisPropConfData)
            {
                // Dictionary.Add throws ArgumentException if the list holds two entries with the
                // same prop ID, which stops parsing with the maps only partly filled.
                m_dicPropDes.Add(attri.iPropID, attri);

                // The prompt text is translated through TextLib at parse time. Props whose
                // resulting text is null or empty get no entry and never produce a prompt.
                string text = attri.GetNote_FirstGet();
                if (!string.IsNullOrEmpty(text))
                {
                    m_dicPorpPromptMap.Add(attri.iPropID, text);
                }
            }

            m_bPropPromptInit = false;
            return true;
        }

        /// <summary>
        /// Returns the instance held in the dictionary, not a copy, so a caller's changes are seen
        /// by every later lookup; null for an unknown ID.
        /// </summary>
        public static PropDescription GetPropDes(int iPropId)
        {
            if (m_dicPropDes.ContainsKey(iPropId))
            {
                return m_dicPropDes[iPropId];
            }
            return null;
        }

        /// <summary>
        /// An unknown ID returns 0, the same result as a configured maximum of 0.
        /// </summary>
        public static int GetPropMaxNum(int iPropId)
        {
            if (m_dicPropDes.ContainsKey(iPropId))
            {
                return m_dicPropDes[iPropId].iMaxNum;
            }
            return 0;
        }

        /// <summary>
        /// Concatenates every prop's five translated descriptions with no separator, in the
        /// dictionary's enumeration order; the result is empty when nothing has been parsed.
        /// </summary>
        public static string GetPropManageUseAllText()
        {
            string textAll = string.Empty;
            foreach (var item in m_dicPropDes)
            {
                textAll += item.Value.GetAllNote();
            }
            return textAll;
        }

        /// <summary>
        /// The value is in milliseconds, because InitByConfig multiplies the configured seconds by
        /// 1000; 0 for unknown IDs.
        /// </summary>
        public static int GetPropUseCDTime(int iPropId)
        {
            if (m_dicPropDes.ContainsKey(iPropId))
            {
                return m_dicPropDes[iPropId].iUseCDTime;
            }
            return 0;
        }

        /// <summary>
        /// The config column is read as a flag: any value above zero means true, and an unknown ID
        /// gives false.
        /// </summary>
        public static bool CheckPropIfInPack(int iPropID)
        {
            if (m_dicPropDes.ContainsKey(iPropID)
                && m_dicPropDes[iPropID].iInPack > 0)
            {
                return true;
            }
            return false;
        }

        public static bool CheckPropIfCanOpen(int iPropID)
        {
            if (m_dicPropDes.ContainsKey(iPropID)
                && m_dicPropDes[iPropID].iCanOpen > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the flag on the stored PropDescription, which is the same object held in the config
        /// data list, so the change lasts until the objects are rebuilt from the file. An unknown
        /// ID is ignored.
        /// </summary>
        public static void SetPropCanPresent(int iPropID)
        {
            if (m_dicPropDes.ContainsKey(iPropID))
            {
                m_dicPropDes[iPropID].iCanPrecent = 1;
            }
        }

        public static bool CheckPropIfCanPresent(int iPropID)
        {
            if (m_dicPropDes.ContainsKey(iPropID)
                && m_dicPropDes[iPropID].iCanPrecent > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps card IDs 21 through 28 onto m_sc_iCallChargeMoney by subtracting 21. For example,
        /// ID 24 gives index 3 and returns 50, while 20 or 29 fall outside the range and return -1.
        /// The upper bound uses the array length, so adding a value extends the accepted IDs by
        /// one.
        /// </summary>
        public static int GetChargeCardAmount(int iCardID)
        {
            if (iCardID >= 21
                && iCardID < m_sc_iCallChargeMoney.Length + 21)
            {
                return m_sc_iCallChargeMoney[iCardID - 21];
            }
            return -1;
        }

        /// <summary>
        /// 道具首次获得提示
        /// </summary>
        public static string GetPropPromptContent(int iPropID)
        {
            // The first call after ParseConfig drops every prompt whose PlayerPrefs key already
            // exists for BY_GlobalData.m_iUserId. Because this happens on that call and not in
            // ParseConfig, it uses whatever user ID is current at that moment.
            if (m_bPropPromptInit == false)
            {
                m_bPropPromptInit = true;
                // Iterates a copy of the keys, because removing from a Dictionary while
                // enumerating its own Keys collection throws InvalidOperationException.
                List<int> removeList = new List<int>(m_dicPorpPromptMap.Keys);
                foreach (int checkitem in removeList)
                {
                    // The key is the prefix, the prop ID and the user ID joined as text; for prop
                    // 300 and user 12 it is BY_propPrompta30012.
                    if (PlayerPrefs.HasKey(PROP_PROMPT + checkitem + BY_GlobalData.m_iUserId))
                    {
                        m_dicPorpPromptMap.Remove(checkitem);
                    }
                }
            }
            // A prompt is returned once: it is removed from the map and recorded in PlayerPrefs.
            // Later calls, and later sessions for the same user, get an empty string.
            if (m_dicPorpPromptMap.ContainsKey(iPropID))
            {
                string value = m_dicPorpPromptMap[iPropID];
                m_dicPorpPromptMap.Remove(iPropID);
                PlayerPrefs.SetInt(PROP_PROMPT + iPropID + BY_GlobalData.m_iUserId, 1);
                // Saves at once, so the shown record does not depend on a later save.
                PlayerPrefs.Save();
                return value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Matches only the four gun base IDs 606 through 609, compared as constants rather than
        /// looked up in the config.
        /// </summary>
        public static bool CheckPropIfGunBase(int iPropID)
        {
            switch (iPropID)
            {
                case m_sc_iBronzeGunBase:
                case m_sc_iSliveGunBase:
                case m_sc_iGoldGunBase:
                case m_sc_iDiamondGunBase: return true;
                default: return false;
            }
        }

        /// <summary>
        /// True for the four crystals and the crystal essence (350 to 354); IsCrystal checks the
        /// same set without the essence.
        /// </summary>
        public static bool IsForgeMaterial(int iPropID)
        {
            switch (iPropID)
            {
                case m_sc_iBlueCrystal:
                case m_sc_iYellowCrystal:
                case m_sc_iRedCrystal:
                case m_sc_iPurpleCrystal:
                case m_sc_iCrystalEssence: return true;
                default: return false;
            }
        }

        /// <summary>
        /// Returns false only for the three boxes and the lottery ticket (ID 51). Every other ID,
        /// including one not in the config, returns true.
        /// </summary>
        public static bool IsAddFrame(int iPropID)
        {
            switch (iPropID)
            {
                case m_sc_iCopperBoxID: return false;
                case m_sc_iSilverBoxID: return false;
                case m_sc_iTreasureBoxID: return false;
                case m_sc_iLotteryTicketID: return false;
                default: return true;
            }
        }

        /// <summary>
        /// Covers IDs 401 to 403 only and does not use GetChargeCardAmount's 21 to 28 range.
        /// </summary>
        public static bool IsPhoneChargeCard(int iPropID)
        {
            switch (iPropID)
            {
                case m_sc_i50CallCard: return true;
                case m_sc_i100CallCard: return true;
                case m_sc_i200CallCard: return true;
                default: return false;
            }
        }

        public static bool IsJdCard(int iPropID)
        {
            switch (iPropID)
            {
                case m_sc_i1000JdCard: return true;
                case m_sc_i600JdCard: return true;
                case m_sc_i300JdCard: return true;
                default: return false;
            }
        }

        /// <summary>
        /// 404 gives 1000, 405 gives 600 and 406 gives 300; any ID that IsJdCard rejects gives 0.
        /// </summary>
        public static int GetJdCardValue(int iPropID)
        {
            switch (iPropID)
            {
                case m_sc_i1000JdCard: return 1000;
                case m_sc_i600JdCard: return 600;
                case m_sc_i300JdCard: return 300;
                default: return 0;
            }
        }

        /// <summary>
        /// The three box IDs 603 to 605, each of which also makes IsAddFrame return false.
        /// </summary>
        public static bool IsBox(int iPropID)
        {
            switch (iPropID)
            {
                case m_sc_iCopperBoxID: return true;
                case m_sc_iSilverBoxID: return true;
                case m_sc_iTreasureBoxID: return true;
                default: return false;
            }
        }

        public static bool IsCrystal(int iPropID)
        {
            switch (iPropID)
            {
                case m_sc_iBlueCrystal: return true;
                case m_sc_iYellowCrystal: return true;
                case m_sc_iRedCrystal: return true;
                case m_sc_iPurpleCrystal: return true;
                default: return false;
            }
        }
        /// <summary>
        /// Only g_Dynamic (308) is true; the switch has no default, so every other ID reaches the
        /// return false below.
        /// </summary>
        public static bool IsDynamic(int iPropID)
        {
            switch (iPropID)
            {
                case g_Dynamic: return true;
            }
            return false;
        }

        /// <summary>
        /// The name comes from description slot 0 through TextLib; empty string for unknown IDs.
        /// </summary>
        public static string GetPropName(int iPropId)
        {
            if (m_dicPropDes.ContainsKey(iPropId))
            {
                return m_dicPropDes[iPropId].GetPropName();
            }
            return string.Empty;
        }

        public static string GetPropIconName(int iPropId)
        {
            if (m_dicPropDes.ContainsKey(iPropId))
            {
                return m_dicPropDes[iPropId].iconName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Casts the PropType enum to its int value, so Type_Box gives 6. The -1 returned for an
        /// unknown ID matches no PropType member.
        /// </summary>
        public static int GetPropType(int iPropId)
        {
            if (m_dicPropDes.ContainsKey(iPropId))
            {
                return (int)m_dicPropDes[iPropId].iPropType;
            }
            return -1;
        }

        public static int GetPropSellPrice(int iPropId)
        {
            if (m_dicPropDes.ContainsKey(iPropId))
            {
                return m_dicPropDes[iPropId].sellPrice;
            }
            return 0;
        }


        /// <summary>
        /// Reads the whole file synchronously from Application.dataPath; File.ReadAllText throws if
        /// the file is absent, and this method does not catch it.
        /// </summary>
        public static void LoadConfig(ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
        {
            string strPath = string.Empty;

            strPath = File.ReadAllText(Application.dataPath + "/Games_Resource/BY/Common/config/propCof.xml");//加载配置文件

            m_pConfReader.LoadStr(strPath); int i1 = 0;

            // i1 is incremented before use, so the keys read are index_1 through index_500. Empty
            // or absent keys are skipped, which allows gaps, and entries beyond index_500 are
            // never read.
            while (i1 < 500)//循环读取xml里的信息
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
                PropDescription propDes = new PropDescription();
                propDes.InitByConfig(list_Info);
                // Appends without clearing the list, so loading twice into one data object leaves
                // duplicate IDs that make ParseConfig throw.
                m_ConfGameData.m_lisPropConfData.Add(propDes);
            }


        }
    }

    /// <summary>
    /// One prop's row from propCof.xml. The fields iInPack, iCanOpen and iCanPrecent are read as
    /// flags that count as true when above zero.
    /// </summary>
    [Serializable]
    public class PropDescription
    {
        /// <summary>
        /// Filled from column 1 by a cast, and C# enum casts do not check range, so values outside
        /// 0 to 9 are stored as they are.
        /// </summary>
        public enum PropType
        {
            /// <summary> 普通类型 </summary>
            Type_Common           = 0,
            /// <summary> 枪 </summary>
            Type_Gun              = 1,
            /// <summary> 锻造材料 </summary>
            Type_ForgeMaterial    = 2,
            /// <summary> 水晶精华 </summary>
            Type_CrystalEssence   = 3,
            /// <summary> 比赛券 </summary>
            Type_MatchTicket      = 4,
            /// <summary> 招财卡 </summary>
            Type_FishCard         = 5,
            /// <summary> 宝箱 </summary>
            Type_Box              = 6,
            /// <summary> 动态参数 </summary>
            Type_Dynamic          = 7,
            /// <summary> 资源 </summary>
            Type_Resource         = 8,
            /// <summary> 宝石 </summary>
            Type_Jewel            = 9
        }

        public int iPropID;
        public PropType iPropType;
        public int iMaxNum;
        public int iInPack;
        public int iCanOpen;
        public int iCanPrecent;
        public int iUseCDTime;
        public int iUseLevelLimit;
        /// <summary>
        /// Five localisation keys: slot 0 is the name, and GetAllNote joins all five. A config
        /// value of 0 is stored as empty.
        /// </summary>
        public string[] strPropDepict = new string[5] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
        public string strPropPrompt;
        public string iconName;
        public int sellPrice;
        public PropDescription()
        {

        }

        /// <summary>
        /// Needs at least 22 columns, since it reads up to index 21. A shorter list throws
        /// ArgumentOutOfRangeException, and non-numeric text in a numeric column throws
        /// FormatException from int.Parse. A null or empty list returns early and leaves the
        /// defaults.
        /// </summary>
        public void InitByConfig(List<string> list_Info)
        {
            if (list_Info == null || list_Info.Count <= 0)
            {
                return;
            }

            iPropID = int.Parse(list_Info[0]);//道具Id
            iPropType = (PropType)(int.Parse(list_Info[1]));//道具类型
            iMaxNum = int.Parse(list_Info[2]);//最大个数
            iInPack = int.Parse(list_Info[3]);//是否进背包
            iCanOpen = int.Parse(list_Info[4]);//是否进能打开
            iCanPrecent = int.Parse(list_Info[5]);//能赠送
            // Configured in seconds, so a value of 3 is stored as 3000.
            iUseCDTime = int.Parse(list_Info[6]) * 1000;//冷却时间（换成毫秒）
            iUseLevelLimit = int.Parse(list_Info[7]);//使用限制等级
            // Columns 8 through 13 are not read; the icon name comes from column 14.
            iconName = list_Info[14];//图标名字
            sellPrice = int.Parse(list_Info[21]);//收购价格
            // A literal "0" in a text column means no text and becomes an empty string.
            strPropDepict[0] = list_Info[15].Equals("0") ? string.Empty : list_Info[15];//名字
            strPropDepict[1] = list_Info[16].Equals("0") ? string.Empty : list_Info[16];
            strPropDepict[2] = list_Info[17].Equals("0") ? string.Empty : list_Info[17];
            strPropDepict[3] = list_Info[18].Equals("0") ? string.Empty : list_Info[18];
            strPropDepict[4] = list_Info[19].Equals("0") ? string.Empty : list_Info[19];
            strPropPrompt = list_Info[20].Equals("0") ? string.Empty : list_Info[20];//道具使用提示

        }

        public string GetPropName()
        {
            return TextLib.GetText(strPropDepict[0]);
        }

        public string GetAllNote()
        {
            string textAll = string.Empty;
            for (int i = 0; i < strPropDepict.Length; ++i)
            {
                textAll += TextLib.GetText(strPropDepict[i]);
            }
            return textAll;
        }

        public string GetNote_FirstGet()
        {
            return TextLib.GetText(strPropPrompt);
        }

        /// <summary>
        /// index must be 0 to 4; any other value throws IndexOutOfRangeException.
        /// </summary>
        public string GetNoteByIndex(int index)
        {
            return TextLib.GetText(strPropDepict[index]);
        }
    }
}
