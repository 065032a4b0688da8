/*
 * Speed-match settings kept as static state. LoadConfig parses speedMatchCof.xml into a
 * BY_ConfGameData. ParseConfig then points the static fields at that data, and the query methods
 * read them. Until ParseConfig runs, lookups see the inline defaults or empty lists.
 * speedMatchAttri and TimeIntervalAttri are the serializable records for one match room and one
 * opening interval.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using Sdk;
using Happy_BuYu.Data;
using Happy_BuYu;
namespace Happy_BuYu.GlobalVO
{
    public class BY_SpeedMatchProfile
    {
        /// <summary>
        /// This count also bounds GetGunBetByTurn. A value of 4 allows turns 1 to 3, which matches
        /// the three entries of m_iTurnBet.
        /// </summary>
        public static int fastMatchRoomCount = 4;//快速赛场数
        /// <summary>
        /// ParseConfig overwrites this value. LoadConfig supplies 300 when the info key is absent.
        /// </summary>
        public static int time_FastMatch = 300;//快速比赛人满即开时长限制 

        //快速赛场报名人数上限
        public static int[] m_iMatchMaxSignNum = { 40, 28, 16, 8};
        //快速赛分轮注数
        public static int[] m_iTurnBet = { 10, 15, 20 };
        //快速赛各场次级别排名
        public static int ranking_Last;//最低晋级名次
        public static int ranking_Promotion;//最低不掉级名次

        //快速赛分轮剩余弹药数
        public static int[] m_iTurnLeftShotNum = { 1000, 600, 300 };
        /// <summary>
        /// ParseConfig assigns the list from BY_ConfGameData by reference, so both hold the same
        /// list.
        /// </summary>
        static List<speedMatchAttri> m_lisSpeedMatchAttri = new List<speedMatchAttri>();//#比赛场配置
        public static List<TimeIntervalAttri> m_lisSpeedMatchTime = new List<TimeIntervalAttri>();//比赛场开放时间
        static public MatchRule m_speedMatchRule;//比赛场普通比赛规则
        public static bool ParseConfig(BY_ConfGameData data)
        {
            m_lisSpeedMatchAttri = data.m_lisSpeedMatch;
            m_speedMatchRule = data.m_speedMatchRule;
            m_lisSpeedMatchTime = data.m_lisSpeedMatchTime;
            ranking_Last = data.ranking_Last;
            ranking_Promotion = data.ranking_Promotion;
            time_FastMatch = data.time_FastMatch;
            return true;
        }
        public static speedMatchAttri GetSpeedMatchAttrByRoomType(int iRoomType)
        {
            // Linear scan in which the first matching room type wins. Returns null when no room
            // matches.
            for (int i = 0; i < m_lisSpeedMatchAttri.Count; ++i)
            {
                if (m_lisSpeedMatchAttri[i].iRoomType == iRoomType)
                {
                    return m_lisSpeedMatchAttri[i];
                }
            }
            return null;
        }

        public static int GetGunBetByTurn(int iCurTurn)
        {
            // Example: turn 2 returns m_iTurnBet[1] = 15. Turn 0 or turn 4 returns 0.
            if (iCurTurn > 0 && iCurTurn < fastMatchRoomCount)
            {
                return m_iTurnBet[iCurTurn - 1];
            }
            return 0;
        }

        //当前是否比赛时间
        public static bool IsSpeedMatchTime()
        {
            // Each configured "HH:mm" gets ":00" appended and is converted by
            // Tools.getTimeFromString. The result is multiplied by 1000 and added to this day
            // base, then compared with the server time in milliseconds.
            long todayTimeMilisecond = Tools.GetTime_TodaySomeTime(BY_GlobalData.GetServerDateTime());

            System.DateTime curServerTime = BY_GlobalData.GetServerDateTime();
            long curServerTimeMilisecond = BY_GlobalData.GetServerTime();
            for (int i = 0; i < m_lisSpeedMatchTime.Count; i++)
            {
                long timeBegin = todayTimeMilisecond + Tools.getTimeFromString(m_lisSpeedMatchTime[i].szStartTime + ":00") * 1000;
                long timeEnd = todayTimeMilisecond + Tools.getTimeFromString(m_lisSpeedMatchTime[i].szEndTime + ":00") * 1000;
                // Both bounds are exclusive. An interval whose end is earlier than its start can
                // never match.
                if (curServerTimeMilisecond > timeBegin && curServerTimeMilisecond < timeEnd)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取比赛场次开放时间文字说明
        /// </summary>
        /// <returns></returns>
        public static string GetSpeedMatchOpenTime()
        {
            string content = string.Empty;
            int iSpeedMatchTimeListNum = m_lisSpeedMatchTime.Count;
            if (iSpeedMatchTimeListNum <= 0)
            {
                return content;
            }
            // Example: intervals 10:00–12:00 and 20:00–22:00 give "10:00-12:00,20:00-22:00". An
            // empty list gives an empty string.
            for (int i = 0; i < iSpeedMatchTimeListNum; ++i)
            {
                if (i == 0)
                {
                    content = m_lisSpeedMatchTime[i].szStartTime + "-" + m_lisSpeedMatchTime[i].szEndTime;
                }
                else
                {
                    content += "," + m_lisSpeedMatchTime[i].szStartTime + "-" + m_lisSpeedMatchTime[i].szEndTime;
                }
            }
            return content;
        }

        /// <summary>
        /// speedMatchCof.xml: [info] the ranking and fill-time settings, [time] index_n
        /// "start TAB end" (HH:mm), [match] index_n "room type TAB ticket prop TAB ticket price
        /// TAB minimum gun bet TAB award ids (|) TAB award counts (|)".
        /// </summary>
        public static void LoadConfig(Utilities.ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
        {
            // The file is read from disk under Application.dataPath, not through Resources.
            // File.ReadAllText throws if it is missing.
            m_pConfReader.LoadStr(System.IO.File.ReadAllText(Application.dataPath + "/Games_Resource/BY/Common/config/speedMatchCof.xml"));
            m_ConfGameData.ranking_Last = m_pConfReader.GetInt("info", "ranking_Last", 0);
            m_ConfGameData.ranking_Promotion = m_pConfReader.GetInt("info", "ranking_Promotion", 0);
            m_ConfGameData.time_FastMatch = m_pConfReader.GetInt("info", "time_FastMatch", 300);
            // Only keys index_1 to index_20 are scanned, and gaps are skipped. Entries with fewer
            // than two tab fields are ignored. Results are appended to whatever the list already
            // holds.
            for (int i = 1; i <= 20; i++)
            {
                List<string> list_Info = Tools.SplitToStrArr(m_pConfReader.GetString("time", "index_" + i, string.Empty), '\t');
                if (list_Info == null || list_Info.Count < 2)
                {
                    continue;
                }
                TimeIntervalAttri time = new TimeIntervalAttri();
                time.szStartTime = list_Info[0];
                time.szEndTime = list_Info[1];
                m_ConfGameData.m_lisSpeedMatchTime.Add(time);
            }
            for (int i = 1; i <= 20; i++)
            {
                List<string> list_Info = Tools.SplitToStrArr(m_pConfReader.GetString("match", "index_" + i, string.Empty), '\t');
                // Six fields are required. int.Parse throws on a non-numeric field. The award id
                // and count lists pair up by index.
                if (list_Info == null || list_Info.Count < 6)
                {
                    continue;
                }
                speedMatchAttri attri = new speedMatchAttri();
                attri.iRoomType = int.Parse(list_Info[0]);
                attri.iTicketPropId = int.Parse(list_Info[1]);
                attri.iTicketPrice = int.Parse(list_Info[2]);
                attri.iGunMinBet = int.Parse(list_Info[3]);
                attri.lisAwardIDs.AddRange(Tools.splitStrToIntArr(list_Info[4], "|"));
                attri.lisAwardNums.AddRange(Tools.splitStrToIntArr(list_Info[5], "|"));
                m_ConfGameData.m_lisSpeedMatch.Add(attri);
            }
        }
    }

    [System.Serializable]
    public class speedMatchAttri
    {
        public int iRoomType;
        public int iTicketPropId;
        public int iTicketPrice;
        public int iGunMinBet;
        public List<int> lisAwardIDs = new List<int>();
        public List<int> lisAwardNums = new List<int>();
        
        /// <summary>
        /// index must be valid in both award lists. The result is the prop name followed by "X" and
        /// the count, for example a count of 5 gives "NameX5".
        /// </summary>
        public string GetAwardDes(int index)
        {
            int propId = this.lisAwardIDs[index];
            int iAwardNum = this.lisAwardNums[index];
            return BY_PropManage.GetPropName(propId) + "X" + iAwardNum;
        }
    }

    [System.Serializable]
    public class TimeIntervalAttri
    {
        public string szStartTime;
        public string szEndTime; 
    }
}
