/*
 * Loads room definitions from roomCof.xml and answers per-room queries by room ID. LoadConfig
 * turns each tab-separated line into a RoomAttribute and appends it to BY_ConfGameData.
 * ParseConfig then indexes that list into a static dictionary, so the two must run in that order.
 * Getters return -1, an empty string or false for unknown rooms. GetEnterMinGunBet also consults
 * BY_SpeedMatchProfile, and GetMaxGunBet reads BY_GlobalData instead of the room data.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Happy_BuYu.Data;
using Sdk;

namespace Happy_BuYu.GlobalVO
{
    public class BY_RoomProfiles
    {
        const string TAG = "BY_RoomProfiles ";
        private static Dictionary<int, RoomAttribute> m_dicRoomAttri = new Dictionary<int, RoomAttribute>();
        /// <summary>
        /// Clears first so a reparse replaces the rooms. Each ID is logged before its Add, and a
        /// repeated room ID makes Dictionary.Add throw ArgumentException after the earlier rooms
        /// are already in.
        /// </summary>
        public static bool ParseConfig(BY_ConfGameData data)
        {
            m_dicRoomAttri.Clear();     

            //读取并配置
            foreach (RoomAttribute attri in data.m_lisRoomConfData)
            {
                CPrint.printString(TAG + "读取加入房间id=" + attri.m_iRoomID);
                m_dicRoomAttri.Add(attri.m_iRoomID, attri);
            }
            return true;
        }

        public static RoomAttribute GetRoomAttri(int iRoomID)
        {
            if (m_dicRoomAttri.ContainsKey(iRoomID))
            {
                return m_dicRoomAttri[iRoomID];
            }
            return null;
        }

        public static int GetMinGunBet(int iRoomID)
        {
            if (m_dicRoomAttri.ContainsKey(iRoomID))
            {
                return m_dicRoomAttri[iRoomID].m_minBet;
            }
            return -1;
        }

        /// <summary>
        /// A speed-match entry for this ID takes priority, and its iGunMinBet is returned even if
        /// the room also exists here. Otherwise the room's m_minBet is returned, and -1 when
        /// neither source knows the ID.
        /// </summary>
        public static int GetEnterMinGunBet(int iRoomID)
        {
            speedMatchAttri attri = BY_SpeedMatchProfile.GetSpeedMatchAttrByRoomType(iRoomID);
            if(attri == null)
            {
                if (m_dicRoomAttri.ContainsKey(iRoomID))
                {
                    return m_dicRoomAttri[iRoomID].m_minBet;
                }
            }
            else
            {
                return attri.iGunMinBet;
            }
            return -1;
        }

        public static int GetMaxGunBet(int iRoomID)
        {
            // iRoomID is not used: the last element of BY_GlobalData.m_allBet is the maximum for
            // every room, and an empty array throws IndexOutOfRangeException.
            return BY_GlobalData.m_allBet[BY_GlobalData.m_allBet.Length - 1];
        }

        public static int GetRecommendationGoldMin(int iRoomID)
        {
            if (m_dicRoomAttri.ContainsKey(iRoomID))
            {
                return m_dicRoomAttri[iRoomID].m_iRecommendationGoldMin;
            }
            return -1;
        }

        public static int GetInitiativeGoldMin(int iRoomID)
        {
            if (m_dicRoomAttri.ContainsKey(iRoomID))
            {
                return m_dicRoomAttri[iRoomID].m_iInitiativeGoldMin;
            }
            return -1;
        }

        public static int GetInitiativeGoldMax(int iRoomID)
        {
            if (m_dicRoomAttri.ContainsKey(iRoomID))
            {
                return m_dicRoomAttri[iRoomID].m_iInitiativeGoldMax;
            }
            return -1;
        }

        public static string GetRoomName(int iRoomID)
        {
            if (m_dicRoomAttri.ContainsKey(iRoomID))
            {
                // The stored key is translated through TextLib on each call.
                return TextLib.GetText(m_dicRoomAttri[iRoomID].m_strRoomName);
            }
            return string.Empty;
        }

        /// <summary>
        /// Joins the translated names of all rooms with no separator, in dictionary enumeration
        /// order.
        /// </summary>
        public static string GetRoomProUseAllText()
        {
            string textAll = string.Empty;
            foreach (var item in m_dicRoomAttri)
            {
                textAll += TextLib.GetText(item.Value.m_strRoomName); 
            }
            return textAll;
        }
		

        public static string GetNamePicNum(int iRoomID)
        {
            if (m_dicRoomAttri.ContainsKey(iRoomID))
            {
                return m_dicRoomAttri[iRoomID].namePicNum;
            }
            return string.Empty;
        }

        public static bool IsOpen(int iRoomID)
        {
            if (m_dicRoomAttri.ContainsKey(iRoomID))
            {
                // Only a configured value of exactly 1 counts as open; unknown rooms are closed.
                return m_dicRoomAttri[iRoomID].m_isOpen == 1;
            }
            return false;
        }

        public static void LoadConfig(Utilities.ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
        {
            string strPath = string.Empty;

            strPath = System.IO.File.ReadAllText(UnityEngine.Application.dataPath + "/Games_Resource/BY/Common/config/roomCof.xml");//加载配置文件

            m_pConfReader.LoadStr(strPath); int i1 = 0;

            // Reads index_1 through index_100, skipping absent keys; later indexes are never read.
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
                RoomAttribute roomAttri = new RoomAttribute();
                roomAttri.InitByConfig(list_Info);
                // Appends without clearing, so loading twice into one data object creates
                // duplicate IDs that make ParseConfig throw.
                m_ConfGameData.m_lisRoomConfData.Add(roomAttri);
            }


        }
    }

    [Serializable]
    public class RoomAttribute
    {
        public int m_iRoomID;
        public string m_strRoomName;
        public int m_minBet;
        public int m_iRecommendationGoldMin;
        public int m_iInitiativeGoldMin;
        public int m_iInitiativeGoldMax;
        public List<int> m_lisRoomFishID = new List<int>();
       public List<int> m_listAwardFishID = new List<int>();
        public int m_isOpen;
        public string namePicNum;

        public RoomAttribute()
        {

        }

        /// <summary>
        /// Needs at least 11 columns (indexes up to 10). Column 1 is not read, and the name key
        /// comes from column 10. A null or empty list returns early and leaves the defaults.
        /// </summary>
        public void InitByConfig(List<string> list_Info)
        {
            if (list_Info == null || list_Info.Count <= 0)
            {
                return;
            }

            m_iRoomID = int.Parse(list_Info[0]);
            m_minBet = int.Parse(list_Info[2]);
            m_iRecommendationGoldMin = int.Parse(list_Info[3]);
            m_iInitiativeGoldMin = int.Parse(list_Info[4]);
            m_iInitiativeGoldMax = int.Parse(list_Info[5]);
            // Columns 6 and 7 hold fish IDs separated by |, which are converted into the two
            // lists.
            ext<int>.ArrToList(Tools.splitStrToIntArr(list_Info[6], "|", true), ref m_lisRoomFishID);
            ext<int>.ArrToList(Tools.splitStrToIntArr(list_Info[7], "|", true), ref m_listAwardFishID);
            m_isOpen = int.Parse(list_Info[8]);
            namePicNum = list_Info[9];
            m_strRoomName = list_Info[10];
        }
    }
}
