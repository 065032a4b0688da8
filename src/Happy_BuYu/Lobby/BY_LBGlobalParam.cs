/*
 * Holds lobby-wide state for the client: mostly static fields read and written by other lobby
 * code, plus enums for award, blue-diamond, error-code and match-state values. The two string keys
 * select the socket dispatchers that BY_LbRoomCommand and BY_LbMessageCommand send on. The one
 * instance array, m_cRoomNums, receives the per-table player counts that BY_LbRoomCommand unpacks
 * from room server replies.
 */
using PokerCommon.Model.GlobalData;
using PokerUtil;
using System.Collections.Generic;
using System;
using PokerCommon;

namespace Happy_BuYu.Lobby
{
    public class BY_LBGlobalParam : FactoryGlobalParams
    {
        public static int m_iUserInfoStep = 0;

        public static List<FriendInfoDetail>  m_listFriendInfo = new List<FriendInfoDetail>();
        public static DateTime m_dtFirendPercent = new DateTime();
        public static int m_iRecoverSpeed = 999;
        public static DateTime m_dtCollectEnd = new DateTime();
        public static int m_iFriendNum = 0;
        public static int m_iRecoverCost;
        public static int USER_INFO_STEPS = 0;
        public static int m_iInitShowType = 4;
        public static bool m_bCallAuthenRes = false;
        public static List<NoticeContent> m_listNoticeContent = new List<NoticeContent>();
        public static int m_iMaxGunBet = 10000;
        public static int m_iInfullNumRate = 100;
        public static int m_iCollectOrResearch = 0;
        public static int m_iCallChargeFlag;
        public static int m_iIosReviewFlag = 0;
       
        public enum BlueDiamondAwardType
        {
            NONE = 0,
            NOVICE_PACK = 1,
            LUXURY_PACK = 2,
            YEAR_PACK = 3,
            DAILY_PACK = 4,
            GROW_PACK = 5
        }

        public string m_strIOSInfullKey = string.Empty;
        /// <summary>
        /// Sets the length of m_cRoomNums when an instance is created, and caps how many table
        /// counts BY_LbRoomCommand writes into it. Changing it later does not resize arrays that
        /// already exist.
        /// </summary>
        public static int m_iRoomDetailTables = 50;//房间详细桌子
        /// <summary>
        /// Holds the player count for each table. BY_LbRoomCommand fills it from the table-status
        /// reply, taking two 4-bit counts from each received byte.
        /// </summary>
        public sbyte[] m_cRoomNums = new sbyte[m_iRoomDetailTables];
        /// <summary>
        /// Dispatcher key for the room server connection. The message server connection uses
        /// m_strMessageListKey instead.
        /// </summary>
        public static string m_strRoomListKey = "roomListKey";
        public static string m_strMessageListKey = "messageListKey";
        public BY_LBGlobalParam()
        {
        
        }
        public enum AwardType
        {
            MONEY = 0,
            PROP = 1,
            EQUIPMENT = 2,
            DIAMOND = 3,
            INTEGRAL = 4,
            CALL_CHARGE = 5,
            TICKET = 6
        }
        public enum LbBlueDiamondType
        {
            NONE =0,
            COMMON = 1,
            YEAR = 2,
            LUXURY = 3,
            YEAR_LUXURY = 4
        }
        public enum BaseErrorCode
        {
            BATTERY_EXPIRED = 93,
            MAINTANCE = 94,
            VERSION_OLD = 95,
            VERSION_EXPIRED = 96,
            TOKEN_EXPIRY = 97,
            COMMON_ERROR = 98,
            SYSTEM_ERROR = 99,
            IosPay_Error = 100,
            WX_BanFun = 101//微信绑定被封禁
        }
        /// <summary>
        /// MATCH_NOTICE_TODAY is the value BY_LbMessageCommand matches when it picks a
        /// running-light entry to replay.
        /// </summary>
        public enum LbMatchState
        {
            NONE = -1,
            OFF_SEASON = 0,
            MATCH_NOTICE_TODAY = 1,
            MATCH_NOTICE = 2,
            IN_MATCH = 3
        }
    }
}
