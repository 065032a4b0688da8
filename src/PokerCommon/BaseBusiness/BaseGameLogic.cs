/*
 * Turns binary server messages for a seated table game into updates of the shared records
 * GDUtil.myPlay, GDUtil.tableItem and GDUtil.globalParams, and into string-keyed internal messages
 * sent through InsideMsgUtil. HandleNetMsg switches on the message type and passes the payload to
 * a virtual handler, which decodes structs with XConvert, swaps multi-byte integers out of network
 * order and raises the event constants declared at the top of the class. Players are held twice:
 * m_ArrSPlayers is indexed by server seat and m_ArrCPlayers by client seat. The client array is
 * rebuilt from the server array through DealPlayerDataUtil.SChangeC, and player-info notices
 * compare it before and after to announce arrivals and departures. The authentication response
 * fills the local player's record, including the user id that later handlers compare against, and
 * a one-shot four-second timer spaces speed-test probes for the local seat.
 */
using System;
using System.Collections.Generic;
using Happy_BuYu.Game;
using PokerCommon.Model;
using PokerCommon.Model.GlobalData;
using PokerCommon.Model.Msg;
using PokerCommon.MsgIntercept.Interface;
using PokerCommon.Util;
using Sdk;
using PokerUtil;
using System.Net;
using UnityEngine;
using System.Timers;

namespace PokerCommon.BaseBusiness
{
    /// <summary>
    /// Every handler is virtual, so a subclass can override a single message type and still call
    /// the base parsing for the rest.
    /// </summary>
    public class BaseGameLogic : IGameLogicCommand
    {
        /// <summary>
        /// Prefix for the log lines that are guarded by CPrint.isPrint.
        /// </summary>
        private const string TAG = "BaseGameLogic ";

        /// <summary>
        /// 登陆验证失败
        /// </summary>
        public const string LOGIN_AUTHENTICATION_ERROR = "loginAuthencationError";

        /// <summary>
        /// 登陆验证通过
        /// </summary>
        public const string LOGIN_AUTHENTICATION_SUCCESS = "loginAuthencationSuccess";

        /// <summary>
        /// Raised after LOGIN_AUTHENTICATION_ERROR for every failed login, carrying only the raw
        /// result byte.
        /// </summary>
        public const string LOGIN_AUTHENTICATION_ERROR_DETAIL = "loginAuthencationErrorDetail";

        /// <summary>
        /// Raised only for the EER_EXIST login result, with an int array holding the centre server
        /// id and then the game server id.
        /// </summary>
        public const string LOGIN_CLIP_ROOM = "loginClipRoom";

        /// <summary>
        /// PLAYER_ADD and PLAYER_REMOVE carry a client seat index, that is, a position in
        /// m_ArrCPlayers.
        /// </summary>
        public const string PLAYER_ADD = "playerAddCommand";

        public const string PLAYER_REMOVE = "playerRemoveCommand";

        /// <summary>
        /// The _SERVER variants carry the server seat index (m_iTableNumExtra) of the same player,
        /// so listeners get both views of one change.
        /// </summary>
        public const string PLAYER_ADD_SERVER = "playerAddServerCommand";

        public const string PLAYER_REMOVE_SERVER = "playerRemoveServerCommand";

        /// <summary>
        /// The payload is usually an object[] of alert text and kick type, but DBERROR also sends
        /// it once with an empty string.
        /// </summary>
        public const string KICK_OUT_SERVER_MSG_COMMAND = "kickOutServrMsgCommand";

        public const string NOT_CENTER_SERVER_NUM = "notCenterServerNum";

        public const string USER_SITDOWN_ERROR = "userSitDownError";

        public const string USER_SITDOWN_SUCCESS = "userSitDownSuccess";

        /// <summary>
        /// Raised after a measured delay is stored, with the server seat whose delay changed.
        /// </summary>
        public const string TEST_SPEED_REFUSE = "testSpeedRefuse";

        /// <summary>
        /// Raised for every escape notice, whether or not a seat matched, with the seat byte taken
        /// from the message.
        /// </summary>
        public const string ESCAPE_NOTICE_MSG = "escapeNoticeMsg";

        // Link status names as BY_SimpleMsgDispatchCenter passes them on.
        public const string SOCKET_LINK_SUCCESS = PokerCommon.Net.Interface.SocketStatusInfo.SOCKET_LINK_SUCCESS;

        public const string SOCKET_NOT_LINK = PokerCommon.Net.Interface.SocketStatusInfo.SOCKET_NOT_LINK;

        public const string SOCKET_ERROR = PokerCommon.Net.Interface.SocketStatusInfo.SOCKET_ERROR;

        public const string BULL_MESSAGE = InsideMsgType.BULL_MESSAGE;

        /// <summary>
        /// Sent by BY_GameMain once the scene's assets are loaded.
        /// </summary>
        public const string RESOURECE_SUCCESS = "resourceSuccess";

        /// <summary>
        /// Set once the local player's own record has been filled from a player-info notice, after
        /// which InitPlayInfo leaves that record alone; nothing in this class clears it again.
        /// </summary>
        private bool m_bInitMyPlayData;

        /// <summary>
        /// One-shot delay between a speed result for the local seat and the next probe sent by
        /// sendTestMsg.
        /// </summary>
        Timer time = new Timer(4000);

        public BaseGameLogic()
        {
			// With AutoReset false, each Start fires Elapsed once; setting Enabled and then
			// calling Stop leaves the timer idle until HandleTestNetRes starts it. Elapsed runs on
			// a thread-pool thread, not on Unity's main thread.
			time.AutoReset = false;
			time.Enabled = true;
			time.Elapsed += new ElapsedEventHandler(sendTestMsg);
			time.Stop();
		}

        /// <summary>
        /// Static, so it is shared by every instance; each authentication response resets it to
        /// false and sets it true only on ERR_NO_ERR.
        /// </summary>
        public static bool isLogicGameSussess = false;

        public virtual void HandleNetMsg(int bMsgType, byte[] pMsg, int iLen, string strSocketDispatcherKey)
        {
            // Types with no case fall through to default and are ignored; the dispatcher key
            // argument is not used by any branch here.
            switch (bMsgType)
            {
                case MSG_TYPE.S2U_LOGIN_AUTHENTICATION_RES:
                    HandleAuthenRes(pMsg, iLen);
                    break;
                case MSG_TYPE.S2U_ESCAPE_NOTICE:
                    HandleEscapeNotice(pMsg, iLen);
                    break;
                case MSG_TYPE.S2U_KICK_OUT_SERVER_MSG:
                    HandleKickOutServerMsg(pMsg, iLen);
                    break;
                case MSG_TYPE.S2U_MIDDLE_SERVER_NUMBER_RES:
                    HandleMiddleServerNumRes(pMsg, iLen);
                    break;
                case MSG_TYPE.S2U_PLAYER_INFO_NOTICE:
                    HandlePlayerInfoNotice(pMsg, iLen);
                    break;
                case MSG_TYPE.S2U_READY_NOTICE:
                    HandleReadyNotice(pMsg, iLen);
                    break;
                case MSG_TYPE.S2U_SITDOWN_RES:
                    HandleSitdownRes(pMsg, iLen);
                    break;
                case MSG_TYPE.S2U_TEST_NET_RES:
                    HandleTestNetRes(pMsg, iLen);
                    break;
                case MSG_TYPE.S2U_ITEM_INFO_RES:
                    HandleUserPropInfoRes(pMsg, iLen);
                    break;
				// The bull notice is decoded without byte swapping and forwarded unchanged as an
				// internal BULL_MESSAGE on the main socket key.
				case MSG_TYPE.S2U_BULL_NOTICE:
					BullNotice bullNoticeMsgData = XConvert.ToObject<BullNotice>(pMsg);
					Debug.Log("BaseGameLogic HandleGameLogic");
					InsideMsgUtil.SendInsideMsg(InsideMsgType.BULL_MESSAGE, bullNoticeMsgData,GDUtil.globalParams.m_strKey);
					break;
                default:
                    break;
            }
        }

        public virtual void HandleAuthenRes(byte[] pMsg, int iLen)
        {
            if (CPrint.isPrint)
            {
                Debug.Log(TAG + "0xE8 登陆验证响应，time=" + Tools.NowFormatStr());
            }
            // Integer fields arrive in network byte order. HostToNetworkOrder reverses the bytes
            // on a little-endian host, and that same swap restores host order; single-byte and
            // string fields are copied as they are.
            AuthenResBaseDef authenResMsgData = XConvert.ToObject<AuthenResBaseDef>(pMsg);
            // The local player and table records are overwritten before cResult is checked, so a
            // failed login still replaces their contents.
            FactoryPlayerNode myPlayNode = GDUtil.myPlay;
            myPlayNode.m_iUserID = IPAddress.HostToNetworkOrder(authenResMsgData.PlayerInfo.iUserID);
            myPlayNode.m_strNickName = authenResMsgData.PlayerInfo.szNickName;
            myPlayNode.m_iVipType = authenResMsgData.PlayerInfo.cVipType;
            myPlayNode.m_iIconNum = authenResMsgData.PlayerInfo.cIconNum;
            myPlayNode.m_iSeeTableNumExtra = authenResMsgData.PlayerInfo.cSeeTableNumExtra;
            myPlayNode.m_iIfReady = authenResMsgData.PlayerInfo.cIfReady;
            myPlayNode.m_iAreaID = IPAddress.HostToNetworkOrder(authenResMsgData.PlayerInfo.iAreaID);
            myPlayNode.m_strAreaName = authenResMsgData.PlayerInfo.szAreaName;
            myPlayNode.m_iLoginType = authenResMsgData.PlayerInfo.cLoginType;
            myPlayNode.m_iAmount = IPAddress.HostToNetworkOrder(authenResMsgData.PlayerInfo.iAmount);
            myPlayNode.m_iMoney = IPAddress.HostToNetworkOrder(authenResMsgData.PlayerInfo.iMoney);
            myPlayNode.m_iTableNum = authenResMsgData.PlayerInfo.cTableNum;
            myPlayNode.m_iTableNumExtra = authenResMsgData.PlayerInfo.cTableNumExtra;
            myPlayNode.m_iWinNum = IPAddress.HostToNetworkOrder(authenResMsgData.PlayerInfo.iWinNum);
            myPlayNode.m_iLostNum = IPAddress.HostToNetworkOrder(authenResMsgData.PlayerInfo.iLostNum);
            myPlayNode.m_iIntegral = IPAddress.HostToNetworkOrder(authenResMsgData.PlayerInfo.iIntegral);
            myPlayNode.m_iExpTime = IPAddress.HostToNetworkOrder(authenResMsgData.PlayerInfo.iExpTime);


            myPlayNode.m_iBuffA0 = IPAddress.HostToNetworkOrder(authenResMsgData.PlayerInfo.iBuffA0);
            myPlayNode.m_iBuffA1 = IPAddress.HostToNetworkOrder(authenResMsgData.PlayerInfo.iBuffA1);
            myPlayNode.m_iBuffA2 = IPAddress.HostToNetworkOrder(authenResMsgData.PlayerInfo.iBuffA2);
            myPlayNode.m_iBuffB0 = IPAddress.HostToNetworkOrder(authenResMsgData.PlayerInfo.iBuffB0);
            myPlayNode.m_iBuffB1 = IPAddress.HostToNetworkOrder(authenResMsgData.PlayerInfo.iBuffB1);
            myPlayNode.m_iBuffB2 = IPAddress.HostToNetworkOrder(authenResMsgData.PlayerInfo.iBuffB2);

            myPlayNode.coupon = IPAddress.HostToNetworkOrder(authenResMsgData.coupon);

            // banMsgTime is swapped as a long and multiplied by 1000 before JavaTimeToUnityTime
            // converts it for the ban check.
            long banTimeLong = IPAddress.HostToNetworkOrder(authenResMsgData.banMsgTime);
            myPlayNode.banMsgTime = Tools.JavaTimeToUnityTime(banTimeLong * 1000);

            FactoryTableItem tableItemData = GDUtil.tableItem;
            tableItemData.m_iMinPoint = IPAddress.HostToNetworkOrder(authenResMsgData.iMinPoint);
            tableItemData.m_iMaxPoint = IPAddress.HostToNetworkOrder(authenResMsgData.iMaxPoint);
            tableItemData.m_iBasePoint = IPAddress.HostToNetworkOrder(authenResMsgData.iBasePoint);
            tableItemData.m_iMinTime = IPAddress.HostToNetworkOrder(authenResMsgData.iMinTime);
            tableItemData.m_iMaxTime = IPAddress.HostToNetworkOrder(authenResMsgData.iMaxTime);
            // These three identifiers are copied without a byte swap, unlike the neighbouring
            // fields.
            tableItemData.m_iServerID = authenResMsgData.iServerID;
            tableItemData.m_iCenterServerID = authenResMsgData.iCenterServerID;
            tableItemData.m_iGameType = authenResMsgData.iGameType;
            tableItemData.m_iServerTime = IPAddress.HostToNetworkOrder(authenResMsgData.iServerTime);
            tableItemData.m_iPropMaxNum = IPAddress.HostToNetworkOrder(authenResMsgData.iPropMaxNum);
            tableItemData.m_iIfChoiceMultiple = IPAddress.HostToNetworkOrder(authenResMsgData.iIfChoiceMultiple);


            if (CPrint.isPrint)
            {
                Debug.Log(TAG + "0xE8 登陆验证响应 result=" + authenResMsgData.cResult);
            }
            // Cleared first, so a failed attempt after an earlier success leaves the flag false.
            isLogicGameSussess = false;
            switch (authenResMsgData.cResult)
            {
                case (byte)AckCode.ERR_NO_ERR:
					isLogicGameSussess = true;
					InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_SUCCESS, null);
                    break;
                case (byte)AckCode.ERR_CHANGE_DRAGON:
                    // Each failure sends an object[] of localised text and the raw result byte; a
                    // few texts add a ",code=N" suffix to tell them apart.
                    InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_ERROR, new object[] { TextLib.GetText("alert_204") + ",code=5", authenResMsgData.cResult });
                    break;
                case (byte)AckCode.ERR_ILLEGAL:
                    InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_ERROR, new object[] { TextLib.GetText("alert_205"), authenResMsgData.cResult });
                    break;
                case (byte)AckCode.ERR_FIGURE:
                    InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_ERROR, new object[] { TextLib.GetText("alert_206"), authenResMsgData.cResult });
                    break;
                case (byte)AckCode.ERR_DB:
                    InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_ERROR, new object[] { TextLib.GetText("alert_207"), authenResMsgData.cResult });
                    break;
                case (byte)AckCode.ERR_BLOCKED:
                    InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_ERROR, new object[] { TextLib.GetText("alert_208"), authenResMsgData.cResult });
                    break;
                case (byte)AckCode.ERR_LOGIN:
                    InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_ERROR, new object[] { TextLib.GetText("alert_209"), authenResMsgData.cResult });
                    break;
                case (byte)AckCode.ERR_NO_IP:
                    InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_ERROR, new object[] { TextLib.GetText("alert_210"), authenResMsgData.cResult });
                    break;
                case (byte)AckCode.ERR_CLOSED:
                    InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_ERROR, new object[] { TextLib.GetText("alert_211"), authenResMsgData.cResult });
                    break;
                case (byte)AckCode.ERR_NUM:
                    InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_ERROR, new object[] { TextLib.GetText("alert_212"), authenResMsgData.cResult });
                    break;
                case (byte)AckCode.ERR_USE:
                    InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_ERROR, new object[] { TextLib.GetText("alert_213"), authenResMsgData.cResult });
                    break;
                case (byte)AckCode.ERR_REPLACE:
                    InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_ERROR, new object[] { TextLib.GetText("alert_311"), authenResMsgData.cResult });
                    break;
                case (byte)AckCode.FAIL_TOKEN:
                    InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_ERROR, new object[] { TextLib.GetText("alert_042") + ",code=1", authenResMsgData.cResult });
                    break;
                // An existing session also raises LOGIN_CLIP_ROOM with the ids stored above; for
                // centre 3 and server 12 the payload is int[]{3, 12}.
                case (byte)AckCode.EER_EXIST:
                    InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_ERROR, new object[] { TextLib.GetText("alert_214"), authenResMsgData.cResult });
                    InsideMsgUtil.SendInsideMsg(LOGIN_CLIP_ROOM, new int[] { tableItemData.m_iCenterServerID, tableItemData.m_iServerID });
                    break;
                case (byte)AckCode.ERR_IP:
                    InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_ERROR, new object[] { TextLib.GetText("alert_215"), authenResMsgData.cResult });
                    break;
                case (byte)AckCode.ERR_VERI:
                    InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_ERROR, new object[] { TextLib.GetText("alert_216"), authenResMsgData.cResult });
                    break;
                case (byte)AckCode.ERR_REMOVE:
                    InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_ERROR, new object[] { TextLib.GetText("alert_211"), authenResMsgData.cResult });
                    break;
                default:
                    // An unknown code is formatted into alert_217, so the number appears in the
                    // text the user sees.
                    InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_ERROR, new object[] { TextLib.GetText("alert_217", authenResMsgData.cResult), authenResMsgData.cResult });
                    break;
            }
            // This runs after the switch, so listeners receive the text message before the bare
            // code.
            if (authenResMsgData.cResult != (byte)AckCode.ERR_NO_ERR)
            {
                InsideMsgUtil.SendInsideMsg(LOGIN_AUTHENTICATION_ERROR_DETAIL, authenResMsgData.cResult);
            }
        }

        public virtual void HandleEscapeNotice(byte[] pMsg, int iLen)
        {
            // Only the user id and expiry time are swapped; the seat byte is read directly.
            EscapeNoticeDef escapeMsgData = XConvert.ToObject<EscapeNoticeDef>(pMsg);
            escapeMsgData.iUserID = IPAddress.HostToNetworkOrder(escapeMsgData.iUserID);
            escapeMsgData.iExpTime = IPAddress.HostToNetworkOrder(escapeMsgData.iExpTime);
            // Searches the client seats for the escaping user; the first match is removed from
            // both seat arrays and the loop stops.
            FactoryPlayerNode[] cPlayers = GDUtil.tableItem.m_ArrCPlayers;
            int len = cPlayers.Length;
            for (int i = 0; i < len; i++)
            {
                if (cPlayers[i] == null)
                {
                    continue;
                }
                if (cPlayers[i].m_iUserID == escapeMsgData.iUserID)
                {
                    // Sent before the slots are cleared, with the client seat index i.
                    InsideMsgUtil.SendInsideMsg(PLAYER_REMOVE, i);
                    // The server slot is located through the player's own stored seat rather than
                    // the message's seat, and is skipped when that seat is out of range.
                    if (IsSeatIndex((int)cPlayers[i].m_iTableNumExtra))
                    {
                        GDUtil.tableItem.m_ArrSPlayers[cPlayers[i].m_iTableNumExtra] = null;
                    }
                    cPlayers[i] = null;
                    break;
                }
            }
            // Sent even when no seat matched the user id.
            InsideMsgUtil.SendInsideMsg(ESCAPE_NOTICE_MSG, (int)escapeMsgData.cTableNumExtra);
        }

        public virtual void HandleKickOutServerMsg(byte[] pMsg, int iLen)
        {
            KickOutServerDef kickOutServerMsgData = XConvert.ToObject<KickOutServerDef>(pMsg);
            string alertStr = string.Empty;
            // Each kick type maps to a localised alert. SELF and the default case put the type
            // byte into the text, and EXPCARD and EXPBULL pass fixed arguments.
            switch (kickOutServerMsgData.cType)
            {
                case (byte)KickType.NEXTDAY:
                    alertStr = TextLib.GetText("alert_283");
                    break;
                case (byte)KickType.CHANGE:
                    alertStr = TextLib.GetText("alert_284");
                    break;
                case (byte)KickType.EXPBOARD:
                    alertStr = TextLib.GetText("alert_285");
                    break;
                case (byte)KickType.BLOCKED:
                    alertStr = TextLib.GetText("alert_286");
                    break;
                case (byte)KickType.REPLACE:
                    alertStr = TextLib.GetText("alert_287");
                    break;
                case (byte)KickType.DBERROR:
                    alertStr = TextLib.GetText("alert_288");
                    // DBERROR notifies twice: first here with an empty string, then with the usual
                    // object[] after the switch. Listeners must therefore accept both payload
                    // shapes.
                    InsideMsgUtil.SendInsideMsg(KICK_OUT_SERVER_MSG_COMMAND, string.Empty);
                    break;
                case (byte)KickType.ERROR:
                    alertStr = TextLib.GetText("alert_288");
                    break;
                case (byte)KickType.SELF:
                    alertStr = TextLib.GetText("alert_289", kickOutServerMsgData.cType);
                    break;
                case (byte)KickType.OTHER:
                    alertStr = TextLib.GetText("alert_290");
                    break;
                case (byte)KickType.ROOMREFUSE:
                    alertStr = TextLib.GetText("alert_226");
                    break;
                case (byte)KickType.CLOSED:
                    alertStr = TextLib.GetText("alert_291");
                    break;
                case (byte)KickType.FAILE:
                    alertStr = TextLib.GetText("alert_004") + ",code=1";
                    break;
                case (byte)KickType.EXPCARD:
                    alertStr = TextLib.GetText("alert_310", "101");
                    break;
                case (byte)KickType.EXPBULL:
                    alertStr = TextLib.GetText("alert_310", "102");
                    break;
                default:
                    alertStr = TextLib.GetText("alert_229", kickOutServerMsgData.cType);
                    break;
            }
            // The payload is the alert text plus the raw kick type byte.
            InsideMsgUtil.SendInsideMsg(KICK_OUT_SERVER_MSG_COMMAND, new object[] { alertStr, kickOutServerMsgData.cType });
        }

        public virtual void HandleMiddleServerNumRes(byte[] pMsg, int iLen)
        {
            // iOffset is shared with UnpackMiddleServerNum, so the server records are read
            // starting right after the header.
            int iOffset = 0;
            MiddleSeverNumResDef middleSeverNumMsgData = XConvert.ToObject<MiddleSeverNumResDef>(
                pMsg, ref iOffset);
            if (CPrint.isPrint)
            {
                Debug.Log(TAG + "0xF0 向中心服务器获取游戏服务器（主端口）" + middleSeverNumMsgData.iSeverNum + "个，time=" + Tools.NowFormatStr());
            }
            // A count of zero and a negative count show different exit alerts through
            // BY_AlertPanel, and in both cases no reconnect is attempted.
            if (middleSeverNumMsgData.iSeverNum <= 0)
            {
                BY_GameGlobalParam gA = GDUtil.globalParams as BY_GameGlobalParam;
                if (CPrint.isPrint)
                {
                    Debug.LogError(TAG + "0xF0 向中心服务器获取游戏服务器（主端口）数量<=0 main key=" + gA.m_strKey);
                }
                if (middleSeverNumMsgData.iSeverNum == 0)
                {
                    BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_121"), null, true);
                }
                else
                {
                    BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_065"), null, true);
                }

            }
            else
            {
                UnpackMiddleServerNum(pMsg, middleSeverNumMsgData.iSeverNum, ref iOffset);
            }


        }

        /// <summary>
        /// Reads server records starting at iOffset, then reconnects the main socket to the first
        /// record, and the bull socket too when one is registered.
        /// </summary>
        private void UnpackMiddleServerNum(byte[] pMsg, int iMiddleNum, ref int iOffset)
        {

            FactoryGlobalParams globalParam = GDUtil.globalParams;
            // The break at the end of the body means only the first record is read. With
            // iMiddleNum of 3, records 2 and 3 stay unread and iOffset ends just after record 1.
            for (int i = 0; i < iMiddleNum; i++)
            {
                SeverInfoDef severInfoItem = XConvert.ToObject<SeverInfoDef>(pMsg, ref iOffset);
                string ipStr = severInfoItem.szServerIP;
                string ipIntraStr = severInfoItem.szServerIP2;
                // SetOnlyGameInfo stores the public and intranet address pairs; the connect calls
                // below read them back from globalParam.
                globalParam.SetOnlyGameInfo(ipStr, severInfoItem.sServerPort, ipIntraStr, severInfoItem.sIntranetServerPort);
                if (CPrint.isPrint)
                {
                    Debug.Log(TAG + "获得的游戏服（主端口）ip=" + globalParam.m_strIP + ",port=" + globalParam.m_iPort +
                           ",内网Ip=" + globalParam.m_strIntranetIP + ",内网Port=" + globalParam.m_iIntranetPort);
                    Debug.Log(TAG + "开始连接-主端口");
                }
                DispatcherUtil.GetDispatcher(globalParam.m_strKey).ChangeConnect(globalParam.m_strIP, globalParam.m_iPort, globalParam.m_strIntranetIP, globalParam.m_iIntranetPort);
                // The bull dispatcher uses the same hosts but its own ports, and is skipped when
                // no dispatcher is registered under m_strBullKey.
                if (DispatcherUtil.GetDispatcher(globalParam.m_strBullKey) != null)
                {
                    if (CPrint.isPrint)
                    {
                        Debug.Log(TAG + "开始连接-公告端口");
                    }
                    DispatcherUtil.GetDispatcher(globalParam.m_strBullKey).ChangeConnect(globalParam.m_strIP, globalParam.m_iBullPort, globalParam.m_strIntranetIP, globalParam.m_iIntranetBullPort);
                }
                break;
            }
        }

        public virtual void HandlePlayerInfoNotice(byte[] pMsg, int iLen)
        {
            if (CPrint.isPrint)
            {
                Debug.Log(TAG + "0xD0 玩家信息通知,time=" + Tools.NowFormatStr());
            }
            // The header is read first, then cPlayerNum player records, all from one running
            // offset.
            int iOffset = 0;
            PlayerInfoNoticeDef playerMsgData = XConvert.ToObject<PlayerInfoNoticeDef>(pMsg, ref iOffset);
            List<PlayerInfoResExtraDef> updatePlayerList = UnPackPlayerInfo(pMsg, playerMsgData.cPlayerNum, ref iOffset);

            // These snapshots start zero-filled. A user id of 0 marks an empty client seat, and
            // the stable arrays record the server seat of each occupant.
            int[] _preUserIconArr = new int[GDUtil.tableItem.GetMaxPlayerNum()];
            int[] _nowUserIconArr = new int[GDUtil.tableItem.GetMaxPlayerNum()];
            int[] _preStableIconArr = new int[GDUtil.tableItem.GetMaxPlayerNum()];
            int[] _nowStableIconArr = new int[GDUtil.tableItem.GetMaxPlayerNum()];

            GDUtil.tableItem.m_iPlayerNum = playerMsgData.cPlayerNum;
            int i = 0;
            // The previous state is copied out as plain ints before any node is touched, because
            // reused nodes are updated in place below and would otherwise hide the change.
            for (i = 0; i < GDUtil.tableItem.m_ArrCPlayers.Length; i++)
            {
                if (GDUtil.tableItem.m_ArrCPlayers[i] != null)
                {
                    _preUserIconArr[i] = GDUtil.tableItem.m_ArrCPlayers[i].m_iUserID;
                    _preStableIconArr[i] = GDUtil.tableItem.m_ArrCPlayers[i].m_iTableNumExtra;
                }
            }

            for (i = 0; i < playerMsgData.cPlayerNum; i++)
            {
                PlayerInfoResExtraDef extraItem = updatePlayerList[i];
                // Entries whose server seat falls outside m_ArrSPlayers are skipped entirely.
                if (!IsSeatIndex((int)extraItem.cTableNumExtra))
                {
                    continue;
                }
                // Another player's node is kept when the same user already sits in that seat and
                // is otherwise replaced by a fresh instance of GDUtil.getPlayerType(). The local
                // player always gets the shared GDUtil.myPlay node.
                if (extraItem.iUserID != GDUtil.globalParams.m_iUserId)
                {
                    if (GDUtil.tableItem.m_ArrSPlayers[extraItem.cTableNumExtra] == null
                        || GDUtil.tableItem.m_ArrSPlayers[extraItem.cTableNumExtra].m_iUserID != extraItem.iUserID)
                    {
                        GDUtil.tableItem.m_ArrSPlayers[extraItem.cTableNumExtra] = (FactoryPlayerNode)Activator.CreateInstance(GDUtil.getPlayerType());
                    }
                }
                else
                {
                    GDUtil.tableItem.m_ArrSPlayers[extraItem.cTableNumExtra] = GDUtil.myPlay;

                }

                // InitPlayInfo decides whether the node's fields are actually refreshed.
                InitPlayInfo(GDUtil.tableItem.m_ArrSPlayers[extraItem.cTableNumExtra], extraItem);
            }
            // Rebuilds the client array from every server slot, empty ones included, with SChangeC
            // giving the client index of each server seat. Server slots not named in this notice
            // keep their previous occupant.
            for (i = 0; i < GDUtil.tableItem.m_ArrSPlayers.Length; i++)
            {
                GDUtil.tableItem.m_ArrCPlayers[DealPlayerDataUtil.SChangeC(i)]
                                                             = GDUtil.tableItem.m_ArrSPlayers[i];
            }
            for (i = 0; i < GDUtil.tableItem.m_ArrCPlayers.Length; i++)
            {
                if (GDUtil.tableItem.m_ArrCPlayers[i] != null)
                {
                    _nowUserIconArr[i] = GDUtil.tableItem.m_ArrCPlayers[i].m_iUserID;
                    _nowStableIconArr[i] = GDUtil.tableItem.m_ArrCPlayers[i].m_iTableNumExtra;
                }
            }
            // Compares each client seat. If seat 2 held user 100 at server seat 1 and now holds
            // user 200 at server seat 1, the order is REMOVE 2, REMOVE_SERVER 1, ADD 2, ADD_SERVER
            // 1. A seat going from 0 to 200 sends only the two add messages.
            for (i = 0; i < _preUserIconArr.Length; i++)
            {
                if (_preUserIconArr[i] == 0 && _nowUserIconArr[i] != 0)
                {
                    InsideMsgUtil.SendInsideMsg(PLAYER_ADD, i);
                    InsideMsgUtil.SendInsideMsg(PLAYER_ADD_SERVER, _nowStableIconArr[i]);
                }
                else if (_preUserIconArr[i] != 0 && _nowUserIconArr[i] == 0)
                {
                    InsideMsgUtil.SendInsideMsg(PLAYER_REMOVE, i);
                    InsideMsgUtil.SendInsideMsg(PLAYER_REMOVE_SERVER, _preStableIconArr[i]);
                }
                else if (_preUserIconArr[i] != _nowUserIconArr[i])
                {
                    InsideMsgUtil.SendInsideMsg(PLAYER_REMOVE, i);
                    InsideMsgUtil.SendInsideMsg(PLAYER_REMOVE_SERVER, _preStableIconArr[i]);
                    InsideMsgUtil.SendInsideMsg(PLAYER_ADD, i);
                    InsideMsgUtil.SendInsideMsg(PLAYER_ADD_SERVER, _nowStableIconArr[i]);
                }
            }

        }

        //玩家信息
        private List<PlayerInfoResExtraDef> UnPackPlayerInfo(byte[] pMsg, int iPlayerNum, ref int iOffset)
        {
            // Reads iPlayerNum records back to back, advancing the caller's offset. Every
            // multi-byte integer is swapped to host order, including iChitMoney, which
            // InitPlayInfo does not copy.
            List<PlayerInfoResExtraDef> listResult = new List<PlayerInfoResExtraDef>();
            for (int i = 0; i < iPlayerNum; i++)
            {
                PlayerInfoResExtraDef playInfo = XConvert.ToObject<PlayerInfoResExtraDef>(
                                                          pMsg, ref iOffset);
                playInfo.iUserID = IPAddress.HostToNetworkOrder(playInfo.iUserID);
                playInfo.iAreaID = IPAddress.HostToNetworkOrder(playInfo.iAreaID);
                playInfo.iAmount = IPAddress.HostToNetworkOrder(playInfo.iAmount);
                playInfo.iMoney = IPAddress.HostToNetworkOrder(playInfo.iMoney);
                playInfo.iWinNum = IPAddress.HostToNetworkOrder(playInfo.iWinNum);
                playInfo.iLostNum = IPAddress.HostToNetworkOrder(playInfo.iLostNum);
                playInfo.iIntegral = IPAddress.HostToNetworkOrder(playInfo.iIntegral);
                playInfo.iExpTime = IPAddress.HostToNetworkOrder(playInfo.iExpTime);

                playInfo.iBuffA0 = IPAddress.HostToNetworkOrder(playInfo.iBuffA0);
                playInfo.iBuffA1 = IPAddress.HostToNetworkOrder(playInfo.iBuffA1);
                playInfo.iBuffA2 = IPAddress.HostToNetworkOrder(playInfo.iBuffA2);
                playInfo.iBuffB0 = IPAddress.HostToNetworkOrder(playInfo.iBuffB0);
                playInfo.iBuffB1 = IPAddress.HostToNetworkOrder(playInfo.iBuffB1);
                playInfo.iBuffB2 = IPAddress.HostToNetworkOrder(playInfo.iBuffB2);
                playInfo.iChitMoney = IPAddress.HostToNetworkOrder(playInfo.iChitMoney);

                listResult.Add(playInfo);
            }
            return listResult;
        }

        /// <summary>
        /// Copies a decoded record into a seat node, with two early exits. A node already holding
        /// another player with the same id is left unchanged, and the local player's node is filled
        /// only the first time. When a copy happens, m_iIfAbandon is reset to 0.
        /// </summary>
        private void InitPlayInfo(FactoryPlayerNode playerNode, PlayerInfoResExtraDef playerExtra)
        {
            // For example, a later notice that repeats user 100 in its seat returns here without
            // refreshing. The local player passes only while m_bInitMyPlayData is false.
            if (playerNode.m_iUserID == playerExtra.iUserID)
            {
                if (playerExtra.iUserID != GDUtil.myPlay.m_iUserID)
                {
                    return;
                }
                else if (playerExtra.iUserID == GDUtil.myPlay.m_iUserID
                    && m_bInitMyPlayData)
                {
                    return;
                }

            }
            playerNode.m_iUserID = playerExtra.iUserID;
            playerNode.m_strNickName = playerExtra.szNickName;
            playerNode.m_iVipType = playerExtra.cVipType;
            playerNode.m_iIconNum = playerExtra.cIconNum;
            playerNode.m_iSeeTableNumExtra = playerExtra.cSeeTableNumExtra;
            playerNode.m_iIfReady = playerExtra.cIfReady;
            playerNode.m_iAreaID = playerExtra.iAreaID;
            playerNode.m_strAreaName = playerExtra.szAreaName;
            playerNode.m_iLoginType = playerExtra.cLoginType;
            playerNode.m_iAmount = playerExtra.iAmount;
            // The local player's money is never taken from this notice, so it keeps the value set
            // by the authentication response or elsewhere.
            if (playerExtra.iUserID != GDUtil.myPlay.m_iUserID)
            {
                playerNode.m_iMoney = playerExtra.iMoney;
            }
            playerNode.m_iTableNum = playerExtra.cTableNum;
            playerNode.m_iTableNumExtra = playerExtra.cTableNumExtra;
            playerNode.m_iWinNum = playerExtra.iWinNum;
            playerNode.m_iLostNum = playerExtra.iLostNum;
            playerNode.m_iIntegral = playerExtra.iIntegral;
            playerNode.m_iExpTime = playerExtra.iExpTime;

            playerNode.m_iBuffA0 = playerExtra.iBuffA0;
            playerNode.m_iBuffA1 = playerExtra.iBuffA1;
            playerNode.m_iBuffA2 = playerExtra.iBuffA2;
            playerNode.m_iBuffB0 = playerExtra.iBuffB0;
            playerNode.m_iBuffB1 = playerExtra.iBuffB1;
            playerNode.m_iBuffB2 = playerExtra.iBuffB2;

            playerNode.m_iIfAbandon = 0;

            // Marks the local record as filled so that later notices skip it.
            if (playerExtra.iUserID == GDUtil.myPlay.m_iUserID)
            {
                m_bInitMyPlayData = true;
            }

        }

        /// <summary>
        /// Sets the ready flag to 1 for the seat named in the notice and ignores invalid or empty
        /// seats; nothing in this class clears the flag.
        /// </summary>
        public virtual void HandleReadyNotice(byte[] pMsg, int iLen)
        {

            ReadyNoticeDef readyMsgData = XConvert.ToObject<ReadyNoticeDef>(
                                                       pMsg);

            if (!IsSeatIndex((int)readyMsgData.cTableNumExtra)
                || GDUtil.tableItem.m_ArrSPlayers[readyMsgData.cTableNumExtra] == null)
            {
                return;
            }
            GDUtil.tableItem.m_ArrSPlayers[readyMsgData.cTableNumExtra].m_iIfReady = 1;

        }

        /// <summary>
        /// True when the table has a server seat array and index lies in [0, Length). With 4 seats,
        /// 3 passes and 4 fails, and a null array fails every index.
        /// </summary>
        private static bool IsSeatIndex(int index)
        {
            FactoryPlayerNode[] sPlayers = GDUtil.tableItem.m_ArrSPlayers;
            return sPlayers != null && index >= 0 && index < sPlayers.Length;
        }

        /// <summary>
        /// Only SITDOWN_RES succeeds. Every other result raises USER_SITDOWN_ERROR with localised
        /// text alone, and the default case puts the result byte into that text.
        /// </summary>
        public virtual void HandleSitdownRes(byte[] pMsg, int iLen)
        {

            SitDownResDef sitDownResMsgData = XConvert.ToObject<SitDownResDef>(pMsg);
            if (CPrint.isPrint)
            {
                Debug.Log(TAG + "0xE9 玩家“坐下”请求回应 result（1成功）=" + sitDownResMsgData.cResult + "，time=" + Tools.NowFormatStr());
            }
            switch (sitDownResMsgData.cResult)
            {
                case (byte)CR_SitdownRes.SITDOWN_FAILURE:
                    InsideMsgUtil.SendInsideMsg(USER_SITDOWN_ERROR, TextLib.GetText("alert_218"));
                    break;
                case (byte)CR_SitdownRes.ERR_POINT:
                    InsideMsgUtil.SendInsideMsg(USER_SITDOWN_ERROR, TextLib.GetText("alert_219"));
                    break;
                // Stores the table, room and seat, then places GDUtil.myPlay in that server seat
                // when it is in range. The success message is sent either way, carrying the seat
                // byte.
                case (byte)CR_SitdownRes.SITDOWN_RES:
                    GDUtil.myPlay.m_iTableNum = sitDownResMsgData.iTableNum;
                    GDUtil.myPlay.m_iRoomNum = sitDownResMsgData.cRoomNum;
                    GDUtil.myPlay.m_iTableNumExtra = sitDownResMsgData.cTableNumExtra;
                    if (IsSeatIndex((int)GDUtil.myPlay.m_iTableNumExtra))
                    {
                        GDUtil.tableItem.m_ArrSPlayers[GDUtil.myPlay.m_iTableNumExtra] = GDUtil.myPlay;
                    }
                    InsideMsgUtil.SendInsideMsg(USER_SITDOWN_SUCCESS, sitDownResMsgData.cTableNumExtra);
                    break;
                case (byte)CR_SitdownRes.MONEY_NONE:
                    InsideMsgUtil.SendInsideMsg(USER_SITDOWN_ERROR, TextLib.GetText("alert_220"));
                    break;
                case (byte)CR_SitdownRes.LEVEL_NONE:
                    InsideMsgUtil.SendInsideMsg(USER_SITDOWN_ERROR, TextLib.GetText("alert_221"));
                    break;
                case (byte)CR_SitdownRes.DILLING_NONE:
                    InsideMsgUtil.SendInsideMsg(USER_SITDOWN_ERROR, TextLib.GetText("alert_222"));
                    break;
                case (byte)CR_SitdownRes.ERR_REPLACE:
                    InsideMsgUtil.SendInsideMsg(USER_SITDOWN_ERROR, TextLib.GetText("alert_223") + ",code=6");
                    break;
                case (byte)CR_SitdownRes.OLD_VIP:
                    InsideMsgUtil.SendInsideMsg(USER_SITDOWN_ERROR, TextLib.GetText("alert_224"));
                    break;
                case (byte)CR_SitdownRes.ERR_BAN:
                    InsideMsgUtil.SendInsideMsg(USER_SITDOWN_ERROR, TextLib.GetText("alert_225"));
                    break;
                case (byte)CR_SitdownRes.ERR_LIMIT:
                    InsideMsgUtil.SendInsideMsg(USER_SITDOWN_ERROR, TextLib.GetText("alert_226"));
                    break;
                case (byte)CR_SitdownRes.TABLE_BANSEE:
                    InsideMsgUtil.SendInsideMsg(USER_SITDOWN_ERROR, TextLib.GetText("alert_227"));
                    break;
                case (byte)CR_SitdownRes.TABLE_SEE_REPLY:
                    InsideMsgUtil.SendInsideMsg(USER_SITDOWN_ERROR, TextLib.GetText("alert_228"));
                    break;
                default:
                    InsideMsgUtil.SendInsideMsg(USER_SITDOWN_ERROR, TextLib.GetText("alert_229", sitDownResMsgData.cResult));
                    break;
            }
        }

        /// <summary>
        /// cType 0 is a probe from the server and is echoed straight back with SendTestSecond; any
        /// other type carries a measured delay for one server seat.
        /// </summary>
        public virtual void HandleTestNetRes(byte[] pMsg, int iLen)
        {
            TestNetMsgDef testNetMsgData = XConvert.ToObject<TestNetMsgDef>(pMsg);
            if (testNetMsgData.cType == 0)
            {
                BaseSendMsg.SendTestSecond(testNetMsgData, GDUtil.globalParams.m_strKey);
            }
            else
            {
                if (!IsSeatIndex((int)testNetMsgData.cTableNumExtra))
                {
                    return;
                }
                FactoryPlayerNode playNode = GDUtil.tableItem.m_ArrSPlayers[testNetMsgData.cTableNumExtra];
                if (playNode == null)
                {
                    return;
                }
                // iDelayTime is cast to int for storage on the node.
                playNode.m_iNetSpeed = (int)testNetMsgData.iDelayTime;
				Debug.Log("BaseGameLogic playNode.netSpeed:" + playNode.m_iNetSpeed);
                InsideMsgUtil.SendInsideMsg(TEST_SPEED_REFUSE, testNetMsgData.cTableNumExtra);

				// Only a result for the local player's seat arms the four-second timer, whose
				// handler sends the next probe. Results for other seats are stored but start
				// nothing.
				if(playNode.m_iTableNumExtra == GDUtil.myPlay.m_iTableNumExtra)
				{
					time.Start();
				}
            }
        }

		/// <summary>
		/// Elapsed handler that sends a fresh speed-test request on the main socket key; because
		/// AutoReset is false it runs once per Start.
		/// </summary>
		private void sendTestMsg(System.Object source, ElapsedEventArgs e)
		{
			BaseSendMsg.SendTestNet(GDUtil.globalParams.m_strKey);
		}

		/// <summary>
		/// Reads the header, then iNum prop records from the same offset into the local player's
		/// prop dictionary.
		/// </summary>
		public virtual void HandleUserPropInfoRes(byte[] pMsg, int iLen)
        {
            int iOffset = 0;
            UserPropInfoResDef resDef = XConvert.ToObject<UserPropInfoResDef>(pMsg, ref iOffset);
            Debug.Log("BaseGameLogic Get Props iNum:" + resDef.iNum);
            UnPackUserPropInfo(pMsg, resDef.iNum, ref iOffset);
        }

        private void UnPackUserPropInfo(byte[] pMsg, uint iPropNum, ref int iOffset)
        {

            // Stops after iPropNum records or once the offset reaches the end of the buffer,
            // whichever comes first. Records are keyed by iPropID, so a repeated id keeps the last
            // record read.
            for (uint i = 0; i < iPropNum && iOffset < pMsg.Length; i++)
            {
                PropInfoDef propInfo = XConvert.ToObject<PropInfoDef>(pMsg, ref iOffset);
                GDUtil.myPlay.m_dicUserProp[propInfo.iPropID] = propInfo;
            }
        }

        /// <summary>
        /// Empty hook that subclasses override to react to internal messages.
        /// </summary>
        public virtual void HandleInsideMsg(string strMsgType, object msgContent)
        {

        }

        /// <summary>
        /// Empty hook that subclasses override.
        /// </summary>
        public virtual void UpdateFiftyMs()
        {

        }
    }
}
