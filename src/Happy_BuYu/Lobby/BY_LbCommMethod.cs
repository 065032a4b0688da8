using System;
using PokerCommon.Util;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Lobby helpers shared by the lobby scene and the scenes it hands over to.
    /// </summary>
    public class BY_LbCommMethod
    {
        private const string TAG = "BY_LbCommMethod ";

        /// <summary>
        /// 离开大厅: drops the lobby's pending web requests and closes the room-list link, which
        /// the choose-room panel opens again when it is shown.
        /// </summary>
        public static void LeaveLobby()
        {
            CPrint.printString(TAG + "LeaveLobby()");
            BY_LbHttpMsgReq.ClearReqMsg();
            DispatcherUtil.DestorySocketDispatcher(BY_LBGlobalParam.m_strRoomListKey);
        }

        /// <summary>
        /// Server time in Unix seconds as local time.
        /// </summary>
        public static DateTime GetNoralTime(int iServerTime)
        {
            DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return dtStart.AddSeconds(iServerTime).ToLocalTime();
        }
    }
}
