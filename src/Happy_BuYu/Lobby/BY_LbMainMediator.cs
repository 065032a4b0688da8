/*
 * Acts as the lobby-side mediator for the fishing game. It takes string-typed internal messages
 * and binary network responses and hands each one to the lobby panel, global data holder or static
 * UI handler that owns it. One instance is kept in a static field, created with the lobby main
 * object and cleared by ReleaseInstance. CallAuthenRes runs the post-authentication flow: it picks
 * the room server, shows once-per-day or limited-count prompts, and then starts the lobby scene.
 * Most response handlers decode the byte buffer with XConvert.ToObject and act only when iResult
 * is 0. They read the rest of their state from the shared player node in GDUtil.myPlay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Happy_BuYu.Lobby
{
	/// <summary>
	/// Implements the common mediator interface so the message dispatch layer can hand lobby
	/// messages and network packets to this object.
	/// </summary>
	public class BY_LbMainMediator : PokerCommon.MsgIntercept.Interface.IGameLogicMediator
	{
        /// <summary>
        /// Prefix put in front of log and error texts built in this class, so its lines can be told
        /// apart in the network log.
        /// </summary>
        private const string TAG = "BY_LbMainMediator ";
        /// <summary>
        /// Assigned once by the private constructor and returned by GetLobbyMain; nothing else in
        /// this class writes it.
        /// </summary>
        public BY_LobbyMain m_pLobbyMain;
		
		private static Dictionary<string,int> ei;

        /// <summary>
        /// Private, so CreateInstance is the only way to build the mediator.
        /// </summary>
        private BY_LbMainMediator(BY_LobbyMain pLobbyMain)
        {
            m_pLobbyMain = pLobbyMain;
        }
		
        private static BY_LbMainMediator g_sLbMainMediator = null;
        public static BY_LbMainMediator Instance { get { return g_sLbMainMediator; } }
		/// <summary>
		/// Lazy creation: only the first call stores pLobbyMain. Later calls return the existing
		/// instance and ignore their argument until ReleaseInstance clears the field.
		/// </summary>
		public static BY_LbMainMediator CreateInstance(BY_LobbyMain pLobbyMain)
        {
            if (null == g_sLbMainMediator)
            {
                g_sLbMainMediator = new BY_LbMainMediator(pLobbyMain);
            }
            return g_sLbMainMediator;
        }

		/// <summary>
		/// Clears the static reference. After this, Instance returns null and the next
		/// CreateInstance builds a new mediator with the lobby main passed at that time.
		/// </summary>
		public static void ReleaseInstance()
        {
            if (null != g_sLbMainMediator)
            {
                g_sLbMainMediator = null;
            }
        }

        public BY_LobbyMain GetLobbyMain()
        {
            return m_pLobbyMain;
        }
		
        public void UpdateFiftyMs()
        {
        }

        /// <summary>
        /// Dispatches on the string type; unknown types fall through the switch and are ignored.
        /// myPlay is cast with "as", so it is null when the current player is not a lobby player
        /// node, and only the lbEquipMedal case uses it.
        /// </summary>
        public void HandleInsideMsg(string strMsgType, System.Object msgContent)
        {
			if(CPrint.isPrint) Debug.Log("BY_LbMainMediator HandleInsideMsg() strMsgType=" + strMsgType);
			BY_LbPlayerNode myPlay = PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode;

            switch (strMsgType)
            {
                // A successful link needs no lobby reaction.
                case "socketLinkSuccess":
                    break;
                // Both link failures share one path. Content that is not a SocketDetailInfo makes
                // the cast yield null, and the message is then ignored.
                case "socketNotLink":
                case "socketError":
			        PokerCommon.Net.Interface.SocketDetailInfo socketDetailInfo = msgContent as PokerCommon.Net.Interface.SocketDetailInfo;
			        if (null != socketDetailInfo)
			        {
                        // reqType is narrowed to a byte here, so only its low 8 bits reach
                        // GetMsgRes; for example 0x1FF arrives as 0xFF.
                        BY_LbHttpMsgReq.GetMsgRes((byte)socketDetailInfo.reqType);
                        String reqText = TAG + String.Format("reqType={0},status={1},error={2}"
                                                             , Sdk.Tools.IntTo0xStr(socketDetailInfo.reqType)
                                                             , socketDetailInfo.reqHttpStatus
                                                             , socketDetailInfo.errorContent);
                        // The same text goes to the Unity console only when printing is enabled,
                        // but it is always written to the network log on the next line.
                        if (CPrint.isPrint) Debug.LogError(reqText);
                        GameLog.Log_Net(reqText);

                        // A failure of request type 27 ends with the exception-exit alert instead
                        // of the retry dialog used for other requests.
                        if (socketDetailInfo.reqType == 27)
                        {
                            Happy_BuYu.GlobalVO.UIManager.HideUI("-104");
						    BY_AlertPanel.m_instance.DisplayExceptionExit(TextLib.GetText("alert_047"));
                        }
                        else
                        {
                            // An HTTP status of "0" counts toward the heartbeat timeout counter
                            // kept in BY_LbHttpMsgReq; other statuses leave it unchanged.
                            if (socketDetailInfo.reqHttpStatus == "0") ++BY_LbHttpMsgReq.m_iHeartTestOutTime;

                            // The two ifs are nested without braces. The alert below is shown only
                            // when SendOverNetFail returns false and the request type is not 105.
                            // Otherwise no dialog appears.
                            if (!Miner.BY_MinerNetSender.SendOverNetFail(socketDetailInfo.reqType))
                            if (socketDetailInfo.reqType != 105)
                            {
                                Happy_BuYu.GlobalVO.UIManager.HideUI("-104");
                                // Both callback slots point to CallBack_NetFail, so the lobby
                                // reset runs whichever way the alert is closed.
                                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_047"), null, new MessageCallBack(CallBack_NetFail), false, null, 10, new MessageCallBack(CallBack_NetFail), 1);
                            }
                        }
			        }
                    break;
                // The braces give the local its own scope, so this "ei" hides the static field of
                // the same name only inside this case.
                case "baseErrorInfo":
                    {
                        PokerCommon.Net.Interface.BaseErrorInfo ei = msgContent as PokerCommon.Net.Interface.BaseErrorInfo;
                        CommonRes commonRes = PokerUtil.XConvert.ToObject<CommonRes>(ei.data);

                        // For server error info the only visible effect here is hiding UI "-104".
                        Happy_BuYu.GlobalVO.UIManager.HideUI("-104");
                    }
					break;
				// Expects an object[] whose element 1 is a boxed uint; the unboxing cast throws if
				// it holds another numeric type. Element 0 is not read here.
				case "lbEquipMedal":
					object[] arg = msgContent as object[];
					myPlay.LoadEquipment((uint)arg[1]);
                    break;
				// Element 0 is a result code and element 1 a boxed int amount. The bag is
				// refreshed whatever the result, while money (slot 0) is added and the room choice
				// redone only for result 0.
				case "lbOpenBoxFinal":
                    object[] arg1 = msgContent as object[];
                    UI_Bag.RefrushItemInfo();
                    if ((int)arg1[0] == 0)
                    {
					    UI_Lb_Top.self.AddMoneyEtc(0, (int)arg1[1]);
                        BY_LbChooseScenePanel.self.ReChoose();
                    }
					break;
					// The content must be a string; it is shown directly as a main tip.
					case "-206":
						BY_LbTipsPanel.self.DisplayMainTips((string)msgContent);
						break;

                // The content must be a boxed int, which is passed on as the request argument.
                case "receiveVipGun":
                    BY_LbHttpMsgReq.SendReceiveVipGunReq((int)msgContent);
                    break;

                case "lbCallChooseRoomPanel":
                    Happy_BuYu.GlobalVO.UIManager.OpenUI("167");
                    break;

                case "1101":
                    Happy_BuYu.GlobalVO.UIManager.OpenUI("1101");
                    break;
            }  
        }

		/// <summary>
		/// Handles every network response for the lobby. The dispatcher key decides which switch
		/// applies: the global key gets the main protocol table, the room-list key gets room table
		/// data, and any other key is ignored.
		/// </summary>
		public void HandleNetMsg(int iMsgType, byte[] pMsg, int iLen, string strSocketDispatcherKey)
        {
            CPrint.printString("BY_LbMainMediator HandleNetMsg() 网络请求回调msgType=" + Sdk.Tools.IntTo0xStr(iMsgType));

            // Hidden before any dispatch, so every response clears UI "-104", including ones that
            // match no case.
            Happy_BuYu.GlobalVO.UIManager.HideUI("-104");

		    if (strSocketDispatcherKey == PokerCommon.Util.GDUtil.globalParams.m_strKey)
            {
                switch (iMsgType)
                {
                    // The load-data response needs no action here.
                    case (int)PokerEProtocol.LOGIN_LOADDATE:
                        break;
                    case (int)PokerEProtocol.FISH_PROP_OPEN_BOX:
                        HandlePropOpenRes(pMsg);
                        break;
                    case (int)PokerEProtocol.DAILY_GET:
                        HandleDailyGet(pMsg);
                        break;
                    // The enter-game response sends a game record with code 123 before starting
                    // the scene load.
                    case (int)PokerEProtocol.LOGIN_ENTERGAME:
                        Debug.Log("BY_LbMainMediator GAME_START");
                        Happy_BuYus.Util.BY_GameRecord.getInstance().SendGameNode(Happy_BuYu.GlobalVO.BY_GlobalData.m_iUserId,123,"BY_LbMainMediator 收到请求-开始加载游戏场景");
                        BY_LbChooseScenePanel.self.StartLoadGame();
                        break;
                    case (int)PokerEProtocol.GAME_END:
                        HandleGameEndRes(pMsg);
                        break;
                    case (int)PokerEProtocol.PRESENT_GIFT:
                        HandlePresentGiftRes(pMsg);
                        break;
                    case (int)PokerEProtocol.EXCHANGE_AWARD:
                        HandleExchangeAwardRes(pMsg);
                        break;
                    case (int)PokerEProtocol.EQUIP_GUN_SEAT:
                        HandleEquipGunSeatRes(pMsg);
                        break;
                    case (int)PokerEProtocol.FISH_EXCHANGE_CODE:
                        HandleExchangeCode(pMsg);
                        break;
                    case (int)PokerEProtocol.FISH_GUN_FORGE_GM:
                        HandleForgeGunInfo(pMsg);
                        break;
                    case (int)PokerEProtocol.FISH_GUN_FORGE_GD:
                        HandleForgeGun(pMsg);
                        break;
                    case (int)PokerEProtocol.FISH_DECOMPOSE_MATERIAL:
                        HandleDecomposeMaterial(pMsg);
                        break;
                    case (int)PokerEProtocol.GET_PROPSANDEQUIPMENT:
                        HandleGetPropAndEquipmentRes(pMsg);
                        break;
                    case (int)PokerEProtocol.GET_USER_NICK_NAME:
                        HandleGetNickNameRes(pMsg);
                        break;
                    case (int)PokerEProtocol.ROOM_LIST_INFO:
                        HandleGetRoomListInfoRes(pMsg);
                        break;
                    // Both pay-order responses and the server order request share one order-number
                    // handler.
                    case (int)GameMallEnum.PayOrderFor91:
                    case (int)GameMallEnum.PayOrderForWU:
                        PayWayBase.Self.NetResultDo_GetOrderNo(pMsg);
                        break;
                    case (int)GameMallEnum.NetSign_GetOrderForServer:
                        PayWayBase.Self.NetResultDo_GetOrderNo(pMsg);
                        break;
                    // The three message responses call one handler and pass their own protocol
                    // value so it can tell them apart.
                    case (int)PokerEProtocol.MSG_PERSONALMSG:
                        UI_MGMessage.HandleRes_MGMessage((int)PokerEProtocol.MSG_PERSONALMSG, pMsg);
                        break;
                    case (int)PokerEProtocol.MSG_DELETE:
                        UI_MGMessage.HandleRes_MGMessage((int)PokerEProtocol.MSG_DELETE, pMsg);
                        break;
                    case (int)PokerEProtocol.MSG_RECEIPT:
                        UI_MGMessage.HandleRes_MGMessage((int)PokerEProtocol.MSG_RECEIPT, pMsg);
                        break;
                    // Rank info and top-10 updates share a handler that receives iMsgType to tell
                    // them apart.
                    case (int)PokerEProtocol.CLIENT_RANK_INFO:
                    case (int)PokerEProtocol.CLIENT_UPDATE_TOP_10:
                        UI_RankingPanel.HandleInfoRes(pMsg,iMsgType);
                        break;
                    case (int)PokerEProtocol.FRIEND_INFO:
                    case (int)PokerEProtocol.FRIEND_REQUEST_FRIEND:
                        UI_Rank.HandleInfoRes(pMsg);
                        break;
                    // The same buffer is handed to two UIs in turn; each decodes it on its own.
                    case (int)PokerEProtocol.NOTICE_EFFECT:
                        UI_RunningPackLlight.HandleInfoRes(pMsg);
                        UI_LoginNotice.HandleInfoRes(pMsg);
                        break;
                    case (int)PokerEProtocol.FISH_SPEED_MATCH:
                        HandleSignUpFastMtchRes(pMsg);
                        break;
                    case (int)PokerEProtocol.FISH_GET_EXCHANGE_SHOP:
                        UI_ExchangeShop.HandleInfoRes(pMsg);
                        break;
                    case (int)PokerEProtocol.FISH_EXCHANGE_SHOP_INFO:
                        UI_ExchangeShopInfo.HandleInfoRes(pMsg);
                        break;
                    case (int)PokerEProtocol.FISH_LOGIN_GIFT:
                        UI_EverydayLoginGift.HandleInfoRes(pMsg);
                        break;
                    case (int)PokerEProtocol.FISH_BAG:
                        UI_Bag_SecondInfoUI.HandleInfoRes(pMsg);
                        break;
                    case (int)GD_Event_DefAll.GetDayTaskInfo:
                        UI_DayTask.HandleInfoRes(pMsg);
                        break;
                    case (int)GD_Event_DefAll.TaskProgress:
                        UI_DayTask.HandleInfoRes_taskProgress(pMsg);
                        break;
                    case (int)PokerEProtocol.FISH_SHARE_INFO:
                        UI_ShareMain.HandleInfoRes(pMsg);
                        break;
                    case (int)PokerEProtocol.GET_SHAREGIFT:
                    case (int)PokerEProtocol.SHAREX_INFO:
                    case (int)PokerEProtocol.DEL_SHAREX_INFO:
                    case (int)PokerEProtocol.PRESENTXGIFT:
                        ShareNetSender.HandleInfoRes(pMsg, iMsgType);
                        break;
					case (int)PokerEProtocol.CURR_MATCH_RANK_PROFIT_INFO:
					case (int)PokerEProtocol.MATCH_TOTAL_RANK_INFO:
					case (int)PokerEProtocol.MATCH_RANK_REWARD_INFO:
					case (int)PokerEProtocol.RANK_HISTORY_PROFIT_INFO:
					case (int)PokerEProtocol.CURR_DAY_TOTAL_PROFIT_INFO:
                        AO_NetSender.HandleInfoRes(pMsg, iMsgType);
						break;
                    case (int)PokerEProtocol.FISH_STRENGTHEN:
                        AO_StrengthenUI.self.NetResultDo_Strengthen(pMsg);
                        break;
                    case (int)PokerEProtocol.FISH_SKILL_CENTER:
                        AO_SkillUI.NetResultDo_Skill(pMsg);
                        break;
                    case (int)PokerEProtocol.FISH_SKILL_RESET:
                        AO_SkillUI.SkillReset(pMsg);
                        break;
                    // All miner protocols, including the two GD_Event_DefAll values, go to the
                    // miner network sender together with the message type.
                    case (int)PokerEProtocol.MINER_CHAMPION_RANK_LIST:
                    case (int)PokerEProtocol.MINER_CHAMPION_PROFIT_LIST:
                    case (int)PokerEProtocol.MINER_MINE_RANK_LIST:
                    case (int)PokerEProtocol.MINER_MINE_PROFIT_LIST:
                    case (int)PokerEProtocol.MINER_CHAMPION_YESTERDAY_REWARD:
                    case (int)PokerEProtocol.MINER_CHAMPION_YESTERDAY_REWARD_RECEIVE:
                    case (int)PokerEProtocol.MINER_MINE_YESTERDAT_REWARD:
                    case (int)PokerEProtocol.MINER_MINE_YESTERDAT_REWARD_RECEIVE:
                    case (int)GD_Event_DefAll.BY_MINER_SKILL_LEARN:
                    case (int)GD_Event_DefAll.BY_MINER_DIG_INFO:
                        Miner.BY_MinerNetSender.HandleInfoRes(pMsg, iMsgType);
                        break;
                    // The friend-fund and friend list protocols all go to UI_Friend, which
                    // receives the type first and the buffer second.
                    case (int)PokerEProtocol.FUND_FRIEND_RESTORE_REQUEST:
                    case (int)PokerEProtocol.FUND_FRIEND_SYNACK_RESPONSE:
                    case (int)PokerEProtocol.FUND_FRIEND_SEND_REQ:
                    case (int)PokerEProtocol.FUND_FRIEND_GET_FUND:
                    case (int)PokerEProtocol.FUND_FRIEND_DEL_FRIEND:
                    case (int)PokerEProtocol.FUND_FRIEND_APPLY_LIST:
                    case (int)PokerEProtocol.FUND_FRIEND_AGREE_APPLY:
                    case (int)PokerEProtocol.FUND_FRIEND_REFUSE_APPLY:
                    case (int)PokerEProtocol.FISH_FRIEND_ADD:
                    case (int)PokerEProtocol.FISH_FRIEND_RECOMMEND:
                    case (int)PokerEProtocol.FUND_FRIEND_CLEAR_UNSEE:
                    case (int)PokerEProtocol.FUND_FRIEND_LIST:
                        UI_Friend.HandleInfoRes(iMsgType, pMsg);
                        break;
                    case (int)PokerEProtocol.FUND_FRIEND_CANABLE_SEND_FUND_LIST:
                    case (int)PokerEProtocol.FUND_FRIEND_MATE_LIST:
                        UI_Friend_SceondInfoUI.HandleInfoRes(iMsgType, pMsg);
                        break;
                    case (int)GD_Event_DefAll.GetAquaSummary:
                        AQ_Aquarium.HandleInfoRes(pMsg);
                        break;
                    case (int)GD_Event_DefAll.GetFishMarket:
                        AQ_Shop.HandleInfoRes(pMsg);
                        break;
                    case (int)GD_Event_DefAll.GetFishMarketMerge:
                        AQ_Shop.HandleInfoResMerge(pMsg);
                        break;
                    // Faction responses are split by screen: user operations, list and query, join
                    // audit, members, creation, red packets, rank, and invite replies each have
                    // their own handler below.
                    case (int)GD_Event_DefAll.Faction_UserOpti:
                        Faction.MsgResultDo(iMsgType, pMsg);
                        break;
                    case (int)GD_Event_DefAll.Fish_Faction_InfoOpti:
                    case (int)GD_Event_DefAll.Fish_Faction_QueryOpti:
                    case (int)GD_Event_DefAll.Fish_Faction_ApplyJoinListOpti:
                    case (int)GD_Event_DefAll.Fish_FactionMarqueeQuery:
                    case (int)GD_Event_DefAll.Fish_FactionAltarInfo:
                        UI_FactionList.MsgResultDo(iMsgType, pMsg);
                        break;
                    case (int)GD_Event_DefAll.Fish_Faction_AskExitJoinMessage:
                    case (int)GD_Event_DefAll.Fish_Faction_ApplyInfoMessage:
                        UI_Faction.HandleInfoRes(iMsgType, pMsg);
                        break;

                    case (int)GD_Event_DefAll.Fish_Faction_ApplyJoinOpti:
                    case (int)GD_Event_DefAll.Fish_Faction_ApplyJoinPassOpti:
                    case (int)GD_Event_DefAll.Fish_Faction_ApplyJoinRejectOpti:
                    case (int)GD_Event_DefAll.Fish_Faction_ApplyJoinOneDeleteOpti:
                    case (int)GD_Event_DefAll.Fish_Faction_ApplyJoinAllDeleteOpti:
                    case (int)GD_Event_DefAll.Fish_Faction_ApplyJoinAllRejectOpti:
                        UI_FactionAudit.MsgResultDo(iMsgType, pMsg);
                        break;

                    case (int)GD_Event_DefAll.Fish_Faction_MemberInfoOpti:
                    case (int)GD_Event_DefAll.Fish_Faction_DemoteOpti:
                    case (int)GD_Event_DefAll.Fish_Faction_PromoteOpti:
                    case (int)GD_Event_DefAll.Fish_Faction_MovePresidentOpti:
                    case (int)GD_Event_DefAll.Fish_Faction_ConfirmKickOutOpti:
                    case (int)GD_Event_DefAll.Fish_FactionInviteResult:
                    case (int)PokerCommon.Model.Msg.ExitClubProtocol.Msg_ClubChange:
                        UI_FactionMember.HandleInfoRes(iMsgType, pMsg);
                        break;

                    case (int)GD_Event_DefAll.Fish_Faction_ConfirmCreateOpti:
                        UI_CreatFaction.HandleInfoRes(iMsgType, pMsg);
                        break;

                    case (int)GD_Event_DefAll.Fish_FactionRedPacketMessage:
                        UI_FactionRedPacket.HandleInfoRes(pMsg);
                        break;
                    case (int)GD_Event_DefAll.Fish_FactionRankListOpti:
                        UI_FactionRank.MsgResultDo(iMsgType, pMsg);
                        break;
                    //公会内邀请回复消息
                    case (int)GD_Event_DefAll.Fish_Faction_InviteAgreeOpti:
                        UI_MGMessage.HandleInfoRes_SendAgree(pMsg);
                        break;
                    //公会内邀请回复消息
                    case (int)GD_Event_DefAll.Fish_Faction_InviteRefuseOpti:
                        UI_MGMessage.HandleInfoRes_SendRefuse(pMsg);
                        break;
                    case (int)GD_Event_DefAll.GetFish:
                        AQ_Aquarium.HandleInfoRes_GetFish(pMsg);
                        break;
                    case (int)GD_Event_DefAll.GetWarehouse:
                        AQ_Storage.HandleInfoRes(pMsg);
                        break;
                    case (int)GD_Event_DefAll.ExtendedWarehouse:
                        AQ_Storage.HandleInfoResExpand(pMsg);
                        break;
                    case (int)GD_Event_DefAll.GetTank:
                        AQ_Tank.HandleInfoRes(pMsg);
                        break;
                    case (int)GD_Event_DefAll.GET_ACTIVITY_ADVERTISEMENT:
                        UI_ActivityAdvertisement.HandleInfoRes(pMsg, iMsgType);
                        break;
                    // Custom activity protocols, including luck draw and compensation data, share
                    // one activity handler keyed by message type.
                    case (int)GD_Event_DefAll.SPECIAL_ACTIVITY:
                    case (int)GD_Event_DefAll.CHANGE_ORDERED_FISH:
                    case (int)GD_Event_DefAll.GET_FISH_FIRST_AWARD:
                    case (int)GD_Event_DefAll.LUCK_DRAW_INFO:
                    case (int)GD_Event_DefAll.LUCK_DRAW_AWARD:
                    case (int)GD_Event_DefAll.LUCK_DRAW_DRAW:
                    case (int)GD_Event_DefAll.BUG_FISH_SEND_HINT:
                    case (int)GD_Event_DefAll.CompensationData:
                        CustomActivity.CustomizeActivityNetSender.HandleInfoRes(pMsg, iMsgType);
                        break;
                    case (int)GD_Event_DefAll.DetailInfo:
                        AQ_FishInfo.HandleInfoRes(pMsg);
                        break;

                    case (int)GD_Event_DefAll.ChatMessage:
                        UI_FactionChat.HandleInfoRes(pMsg);
                        break;
                    case (int)GD_Event_DefAll.ChatMessageCirculate:
                        UI_FactionChat.HandleInfoRes_GetChatLoop(pMsg);
                        break;
                    case (int)GD_Event_DefAll.DetailInfoAnother:
                        AQ_FishInfo_Storage.HandleInfoRes(pMsg);
                        break;
                    // Types with no case are dropped without any reaction.
                    default:
                        break;
                }
            }
		    else if (strSocketDispatcherKey == BY_LBGlobalParam.m_strRoomListKey)
            {
                switch (iMsgType)
                {
                    // Only new room info is handled on the room-list socket; it opens the
                    // choose-room panel.
                    case (int)GD_Event_DefAll.FishNewRoomInfo:
                        HandleClientRoomTableRes(pMsg);
                        break;
                    default:
                        break;
                }
            }
            else
            {
		    }
        }
        
        //授权返回
        public void CallAuthenRes()
        {
            // The login notice request and UI "143" run before the success check, so they happen
            // even when authentication failed.
            UI_LoginNotice.SendMsg();
            Happy_BuYu.GlobalVO.UIManager.OpenUI("143", null, -244f, 0f);

            BY_LbPlayerNode pPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode;
			// A player with positive money has the relief timestamp for this user cleared.
			if(pPlayerNode.m_iMoney>0)Happy_BuYu.GlobalVO.BY_GlobalData.ClearReliefTimestamp(Happy_BuYu.GlobalVO.BY_GlobalData.m_iUserId);
            if (Happy_BuYu.GlobalVO.BY_GlobalData.g_bAuthenSuccess)
            {
                Debug.Log("BY_LbMainMediator CallAuthenRes Time:" + (DateTime.UtcNow.Ticks / 10000));
                // Set only on success, so other code can tell the authentication result has been
                // handled.
                BY_LBGlobalParam.m_bCallAuthenRes = true;

                // A fresh login goes to room selection through JudgeBlockRoom. A return from a
                // game skips that and may show one of the prompts below.
                if (!Happy_BuYu.GlobalVO.BY_GlobalData.g_bReturnFromGame)
                {
                    JudgeBlockRoom(pPlayerNode.m_iCenterServerID);
                }

                else
                {
                    // g_pid is compared as text, so the "" + 3 concatenation builds the string
                    // "3".
                    if (Happy_BuYu.GlobalVO.BY_GlobalData.g_pid == ("" + 3))
                    {
                        if (UI_Assistant.m_bExitFishGameFromAssistant == false)
                        {
                            // Stores the last day the prompt was shown, one prefs key per user id,
                            // with 0 as the default when nothing is stored.
                            int iTodayFirstFishLogin = PlayerPrefs.GetInt("GuestTodayFirstReturnFromGame" + Happy_BuYu.GlobalVO.BY_GlobalData.m_iUserId, 0);
                            // A day key of Year*1000 + DayOfYear. DayOfYear is at most 366, so
                            // each UTC day gets its own number; for example day 45 of year Y gives
                            // Y*1000+45. The key is based on UTC, not local time.
                            int iTodayKey = (DateTime.UtcNow.Year * 1000 + DateTime.UtcNow.DayOfYear);

                            // The prompt shows at most once per UTC day. The key is saved right
                            // after it is displayed, so a second return on the same day finds a
                            // matching key and skips it.
                            if (iTodayFirstFishLogin == 0 || iTodayFirstFishLogin != iTodayKey)
                            {
                                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_645"), TextLib.GetText("alert_035"), new MessageCallBack(UI_Lb_Bottom.self.CallBack_BackLogin), true, null, 0, new MessageCallBack(UI_Lb_Bottom.self.CallBack_BackLogin), 0);
                                PlayerPrefs.SetInt("GuestTodayFirstReturnFromGame" + Happy_BuYu.GlobalVO.BY_GlobalData.m_iUserId, iTodayKey);
                                PlayerPrefs.Save();
                            }
                        }
                    }

                    else
                    {
                        // Counts how many times the comment prompt has been offered to this user
                        // on this device. The condition below stops at 3.
                        int iCustomizeActivityComment = PlayerPrefs.GetInt("CustomizeActivityComment" + Happy_BuYu.GlobalVO.BY_GlobalData.m_iUserId, 0);

                        // All four must hold: at least 2 continuous login days, fewer than 3
                        // prompts so far, an existing activity manager, and a comment activity
                        // that CheckToFinish accepts. The null check comes before the
                        // CheckToFinish call, so the && short-circuit protects it.
                        if (pPlayerNode.m_iContinousLoginDays >= 2 &&
                            iCustomizeActivityComment < 3 &&
                            Happy_BuYu.GlobalVO.CustomizeActivityManage.self != null &&
                            Happy_BuYu.GlobalVO.CustomizeActivityManage.self.CheckToFinish(CustomActivity.CustomizeActivity.ActivityType.CA_Comment))
                        {
                            // Stores the comment activity item in a static field so the
                            // OnClick_Comment callback can find it later.
                            CustomActivity.UI_CustomizeActivity.sendActivityItemComment = new CustomActivity.ActivityItem_Comment(Happy_BuYu.GlobalVO.CustomizeActivityManage.self.GetCustomizeActivity(CustomActivity.CustomizeActivity.ActivityType.CA_Comment));

                            // Only Android and iPhone builds get a dialog, each naming its own
                            // store. On other platforms no dialog appears, but the counter below
                            // is still incremented.
                            if (Application.platform == RuntimePlatform.Android)
                            {
                                BY_AlertPanel_S.m_instance.Display(TextLib.GetText("alert_647", "GooglePlay"), TextLib.GetText("alert_648"), TextLib.GetText("alert_649"), Happy_BuYu.GlobalVO.BY_GlobalData.CTGRAY, new MessageCallBack(UI_ModeSelect.self.OnClick_Comment));
                            }

                            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                            {
                                BY_AlertPanel_S.m_instance.Display(TextLib.GetText("alert_647", "AppStore"), TextLib.GetText("alert_648"), TextLib.GetText("alert_649"), Happy_BuYu.GlobalVO.BY_GlobalData.CTGRAY, new MessageCallBack(UI_ModeSelect.self.OnClick_Comment));
                            }

                            PlayerPrefs.SetInt("CustomizeActivityComment" + Happy_BuYu.GlobalVO.BY_GlobalData.m_iUserId, iCustomizeActivityComment + 1);
                            PlayerPrefs.Save();
                        }
                    }
                }

				// These steps run on every successful authentication, whether or not the player
				// returned from a game.
				pPlayerNode.JudgeNewGoods();	//判断新装备
                BY_LbChooseScenePanel.self.EnterScene();
                BY_LbChooseScenePanel.self.Init();

                // GetInt returns 0 when the key is missing, so the scan runs until the guide flag
                // is stored as 1. The loop just sets m_iGunSeatGuideId to 606 when the player owns
                // prop 606.
                if(PlayerPrefs.GetInt("BY_GUN_SEAT_GUIDE" + Happy_BuYu.GlobalVO.BY_GlobalData.m_iUserId)!=1)
				{
					foreach (KeyValuePair<int, PokerCommon.Model.Msg.PropInfoDef> pair in pPlayerNode.m_dicUserProp)
					{
						if(pair.Key==606)
						{
							pPlayerNode.m_iGunSeatGuideId = pair.Key;
						}
					}
				}
				Happy_BuYu.GlobalVO.BY_GlobalData.LoadPrefsData_TodayUse();
				PokerCommon.Music.MusicManage.PlayMusicByNum("by_bg", -1);
                Happy_BuYus.Util.BY_GameRecord.getInstance().SendRecord(Happy_BuYu.GlobalVO.BY_GlobalData.m_iUserId, 23);
            }
            else
            {
                // Failed authentication shows the exception-exit alert; none of the success steps
                // run.
                BY_AlertPanel.m_instance.DisplayExceptionExit(TextLib.GetText("alert_048"));
            }
            

            // Record 24 and DestroyLoad run on both the success and failure paths. The lobby main
            // is reached through the static Instance, not through this object.
            Happy_BuYus.Util.BY_GameRecord.getInstance().SendRecord(Happy_BuYu.GlobalVO.BY_GlobalData.m_iUserId, 24);

            Instance.GetLobbyMain().DestroyLoad();
            Debug.Log("BY_LbMainMediator CallAuthenRes end Time:" + (DateTime.UtcNow.Ticks / 10000));
        }

        /// <summary>
        /// Decides whether this is a new player's first entry and deducts first-package and
        /// month-card items from the top bar display. It relies on the player node already holding
        /// the login data.
        /// </summary>
        public void FirstEnterGame()
        {
            BY_LbPlayerNode pPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode;
            // Reset on every call, so the newer flag reflects only this call's result.
            Happy_BuYu.GlobalVO.BY_GlobalData.g_bIsNewer = false;

            // New-player detection needs level 1, zero experience and no "BY_newer" prefs key for
            // this user. The key is written at once, so this block runs at most once per user id
            // while the prefs are kept.
            if (pPlayerNode.m_iBuYuLevel == 1 && pPlayerNode.m_iBuYuExperience == 0 && !PlayerPrefs.HasKey("BY_newer" + Happy_BuYu.GlobalVO.BY_GlobalData.m_iUserId))
            {
                PlayerPrefs.SetInt("BY_newer" + Happy_BuYu.GlobalVO.BY_GlobalData.m_iUserId, 1);
                PlayerPrefs.Save();

				// A starting money of exactly 199 leaves the player flagged as not new even though
				// the prefs key has been written.
				if (pPlayerNode.m_iMoney != 199)
                {
                    Happy_BuYu.GlobalVO.BY_GlobalData.g_bIsNewer = true;
                    UI_Lb_Top.self.isTodayFirstLogin = true;
                }
            }

            if (Happy_BuYu.GlobalVO.BY_GlobalData.g_bIsNewer)
            {
                UI_ContinueGift.isHaveContinueGife = true;

                Happy_BuYus.Util.BY_GameRecord.getInstance().SendRecord(Happy_BuYu.GlobalVO.BY_GlobalData.m_iUserId, 25);
                // Each login day owns three consecutive package entries. For example, loginDay 2
                // gives iStart 3 and reads indices 3, 4 and 5.
                int iStart = (pPlayerNode.loginDay - 1) * 3;
                bool bHasDeduction = false;

                for (int i = iStart; i < iStart + 3; i++)
                {
                    // Indices past the end of the package list are skipped instead of throwing, so
                    // a short list yields fewer deductions or none.
                    if (i < Happy_BuYu.GlobalVO.BY_OperationProfiles.m_lisFirstPackageAttri.Count)
                    {
                        int iPropID = Happy_BuYu.GlobalVO.BY_OperationProfiles.m_lisFirstPackageAttri[i].iPropID;
                        int iPropNum = Happy_BuYu.GlobalVO.BY_OperationProfiles.m_lisFirstPackageAttri[i].iPropNum;

                        // A negated count is passed, so AddMoneyEtc lowers the displayed amount of
                        // that prop.
                        UI_Lb_Top.self.AddMoneyEtc(iPropID, -iPropNum);

                        bHasDeduction = true;
                    }
                }

                // UI "136" opens only when at least one entry was deducted. With no matching
                // entries the newer flag is cleared again.
                if (bHasDeduction)
                {
                    Happy_BuYus.Util.BY_GameRecord.getInstance().SendRecord(Happy_BuYu.GlobalVO.BY_GlobalData.m_iUserId, 31);

                    Happy_BuYu.GlobalVO.UIManager.OpenUI("136");

                    Happy_BuYu.GlobalVO.LoginGameOpenUI.openSortUI = Happy_BuYu.GlobalVO.LoginGameOpenUI.finishUI;
                }
                else
                {
                    Happy_BuYu.GlobalVO.BY_GlobalData.g_bIsNewer = false;
                }
            }

            // Runs for every player, new or not.
            Happy_BuYu.GlobalVO.EverydayLoginGiftData.PriorityReduceAward_TodayFirstLogin();

            // Month-card items are deducted only while remaining days are positive and the server
            // marks this as today's first login (value 1). Every month-card entry is applied, with
            // no bounds window.
            bool bHadMonthCardPointsDeduction = (pPlayerNode.m_iMonthCardRemainDays > 0 && pPlayerNode.m_iTodayFirstLogin == 1);

            if (bHadMonthCardPointsDeduction)
            {
                for (int i = 0; i < Happy_BuYu.GlobalVO.BY_OperationProfiles.m_lisMonthCardAttri.Count; i++)
                {
                    int iPropID = Happy_BuYu.GlobalVO.BY_OperationProfiles.m_lisMonthCardAttri[i].iPropID;
                    int iPropNum = Happy_BuYu.GlobalVO.BY_OperationProfiles.m_lisMonthCardAttri[i].iPropNum;

                    UI_Lb_Top.self.AddMoneyEtc(iPropID, -iPropNum);
                }
            }
        }

        /// <summary>
        /// Opens pay UI "101" with no extra argument.
        /// </summary>
        public void OnVipInfull()
        {
			UI_Pay.OpenUI("101",null);
        }

        /// <summary>
        /// Looks up the room server whose id equals iCenterServerID across every lobby list. On a
        /// match it copies that server's address, port, intranet address and room type into global
        /// data and then starts the game. A value of 0 or less skips the search and only hides UI
        /// "-104".
        /// </summary>
        public void JudgeBlockRoom(int iCenterServerID)
        {
            BY_LbPlayerNode pPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode;

            if (iCenterServerID > 0)
            {
                bool bBlcokRoomFind = false;

                Debug.Log("BY_LbMainMediator BlockRoom" + iCenterServerID);

                foreach (KeyValuePair<int, List<Happy_BuYu.GlobalVO.FishLobbyInfoDef>> roomInfoPair in Happy_BuYu.GlobalVO.BY_CenterServerManage.m_mapFishLobbyInfo)
                {
                    for (int i = 0; i < roomInfoPair.Value.Count; i++)
                    {
                        Debug.Log("BY_LbMainMediator roomInfoPair.Value[i].iServerId" + roomInfoPair.Value[i].iServerId);
                        if (roomInfoPair.Value[i].iServerId == iCenterServerID)
                        {
                            // sIfFreeRoom is cast straight to the room type enum, so the server
                            // value must match an enum member.
                            Happy_BuYu.GlobalVO.BY_GlobalData.m_serverRoomType = (Happy_BuYu.GlobalVO.BY_GlobalData.SERVER_ROOM_TYPE)roomInfoPair.Value[i].sIfFreeRoom;
                            Happy_BuYu.GlobalVO.BY_GlobalData.m_szIp = roomInfoPair.Value[i].szServerIp;
                            Happy_BuYu.GlobalVO.BY_GlobalData.m_iPort = (uint)roomInfoPair.Value[i].iServerPort;
                            Happy_BuYu.GlobalVO.BY_GlobalData.g_szIntranetIp = roomInfoPair.Value[i].szIntranetIp;
                            Happy_BuYu.GlobalVO.BY_GlobalData.g_iIntranetPort = roomInfoPair.Value[i].iIntranetPort;

                            Debug.Log(TAG + String.Format("JudgeBlockRoom m_szIp={0},m_iPort={1},m_iServerID={2}"
                                                   , Happy_BuYu.GlobalVO.BY_GlobalData.m_szIp
                                                   , Happy_BuYu.GlobalVO.BY_GlobalData.m_iPort
                                                   , Happy_BuYu.GlobalVO.BY_GlobalData.m_iServerID));

                            // Global data is filled from the player node only after the address
                            // fields are set, and before the start request or the scene load.
                            Happy_BuYu.GlobalVO.BY_GlobalData.LBSetGlobalDate(pPlayerNode);


							// A fresh login asks the server to start the game. A return from a
							// game goes straight to loading, because the enter-game response would
							// otherwise trigger StartLoadGame in HandleNetMsg.
							if (!Happy_BuYu.GlobalVO.BY_GlobalData.g_bReturnFromGame)
                            {
                                BY_LbHttpMsgReq.SendGameStartReq();
                            }
                            else
                            {
                                BY_LbChooseScenePanel.self.StartLoadGame();
                            }

                            // The early return on the first match skips both the not-found alert
                            // and the final HideUI. If several lists share the id, the first one
                            // found wins.
                            return;
                        }
                    }
                }

                // The flag is never set to true, and a match returns before this point, so
                // reaching here always means no server matched and the exit alert is shown.
                if (bBlcokRoomFind == false)
                {
                    BY_AlertPanel.m_instance.DisplayExceptionExit(TextLib.GetText("alert_050"));
                }
            }
            Happy_BuYu.GlobalVO.UIManager.HideUI("-104");
        }

		/// <summary>
		/// 处理开启道具结果
		/// </summary>
        private void HandlePropOpenRes(byte[] pMsg)
        {
            // Every decoded field is logged at error level. Only result 0 acts: the award value is
            // added to money slot 0, the room choice is redone, an alert shows the amount and the
            // bag is refreshed.
            BY_LbPlayerNode pPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode;
            PropOpenResDef pPropOpenRes = PokerUtil.XConvert.ToObject<PropOpenResDef>(pMsg);
            CPrint.printError("iResult=" + pPropOpenRes.iResult);
            CPrint.printError("iLeftBoxNum=" + pPropOpenRes.iLeftBoxNum);
            CPrint.printError("iLeftKeyNum=" + pPropOpenRes.iLeftKeyNum);
            CPrint.printError("iAwardType=" + pPropOpenRes.iAwardType);
            CPrint.printError("iAwardPropID=" + pPropOpenRes.iAwardPropID);
            CPrint.printError("iAwardValue=" + pPropOpenRes.iAwardValue);
            if (pPropOpenRes.iResult == 0)
            {
                UI_Lb_Top.self.AddMoneyEtc(0, pPropOpenRes.iAwardValue);
                BY_LbChooseScenePanel.self.ReChoose();
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_051", pPropOpenRes.iAwardValue));
                UI_Bag.RefrushItemInfo();
            }
        }

        /// <summary>
        /// 处理赠送道具结果
        /// </summary>
        private void HandlePresentGiftRes(byte[] pMsg)
        {
            // On success the bag view depends on what remains of the gifted prop. Below 1, the
            // whole item list is rebuilt, since the item is gone; otherwise only the selected
            // prop's info is refreshed. Task 21 is then counted once.
            PresentGiftResDef pPresentGiftRes = PokerUtil.XConvert.ToObject<PresentGiftResDef>(pMsg);
            if (pPresentGiftRes.iResult == 0)
            {
                BY_LbTipsPanel.self.DisplayMainTips("赠送成功");
                BY_LbPlayerNode pPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode;
                int iPropNum = pPlayerNode.GetPropNum(pPlayerNode.m_iPresentPropID);
                if (iPropNum < 1)
                {
                    UI_Bag.RefrushItemInfo();
                }
                else
                {
                    UI_Bag.self.RefrushSelectPropInfo();
                }
                Task.AddTaskTimes(21, 1);
            }
        }

        /// <summary>
        /// 处理每日领取结果
        /// </summary>
		private void HandleDailyGet(byte[] pMsg)
        {
            // On success the received gold is added to money slot 0. Both alert callbacks are
            // EnterRoom, so closing the alert either way moves on to room entry.
            DailyGetResDef pDailyGetRes = PokerUtil.XConvert.ToObject<DailyGetResDef>(pMsg);
            if (pDailyGetRes.iResult == 0)
            {
                UI_Lb_Top.self.AddMoneyEtc(0, pDailyGetRes.iReceiveGoldMoney);
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_052", pDailyGetRes.iReceiveGoldMoney), string.Empty, new MessageCallBack(EnterRoom), false, null, 0, new MessageCallBack(EnterRoom), false);
            }
        }

        /// <summary>
        /// FindFitRoom must run before CallEnterGame2 so the entry call uses the room it picked.
        /// </summary>
        private void EnterRoom()
        {
            BY_LbChooseScenePanel.self.FindFitRoom(false);
            BY_LbChooseScenePanel.self.CallEnterGame2();
        }

        /// <summary>
        /// 处理捕鱼游戏GameEnd包回包
        /// </summary>
        private void HandleGameEndRes(byte[] pMsg)
        {
            GameEndResDef pGameEndRes = PokerUtil.XConvert.ToObject<GameEndResDef>(pMsg);

            if (pGameEndRes.iResult == 0)
            {
            }
        }

        /// <summary>
        /// 处理装备炮位回包
        /// </summary>
        private void HandleEquipGunSeatRes(byte[] pMsg)
        {
            // Only a successful equip refreshes the selected prop's info; failures show nothing.
            EquipGunSeatResDef pEquipGunSeatRes = PokerUtil.XConvert.ToObject<EquipGunSeatResDef>(pMsg);
            if (pEquipGunSeatRes.iResult == 0)
            {
                UI_Bag.self.RefrushSelectPropInfo();
            }
        }

        /// <summary>
        /// 处理兑换奖励回包
        /// </summary>
        private void HandleExchangeAwardRes(byte[] pMsg)
        {
            // The integral shown comes from the player node, not from the response. The award type
            // on the node picks the alert: 0 and 1 have their own texts, and any other value shows
            // no alert.
            ExchangeAwardResDef pExchangeAwardRes = PokerUtil.XConvert.ToObject<ExchangeAwardResDef>(pMsg);
            if (pExchangeAwardRes.iResult == 0)
            {
                BY_LbPlayerNode pPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode;
                UI_Lb_Top.self.SetMoneyEtc(1, pPlayerNode.m_iIntegral);
                if (pPlayerNode.m_iAwardType == 0)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_053"), string.Empty, null, false, null, 10, null);
                }
                else if (pPlayerNode.m_iAwardType == 1)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_054"), string.Empty);
                }
            }
        }

        /// <summary>
        /// 处理兑换鱼币奖券码结果包
        /// </summary>
		private void HandleExchangeCode(byte[] pMsg)
        {
            // The response is a fixed header followed by award records. ToObject advances index by
            // reference, so it is reset before every read.
            int index = 0;
            ExchangeCodeResDef pExchangeCodeRes = PokerUtil.XConvert.ToObject<ExchangeCodeResDef>(pMsg, ref index);
            // Record sizes come from the struct layouts, so award i starts at header size + i ×
            // award size; for example the third award starts at header + 2 × award size.
            int iExchangeCodeResDefSize = PokerUtil.XConvert.GetObjectSize<ExchangeCodeResDef>();
            int iExchangeCodeAwardSize = PokerUtil.XConvert.GetObjectSize<ExchangeCodeAward>();
            int startPos = iExchangeCodeResDefSize;
            index = startPos;

            if (pExchangeCodeRes.iResult == 0)
            {
                // Four slots of {id, count}, each starting as {-1, -1}. The loop always reads four
                // records whatever the buffer holds.
                int[][] iAwardList = new int[][] { new int[] { -1, -1 }, new int[] { -1, -1 }, new int[] { -1, -1 }, new int[] { -1, -1 } };

                for (int i = 0; i < iAwardList.Length; i++)
                {
                    index = startPos;
                    ExchangeCodeAward pExchangeCodeAward = PokerUtil.XConvert.ToObject<ExchangeCodeAward>(pMsg, ref index);
                    int iAwardID = pExchangeCodeAward.iAwardId;
                    int iAwardNum = pExchangeCodeAward.iAwardNum;
                    // A record with a count of 0 or less leaves its slot at {-1, -1}, so UI "150"
                    // gets the same four-slot shape every time.
                    if (iAwardNum > 0)
                    {
                        iAwardList[i][0] = iAwardID;
                        iAwardList[i][1] = iAwardNum;
                    }
                    startPos += iExchangeCodeAwardSize;
                }

                Happy_BuYu.GlobalVO.UIManager.OpenUI("150", iAwardList);
            }
        }

        /// <summary>
        /// 处理锻造信息查询返回包
        /// </summary>
        private void HandleForgeGunInfo(byte[] pMsg)
        {
            // A successful forge info query only triggers UI_Forge's follow-up message; failures
            // are ignored.
            ForgeGunInfoResDef pForgeGunInfoRes = PokerUtil.XConvert.ToObject<ForgeGunInfoResDef>(pMsg);
            if (pForgeGunInfoRes.iResult == 0)
            {
                UI_Forge.SendMessageAfterShow();
            }
        }

        /// <summary>
        /// 处理锻造结果域
        /// </summary>
        private void HandleForgeGun(byte[] pMsg)
        {
            // Result 0 plays the success animation and 2 plays the failure animation with the
            // essence still needed; both count task 11. Result 3 shows an alert and opens UI
            // "131". Other results do nothing.
            ForgeGunResDef pForgeGunRes = PokerUtil.XConvert.ToObject<ForgeGunResDef>(pMsg);
			if (pForgeGunRes.iResult == 0)
            {
				UI_Forge.self.PlaySuccessAni();
                Task.AddTaskTimes(11, 1);
            }
            else if(pForgeGunRes.iResult == 2)
            {
                UI_Forge.self.PlayFailAni(pForgeGunRes.iSucNeedEssence);
                Task.AddTaskTimes(11, 1);
            }
            else if(pForgeGunRes.iResult == 3)
            {
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_055"), string.Empty);
                Happy_BuYu.GlobalVO.UIManager.OpenUI("131");
            }
        }

        /// <summary>
        /// 处理锻造素材分解结果包
        /// </summary>
		private void HandleDecomposeMaterial(byte[] pMsg)
        {
            // On success an alert shows the essence amount gained from the response.
            DecomposeMaterialResDef pDecomposeMaterialRes = PokerUtil.XConvert.ToObject<DecomposeMaterialResDef>(pMsg);
            if (pDecomposeMaterialRes.iResult == 0)
            {
                BY_LbPlayerNode pPlayNode = PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode;
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_056", pDecomposeMaterialRes.iAddEssenceNum), string.Empty);
            }
        }

        /// <summary>
        /// 处理客户端状态请求结果包
        /// </summary>
		private void HandleGetPropAndEquipmentRes(byte[] pMsg)
        {
            // The buffer is not decoded; the three currency slots (0 money, 1 integral, 2 coupon)
            // are refreshed from values already stored on the player node.
            BY_LbPlayerNode pPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode;
            CPrint.printWarning("BY_LbMainMediator HandleGetPropAndEquipmentRes() m_iMoney=" + pPlayerNode.m_iMoney + ",m_iIntegral=" + pPlayerNode.m_iIntegral + ",coupon=" + pPlayerNode.coupon);
            UI_Lb_Top.self.SetMoneyEtc(0, pPlayerNode.m_iMoney);
            UI_Lb_Top.self.SetMoneyEtc(1, pPlayerNode.m_iIntegral);
            UI_Lb_Top.self.SetMoneyEtc(2, pPlayerNode.coupon);
        }

        /// <summary>
        /// 处理获取昵称结果包
        /// </summary>
		private void HandleGetNickNameRes(byte[] pMsg)
        {
            // On success a confirmation alert is built from the gift fields stored on the player
            // node. The prop name stays empty when no description exists for the prop id.
            GetNickNameResDef pNickNameRes = PokerUtil.XConvert.ToObject<GetNickNameResDef>(pMsg);
            if (pNickNameRes.iResult == 0)
            {
                BY_LbPlayerNode pPlayNode = PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode;
				Happy_BuYu.GlobalVO.PropDescription pPropDes = Happy_BuYu.GlobalVO.BY_PropManage.GetPropDes(pPlayNode.m_iPresentPropID);
                string strPropName = string.Empty;
                if(pPropDes != null)
                {
                   strPropName = pPropDes.GetPropName();
                }

                // Zero padding at the end of the fixed-size name field is removed first, so an
                // all-padding name becomes empty and picks the text without a name.
                String name = Utilities.StringUtils.EraseZeroTail(pNickNameRes.szNickName);
                string strAlertText = string.Empty;
                if (name == string.Empty)
                {
                    strAlertText = TextLib.GetText("alert_057", pPlayNode.m_iPresentPropNum, strPropName, pPlayNode.m_iPresentUserID);
                }
                else
                {
                    strAlertText = TextLib.GetText("alert_058", pPlayNode.m_iPresentPropNum, strPropName, pPlayNode.m_iPresentUserID, name);
                }

                // Confirming calls ConfirmPresent; the cancel callback slot is null.
                BY_AlertPanel.m_instance.Display(strAlertText, string.Empty, new MessageCallBack(ConfirmPresent), true, null, 0, null, false);
            }
        }

        /// <summary>
        /// Sends the gift from the player node's present fields, so they must still hold the values
        /// used to build the confirmation alert.
        /// </summary>
        private void ConfirmPresent()
        {
            BY_LbPlayerNode pPlayNode = PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode;
            BY_LbHttpMsgReq.SendPresentGiftReq(pPlayNode.m_iPresentUserID, pPlayNode.m_iPresentPropID, pPlayNode.m_iPresentPropNum);
        }

		private void HandleGetRoomListInfoRes(byte[] pMsg)
		{
			int index = 0;
			// Only the header is decoded; the result has no effect here.
			RoomListInfoResDef pRoomInfoRes = PokerUtil.XConvert.ToObject<RoomListInfoResDef>(pMsg, ref index);
			if(pRoomInfoRes.iResult == 0)
			{

			}
		}

		/// <summary>
		/// 处理获取房间列表结果包
		/// </summary>
		private void HandleClientRoomTableRes(byte[] pMsg)
		{
			// The buffer is not read; opening the panel is the whole reaction.
			UI_ChooseRoomPanel.OpenUI();
		}

		/// <summary>
		/// 处理获取排行榜信息回包
		/// </summary>
		private void HandleRankInfoRes(byte[] pMsg)
		{
			// Decodes a header and then iRankNum fixed-size RankInfo records. The list holds them
			// in buffer order.
			int index = 0;
			GetRankInfoResDef pRankInfoRes = PokerUtil.XConvert.ToObject<GetRankInfoResDef>(pMsg, ref index);
			int iRankInfoResSize = PokerUtil.XConvert.GetObjectSize<GetRankInfoResDef>();
			int iRankInfoSize = PokerUtil.XConvert.GetObjectSize<RankInfo>();
			int startPos = iRankInfoResSize;
			index = startPos;
			List<RankInfo> friendInfoList = new List<RankInfo>();
			for(int i = 0; i < pRankInfoRes.iRankNum; i++)
			{
				// After each read, index is set back to the computed record start, so the stride
				// is exactly the RankInfo size whatever ToObject consumed.
				friendInfoList.Add(PokerUtil.XConvert.ToObject<RankInfo>(pMsg, ref index));
				startPos += iRankInfoSize;
				index = startPos;
			}
		}

		/// <summary>
		/// 处理获取好友信息回包
		/// </summary>
		private void HandleFriendInfoRes(byte[] pMsg)
		{
			// Same layout as the rank parse: a header and then iFriendNum FriendInfo records at a
			// fixed stride from the end of the header.
			int index = 0;
			GetFriendInfoResDef pFirendInfoRes = PokerUtil.XConvert.ToObject<GetFriendInfoResDef>(pMsg, ref index);
			int iFriendInfoResSize = PokerUtil.XConvert.GetObjectSize<GetFriendInfoResDef>();
			int iFriendInfoSize = PokerUtil.XConvert.GetObjectSize<FriendInfo>();
			int startPos = iFriendInfoResSize;
			index = startPos;
			List<FriendInfo> friendInfoList = new List<FriendInfo>();
			for(int i = 0; i < pFirendInfoRes.iFriendNum; i++)
			{
				friendInfoList.Add(PokerUtil.XConvert.ToObject<FriendInfo>(pMsg, ref index));
				startPos += iFriendInfoSize;
				index = startPos;
			}
		}
        

        /// <summary>
        /// 处理快速匹配报名回包
        /// </summary>
        private void HandleSignUpFastMtchRes(byte[] pMsg)
        {
            // On success the chosen room type on the player node is set on the scene panel before
            // CallEnterGame, so entry uses that type. The looked-up match attributes are not
            // passed on.
            SignUpFastMtchResDef pRes = PokerUtil.XConvert.ToObject<SignUpFastMtchResDef>(pMsg);
            if (pRes.iResult == 0)
            {
                BY_LbPlayerNode pPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode;
                Happy_BuYu.GlobalVO.speedMatchAttri matchAttri = Happy_BuYu.GlobalVO.BY_SpeedMatchProfile.GetSpeedMatchAttrByRoomType(pPlayerNode.m_iChosenRoomType);

                BY_LbChooseScenePanel.self.SetEnterRoomType(pPlayerNode.m_iChosenRoomType);
                BY_LbChooseScenePanel.self.CallEnterGame();
            }
        }

        #region 链接出错回调函数
        /// <summary>
        /// Reset after a network failure alert. The choose-room button is hidden only in common
        /// mode and only when the panel and button exist. UI "201" is then hidden, and a pending
        /// pay wait is ended with an empty message.
        /// </summary>
        private void CallBack_NetFail()
        {
            if (BY_LbChooseScenePanel.self != null && BY_LbChooseScenePanel.self.btn_ChooseRoom != null)
            {
                if (UI_ModeSelect.index_ModeSelected == UI_ModeSelect.ModeIndex.Index_Common) BY_LbChooseScenePanel.self.btn_ChooseRoom.gameObject.SetActive(false);
            }

            Happy_BuYu.GlobalVO.UIManager.HideUI("201");

            if (UI_PayWait.Self != null)
                UI_PayWait.Self.OnInfullQuit("");
        }        
        #endregion

    }
}
