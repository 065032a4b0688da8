/*
 * Singleton that handles the login scene's lobby HTTP replies. CreateInstance builds it once, and
 * ReleaseInstance clears the static so the next CreateInstance builds a new one. HandleNetMsg
 * sends good replies by request type to the version-check and login handlers. HandleInsideMsg
 * turns link failures and refusals into HandleReqFail or HandleBaseError. Every handled path first
 * calls BY_LbHttpMsgReq.GetMsgRes with the request type. A passed version check shows the login
 * buttons, and a good login stores the user and fish-room servers in static holders, then enters
 * the lobby.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Login;
using PokerCommon.Net.Interface;
using PokerCommon.Util;
using PokerUtil;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Handles the login scene's lobby web replies: device active (1), version check (2) and user
    /// login (3), and the link and base errors of those requests.
    /// </summary>
    public class BY_LoginMainMediator : PokerCommon.MsgIntercept.Interface.IGameLogicMediator
    {
        private const string TAG = "BY_LoginMainMediator ";

        /// <summary> HTTP request types sent from the login scene (BY_LbHttpMsgReq) </summary>
        private const int MSG_ACTIVE = 1;
        private const int MSG_VERSION_CHECK = 2;
        private const int MSG_USER_LOGIN = 3;

        /// <summary>
        /// Set while the game downloads its package inside the login scene: the login panel then
        /// checks the version without fetching the config, and its login does not wait for one.
        /// </summary>
        public static bool isInGameDownloadPackage = false;

        public BY_LoginMain m_pLoginMain;

        private BY_LoginMainMediator(BY_LoginMain pLoginMain)
        {
            m_pLoginMain = pLoginMain;
        }

        private static BY_LoginMainMediator g_sLoginMainMediator = null;
        public static BY_LoginMainMediator Instance { get { return g_sLoginMainMediator; } }

        public static BY_LoginMainMediator CreateInstance(BY_LoginMain pLoginMain)
        {
            // Later calls return the existing instance and ignore their argument.
            if (null == g_sLoginMainMediator)
            {
                g_sLoginMainMediator = new BY_LoginMainMediator(pLoginMain);
            }
            return g_sLoginMainMediator;
        }

        public static void ReleaseInstance()
        {
            // Only the static reference is dropped, so Instance returns null until CreateInstance
            // runs again.
            g_sLoginMainMediator = null;
        }

        public void UpdateFiftyMs()
        {
        }

        public void HandleInsideMsg(string strMsgType, System.Object msgContent)
        {
            if (CPrint.isPrint) Debug.Log(TAG + "HandleInsideMsg() strMsgType=" + strMsgType);

            switch (strMsgType)
            {
                case SocketStatusInfo.SOCKET_NOT_LINK:
                case SocketStatusInfo.SOCKET_ERROR:
                    {
                        // Content that is not a SocketDetailInfo is ignored, and GetMsgRes is not
                        // called for it.
                        SocketDetailInfo socketDetailInfo = msgContent as SocketDetailInfo;
                        if (null == socketDetailInfo)
                        {
                            break;
                        }
                        // Called on failure too, with the request type cast to byte, just as on
                        // the success path.
                        BY_LbHttpMsgReq.GetMsgRes((byte)socketDetailInfo.reqType);
                        String reqText = TAG + String.Format("reqType={0},status={1},error={2}"
                                                             , Sdk.Tools.IntTo0xStr(socketDetailInfo.reqType)
                                                             , socketDetailInfo.reqHttpStatus
                                                             , socketDetailInfo.errorContent);
                        if (CPrint.isPrint) Debug.LogError(reqText);
                        GameLog.Log_Net(reqText);
                        // Both link states give the same alert. HandleReqFail picks the follow-up
                        // by request type.
                        HandleReqFail(socketDetailInfo.reqType, TextLib.GetText("alert_047"));
                    }
                    break;
                case BaseErrorInfo.BASE_ERROR_INFO:
                    {
                        BaseErrorInfo ei = msgContent as BaseErrorInfo;
                        if (null == ei)
                        {
                            break;
                        }
                        BY_LbHttpMsgReq.GetMsgRes((byte)ei.reqType);
                        HandleBaseError(ei);
                    }
                    break;
            }
        }

        public void HandleNetMsg(int iMsgType, byte[] pMsg, int iLen, string strSocketDispatcherKey)
        {
            CPrint.printString(TAG + "HandleNetMsg() 网络请求回调msgType=" + Sdk.Tools.IntTo0xStr(iMsgType));

            // A reply for another dispatcher key returns before GetMsgRes, so it is left alone.
            if (strSocketDispatcherKey != GDUtil.globalParams.m_strKey)
            {
                return;
            }
            BY_LbHttpMsgReq.GetMsgRes((byte)iMsgType);

            switch (iMsgType)
            {
                case MSG_ACTIVE:
                    // The device-active reply needs nothing more.
                    break;
                case MSG_VERSION_CHECK:
                    HandleVersionCheckRes(pMsg);
                    break;
                case MSG_USER_LOGIN:
                    HandleUserLoginRes(pMsg);
                    break;
            }
        }

        /// <summary>
        /// 版本校验返回: the login buttons show.
        /// </summary>
        private void HandleVersionCheckRes(byte[] pMsg)
        {
            VersionCheckResDef res = XConvert.ToObject<VersionCheckResDef>(pMsg);
            CPrint.printString(TAG + "版本校验返回 iResult=" + res.iResult);
            // Any non-zero result is shown as an outdated version. Confirming that alert runs the
            // check again.
            if (res.iResult != 0)
            {
                HandleReqFail(MSG_VERSION_CHECK, TextLib.GetText("login_version_old"));
                return;
            }
            if (UI_LoginBase.self != null)
            {
                UI_LoginBase.self.StartShowLogin();
            }
        }

        /// <summary>
        /// 用户登陆返回: keeps the user and the fish-room servers, then enters the lobby.
        /// </summary>
        private void HandleUserLoginRes(byte[] pMsg)
        {
            // index is moved on by each ToObject call, so the server records are read one after
            // another behind the reply.
            int index = 0;
            UserLoginResDef res = XConvert.ToObject<UserLoginResDef>(pMsg, ref index);
            CPrint.printString(TAG + "用户登陆返回 iResult=" + res.iResult + ",iUserID=" + res.iUserID + ",iLobbyServerNum=" + res.iLobbyServerNum);
            if (res.iResult != 0)
            {
                HandleReqFail(MSG_USER_LOGIN, TextLib.GetText("login_fail"));
                return;
            }

            BY_GlobalData.m_iUserId = res.iUserID;
            BY_GlobalData.m_szUserToken = res.szUserToken;
            // The id and token are kept in both holders, so the lobby code and the center-server
            // code see the same user.
            BY_CenterServerManage.m_iUserId = res.iUserID;
            BY_CenterServerManage.m_szUserToken = res.szUserToken;
            // The guest account is kept on the device, so the next guest login is the same user.
            if (BY_GlobalData.IsGuest())
            {
                PlayerPrefs.SetInt("GuestId", res.iUserID);
                PlayerPrefs.Save();
            }

            // Cleared first, so a second login does not keep the previous servers.
            BY_CenterServerManage.m_mapFishLobbyInfo.Clear();
            for (int i = 0; i < res.iLobbyServerNum; i++)
            {
                LobbyServerInfoDef server = XConvert.ToObject<LobbyServerInfoDef>(pMsg, ref index);
                FishLobbyInfoDef info = new FishLobbyInfoDef();
                info.szServerIp = server.szServerIp;
                info.iServerId = server.iServerId;
                info.iServerPort = server.iServerPort;
                info.szIntranetIp = server.szIntranetIp;
                info.iIntranetPort = server.iIntranetPort;
                info.iRoomId = server.iRoomId;
                info.iMinMoneyLimit = server.iMinMoneyLimit;
                info.iMaxMoneyLimit = server.iMaxMoneyLimit;
                info.sChecked = server.sChecked;
                info.szVipType = server.szVipType;
                info.sIfFreeRoom = server.sIfFreeRoom;
                info.iBasePoint = server.iBasePoint;
                info.iBegineTime = server.iBegineTime;
                info.iEndTime = server.iEndTime;
                info.sRoomOnLineNum = server.sRoomOnLineNum;
                // Servers are grouped by sIfFreeRoom. For example, three servers with values 0, 1,
                // 0 give a list of two under 0 and a list of one under 1.
                if (!BY_CenterServerManage.m_mapFishLobbyInfo.ContainsKey(info.sIfFreeRoom))
                {
                    BY_CenterServerManage.m_mapFishLobbyInfo[info.sIfFreeRoom] = new List<FishLobbyInfoDef>();
                }
                BY_CenterServerManage.m_mapFishLobbyInfo[info.sIfFreeRoom].Add(info);
            }

            // Set before EnterLobby, so the lobby already sees a finished login.
            BY_GlobalData.g_bLoginSuccess = true;
            if (UI_LoginBase.self != null)
            {
                UI_LoginBase.self.SetLoginJalberoFailCount0();
            }
            // This static call runs even when the login panel is gone.
            UI_LoginBase.EnterLobby();
        }

        /// <summary>
        /// A refused request (the first reply byte is 0xff). The version-check refusals stop
        /// the game; any other lets the player try again.
        /// </summary>
        private void HandleBaseError(BaseErrorInfo ei)
        {
            // With no data the code is 0, which is handled like any other code.
            int iErrorCode = GetBaseErrorCode(ei.data);
            CPrint.printString(TAG + "baseErrorInfo reqType=" + ei.reqType + ",errorCode=" + iErrorCode);
            switch (iErrorCode)
            {
                case (int)BY_LBGlobalParam.BaseErrorCode.MAINTANCE:
                    // The confirm callback is BY_LoginMain.QuitGame, so the player can only leave
                    // the game.
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("login_maintance"), TextLib.GetText("alert_001"),
                        BY_LoginMain.QuitGame, false, null, 0, null, 1);
                    break;
                case (int)BY_LBGlobalParam.BaseErrorCode.VERSION_OLD:
                case (int)BY_LBGlobalParam.BaseErrorCode.VERSION_EXPIRED:
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("login_version_old"), TextLib.GetText("alert_001"),
                        BY_LoginMain.QuitGame, false, null, 0, null, 1);
                    break;
                case (int)BY_LBGlobalParam.BaseErrorCode.TOKEN_EXPIRY:
                    // An expired token goes through the normal failure path, with its own text.
                    HandleReqFail(ei.reqType, TextLib.GetText("alert_466"));
                    break;
                default:
                    HandleReqFail(ei.reqType, TextLib.GetText("login_fail"));
                    break;
            }
        }

        /// <summary>
        /// Shows why a request failed. A failed version check is sent again on confirm; a failed
        /// login gives the login buttons back. The device-active report is only logged.
        /// </summary>
        private void HandleReqFail(int reqType, string content)
        {
            switch (reqType)
            {
                // A failed device-active report shows no alert.
                case MSG_ACTIVE:
                    break;
                case MSG_VERSION_CHECK:
                    // On confirm, CallBack_RetryCheckVer starts the version check again.
                    BY_AlertPanel.m_instance.Display(content, TextLib.GetText("alert_001"), CallBack_RetryCheckVer);
                    break;
                case MSG_USER_LOGIN:
                    if (UI_LoginBase.self != null)
                    {
                        // The login state is reset and the failure is counted, so the player can
                        // try again.
                        UI_LoginBase.self.m_bLoginSucess = false;
                        UI_LoginBase.self.SetState_LoginJalberoUser(false);
                        UI_LoginBase.self.DoLoginFailCount_Jalbero();
                    }
                    BY_AlertPanel.m_instance.Display(content, TextLib.GetText("alert_001"));
                    break;
                default:
                    BY_AlertPanel.m_instance.Display(content, TextLib.GetText("alert_001"));
                    break;
            }
        }

        /// <summary>
        /// The refusal's error code (BY_LBGlobalParam.BaseErrorCode).
        /// </summary>
        private static int GetBaseErrorCode(byte[] data)
        {
            if (data == null)
            {
                return 0;
            }
            // The data is read as a CommonRes, and only iErrorCode is used.
            CommonRes commonRes = XConvert.ToObject<CommonRes>(data);
            return commonRes.iErrorCode;
        }

        private void CallBack_RetryCheckVer()
        {
            if (UI_LoginBase.self != null)
            {
                // Does nothing if the login panel is gone by the time the alert is confirmed.
                UI_LoginBase.self.StartCheckVer();
            }
        }
    }
}
