/*
 * Holds the daily and cumulative login reward tables in two static lists and uses the daily table
 * to take back today's reward. LoadConfig is an editor step: it reads the XML config through a
 * ConfFileReader and fills the lists of a BY_ConfGameData. ParseConfig then points the static
 * lists at that object's lists. PriorityReduceAward_TodayFirstLogin finds the current day's row
 * from the player node's login counters and subtracts its amount through UI_Lb_Top. EDLoginData
 * and EDLoginTData each build one row from tab-separated fields and decode its "id,count" award
 * string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Happy_BuYu.Data;
using Happy_BuYu.Game;
using Happy_BuYu.Lobby;
using PokerCommon.Util;
using PokerUtil;
using Sdk;
using UnityEngine;
using Utilities;

namespace Happy_BuYu.GlobalVO
{
    public class EverydayLoginGiftData
    {
        /// <summary> 每日登录的奖励数据 == 每天1，2，3，4，5，6，7的奖励 </summary>
        public static List<EDLoginData> m_listEDLoginDataAttri = new List<EDLoginData>();
        /// <summary> 连续每日登录的奖励数据配表 累计登录奖励 </summary>
        public static List<EDLoginTData> m_listEDLoginTDataAttri = new List<EDLoginTData>();

        /// <summary>
        /// 解析的同时并初始化数据
        /// </summary>
        /// <param name="data">Dat.</param>
        public static bool ParseConfig(BY_ConfGameData data)
        {
            // The static fields take the same list objects, not copies, so later changes to the
            // BY_ConfGameData lists show up here too.
            m_listEDLoginDataAttri = data.m_listEDLoginDataAttri;
            m_listEDLoginTDataAttri = data.m_listEDLoginTDataAttri;

            return true;
        }

        /// <summary>
        /// Editor step: reads everydayLoginCof.xml, the daily rewards ([everydaylogin]) and the
        /// cumulative login rewards ([continuelogin]), keys index_1 to index_100, one
        /// tab-separated row each (EDLoginData.Init / EDLoginTData.Init).
        /// </summary>
        public static void LoadConfig(ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
        {
            string text = File.ReadAllText(Application.dataPath + "/Games_Resource/BY/Common/config/everydayLoginCof.xml");
            m_pConfReader.LoadStr(text);
            // Every key from index_1 to index_100 is probed and missing ones are skipped, so gaps
            // in numbering do not end the scan; rows are appended in key order.
            for (int i = 1; i <= 100; i++)
            {
                string line = m_pConfReader.GetString("everydaylogin", "index_" + i, string.Empty);
                if (!string.IsNullOrEmpty(line))
                {
                    EDLoginData edLoginData = new EDLoginData();
                    edLoginData.Init(Tools.SplitToStrArr(line, '\t'));
                    m_ConfGameData.m_listEDLoginDataAttri.Add(edLoginData);
                }
            }
            for (int i = 1; i <= 100; i++)
            {
                string line = m_pConfReader.GetString("continuelogin", "index_" + i, string.Empty);
                if (!string.IsNullOrEmpty(line))
                {
                    EDLoginTData edLoginTData = new EDLoginTData();
                    edLoginTData.Init(Tools.SplitToStrArr(line, '\t'));
                    m_ConfGameData.m_listEDLoginTDataAttri.Add(edLoginTData);
                }
            }
        }

        /// <summary>
        /// 优先扣除 每日领取奖励的 money
        /// </summary>
        public static void PriorityReduceAward_TodayFirstLogin()
        {
            // Expects the current player to be a BY_LbPlayerNode; the fields used below come from
            // that type.
            BY_LbPlayerNode playerNode = GDUtil.myPlay as BY_LbPlayerNode;

            // Only a returning account on its first login of the day gets past this check; new
            // accounts and repeat logins return at once.
            if (!BY_GlobalData.g_bIsNewer && playerNode.m_iTodayFirstLogin == 1)
            {//    not 新号 并   当天第1次登录
            } else { return;}
            //  减 昨天登录领取的
            int _num = playerNode.m_iReceiveContinousLogin;
            byte[] _numArr = playerNode.everydayLoginDNumArr;
            int _iIndex = 0;
            // DayOfWeek runs Sunday=0 to Saturday=6; Sunday is remapped to 7 so Monday to Sunday
            // map to 1 to 7 within a week block.
            int _dayWeek = (int) BY_GlobalData.GetServerDateTime().DayOfWeek;
            if (_dayWeek == (int)DayOfWeek.Sunday)
            {
                _dayWeek = (int) DayOfWeek.Saturday + 1;
            }
            if (_num > 0)
            {//    m_iReceiveContinousLogin有值
                // _num is a 1-based day count, and the division picks its 7-day block; for example
                // _num=10 gives (10-1)/7=1, so rows 7 to 13 are searched.
                _iIndex = ((_num - 1) / 7);
            }
            else{//   m_iReceiveContinousLogin == 0 时
                if (_numArr.Length <= 0)
                {    // 无领取奖励
                    _iIndex = 0;
                }
                else
                {
                    //    有领取的奖励
                    _iIndex = (_numArr[0] / 7);
                }
                // Rebuilds the day number from the block and weekday; for example block 1 on a
                // Wednesday (3) gives 7+3=10.
                _num = _iIndex*7 + _dayWeek;
            }
            int _iStart = _iIndex*7;
            // Searches only the current block's seven rows, stopping early if the table is
            // shorter; a row matches on its num field, not its position.
            for (int i = _iStart; i < (_iIndex + 1)*7 && i < m_listEDLoginDataAttri.Count; i++)
            {
                EDLoginData stEDLoginData = m_listEDLoginDataAttri[i];

                if (_num == stEDLoginData.num)
                {
                    int _awardNumId = stEDLoginData.GetAwardNumId();
                    int _awardCount = stEDLoginData.GetAwardCount();
                    //0是金币，需做成倍的扣取
                    if (_awardNumId == 0 && BY_VipProfiles.GetVipLevel(playerNode.m_iTotalInfullNum) > 0)
                    {
                        UI_Lb_Top.self.AddMoneyEtc(_awardNumId, -(_awardCount*2));
                    }
                    else
                    {
                        UI_Lb_Top.self.AddMoneyEtc(_awardNumId, -_awardCount);
                    }
                    // Only the first matching row is deducted.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// <para> 每日登录的奖励数据 == 每天1，2，3，4，5，6，7的奖励 </para>
    /// </summary>
    [Serializable]
    public class EDLoginData
    {
        //    每日可领取的物品 莪的背包交换界面.csv
        public int num;
        //    物品名字
        string name;
        //    1001
        public string iconName;
        //    属性文字 1000,50  10 金币
        public string awardStr;
        //    属性文字 1000,50  50 钻石
        public string nameStrNum;

        /// <summary>
        /// A null or empty list leaves the fields unset. Otherwise five fields are read in order,
        /// and the first must parse as an int or int.Parse throws.
        /// </summary>
        public void Init(List<string> list_Info)
        {
            if (list_Info == null || list_Info.Count <= 0)
            {
                return;
            }
            num = int.Parse(list_Info[0]);
            name = list_Info[1];
            iconName = list_Info[2];
            awardStr = list_Info[3];
            nameStrNum = list_Info[4];
        }

        /// <summary>
        /// 获取名字
        /// </summary>
        /// <returns></returns>
        public string GetName()
        {
            // Also overwrites the name read in Init with the localized text for nameStrNum.
            name = TextLib.GetText(nameStrNum);
            return name;
        }

        /// <summary>
        ///  获取导出文件的奖励 值
        /// </summary>
        /// <returns></returns>
        public int GetAwardCount()
        {
            // awardStr is "id,count"; for example "1000,50" returns 50, and fewer than two values
            // returns 0.
            int[] _arrInt = Tools.splitStrToIntArr(awardStr, ",");

            if (null != _arrInt && _arrInt.Length > 1)
            {
                return _arrInt[1];
            }
            return 0;
        }

        /// <summary>
        ///  获取导出文件的奖励 NumId
        /// </summary>
        /// <returns></returns>
        public int GetAwardNumId()
        {
            // For "1000,50" this returns 1000; an empty result also returns 0, the same value as
            // the gold id.
            int[] _arrInt = Tools.splitStrToIntArr(awardStr, ",");

            if (null != _arrInt && _arrInt.Length > 0)
            {
                return _arrInt[0];
            }
            return 0;
        }

        /// <summary>
        ///  获取导出文件的图片名称
        /// </summary>
        /// <returns></returns>
        public string GetAwardIconName()
        {
            int[] _arrInt = Tools.splitStrToIntArr(awardStr, ",");
            if (null != _arrInt && _arrInt.Length > 1)
            {
                // Ids from 1000 to 2000 inclusive map to gun icons, for example "qp_gunicon_1000";
                // any other id, such as 5, gives "prop_5". Both branches need at least two values
                // even though only the id is used.
                if (_arrInt[0] >= 1000 && _arrInt[0] <= 2000)
                {
                    return "qp_gunicon_" + _arrInt[0];
                }
                return "prop_" + _arrInt[0];
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// <para> 连续每日登录的奖励数据配表 累计登录奖励 </para>
    /// </summary>
    [Serializable]
    public class EDLoginTData
    {
        //    累计登录ID
        public int num;
        //    名字
        string name;
        //    奖励图片
        public string iconName;
        //    累计达到天数
        public int day;
        //    属性文字
        public string awardStr;
        //   名字描述
        public string nameStrNum;

        public void Init(List<string> list_Info)
        {
            if (list_Info == null || list_Info.Count <= 0)
            {
                return;
            }
            // Reads six fields; num and day must both parse as ints.
            num = int.Parse(list_Info[0]);
            name = list_Info[1];
            iconName = list_Info[2];
            day = int.Parse(list_Info[3]);
            awardStr = list_Info[4];
            nameStrNum = list_Info[5];
        }

        /// <summary>
        /// 获取名字
        /// </summary>
        /// <returns></returns>
        public string GetName()
        {
            // Replaces the stored name with the localized text for nameStrNum.
            name = TextLib.GetText(nameStrNum);
            return name;
        }

        /// <summary>
        /// 获取导出文件的奖励 值
        /// </summary>
        /// <returns></returns>
        public int GetAwardCount()
        {
            // Same "id,count" decoding as the daily rows.
            int[] _arrInt = Tools.splitStrToIntArr(awardStr, ",");
            if (null != _arrInt && _arrInt.Length > 1)
            {
                return _arrInt[1];
            }
            return 0;
        }

        /// <summary>
        ///  获取导出文件的奖励 NumId
        /// </summary>
        /// <returns></returns>
        public int GetAwardNumId()
        {
            int[] _arrInt = Tools.splitStrToIntArr(awardStr, ",");

            if (null != _arrInt && _arrInt.Length > 0)
            {
                return _arrInt[0];
            }
            return 0;
        }

        /// <summary>
        ///  获取导出文件的图片名称
        /// </summary>
        /// <returns></returns>
        public string GetAwardIconName()
        {
            int[] _arrInt = Tools.splitStrToIntArr(awardStr, ",");
            if (null != _arrInt && _arrInt.Length > 1)
            {
                // Same id-to-icon rule as EDLoginData.GetAwardIconName.
                if (_arrInt[0] >= 1000 && _arrInt[0] <= 2000)
                {
                    return "qp_gunicon_" + _arrInt[0];
                }
                return "prop_" + _arrInt[0];
            }
            return string.Empty;
        }
    }
}
