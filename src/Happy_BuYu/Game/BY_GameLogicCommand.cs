/*
 * Runs a fishing-game client's session on a main socket connection. It turns internal events into
 * actions: once the socket connects it sends an authentication request, and on socket or login
 * failure it shows an exit-game alert. When resources are ready it creates the command and
 * mediator objects. After sit-down it computes a per-table UDP port and starts a UDP dispatcher
 * carrying those objects, then starts an HTTP dispatcher. Binary network replies are decoded
 * through XConvert with a shared running offset and update player props, weapons, balances,
 * nicknames, room type and new-player task rewards. UpdateFiftyMs sends keep-alives after
 * authentication and raises an alert if authentication stalls.
 */
using System;
using System.Collections.Generic;
using PokerCommon.Net.Interface;
using PokerCommon.Net.HttpImpl;
using PokerCommon.BaseBusiness;
using Happy_BuYu.BaseLogic;
using PokerCommon.Model.Msg;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYus.Util;
using PokerUtil;
using PokerCommon.Util;
using PokerCommon.MsgIntercept.Interface;
using System.Linq;
using PokerCommon.Music;
using Utilities;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// 斗鱼游戏的逻辑模块
    /// 特点：一个游戏客户端有一个这个对象
    /// </summary>
    public class BY_GameLogicCommand : BaseGameLogic
    {
        /// <summary>
        /// Prefix used on the socket-error log text, so those entries can be traced back to this
        /// class.
        /// </summary>
        private const string TAG = "BY_GameLogicCommand ";

        /// <summary>
        /// 礼包满足条件
        /// </summary>
        public const string HAPPY_MONEY_INFULL_CHANGE = "happyMoneyInfullSuccess";

        /// <summary>
        /// 快速比赛初始化
        /// </summary>
        public const string FAST_MATCH_INIT = "fastMatchInit";

        /// <summary>
        /// 是否验证成功
        /// </summary>
        bool m_bAuthenSucess = false;
        /// <summary>
        /// 最后一次保持活动信号时间
        /// </summary>
        long m_lastKeepTime;

        /// <summary>
        /// Created in the RESOURECE_SUCCESS case and registered with the UDP dispatcher in the
        /// USER_SITDOWN_SUCCESS case, so resources must load before sit-down succeeds or these are
        /// still null when registered; tollGateMediator is also used by FastMatchInit.
        /// </summary>
        BY_GameUdpTollGateCommand tollGateCommand;
        BY_GameUdpGunCommand gunCommand;
        BY_TollGateMediator tollGateMediator;
        BY_GunMediator gunMediator;
        BY_MusicMediator musicMediator;

        /// <summary>
        /// 发送验证请求的时间
        /// </summary>
        long m_SendAuthenReqTime;

        public BY_GameLogicCommand()
        {
        }

        /// <summary>
        /// Routes string-typed internal events; the runtime type of msgContent depends on the case:
        /// a string on link success, a SocketDetailInfo on socket errors, an int[] on
        /// LOGIN_CLIP_ROOM and an object[] on kick-out and authentication errors.
        /// </summary>
        public override void HandleInsideMsg(string strMsgType, object msgContent)
        {
            if (CPrint.isPrint)
            {
                UnityEngine.Debug.Log("BY_GameLogicCommand 收到内部消息MsgType=" + strMsgType);
            }
            // Game-specific views of the client-wide globals that every case below shares.
            BY_GameGlobalParam globalParams = GDUtil.globalParams as BY_GameGlobalParam;
            BY_GamePlayerNode playMainNode = GDUtil.myPlay as BY_GamePlayerNode;
            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
            string errorStr = string.Empty;
            switch (strMsgType)
            {

                case BaseGameLogic.SOCKET_LINK_SUCCESS:
                    if (CPrint.isPrint)
                    {
                        UnityEngine.Debug.Log("BY_GameLogicCommand 连接端口成功: " + (string)msgContent + "，time=" + Sdk.Tools.NowFormatStr());
                    }
                    //（1端口-踢掉玩家）
                    BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, 100);

                    // The login type is set before the authentication request so the request is
                    // built with it; the send time is kept in whole seconds (ticks divided by
                    // 10,000,000) for the timeout check in UpdateFiftyMs.
                    GDUtil.globalParams.m_iLoginType = BY_CenterServerManage.m_iPlatform;
                    BaseSendMsg.SendAuthenReq(GDUtil.globalParams.m_strKey);
                    m_SendAuthenReqTime = DateTime.UtcNow.Ticks / 10000000;
                    break;
                // socket连接失败的处理
                case BaseGameLogic.SOCKET_NOT_LINK:
                    // The error detail goes only to the logs, and the player sees the localized
                    // "alert_119" exit dialog.
                    errorStr = "BY_GameLogicCommand Unable to connect port," + (msgContent as SocketDetailInfo).errorContent;
                    if (CPrint.isPrint)
                    {
                        UnityEngine.Debug.LogError(errorStr);
                    }
                    GameLog.Log_Net(errorStr);
                    BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_119"), null, true);
                    break;

                // socket出现错误的处理
                case BaseGameLogic.SOCKET_ERROR:
                    // Same handling as a failed connection, but the dialog text is "alert_120".
                    errorStr = TAG + (msgContent as SocketDetailInfo).errorContent;
                    if (CPrint.isPrint)
                    {
                        UnityEngine.Debug.LogError(errorStr);
                    }
                    GameLog.Log_Net(errorStr);
                    BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_120"), null, true);
                    break;
                // 保存中心服务器ID和服务器ID
                case BaseGameLogic.LOGIN_CLIP_ROOM:
                    // Element 0 holds the central server ID and element 1 the server ID; both are
                    // cleared again once authentication succeeds.
                    int[] numArr = (int[])msgContent;
                    BY_GlobalData.m_iCentServerID = numArr[0];
                    BY_GlobalData.m_iServerID = numArr[1];
                    break;
                case BaseGameLogic.LOGIN_AUTHENTICATION_SUCCESS:
                    // Setting this flag starts the periodic keep-alive and stops the
                    // authentication timeout in UpdateFiftyMs.
                    m_bAuthenSucess = true;

                    BY_GlobalData.m_iCentServerID = 0;
                    BY_GlobalData.m_iServerID = 0;

                    //（2端口-角色验证通过）
                    BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, 102);
                    //（3端口-角色验证通过收到请求）
                    BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, 103);
                    break;

                case BaseGameLogic.USER_SITDOWN_SUCCESS:
                    if (CPrint.isPrint)
                    {
                        UnityEngine.Debug.Log("BY_GameLogicCommand 用户坐下成功");
                    }
                    //（4端口收到坐下请求）
                    BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, 120);

                    // Consecutive tables share a UDP port, starting two above the main port; for
                    // example, main port 9000, table 7 and 5 tables per port give 9000 + 2 + (7 -
                    // 1) / 5 = 9003, while tables 1 to 5 map to 9002. serverUdpInfo must already
                    // be filled by DETAIL_INFO_BUYU_RES, and a zero iMaxTableForOnePort makes the
                    // integer division throw DivideByZeroException.
                    uint iFishChildPort = (uint)(globalParams.m_iPort + 2u + ((playMainNode.m_iTableNum - 1) / globalParams.serverUdpInfo.iMaxTableForOnePort));
                    uint iIntranetFishChildPort = (uint)(globalParams.m_iIntranetPort + 2u +
                                                         ((playMainNode.m_iTableNum - 1) / globalParams.serverUdpInfo.iMaxTableForOnePort));
                    // The dispatcher settings below are read back from globalParams after this
                    // call, so the key, IP and ports all come from here.
                    globalParams.SetFishChildInfo(globalParams.m_strIP, iFishChildPort, globalParams.m_strIntranetIP, iIntranetFishChildPort);
                    DispatcherInitInfo dispatcherInitInfo = new DispatcherInitInfo();
                    dispatcherInitInfo.m_dispatcherKey = globalParams.m_strFishChildKey;
                    dispatcherInitInfo.m_strIp = globalParams.m_strFishChildIp;
                    dispatcherInitInfo.m_iPort = globalParams.m_iFishChildPort;
                    dispatcherInitInfo.m_strIntranetIp = globalParams.m_strFishChildIntranetIp;
                    dispatcherInitInfo.m_iIntranetPort = globalParams.m_iFishChildIntranetPort;           // 内网端口
                    // The child connection gets its own decryptor and packet packer, plus the
                    // proxy address and port arrays.
                    dispatcherInitInfo.m_aesDec = new BY_FishAesDec();
                    dispatcherInitInfo.m_logicDataBale = new BY_FishLogicDataPack();
                    dispatcherInitInfo.ipArr_Proxp = BY_GlobalData.ipArr_Proxp;
                    dispatcherInitInfo.portArr_Proxy = BY_GlobalData.portArr_Proxy;
                    // Each sit-down adds a new dispatcher component to the main camera's
                    // GameObject, so the dispatcher lives as long as that object.
                    BY_SimpleMsgDispatchCenter msgDispatchCenter = UnityEngine.Camera.main.gameObject.AddComponent<BY_SimpleMsgDispatchCenter>();
                    msgDispatchCenter.Init(dispatcherInitInfo);
                    msgDispatchCenter.AddCommand(tollGateCommand);
                    msgDispatchCenter.AddCommand(gunCommand);
                    msgDispatchCenter.AddMediator(tollGateMediator);
                    msgDispatchCenter.AddMediator(gunMediator);
                    msgDispatchCenter.AddMediator(musicMediator);
                    msgDispatchCenter.AddMediator(BY_UIMediator.Instance);
                    if (CPrint.isPrint)
                    {
                        UnityEngine.Debug.Log("BY_GameLogicCommand 开始连接子端口，time=" + Sdk.Tools.NowFormatStr());
                    }
                    // The UDP child dispatcher is started first, and only then is the HTTP
                    // interface dispatcher set up.
                    msgDispatchCenter.StartAction(false);

                    ConnectToInterfaceSever();

                    break;
                // 通知子端口，客户端要进入离开子端口
                case BaseGameLogic.ESCAPE_NOTICE_MSG:
                    // Passed on unchanged to the child dispatcher, addressed by its key.
                    InsideMsgUtil.SendInsideMsg(BaseGameLogic.ESCAPE_NOTICE_MSG, msgContent, globalParams.m_strFishChildKey);
                    break;
                // 通知客户端退出游戏的特定命令
                case BaseGameLogic.KICK_OUT_SERVER_MSG_COMMAND:
                    // Element 0 is the text shown in the exit dialog; element 1 must be a boxed
                    // byte, because unboxing it as any other type throws InvalidCastException.
                    object[] objArr = (object[])msgContent;
                    string strKind = objArr[0].ToString();
                    sbyte subObj = (sbyte)(byte)objArr[1];
                    BY_AlertPanel.m_instance.DisplayExitGame(strKind, null, true);
                    break;
                case BaseGameLogic.LOGIN_AUTHENTICATION_ERROR:
                    // The failure is recorded first, and table identifiers are logged to help
                    // diagnose it before the exit dialog opens.
                    BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, 101);
                    if (CPrint.isPrint)
                    {
                        UnityEngine.Debug.Log("BY_GameLogicCommand gameType:" + tableItem.m_iGameType);
                        UnityEngine.Debug.Log("BY_GameLogicCommand serverId:" + tableItem.m_iServerID);
                        UnityEngine.Debug.Log("BY_GameLogicCommand centerServerId:" + tableItem.m_iCenterServerID);
                    }

                    object[] strArr1 = msgContent as object[];
                    string msg1 = strArr1[0].ToString();
                    // As with a kick-out, element 1 has to be a boxed byte for this cast to
                    // succeed.
                    byte num1 = (byte)strArr1[1];
                    BY_AlertPanel.m_instance.DisplayExitGame(msg1, null, true);
                    break;
                case BaseGameLogic.BULL_MESSAGE:
                    // 发送通知公告信息到子端口
                    if (globalParams.m_strFishChildKey != string.Empty)
                    {
                        InsideMsgUtil.SendInsideMsg(BaseGameLogic.BULL_MESSAGE, msgContent, globalParams.m_strFishChildKey);
                    }
                    break;
                case BaseGameLogic.RESOURECE_SUCCESS:
                    // A fresh set is created each time this event arrives, replacing any earlier
                    // instances.
                    tollGateCommand = new BY_GameUdpTollGateCommand();
                    gunCommand = new BY_GameUdpGunCommand();
                    tollGateMediator = new BY_TollGateMediator();
                    gunMediator = new BY_GunMediator();
                    musicMediator = new BY_MusicMediator();
                    break;
                case BaseGameLogic.USER_SITDOWN_ERROR:
                    {
                        // The server's sit-down error text is shown directly in the exit dialog.
                        BY_AlertPanel.m_instance.DisplayExitGame(msgContent.ToString(), null, true);
                        break;

                    }
            }

        }
        /// <summary>
        /// The base class handles the message first, then the game-specific types are decoded here;
        /// every payload is parsed from offset 0 of pMsg.
        /// </summary>
        public override void HandleNetMsg(int bMsgType, byte[] pMsg, int iLen, string strSocketDispatcherKey)
        {
            base.HandleNetMsg(bMsgType, pMsg, iLen, strSocketDispatcherKey);
            BY_GameGlobalParam globalParams = GDUtil.globalParams as BY_GameGlobalParam;
            BY_GamePlayerNode playMainNode = GDUtil.myPlay as BY_GamePlayerNode;
            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;

            int iOffset = 0;
            switch (bMsgType)
            {
                // 子port-------------------------------------------------
                // 道具信息
                case BY_Commons.ASK_USER_PROP_INFO_RES:
                    iOffset = 0;
                    // The header gives the count of prop records that follow it; iOffset now
                    // points past the header so UnPackUserPropInfo can read them in order.
                    BuYuUserPropInfoResDef askUserPropInfoRes = XConvert.ToObject<BuYuUserPropInfoResDef>(pMsg, ref iOffset);
                    if (CPrint.isPrint)
                    {
                        UnityEngine.Debug.Log("BY_GameLogicCommand 0x25 玩家道具回应，道具种类的数量=" + askUserPropInfoRes.iAllPropNum);
                    }
                    UnPackUserPropInfo(pMsg, askUserPropInfoRes.iAllPropNum, ref iOffset);
                    break;

                // 鱼大厅子主消息号(双击and长按)
                case (byte)BY_GameMsgType.MAIN_FISH_MAIN:
                    if (CPrint.isPrint)
                    {
                        UnityEngine.Debug.Log("BY_GameLogicCommand 0x4f radius回应信息的主消息类型，time=" + Sdk.Tools.NowFormatStr());
                    }
                    iOffset = 0;
                    // The header carries the child message type, and HandleFishMain goes on
                    // reading the body from the offset just past that header.
                    FishMainInfoResDef fishMainInfoRes = XConvert.ToObject<FishMainInfoResDef>(pMsg, ref iOffset);
                    HandleFishMain(fishMainInfoRes.cChildTypeMsg, pMsg, ref iOffset);
                    break;

                case (byte)BY_GameMsgType.PLAYER_EXTRA_INFO_RES:
                    var playerExtraInfoMsg = XConvert.ToObject<PlayerExtraInfoMsg>(pMsg);

                    // A name starting with 'N' then '\0' (longer than 3 chars) counts as no
                    // nickname and only clears it; otherwise characters are copied until three
                    // NULs in a row, so "Ab\0\0\0x" becomes "Ab". A run shorter than three, or
                    // NULs in the last two positions, stays in the string.
                    char[] charArr = playerExtraInfoMsg.szNickName2.ToCharArray();
                    List<char> charList = new List<char>();
                    if (charArr.Length > 3 && charArr[0] == 'N' && charArr[1] == '\0')
                    {
                        GDUtil.tableItem.m_ArrSPlayers[playerExtraInfoMsg.cPos].m_strNickName2 = string.Empty;
                    }
                    else
                    {
                        for (int k = 0; k < charArr.Length; k++)
                        {
                            if (k < charArr.Length - 2 && charArr[k] + charArr[k + 1] + charArr[k + 2] == 0)
                            {
                                break;
                            }
                            charList.Add(charArr[k]);

                        }
                        string nickName2 = new string(charList.ToArray()); ;

                        GDUtil.tableItem.m_ArrSPlayers[playerExtraInfoMsg.cPos].m_strNickName2 = nickName2;
                        // The head icon URL is updated only in this branch, not when the nickname
                        // is cleared.
                        GDUtil.tableItem.m_ArrSPlayers[playerExtraInfoMsg.cPos].headIconUrl = playerExtraInfoMsg.headIconUrl;
                    }
                    break;

                case (byte)BY_GameMsgType.USER_EXTRA_INFO_RES:
                    UserExtraInfoMsg userExtraInfoMsg = XConvert.ToObject<UserExtraInfoMsg>(pMsg);
                    // The server value is cast to uint, and the daily task list is taken from the
                    // global data.
                    playMainNode.m_iPokerMoney = (uint)userExtraInfoMsg.iPokerMoney;
                    playMainNode.m_listDailyTaskInfo = BY_GlobalData.m_listDailyTaskInfo;
                    break;

                // 读取的子端口信息
                case (byte)BY_GameMsgType.DETAIL_INFO_BUYU_RES:
                    ServerUdpInfoRes detailInfoRes = XConvert.ToObject<ServerUdpInfoRes>(pMsg);
                    // This stored info is later used to compute the child UDP port at sit-down.
                    globalParams.serverUdpInfo = detailInfoRes;
                    if (CPrint.isPrint)
                    {
                        UnityEngine.Debug.Log("BY_GameLogicCommand 0x04 子端口的一些信息 iClientKickLimit=" + globalParams.serverUdpInfo.iClientKickLimit);
                    }
                    break;

                case BY_Commons.FISH_MAIN_ADD_ON_RES:
                    HandleNetGetServerExtraInfo(pMsg);
                    break;
                case BY_Commons.NEW_PLAYER_TASK_RES:
                    iOffset = 0;
                    NewPlayerTaskMsg np = XConvert.ToObject<NewPlayerTaskMsg>(pMsg, ref iOffset);
                   CPrint.printString("BY_GameLogicCommand HandleFishMain() 0x27 新玩家任务消息 cResult:" + np.cResult);

                    // The affected player is looked up by user ID, so the same message can concern
                    // any seat at the table.
                    BY_GamePlayerNode player = tableItem.GetPlayerNodeByUserID(np.iUserID);
                    // Only the local player's task UI reacts when a task finishes: UI "168" closes
                    // once the finished task ID reaches the task maximum, and otherwise the panel
                    // moves on to the next task.
                    if (np.cResult == 1) //完成
                    {
                        if (player.m_iTableNumExtra == playMainNode.m_iTableNumExtra)
                        {
                            BY_GlobalData.newTaskFinishMaxNum = np.iTaskID;
                            if (UI_NewTask.self != null && UI_NewTask.self.gameObject.activeSelf)
                            {
                                if (NewTask.GetTaskMaxNum() <= BY_GlobalData.newTaskFinishMaxNum)
                                {
                                    UIManager.DestroyUI("168");
                                }
                                else
                                {
                                    UI_NewTask.self.EnterIntoNextTask(true);
                                }
                            }
                        }

                    }
                    else if (np.cResult == 0) //发奖励
                    {
                        // The award array holds a type and a count: type 0 is gold, 1 is gems, and
                        // any other value is a prop ID. For example, {0, 500} adds 500 gold to the
                        // player and plays the money animation at that player's display position.
                        int[] awardArr = NewTask.GetNTaskByNum(np.iTaskID).awardArr;
                        if (awardArr.Length > 1)
                        {
                            int awardType = awardArr[0];
                            int awardNum = awardArr[1];
                            if (awardType == 0) //金币
                            {
                                player.AddGold(awardNum);
                                BY_UIMediator.Instance.m_playMainPanel.AddMoney(awardNum, player.m_iDisplayPos);
                            }
                            else if (awardType == 1) //钻石
                            {
                                player.AddGem(awardNum);
                                BY_UIMediator.Instance.m_playMainPanel.AddGem(awardNum, player.m_iDisplayPos);
                            }
                            else //道具
                            {
                                player.AddProp(awardType, awardNum, 0, 0);
                            }
                            if (player.m_iTableNumExtra == playMainNode.m_iTableNumExtra)
                            {
                                // Opens the reward popup with the goods name, taken from element 1
                                // of the lookup result, and the amount, then refreshes the prop
                                // counts shown in the operation panel.
                                UIManager.OpenUI("137", new object[] { GameTools.GetGoodsInfoStrArrByNumId(awardType)[1], awardNum.ToString(), null }, 0f, 0f);
                                BY_UIMediator.Instance.m_operationPanel.UpdatePropNum();
                            }
                        }
                        else if (awardArr[0] == -1)
                        {
                            if (player.m_iTableNumExtra == playMainNode.m_iTableNumExtra)
                            {
                                UIManager.OpenUI("205", null, 0f, 0f);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Reads the room type into both the global data and the game params, then caches the match
        /// and fast-match flags. The fast-match flag later decides whether player-extra-info leads
        /// to FastMatchInit or to a sit-down request.
        /// </summary>
        private void HandleNetGetServerExtraInfo(byte[] pMsg)
        {
            ServerExtraInfoResDef serverExtraInfoRes = XConvert.ToObject<ServerExtraInfoResDef>(pMsg);
            int serverRoomType = serverExtraInfoRes.iGameRoomType;
            BY_GlobalData.m_serverRoomType = (BY_GlobalData.SERVER_ROOM_TYPE)serverRoomType;
            BY_GameGlobalParam globalParams = GDUtil.globalParams as BY_GameGlobalParam;
            globalParams.m_iRoomType = BY_GlobalData.m_serverRoomType;
            globalParams.m_bIsMatchRoom = globalParams.IsMatchRoom();
            globalParams.m_bIsFastMatchRoom = globalParams.IsFastMatchRoom();
            if (CPrint.isPrint)
            {
                UnityEngine.Debug.Log("BY_GameLogicCommand 0x05 房间额外信息回应，房间类型=" + BY_GlobalData.m_serverRoomType);
            }
        }
        /// <summary>
        /// 处理道具回应
        /// </summary>
        /// <param name="pMsg"></param>
        /// <param name="iPropNum"></param>
        private void UnPackUserPropInfo(byte[] pMsg, int iPropNum, ref int iOffset)
        {
            // Each record is read from the shared offset and advances it; a zero or negative count
            // reads nothing. A later record with the same prop ID overwrites that entry in
            // m_dicUserProp.
            for (int cur_prop_index = 0; cur_prop_index < iPropNum; cur_prop_index++)
            {
                PropInfoDef propInfoUnit = XConvert.ToObject<PropInfoDef>(pMsg, ref iOffset);
                GDUtil.myPlay.AddProp(propInfoUnit.iPropID, propInfoUnit.iPropNum, propInfoUnit.iPropUsed, 0);
                //保存道具
                GDUtil.myPlay.m_dicUserProp[propInfoUnit.iPropID] = propInfoUnit;
            }
        }
        /// <summary>
        /// 处理鱼的主消息(双击长安相同的主消息)
        /// </summary>
        /// <param name="msgType"></param>
        /// <param name="pMsg"></param>
        /// <param name="iOffset"></param>
        private void HandleFishMain(byte msgType, byte[] pMsg, ref int iOffset)
        {
            // Handles child message types nested inside the fish main message; pMsg is read onward
            // from the caller's iOffset.
            BY_GamePlayerNode playMainNode = GDUtil.myPlay as BY_GamePlayerNode;
            BY_GameGlobalParam globalParams = GDUtil.globalParams as BY_GameGlobalParam;
            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;

            switch (msgType)
            {
                case BY_Commons.ASK_PLAYER_EXTRA_INFO_RES:
                    BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, 110);
                    if (CPrint.isPrint)
                    {
                        UnityEngine.Debug.Log("BY_GameLogicCommand HandleFishMain() 0x0f 玩家额外信息 m_bIsFastMatchRoom=" + globalParams.m_bIsFastMatchRoom + "，time=" + Sdk.Tools.NowFormatStr());
                    }
                    // A fast-match room skips the table choice, while other rooms request the
                    // chosen table, and success comes back as USER_SITDOWN_SUCCESS.
                    if (globalParams.m_bIsFastMatchRoom)
                    {
                        FastMatchInit();
                    }
                    else
                    {
                        BaseSendMsg.SendSitDownReq(GDUtil.globalParams.m_strKey, BY_GlobalData.g_iChooseTableNum);
                    }
                    break;
                // 武器信息
                case BY_Commons.ASK_USER_WEAPON_IFNO_RES:
                    if (CPrint.isPrint)
                    {
                        UnityEngine.Debug.Log("BY_GameLogicCommand HandleFishMain() 0x0c 玩家武器回应，time=" + Sdk.Tools.NowFormatStr());
                    }
                    int iWeaponCount = 0;
                    // Weapon records follow the header; used ones (cPropUsed 1) are appended to
                    // the equipped list and the rest to the pack list, added to whatever the lists
                    // already hold.
                    UserWeaponRes askweaponInfoRes = XConvert.ToObject<UserWeaponRes>(pMsg, ref iOffset);
                    iWeaponCount = (int)askweaponInfoRes.iAllWeaponNum;
                    for (int i = 0; i < iWeaponCount; i++)
                    {
                        UserWeapon weaponUnit = XConvert.ToObject<UserWeapon>(pMsg, ref iOffset);

                        if (weaponUnit.cPropUsed == 1)
                        {
                            playMainNode.m_equipmentWeapons.Add(weaponUnit);
                        }
                        else
                        {
                            playMainNode.m_packWeapons.Add(weaponUnit);
                        }

                    }
                    // When nothing ended up equipped, ChangeMaxGun is called to pick a gun.
                    if (playMainNode.m_equipmentWeapons.Count <= 0)
                    {
                        playMainNode.ChangeMaxGun();
                    }
                    break;
                // 玩家账户信息
                case BY_Commons.ASK_ACCOUNT_INFO_RES:
                    Sdk.Tools.writeLog(GameSet.resFullPath, "log_pay.txt", "BY_GameLogicCommand 执行到BY_GameMsgType.ASK_ACCOUNT_INFO_RES 0x08", true);
                    if (CPrint.isPrint)
                    {
                        UnityEngine.Debug.Log("BY_GameLogicCommand HandleFishMain() 0x08 账户信息请求回应");
                    }
                    AskAccountInfoRes askAccountInfoRes = XConvert.ToObject<AskAccountInfoRes>(pMsg, ref iOffset);
                    // cPos indexes the table's seat array, so the update can be for any seated
                    // player.
                    BY_GamePlayerNode posPlayerNode = tableItem.m_ArrSPlayers[askAccountInfoRes.cPos] as BY_GamePlayerNode;
                    // A result of 1 or an empty seat returns from the whole method, so no balances
                    // or UI change.
                    if (askAccountInfoRes.cResult == 1 || posPlayerNode == null)
                    {
                        return;
                    }
                    // Deltas against the stored values drive the UI: a server balance of 1500
                    // against a local 1000 gives numArr[0] = 500 for the money animation.
                    // numArr[2] stays 0 unless the VIP level changed, and numArr[5] is the coupon
                    // change.
                    int[] numArr = new int[6];
                    numArr[0] = (int)askAccountInfoRes.uiMoney - posPlayerNode.m_iCurGlodNum;
                    numArr[1] = (int)askAccountInfoRes.uiRedGem - posPlayerNode.m_iIntegral;
                    numArr[2] = 0;
                    numArr[3] = (int)askAccountInfoRes.cPos;
                    numArr[4] = (int)askAccountInfoRes.cActivity;
                    numArr[5] = askAccountInfoRes.coupon - posPlayerNode.coupon;
                    if (askAccountInfoRes.cVipType != posPlayerNode.m_iVipLev)
                    {
                        numArr[2] = askAccountInfoRes.cVipType;
                    }
                    // Absolute values are stored only after the deltas above are taken, because
                    // overwriting first would make every delta zero.
                    posPlayerNode.m_iCurGlodNum = (int)askAccountInfoRes.uiMoney;
                    posPlayerNode.m_iIntegral = (int)askAccountInfoRes.uiRedGem;
                    posPlayerNode.m_iVipLev = askAccountInfoRes.cVipType;
                    posPlayerNode.m_iInfullCount = (int)askAccountInfoRes.uiServerTotalInfullNum;
                    posPlayerNode.m_iInfullCountWithPoint = (int)askAccountInfoRes.uiServerTotalInfullNum;
                    // The activity time is kept in milliseconds (ticks divided by 10,000).
                    posPlayerNode.m_activeTime = DateTime.UtcNow.Ticks / 10000;
                    posPlayerNode.coupon = askAccountInfoRes.coupon;
                    if (numArr[2] > 0)
                    {
                        BY_UIMediator.Instance.m_operationPanel.OnVipLevUp();
                    }

                    if (numArr[3] == playMainNode.m_iTableNumExtra)
                    {
                        BY_GlobalData.g_iTotalInfullNum = (int)askAccountInfoRes.uiServerTotalInfullNum;
                    }
                    // Weapon lists are rebuilt only for the local player, and only when the
                    // message carries weapons; otherwise the current lists are kept.
                    if (numArr[3] == playMainNode.m_iTableNumExtra && askAccountInfoRes.iEquipmentNum > 0)
                    {
                        playMainNode.m_equipmentWeapons.Clear();
                        playMainNode.m_packWeapons.Clear();
                        for (int i = 0; (long)i < askAccountInfoRes.iEquipmentNum; i++)
                        {
                            UserWeapon weaponUnit = XConvert.ToObject<UserWeapon>(pMsg, ref iOffset);

                            if (weaponUnit.cPropUsed == 1)
                            {
                                playMainNode.m_equipmentWeapons.Add(weaponUnit);
                            }
                            else
                            {
                                playMainNode.m_packWeapons.Add(weaponUnit);
                            }

                        }
                        if (playMainNode.m_equipmentWeapons.Count <= 0 && CPrint.isPrint)
                        {
                            UnityEngine.Debug.LogError("BY_GameLogicCommand 玩家没有装备炮台");
                        }
                    }
                    // The money and gem animations run for any seat, but the payment-wait success
                    // callback fires only for the local player.
                    BY_UIMediator.Instance.m_playMainPanel.AddMoney(numArr[0], numArr[3]);
                    BY_UIMediator.Instance.m_playMainPanel.AddGem(numArr[1], numArr[3]);
                    if (playMainNode.m_iTableNumExtra == numArr[3])
                    {
                        UI_PayWait.Self.OnInfullSuccess(numArr[0], numArr[1], numArr[5]);
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Runs on the 50 ms tick and works in whole seconds. m_lastKeepTime starts at 0, so the
        /// first keep-alive goes out on the first tick after authentication, and then whenever more
        /// than 30 seconds have passed.
        /// </summary>
        public override void UpdateFiftyMs()
        {
            base.UpdateFiftyMs();
            long curTime = DateTime.UtcNow.Ticks / 10000000;
            if (m_bAuthenSucess && (curTime - m_lastKeepTime > 30))
            {
                BaseSendMsg.SendKeepAlive(GDUtil.globalParams.m_strKey);
                m_lastKeepTime = curTime;
            }
            // If authentication has not succeeded more than 15 seconds after the request, the exit
            // alert is shown and the reference time is reset, so it repeats about every 15
            // seconds, not every tick. For example, a request at t=100 alerts at t=116 and again
            // at t=132.
            if (!m_bAuthenSucess && m_SendAuthenReqTime != 0 && (curTime - m_SendAuthenReqTime > 15))
            {
                BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_122"), null, true);
                m_SendAuthenReqTime = curTime;
            }
        }
        /// <summary>
        /// 连接接口服务器
        /// </summary>
        public void ConnectToInterfaceSever()
        {
            // Sets up an HTTP dispatcher with its own key, the user ID and token for packing, and
            // primary and backup URLs; only the UI mediator listens to it.
            DispatcherInitInfo dispatcherInitInfo = new DispatcherInitInfo();
            dispatcherInitInfo.m_type = DispatcherInitInfo.DispathcerType.HTTP;
            dispatcherInitInfo.m_dispatcherKey = (GDUtil.globalParams as BY_GameGlobalParam).m_strFishHttpKey;
            dispatcherInitInfo.m_aesDec = new BY_HttpAesDecMd5();
            dispatcherInitInfo.m_logicDataBale = new HttpLogicDataPackDefault(GDUtil.globalParams.m_iUserId, GDUtil.globalParams.m_strUserToken);
            dispatcherInitInfo.m_httpDataPack = new HttpDataPackDefault();
            dispatcherInitInfo.m_strURL = BY_CenterServerManage.GetWebUrl();
            dispatcherInitInfo.m_strBakURL = BY_CenterServerManage.GetWebBackUrl();

            BY_SimpleMsgDispatchCenter msgDispatchCenter = UnityEngine.Camera.main.gameObject.AddComponent<BY_SimpleMsgDispatchCenter>();
            msgDispatchCenter.Init(dispatcherInitInfo);
            msgDispatchCenter.AddMediator(BY_UIMediator.Instance);
            msgDispatchCenter.StartAction(false);
        }
        /// <summary>
        /// 提交分享给时间线
        /// </summary>
        public static void TimelineShare(string content)
        {
            // Trailing zeros are trimmed from the open ID and key, and the pid string is parsed to
            // an int. The request goes through the HTTP dispatcher key that
            // ConnectToInterfaceSever registers.
            TimelineShareReqDef rq = new TimelineShareReqDef();
            rq.szQQOpenId = StringUtils.EraseZeroTail(BY_GlobalData.g_openId);
            rq.szQQOpenKey = StringUtils.EraseZeroTail(BY_GlobalData.g_openKey);
            rq.iPid = Sdk.Tools.str2int(BY_GlobalData.g_pid);
            rq.phoneInfo = PlatformAPI.GetPhoneInfo();
            rq.szContent = content;
            DispatcherUtil.SendMsg((int)BY_HttpMsgType.ASK_TIMELINE_SHARE, rq, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishHttpKey);
        }

        /// <summary>
        /// 快速比赛初始化
        /// </summary>
        private void FastMatchInit()
        {
            // Relies on tollGateMediator from RESOURECE_SUCCESS; it then opens UI "159" and starts
            // background track "bgm_20" in place of a sit-down request.
            tollGateMediator.FastMatchInit();
            UIManager.OpenUI("159", null, 0f, 0f);
            MusicManage.PlayMusicByNum("bgm_20", -1);

        }
    }
}
