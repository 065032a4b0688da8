/*
 * Routes game events to the panels of a fishing table UI. A lazily created static instance
 * receives two kinds of traffic. HandleInsideMsg takes in-process messages keyed by a string, with
 * a payload whose shape depends on that key. HandleNetMsg takes socket messages keyed by an
 * integer command, and the dispatcher key decides whether they are table events or payment and
 * heartbeat replies. Both methods read the current table, local player and global params from
 * GDUtil on each call, then update the public panel fields. The access reply sets bLogin, after
 * which UpdateFiftyMs runs Init once to register clicks and send the seat request.
 */
using PokerUtil;
using UnityEngine;

using Happy_BuYu.Lobby;
using Happy_BuYu.GlobalDefine;
using Happy_BuYu.GlobalVO;
using PokerCommon.MsgIntercept.Interface;
using PokerCommon.Net.Interface;
using PokerCommon.Util;

namespace Happy_BuYu.Game
{
	/// <summary>
	/// Implements IGameLogicMediator so the message framework can hand this object both inside and
	/// network messages; it keeps no table data of its own beyond the login and init flags.
	/// </summary>
	public class BY_UIMediator : IGameLogicMediator
	{
		private const string TAG = "BY_UIMediator ";
		/// <summary>
		/// Message type keys matched by the switch in HandleInsideMsg; HandleNetMsg itself sends
		/// TIPS_SHOW through InsideMsgUtil so that the resulting tips come back through the
		/// inside-message path.
		/// </summary>
		public const string SCREEN_BOMB = "screenBomb";
		public const string TIPS_SHOW = "tipsShow";
		public const string SUB_TIPS_SHOW = "subTipsShow";
		public const string GUN_STATUS_TIPS_SHOW = "gunStatusTipsShow";
		public const string NOT_MONEY = "notMoney";
		public const string TRY_GET_MONEY = "tryGetMoney";
		public const string VIP_LEV_UP = "vipLevUp";
		public const string BAO_JI = "baoJi";
		public const string GO_TO_MATCH = "gotoMatch";
		public const string SHOW_CHANG_ROOM_TIP = "showChangeRoomTip";
		public const string FAST_MATCH_BET_UP = "fastMatchBetUp";
		public const string SHOW_ZHUAN_PAN = "ShowZhuanPan";
		public const string NEWER_GUIDE_UNLOCKGUNBET = "newerGuideUnLockGunBet";
		public const string NEWER_GUIDE_AFEXTEND = "newerGuideAwardFishExtend";
		public const string NEWER_GUIDE_USEPROP = "newerGuideUseProp";
		public const string WORLD_CHAT = "worldChat";

		/// <summary>
		/// Panel references are set from outside this class; the handlers call them directly, so
		/// every panel a message touches has to be assigned before messages are dispatched.
		/// </summary>
		public BY_OperationPanel m_operationPanel;
		public BY_PlaneInfoPanel m_planeInfoPanel;
		public BY_PlayMainPanel m_playMainPanel;
		public BY_DropPanel m_dropPanel;
		public BY_TipsPanel m_tipsPanel;
		public BY_BullPanel m_bullPanel;
		public BY_SpeakPanel m_speakPanel;
		public BY_LockBetPanel m_lockBetPanel;
		public BY_AwardPoolPanel m_awardPoolPanel;
		public BY_InfullTipsPanel m_infullTipsPanel;
		public BY_MatchPanel m_matchPanel;
		private bool m_bIsFirstShot = true;
		/// <summary>
		/// Becomes true when the UDP_ACCESS_REQ reply arrives on the fish child socket; it is the
		/// first of the two conditions Init checks.
		/// </summary>
		private bool bLogin = false;
		/// <summary>
		/// Set only inside Init once its conditions pass, so UpdateFiftyMs stops calling Init after
		/// the first successful run.
		/// </summary>
		private bool bInit = false;

		/// <summary>
		/// The single shared mediator; it stays null until CreateInstance runs and is null again
		/// after ReleaseInstance.
		/// </summary>
		private static BY_UIMediator g_sUIMediator = null;

		/// <summary>
		/// Does not create the mediator, so callers get null before CreateInstance or after
		/// ReleaseInstance.
		/// </summary>
		public static BY_UIMediator Instance
		{
			get{
				return g_sUIMediator;
			}
		}

		/// <summary>
		/// Creates the mediator on first call and returns that same object on every later call
		/// until ReleaseInstance clears it.
		/// </summary>
		public static BY_UIMediator CreateInstance () {
			if (g_sUIMediator == null) {
				g_sUIMediator = new BY_UIMediator ();
			}
			return g_sUIMediator;
		}

		/// <summary>
		/// Only drops the static reference; a later CreateInstance builds a fresh mediator whose
		/// panel fields are unassigned and whose bLogin and bInit flags are false again.
		/// </summary>
		public static void ReleaseInstance() {
			if (g_sUIMediator != null) {
				g_sUIMediator = null;
			}
		}

		/// <summary>
		/// Dispatches on strMsgType and casts msgContent to the payload shape each case expects (an
		/// int seat, object[], int[], Vector3[] or a message object); a payload of the wrong shape
		/// throws a cast or null reference error, and unknown types do nothing.
		/// </summary>
		public void HandleInsideMsg(string strMsgType, object msgContent)
		{
			// Fetched fresh on every message so each case sees the current table, local player and
			// room parameters rather than values captured earlier.
			BY_GameTableItem tableItem = (GDUtil.tableItem as BY_GameTableItem);
			BY_GamePlayerNode myPlay = (GDUtil.myPlay as BY_GamePlayerNode);
			BY_GameGlobalParam globalParams = (GDUtil.globalParams as BY_GameGlobalParam);

			switch (strMsgType) {
			// msgContent is the seat index of a player who joined; when that seat is the local
			// player's, the whole table UI is initialised first, and then every joining player,
			// local or not, is added to the info and main panels.
			case "addAircraft":
                {
                    int pos = (int)msgContent;
                    BY_GamePlayerNode otherPlay = tableItem.m_ArrSPlayers[pos] as BY_GamePlayerNode;

                    // Seats are compared by m_iTableNumExtra; equality with myPlay is how every
                    // case in this class recognises the local player.
                    if (otherPlay.m_iTableNumExtra == myPlay.m_iTableNumExtra)
                    {
                        m_playMainPanel.Init();
                        m_operationPanel.Init();
                        m_speakPanel.Init();
                        m_lockBetPanel.Init();
                        m_planeInfoPanel.HidePoCan();

                        // The gun skin panel is reached through its static self, which is null
                        // when that panel does not exist, hence the guard.
                        if (UI_EquipmentGunSkinPanel.self != null) UI_EquipmentGunSkinPanel.self.Init();

                        m_awardPoolPanel.Init();
                        m_matchPanel.Init();

                        m_infullTipsPanel.ShowUI(null);
                        // Heartbeats start only once the local player has joined the table, not
                        // for other players.
                        CHeart.StartSendHeart();

                        // Room checks run in this order: a ROOM_MATCH room type wins even if the
                        // fast match flag is also set, then the fast match flag, then ROOM_TIYAN,
                        // and any other room shows the infull tips panel.
                        if (globalParams.m_iRoomType == BY_GlobalData.SERVER_ROOM_TYPE.ROOM_MATCH)
                        {
                            MatchAdjust();
                        }
                        else if (globalParams.m_bIsFastMatchRoom)
                        {
                            UI_FastMatchRanking.self.Show();
                            m_infullTipsPanel.HidePanel();
                            FastMatchAdjust();
                        }
                        else if (globalParams.m_iRoomType == BY_GlobalData.SERVER_ROOM_TYPE.ROOM_TIYAN)
                        {
                            m_infullTipsPanel.HidePanel();
                        }
                        else {
                            m_infullTipsPanel.ShowPanel();
                        }
                    }

                    // Runs for every joining player after the local setup above, so the panels are
                    // already initialised when the local player's own seat is added.
                    m_planeInfoPanel.AddPlayer(pos);
                    // AddPlay takes the seat number plus the display position, while the money and
                    // gem calls that follow key only on the display position.
                    m_playMainPanel.AddPlay(otherPlay.m_iTableNumExtra, otherPlay.m_iDisplayPos);
                    m_playMainPanel.AddMoney(otherPlay.m_iCurGlodNum,otherPlay.m_iDisplayPos);
                    m_playMainPanel.AddGem(otherPlay.m_iIntegral, otherPlay.m_iDisplayPos);
                    
                    // Fast match score and remaining shots are shown per player only in fast match
                    // rooms; other rooms leave these fields untouched.
                    if (globalParams.m_bIsFastMatchRoom)
                    {
                        m_playMainPanel.SetFastMatchPoint(otherPlay.m_iFastMatchPoint, otherPlay.m_iDisplayPos);
                        m_playMainPanel.SetFastMatchShotNum(otherPlay.m_iFastMatchLeftShotNum, otherPlay.m_iDisplayPos);
                    }
                }
				break;
			// msgContent is the seat index; both panels receive the seat index itself rather than
			// a display position.
			case "removeAircraft": {
					int pos = (int)msgContent;
					m_planeInfoPanel.RemovePlayer (pos);
					m_playMainPanel.RemovePlay (pos);
				}
				break;
			// Payload is an object[] of at least six entries: ints at 0, 1 and 3 plus a Vector3 at
			// 2 feed the gold number popup, and entries 4 and 5 are used only for ShowZhuanPan.
			case "goldNumAppear": {
					var objMsg = msgContent as object[];
				    m_dropPanel.AddGoldNum(
                        (int)objMsg[0], 
                        (int)objMsg[1], 
                        (Vector3)objMsg[2],
                        (int)objMsg[3]
                    );

                    // A negative value in entry 5 skips the ZhuanPan display; zero or above shows
                    // it with entries 4, 1, 3 and 5 as arguments.
                    if( (int)objMsg[5] >= 0 ){
                        m_planeInfoPanel.ShowZhuanPan((int)objMsg[4], (int)objMsg[1], false, (int)objMsg[3], (int)objMsg[5]);
                    }

				}
				break;

            // Payload is object[]: [0] base amount, [1] seat index, [2] shot id, [3] multiplier;
            // the credited amount is [0] times [3], for example 20 times 3 adds 60 to that
            // player's display.
            case "goldReachTarget":
                {
                    var objMsg = msgContent as object[];
                    int shotID = (int) objMsg[2];

                    BY_GamePlayerNode player = (tableItem.m_ArrSPlayers[(int)objMsg[1]] as BY_GamePlayerNode);

                    // An empty seat makes the cast yield null, and then nothing is credited.
                    if (player != null)
                    {
                        m_playMainPanel.AddMoney((int)objMsg[0] * (int)objMsg[3], player.m_iDisplayPos);

                        // Only the local player's shots track net explosion gold, so the same 60
                        // is also deducted from the pending amount recorded for that shot id.
                        if (player.m_iTableNumExtra == myPlay.m_iTableNumExtra)
                        {
                            tableItem.ReduceNetExplosionGold(shotID, (int)objMsg[0] * (int)objMsg[3]);
                        }

                    }
                }
                break;
            // Payload is int[]: [0] seat index, [1] amount, [2] shot id; unlike goldReachTarget
            // the amount is credited as given, with no multiplier.
            case "makeUpFishGold":
                {
                    int[] objMsg = msgContent as int[];
                    Debug.LogWarning("MAKE_UP_FISH_GOLD:" + objMsg[1] + " pos:" + objMsg[0]);

                    BY_GamePlayerNode player = (tableItem.m_ArrSPlayers[objMsg[0]] as BY_GamePlayerNode);

                    m_playMainPanel.AddMoney(objMsg[1], player.m_iDisplayPos);

                    if (player.m_iTableNumExtra == myPlay.m_iTableNumExtra)
                    {
                        tableItem.ReduceNetExplosionGold(objMsg[2], objMsg[1]);
                    }
                }
                break;
			// Payload is object[] with the world position at 0 and a bool at 1, both passed
			// straight to the drop panel's miss marker.
			case "missReadyAppear": {
					var objMsg = msgContent as object[];
					m_dropPanel.AddMiss ((Vector3)objMsg [0], (bool)objMsg [1]);
				}
				break;
			// The payload is turned into text with ToString, so it must not be null; HandleNetMsg
			// sends its localized alert strings through this case.
			case "tipsShow":
                m_tipsPanel.DisplayMainTips(msgContent.ToString());
				break;
			case "subTipsShow":
                {
                    var objMsg = msgContent as object[];
                    m_tipsPanel.AddSubTips(objMsg[0].ToString(), (Vector3)objMsg[1]);
                } break;
			// Payload is int[] whose first element is a seat number; the lock fish display
			// refreshes only when that seat is the local player's.
			case "appearGunStatus":
                {
                    var objMsg = msgContent as int[];
                    if (objMsg[0] == myPlay.m_iTableNumExtra)
                    {
                        m_dropPanel.UpdateLockFish();
                    }
                }
				break;
			// Payload is object[]: [0] seat index, [1] prop ids, [2] prop counts as parallel
			// ushort arrays indexed together.
			case "playUpgrade":{
                    
                    object[] obj = (object[])msgContent;
                    int pos = (int)obj[0];

                    ushort[] propID_Arr = (ushort[])obj[1];
                    ushort[] propNum_Arr = (ushort[])obj[2];

                    // For the local seat every iteration is skipped, so its panels get no money or
                    // gem here; for other seats prop id 0 adds money and 1 adds gems when the
                    // count is positive, and other ids are ignored.
                    for(int i=0;i<propID_Arr.Length;i++){
                        if(pos == myPlay.m_iTableNumExtra){
                            continue;
                        }

                        int displayPos = (tableItem.m_ArrSPlayers[pos] as BY_GamePlayerNode).m_iDisplayPos;
                        if(propID_Arr[i] == 0 && propNum_Arr[i] > 0){
                            m_playMainPanel.AddMoney((int)propNum_Arr[i], displayPos);
                        }else if(propID_Arr[i] == 1 && propNum_Arr[i] > 0){
                            m_playMainPanel.AddGem((int)propNum_Arr[i], displayPos);
                        }
                    }

                    // The local player instead gets both arrays bundled into a two-element array
                    // for the special UI "5003".
                    if(pos == myPlay.m_iTableNumExtra){
                        object[] passArr = new object[2];
                        passArr[0] = propID_Arr;
                        passArr[1] = propNum_Arr;
                        FishSceneOpenSpecialUI.OpenUI("5003", passArr);
                    }
                }
				break;
			case "speakStart": {
				}
				break;
			// Forwards the notice fields to the bull panel, casting the blue diamond level to char
			// as Display expects.
			case "bullMessage": {
					PokerCommon.Model.Msg.BullNotice bull = msgContent as PokerCommon.Model.Msg.BullNotice;
					m_bullPanel.Display (bull.cType, bull.cVipType, (char)bull.cBlueDiamondLevel,bull.szBullContent);

				}
				break;
			// Prop counts on the operation panel are refreshed for every item arrival, before the
			// payload is read: [0] prop id, [1] amount, [2] seat index.
			case "itemReachTarget":
                {
                    m_operationPanel.UpdatePropNum();

					var objMsg = msgContent as object[];
					int uiPropID = (int)objMsg [0];
					int udiPropInfo = (int)objMsg [1];
					int pos = (int)objMsg [2];

                    // The first matching branch wins: gems show for any seat, while gun base, gold
                    // and box prompts apply only to the local seat.
                    if(tableItem.m_ArrSPlayers[pos] != null){
                        if (uiPropID == BY_PropManage.GEM_ID)
                        {
                            m_playMainPanel.AddGem(udiPropInfo, (tableItem.m_ArrSPlayers[pos] as BY_GamePlayerNode).m_iDisplayPos);
                        }else if(pos == myPlay.m_iTableNumExtra && uiPropID == BY_PropManage.GUN_BASE_ID){
                            PokerCommon.Model.Msg.PropInfoDef info = myPlay.GetPropIDInfo(uiPropID);
                            // A gun base arrival shows the tip only if the player's prop record
                            // for it is missing or its count is zero.
                            if (info == null || info.iPropNum == 0)
                            {
                                m_planeInfoPanel.ShowGunBaseTip();
                            }
                        }else if(pos == myPlay.m_iTableNumExtra && uiPropID == BY_PropManage.GOLD_ID){
                            // The key joins the prop id and user id, so the first-get prompt is
                            // tracked per account on this device; the key is saved before any
                            // dialog opens.
                            if (!PlayerPrefs.HasKey("BY_GET_PROP_" + uiPropID + "_" + BY_GlobalData.m_iUserId))
                            {
                                PlayerPrefs.SetInt("BY_GET_PROP_" + uiPropID + "_" + BY_GlobalData.m_iUserId, 1);
                                PlayerPrefs.Save();
                                if(uiPropID == BY_PropManage.GOLD_ID){
                                    // Dialog "215" opens only during activity time, but the key
                                    // above is already saved, so a gold arrival outside that time
                                    // still marks the prompt as used.
                                    if(BY_ActivityProfiles.IsActivityTime()){
                                        // Dialog arguments are the icon name, the amount as text,
                                        // UpdateFiftyMs as a callback, and the first-get note.
                                        UIManager.OpenUI("215", new object[]{BY_PropManage.GetPropIconName(uiPropID), udiPropInfo.ToString(), new MessageCallBack(UpdateFiftyMs), BY_PropManage.GetPropDes(uiPropID).GetNote_FirstGet() });
                                    }
                                }else{
                                    UIManager.OpenUI("137", new object[]{BY_PropManage.GetPropIconName(uiPropID), udiPropInfo.ToString(), new MessageCallBack(UpdateFiftyMs),BY_PropManage.GetPropDes(uiPropID).GetNote_FirstGet(),BY_PropManage.GetPropDes(uiPropID).GetPropName() }) ;
                                }
                            }
                        }
                        else if(pos == myPlay.m_iTableNumExtra && !globalParams.m_bIsFastMatchRoom && BY_PropManage.IsBox(uiPropID))
                        {
                            UIManager.OpenUI("137", new object[] { BY_PropManage.GetPropIconName(uiPropID), udiPropInfo.ToString(), new MessageCallBack(UpdateFiftyMs), BY_PropManage.GetPropDes(uiPropID).GetNote_FirstGet(), BY_PropManage.GetPropDes(uiPropID).GetPropName() });
                        }
                    }

				}
                break;

            // Payload is object[] with the seat index at 0 and the seat change cost at 2; the cost
            // is deducted from that player's display and the seat's collider is rechecked.
            case "changeSeat":
                {
                    var objMsg = msgContent as object[];
                    BY_GamePlayerNode player = (tableItem.m_ArrSPlayers[(int)objMsg[0]] as BY_GamePlayerNode);
                    m_planeInfoPanel.JudgeCollider((int)objMsg[0], true);
                    m_playMainPanel.ReductionMoney((int)objMsg[2], player.m_iDisplayPos);
                }
                break;
            // Speech bubbles follow an add, update and remove sequence keyed by the first two
            // ints; here [2] is the text and [3] the world position.
            case "fishSpeak":
                {
                    object[] obj = (object[])msgContent;
                    m_dropPanel.AddFishSpeakInfo((int)obj[0], (int)obj[1], (string)obj[2], (Vector3)obj[3]);
                }
                break;
            // Moves an existing bubble, identified by the same two ints, to the Vector3 at [2].
            case "fishPositionChange":
                {
                    object[] obj = (object[])msgContent;
                    m_dropPanel.UpdateFishSpeakInfo((int)obj[0], (int)obj[1], (Vector3)obj[2]);
                }
                break;
            // int[] with the same two identifying values; removes the bubble.
            case "fishSpeakFinal":
                {
                    int[] arr = (int[])msgContent;
                    m_dropPanel.RemoveFishSpeakInfo(arr[0],arr[1]);
                }
                break;
            // Cost is shot level times bet times penetration count from the last shot; for example
            // level 2, bet 10 and penetration 3 deduct 60, with the float cast truncating any
            // fraction.
            case "advanceMyselfShot":
                {
                    float cost = tableItem.m_lastBaseShot.iShotLevel * tableItem.m_lastBaseShot.iBetValue * tableItem.m_lastBaseShot.iPenetrateNum;

                    // In fast match rooms shots are counted rather than paid for, so only the
                    // remaining shot number is refreshed.
                    if (globalParams.m_bIsFastMatchRoom)
                    {
                        m_playMainPanel.SetFastMatchShotNum(myPlay.m_iFastMatchLeftShotNum, myPlay.m_iDisplayPos);
                    }
                    else if(globalParams.m_bIsMatchRoom) //is match room
                    {
                        m_playMainPanel.ReductionMoney((int)cost, myPlay.m_iDisplayPos);
                    }else{
                        m_playMainPanel.ReductionMoney((int)cost, myPlay.m_iDisplayPos);
                    }
                }
                break;
            // msgContent is forwarded unchanged as the argument of UI "5001".
            case "addBossFish":
                {
                    int pos = (int)msgContent;
                    UIManager.OpenUI("5001", pos);
                }
                break;
            // Running out of money shows PoCan, stops auto fire and hides the operation tip, in
            // that order.
            case NOT_MONEY: {
                    m_planeInfoPanel.ShowPoCan();
                    m_planeInfoPanel.StopAutoFire();
                    m_operationPanel.HideTip();
                }
                break;
            case "awardFish": {
                    m_awardPoolPanel.HandleExtend(true);
                }
                break;
            case "myselfNetRepairGold": {
                }
                break;
            // A repeated request escalates: if PoCan is not showing it is shown; if it is showing
            // and relief is ready the broke alert opens; otherwise the charge wait UI opens with
            // ShowJiujiGlowEff as its callback.
            case TRY_GET_MONEY:
                {
                    if (m_planeInfoPanel.GetIsInPoCan())
                    {
                        if (m_planeInfoPanel.GetIsReadyGetRelief())
                        {
                            UI_BrokeAlert.ShowUI_Obj();
                        }
                        else
                        {
                            UI_PayWait.ShowMoneyCharge(new MessageCallBack(m_planeInfoPanel.ShowJiujiGlowEff));
                        }
                    }
                    else{
                        m_planeInfoPanel.ShowPoCan();
                    }
                }
                break;
            case "changeBetSelf": {
                    m_planeInfoPanel.OnChangeBet();
                }
                break;
            case VIP_LEV_UP: {
                    m_operationPanel.OnVipLevUp();
                }
                break;
            // Payload is object[]: [0] prop id, [1] count, [2] display position; only gun base or
            // box props trigger the ZhuanPan display.
            case "gunBaseAdd": {
                    object[] objMsg = msgContent as object[];
                    int propID = (int)objMsg[0];
                    int realNum = (int)objMsg[1];
                    int displayPos = (int)objMsg[2];

                    if(BY_PropManage.CheckPropIfGunBase(propID) || BY_PropManage.IsBox(propID)){
                        // show gun base change zhuanpan
                        m_planeInfoPanel.ShowZhuanPan(0, 0, false, displayPos, - propID);

                    }

                } break;
            // msgContent is a bool and goes straight to the local player's pause flag.
            case "setPauseFire" :{
                    myPlay.SetPauseFire((bool)msgContent);
                } break;
            case "matchPoint": {
                    int[] matchInfo = (int[])msgContent;
                } break;
            // Payload is a Vector3[] whose first two points are passed to the BaoJi effect.
            case BAO_JI: {
                    Vector3[] param = (Vector3[])msgContent;
                    m_dropPanel.AddBaoJiEff(param[0], param[1]);
                } break;
            case GO_TO_MATCH: {
                } break;
            case SHOW_CHANG_ROOM_TIP: {
                    m_tipsPanel.ChangeMatchRoomTip();
                } break;
            // Logs the failed request type in hex so that the request can be identified in the
            // error log.
            case "baseErrorInfo": {
                    BaseErrorInfo baseErrorInfo = (msgContent as BaseErrorInfo);
                    Debug.LogError("BY_UIMediator HandleInsideMsg() HTTP msg error,msg type: " + Sdk.Tools.IntTo0xStr(baseErrorInfo.reqType));
                } break;
            // int[]: [0] points, [1] remaining shots, [2] display position, used directly rather
            // than looked up from a seat as other cases do.
            case "fastMatchPoint":{
                    int[] point = (int[])msgContent;

                    m_playMainPanel.SetFastMatchPoint(point[0], point[2]);
                    m_playMainPanel.SetFastMatchShotNum(point[1], point[2]);
                }break;
            case FAST_MATCH_BET_UP:{
                }break;
            // Forwards a five-element object[] unchanged to ShowZhuanPan in the order num, target
            // display position, goPal flag, display position and prop id.
            case SHOW_ZHUAN_PAN:       
                {
                    object[] objMsg = msgContent as object[];
                    int num = (int) objMsg[0];
                    int targetDisplayPos = (int) objMsg[1];
                    bool goPal = (bool) objMsg[2];
                    int displayPos = (int) objMsg[3];
                    int propID = (int)objMsg[4];

                    m_planeInfoPanel.ShowZhuanPan(num, targetDisplayPos, goPal, displayPos, propID);

                    break;
                }
            case NEWER_GUIDE_UNLOCKGUNBET:
                {
                    m_lockBetPanel.NewerGuideUnLockGunBet();
                } break;

            case NEWER_GUIDE_AFEXTEND: {
                // msgContent is a bool that the award pool panel uses to drive its guided extend
                // step.
                m_awardPoolPanel.NewerGuideExtend((bool)msgContent);
                } break;
            case NEWER_GUIDE_USEPROP: {
                    // msgContent is an int handed to the operation panel's guided prop use.
                    m_operationPanel.NewerGuideUseProp((int)msgContent);
                } break;
            // Scans every seat, skipping empty seats and user id 0, and shows the chat text above
            // each seat whose user id matches the sender; a sender who is not at this table shows
            // nothing.
            case WORLD_CHAT:
                {
                    ClientUserChatMsgDef msg = (ClientUserChatMsgDef)msgContent;

                    for(int i=0;i<tableItem.m_ArrSPlayers.Length;i++) {
                        if (tableItem.m_ArrSPlayers[i] == null || tableItem.m_ArrSPlayers[i].m_iUserID == 0) continue;

                        if (tableItem.m_ArrSPlayers[i].m_iUserID == msg.iUserID) {
                            m_planeInfoPanel.ShowChat(tableItem.m_ArrSPlayers[i].m_iTableNumExtra, msg.szContent);
                        }
                    }
                }break;
		}

		}

		/// <summary>
		/// Each case turns pMsg into its message struct with XConvert.ToObject; the dispatcher key
		/// splits fish table traffic from payment and heartbeat traffic.
		/// </summary>
		public void HandleNetMsg(int iMsgType, byte[] pMsg, int iLen, string strSocketDispatcherKey)
		{
			BY_GameTableItem tableItem = (GDUtil.tableItem as BY_GameTableItem);
			BY_GamePlayerNode myPlay = (GDUtil.myPlay as BY_GamePlayerNode);
			BY_GameGlobalParam globalParams = (GDUtil.globalParams as BY_GameGlobalParam);

			// Only messages from the fish child socket key drive table UI updates.
			if (strSocketDispatcherKey == globalParams.m_strFishChildKey) {
				switch (iMsgType) {
                    // The access reply enables bull notices and sets bLogin, which lets the next
                    // UpdateFiftyMs call attempt Init.
                    case CMDDef.UDP_ACCESS_REQ:
                        bLogin = true;
                        m_bullPanel.SetDisplayBull(true);
                        break;
                    case CMDDef.UDP_HIT_REQ:
                    case CMDDef.UDP_NOTICE_NBSHOT:
                    case 41:
                        // These messages share one path, which acts only when the table's last
                        // recorded position is the local seat.
                        if (tableItem.m_iLastPos == myPlay.m_iTableNumExtra)
                        {
                            // With no live shots left, the player's broke state is checked.
                            if (myPlay.m_iCurExistsShot <= 0)
                            {
                                myPlay.CheckBroke();
                            }

                            // The N-bomb aim UI is closed only for the N-bomb shot notice and only
                            // when m_bSupport is set.
                            if (myPlay.m_bSupport && iMsgType == CMDDef.UDP_NOTICE_NBSHOT)
                            {
                                UI_NbombAim.self.OnNBombOver();
                            }
                        }
                        break;

                    case CMDDef.UDP_FUNC_PROP_REQ:
                        {
                            UsePropReq msg = XConvert.ToObject<UsePropReq>(pMsg);
                            // cPosResult packs the error code in the low four bits and the seat in
                            // the high bits; for example 0x21 means seat 2, error 1.
                            int errorType = (msg.cPosResult & 0x0f);
                            int pos = msg.cPosResult >> 4;

                            // The skill label shows for any seat on success; everything after the
                            // seat check applies only to the local player.
                            if(errorType == 0){
                                m_planeInfoPanel.ShowSkillLab (msg.iPropID, pos);
                            }

                            if (pos != myPlay.m_iTableNumExtra)
                                break;
                            
                            // Errors 1 and 3 show localized tips, while any other nonzero code
                            // produces no message.
                            switch (errorType)
                            {
                                case 0:
                                    {
                                        m_operationPanel.UpdatePropCdTime(msg.iPropID);
                                        m_operationPanel.UpdatePropNum();
                                        if (msg.iPropID == BY_PropManage.NBOMB_ID)
                                        {
                                            m_operationPanel.CheckNBomberShow();
                                        }
                                    }
                                    break;

                                case 1:
                                    {
                                        PokerCommon.Util.InsideMsgUtil.SendInsideMsg(TIPS_SHOW, TextLib.GetText("alert_182"), globalParams.m_strFishChildKey);
                                    }
                                    break;
                                case 3:
                                    {
                                        PokerCommon.Util.InsideMsgUtil.SendInsideMsg(TIPS_SHOW, TextLib.GetText("alert_183"), globalParams.m_strFishChildKey);
                                    }
                                    break;
                            }
                        }
                        break;
                    case CMDDef.UDP_BUY_PROP_REQ:
                        {
                            BuyPropReq msg = XConvert.ToObject<BuyPropReq>(pMsg);
                            // Errors 1 to 3 show a tip only to the buyer; on success (0) the local
                            // buyer's prop UI updates, and the gem cost is deducted from whichever
                            // seat bought.
                            if (msg.cErrorType == 1)
                            {
                                if (msg.cPos == myPlay.m_iTableNumExtra)
                                {
                                    PokerCommon.Util.InsideMsgUtil.SendInsideMsg(TIPS_SHOW, TextLib.GetText("alert_184"), globalParams.m_strFishChildKey);
                                }
                            }
                            else if (msg.cErrorType == 2)
                            {
                                if (msg.cPos == myPlay.m_iTableNumExtra)
                                {
                                    PokerCommon.Util.InsideMsgUtil.SendInsideMsg(TIPS_SHOW, TextLib.GetText("alert_185"), globalParams.m_strFishChildKey);
                                }
                            }
                            else if (msg.cErrorType == 3)
                            {
                                if (msg.cPos == myPlay.m_iTableNumExtra)
                                {
                                    PokerCommon.Util.InsideMsgUtil.SendInsideMsg(TIPS_SHOW, TextLib.GetText("alert_186"), globalParams.m_strFishChildKey);
                                }
                            }
                            else if (msg.cErrorType == 0)
                            {
                                if (msg.cPos == myPlay.m_iTableNumExtra)
                                {
                                    m_operationPanel.HandleOperationProp(msg.usBuyPropID);
                                    m_operationPanel.UpdatePropNum();
                                }
                                BY_GamePlayerNode player = (tableItem.m_ArrSPlayers[msg.cPos] as BY_GamePlayerNode);
                                m_playMainPanel.ReductionGem(msg.usCostMoney,player.m_iDisplayPos);
                            }
                        }
                        break;
                    case CMDDef.UDP_REALSE_REQ:
                        {
                            RealseFishReq msg = XConvert.ToObject<RealseFishReq>(pMsg);
                            // The lock prop cooldown restarts only for use type 0 that succeeded
                            // and was sent by the local player.
                            if (msg.cUseType == 0 && msg.cErrorType == 0 && msg.cPos == myPlay.m_iTableNumExtra)
                            {
                                m_operationPanel.UpdatePropCdTime(BY_PropManage.LOCK_ID);
                                m_operationPanel.UpdatePropNum();
                            }
                        }
                        break;
                    case CMDDef.UDP_TOLLGATE_NOTICE:
                        UdpTollGateNoticeDef tollNoticeMsgDef = XConvert.ToObject<UdpTollGateNoticeDef>(pMsg);
                        // Only the low two bits of cShowEffect matter; 0 enables the toll gate
                        // bull and opens UI "5002", and values 1 to 3 disable it.
                        byte showEffect = (byte)(tollNoticeMsgDef.cShowEffect & 0x03);
                        if (showEffect == 0)
                        {
                            m_bullPanel.TollGate(true);
                            UIManager.OpenUI("5002");
                        }
                        else {
                            m_bullPanel.TollGate(false);
                        }
                        break;
                    case CMDDef.UDP_SHOT_FAIL_NOTICE:
                        CPrint.printWarning("BY_UIMediator 0x04 服务器发送给客户端出子弹失败通知");
                        UdpShotFailNoticeDef shotFail = XConvert.ToObject<UdpShotFailNoticeDef>(pMsg);
                        // Only the local player's failed shots change anything; the fail type
                        // decides how the deducted money is handled.
                        if (shotFail.cPos == myPlay.m_iTableNumExtra)
                        {
                            // Type 2 replaces the shown money with the server's iRealMoney instead
                            // of refunding a single shot.
                            if (shotFail.cFailType == 2)
                            {
                                m_playMainPanel.ResetMoney((int)shotFail.iRealMoney);
                            }
                            else if(globalParams.m_bIsFastMatchRoom)
                            {
                                m_playMainPanel.SetFastMatchShotNum(myPlay.m_iFastMatchLeftShotNum, myPlay.m_iDisplayPos);
                            }else{
                                // Otherwise the money recorded for that shot id is refunded; for
                                // example a shot that cost 60 adds 60 back, and a positive amount
                                // is also queued in m_queExtraAddMoney.
                                if (myPlay.m_dicShotMoneyHistroy[shotFail.cShotID] > 0)
                                {
                                    myPlay.m_queExtraAddMoney.Enqueue(myPlay.m_dicShotMoneyHistroy[shotFail.cShotID]);
                                }
                                
                                m_playMainPanel.AddMoney(myPlay.m_dicShotMoneyHistroy[shotFail.cShotID], myPlay.m_iDisplayPos);
                            }

                            // Both history entries for the shot are cleared in every branch, so a
                            // repeated notice for the same shot id refunds 0.
                            myPlay.m_dicShotMoneyHistroy[shotFail.cShotID] = 0;
                            myPlay.m_dicShotLevelHistroy[shotFail.cShotID] = 0;
                        }
                        break;
                    case CMDDef.UDP_SELECT_SEAT:
                        {
                            SelectSeatReq msg = XConvert.ToObject<SelectSeatReq>(pMsg);
                            // The seat reply to the request sent by Init adjusts both panels'
                            // layout, but only for the local seat.
                            if (msg.cPos == myPlay.m_iTableNumExtra)
                            {
                                m_planeInfoPanel.AdjustWeizhi ();
                                m_playMainPanel.AdjustPlayMain ();
                            }
                        }
                        break;
                    case CMDDef.UDP_SHOT_REQ:
                        {
                            // Only other players' shots are charged here, at level times that
                            // player's current bet times penetration count; the local player's
                            // shots are charged through advanceMyselfShot.
                            if (tableItem.m_lastBaseShot.iPos != myPlay.m_iTableNumExtra)
                            {
                                BY_GamePlayerNode player = (tableItem.m_ArrSPlayers[tableItem.m_lastBaseShot.iPos] as BY_GamePlayerNode);
                                float cost = tableItem.m_lastBaseShot.iShotLevel * player.GetCurBetValue() * tableItem.m_lastBaseShot.iPenetrateNum;
                                m_playMainPanel.ReductionMoney((int)cost, player.m_iDisplayPos);
                            }
                        }
                        break;
                    case CMDDef.UDP_SHOUT_REQ:
                        {
                            ShoutReq msg = XConvert.ToObject<ShoutReq>(pMsg);
                            // On success the fixed shout price from global params is deducted in
                            // gems from the shouter, and only the local shouter sends the speak
                            // content.
                            if (msg.cResult == 0)
                            {
                                BY_GamePlayerNode player = (tableItem.m_ArrSPlayers[msg.cPos] as BY_GamePlayerNode);

                                m_playMainPanel.ReductionGem(globalParams.m_iBuyShoutSecondMoney, player.m_iDisplayPos);

                                if (msg.cPos == myPlay.m_iTableNumExtra)
                                {
                                    m_speakPanel.SendSpeakContent();
                                }
                            }
                        }
                        break;
                    case CMDDef.UDP_BIGBET_REQ:
                        {
                            NextUnlockBetRes msg = XConvert.ToObject<NextUnlockBetRes>(pMsg);
                            BY_GamePlayerNode player = (tableItem.m_ArrSPlayers[msg.cPos] as BY_GamePlayerNode);
                            // Successes (zero or less) are handled for any seat, while failure
                            // results 1 and 2 show tips only to the local player.
                            if (msg.cResult <= 0 || msg.cPos == myPlay.m_iTableNumExtra)
                            {

                                if (msg.cResult == 1)
                                {
                                    PokerCommon.Util.InsideMsgUtil.SendInsideMsg(TIPS_SHOW, TextLib.GetText("alert_187"), globalParams.m_strFishChildKey);
                                }
                                else if (msg.cResult == 2)
                                {
                                    PokerCommon.Util.InsideMsgUtil.SendInsideMsg(TIPS_SHOW, TextLib.GetText("alert_188"), globalParams.m_strFishChildKey);
                                }
                                else if (msg.cResult <= 0)
                                {
                                    // A successful unlock deducts the gem cost; the local player
                                    // gets the bet success award through the lock bet panel and
                                    // PoCan is hidden, while other players have the award gold
                                    // added to their display.
                                    m_playMainPanel.ReductionGem(msg.usCurBetRedGemNum, player.m_iDisplayPos);

                                    if (msg.cPos == myPlay.m_iTableNumExtra)
                                    {
                                        m_lockBetPanel.BetSuccess((int)msg.uiCurBetAwardGold);
                                        m_planeInfoPanel.HidePoCan();
                                    }else{
                                        m_playMainPanel.AddMoney((int)msg.uiCurBetAwardGold, player.m_iDisplayPos);
                                    }
                                }
                            }
                        }
                        break;
                    case CMDDef.UDP_RELIEF_RESP:
                        {
                            ReliefRes reliefRes = XConvert.ToObject<ReliefRes>(pMsg);

                            // Only relief type 2 is handled; every other type leaves the case at
                            // once.
                            if (reliefRes.cReliefType != 2)
                            {
                                break;
                            }

                            BY_GamePlayerNode player = (tableItem.m_ArrSPlayers[reliefRes.cPos] as BY_GamePlayerNode);

                            // The local player gets the relief through OnGetJiuJi plus the broke
                            // alert showing the amount; other seats just have the money added.
                            if (reliefRes.cPos == myPlay.m_iTableNumExtra)
                            {
                                m_planeInfoPanel.HidePoCan();
                                m_planeInfoPanel.OnGetJiuJi((int)reliefRes.uiAddMoney, player.m_iDisplayPos);

                                UI_BrokeAlert.ShowUI_Obj02((int)reliefRes.uiAddMoney);
                            }
                            else
                            {
                                m_playMainPanel.AddMoney((int)reliefRes.uiAddMoney, player.m_iDisplayPos);
                            }

                        }
                        break;
                    case CMDDef.UDP_SKILL_NOTICE:
                        {
                            UseSkillNoticeDef msg = XConvert.ToObject<UseSkillNoticeDef>(pMsg);
                            // The high four bits of cMsgInfo give the message type, and only type
                            // 1 has an effect.
                            byte msgType = (byte)(msg.cMsgInfo >> 4);
                            if (msg.cPos == myPlay.m_iTableNumExtra && msgType == 1)
                            {
                                m_operationPanel.UpdateSkillCdTime(msg.SkillId);
                            }
                            // For type 1 the skill's active price is deducted in gems from the
                            // user's seat and the skill label is shown; the cooldown refresh above
                            // is for the local player only.
                            if (msgType == 1)
                            {
                                BY_GamePlayerNode player = (tableItem.m_ArrSPlayers[msg.cPos] as BY_GamePlayerNode);
                                m_playMainPanel.ReductionGem(BY_SkillProfiles.GetActiveSkillAttri(msg.SkillId).m_iPrice,player.m_iDisplayPos);
                                m_planeInfoPanel.ShowSkillLab(msg.SkillId, msg.cPos);
                            }
                        }
                        break;
                    case CMDDef.UDP_EQUIPMENT_REQ:
                        {
                            UseEquipmentReq msg = XConvert.ToObject<UseEquipmentReq>(pMsg);
                            // Equipment errors concern only the local player: 1 and 2 have their
                            // own tips, any code above 2 shares a third, and 0 shows nothing.
                            if (msg.cPos != myPlay.m_iTableNumExtra)
                                break;
                            if (msg.cErrorType == 1)
                            {
                                PokerCommon.Util.InsideMsgUtil.SendInsideMsg(TIPS_SHOW, TextLib.GetText("alert_189"), globalParams.m_strFishChildKey);
                            }
                            else if (msg.cErrorType == 2)
                            {
                                PokerCommon.Util.InsideMsgUtil.SendInsideMsg(TIPS_SHOW, TextLib.GetText("alert_190"), globalParams.m_strFishChildKey);
                            }
                            else if (msg.cErrorType > 2)
                            {
                                PokerCommon.Util.InsideMsgUtil.SendInsideMsg(TIPS_SHOW, TextLib.GetText("alert_191"), globalParams.m_strFishChildKey);
                            }
                        }
                        break;
                    case CMDDef.UDP_BUY_ONE_CONFIRM_REQ:
                        {

                        }
                        break;
                    case CMDDef.UDP_LOTTERY_CARD_READY_NOTICE:
                        {
                            Debug.Log("UDP_LOTTERY_CARD_READY_NOTICE");
                            LotteryReadyNotice msg = XConvert.ToObject<LotteryReadyNotice>(pMsg);
                            // Only other players get the ready flag on their seat; the local
                            // player's lottery flow runs through the choose reply.
                            if (msg.cPos != myPlay.m_iTableNumExtra)
                            {
                                m_planeInfoPanel.SetLotteryStatus(msg.cPos, true);
                            }
                        }
                        break;
                    case CMDDef.UDP_LOTTERY_CHOOSE_REQ:
                        {
                            Debug.Log("UDP_LOTTERY_CHOOSE_REQ");
                            LotteryChooseReq msg = XConvert.ToObject<LotteryChooseReq>(pMsg);
                            // cPosResult packs the seat in the top two bits and the result code in
                            // the low six; for example 0x80 means seat 2, code 0.
                            int pos = msg.cPosResult >> 6;
                            int code = msg.cPosResult & 0x3f;
                            if (code == 0)
                            {
                                if (pos == myPlay.m_iTableNumExtra)
                                {
                                    // The local player sees the chosen result, if the choose panel
                                    // exists, and the award pool collapses.
                                    if (UI_ChooseLotteryPanel.self != null) UI_ChooseLotteryPanel.self.ShowChoice(msg.cLotteryResult);
                                    m_awardPoolPanel.HandleExtend(false);
                                }
                                else
                                {
                                    m_planeInfoPanel.SetLotteryStatus(pos, false);

                                    int uiPropID = (int)msg.uiPropID;
                                    int uiPropNum = (int)msg.uiPropNum;

                                    BY_GamePlayerNode player = (tableItem.m_ArrSPlayers[pos] as BY_GamePlayerNode);

                                    // Returning here leaves HandleNetMsg entirely, which has the
                                    // same effect as break because nothing follows the switch.
                                    if (player == null) return;

                                    // Prop id 0 is credited as money and 1 as gems, matching the
                                    // ids used in playUpgrade; other ids show nothing.
                                    if (uiPropID == 0)
                                    {
                                        m_playMainPanel.AddMoney(uiPropNum, player.m_iDisplayPos);
                                    }
                                    else if (uiPropID == 1)
                                    {
                                        m_playMainPanel.AddGem(uiPropNum, player.m_iDisplayPos);
                                    }
                                }
                            }
                        }
                        break;
                    case CMDDef.UDP_BET_NOTICE:
                        {
                            m_planeInfoPanel.OnChangeBet();
                        }
                        break;
                    case CMDDef.UDP_BROKE_NOTICE:
                        {
                            BrokeReq msg = XConvert.ToObject<BrokeReq>(pMsg);
                            BY_GamePlayerNode player = (tableItem.m_ArrSPlayers[msg.cPos] as BY_GamePlayerNode);

                            // A broke notice about the local seat is ignored; the local player's
                            // broke state comes from CheckBroke and the inside messages instead.
                            if (player.m_iTableNumExtra == myPlay.m_iTableNumExtra)
                                return;

                            m_playMainPanel.ClearMoney(player.m_iDisplayPos);
                            m_planeInfoPanel.ShowPoCan(player.m_iDisplayPos, true);
                        }
                        break;
                    case CMDDef.UDP_CHAT:
                        {
                            ChatReq msgUdp = XConvert.ToObject<ChatReq>(pMsg);

                            // On success the chat shows at the seat given by cPos; on failure a
                            // tip shows and UI "5007" is hidden.
                            if (msgUdp.cResult == 0)
                            {
                                m_planeInfoPanel.ShowChat(msgUdp.cPos, msgUdp.szChatContent);
                            }
                            else
                            {
                                PokerCommon.Util.InsideMsgUtil.SendInsideMsg(TIPS_SHOW, TextLib.GetText("alert_192"), globalParams.m_strFishChildKey);
                                UIManager.HideUI("5007");
                            }
                        }
                        break;

                    case CMDDef.UDP_MATCH_8_SCORE:
                        {
                            // Rank and status updates are dropped unless the current room type has
                            // its match open.
                            if (!BY_MatchProfiles.GetIsOpenRoom((int)globalParams.m_iRoomType))
                            {
                                break;
                            }
                            MatchRankInfo matchRankInfo = XConvert.ToObject<MatchRankInfo>(pMsg);
                            m_matchPanel.RefreshRankData(matchRankInfo);
                        }
                        break;
                    case CMDDef.UDP_MATCH_8_STATUS:
                        {
                            if (!BY_MatchProfiles.GetIsOpenRoom((int)globalParams.m_iRoomType))
                            {
                                break;
                            }
                            MatchStatusNotice statusNotice = XConvert.ToObject<MatchStatusNotice>(pMsg);
                            if( CPrint.isPrint) {
                                Debug.Log("BY_UIMediator 0x3a 大奖赛状态变更通知（0-还未开始，1-已经开始，2-已经结束）" + statusNotice.cStatus);
                            }

                            m_matchPanel.RefreshUserData(statusNotice.cStatus);
                        }
                        break;
                    case CMDDef.UDP_MATCH_8_SIGN_UP:
                        {
                            MatchSignUp matchSignUp = XConvert.ToObject<MatchSignUp>(pMsg);
                            BY_GamePlayerNode player = (tableItem.m_ArrSPlayers[matchSignUp.cPos] as BY_GamePlayerNode);

                            // A sign-up for an empty seat ends HandleNetMsg, and result 1 skips
                            // all updates.
                            if (player == null)
                            {
                                return;
                            }

                            if (matchSignUp.cResult == 1)
                            {
                                break;
                            }

                            // Cost type 0 deducts money and 1 deducts gems from the player's
                            // display; other types deduct nothing.
                            if (matchSignUp.cCostType == 0)
                            {
                                m_playMainPanel.ReductionMoney((int)matchSignUp.uiCostNum, player.m_iDisplayPos);

                            }
                            else if (matchSignUp.cCostType == 1)
                            {
                                m_playMainPanel.ReductionGem((int)matchSignUp.uiCostNum, player.m_iDisplayPos);
                            }
                            // The local player's sign-up sets the global match start flag and
                            // refreshes the match panel with status 1.
                            if (player.m_iTableNumExtra == myPlay.m_iTableNumExtra)
                            {
                                BY_GlobalData.g_bIsShowMatchStart = true;
                                m_matchPanel.RefreshUserData(1);
                            }
                        }
                        break;
                    case CMDDef.UDP_MATCH_8_RESULT:
                        {
                            MatchResult result = XConvert.ToObject<MatchResult>(pMsg);
                            // The local player gets result UI "1103" and a match panel refresh;
                            // for other seats only a positive gem award is shown.
                            if (result.cPos == myPlay.m_iTableNumExtra)
                            {
                                UIManager.OpenUI("1103",result);
                                m_matchPanel.RefreshUserData (1);
                            }
                            else
                            {
                                // show other gem drop tip
                                if(result.sGemAwardNum > 0){
                                    m_playMainPanel.AddGem((int)result.sGemAwardNum, (tableItem.m_ArrSPlayers[result.cPos] as BY_GamePlayerNode).m_iDisplayPos);
                                }
                            }
                        }
                        break;
                    case CMDDef.UDP_SPEED_MATCH_NOWRANK:
                        {
                            CPrint.printWarning("BY_UIMediator 快速赛排名通知");
                            FastMatchRankInfo fastMatchRankInfo = XConvert.ToObject<FastMatchRankInfo>(pMsg);
                            // The ranking UI is reached through its static self, which has to
                            // exist when this notice arrives.
                            UI_FastMatchRanking.self.RefresRankingInfo(fastMatchRankInfo);
                        }
                        break;
                    case CMDDef.UDP_SPEED_MATCH_END:
                        {
                            UnityEngine.Debug.LogWarning("BY_UIMediator 快速赛淘汰场次结束通知");
                            // Both fast match end notices clear the table's in-turn flag before
                            // showing their UI.
                            tableItem.m_bIsInFastMatchTurn = false;
                            UIManager.OpenUI("161");
                        }
                        break;
                    case CMDDef.UDP_SPEED_MATCH_RESULT:
                        {
                            FastMatchResultInfo fastMatchResultInfo = XConvert.ToObject<FastMatchResultInfo>(pMsg);
                            tableItem.m_bIsInFastMatchTurn = false;
                            UnityEngine.Debug.LogWarning("BY_UIMediator 快速赛最终结果通知");

                            UI_FastMatchResult.self.ShowResult(fastMatchResultInfo);
                        }
                        break;
                    default:
                        {
                            break;
                        }

				}
			}else{
				CPrint.printWarning("BY_UIMediator HandleNetMsg()2 收到网络消息iMsgType=" + Sdk.Tools.IntTo0xStr(iMsgType));
				switch (iMsgType) {
				    case 56:
				    case 59:
				    case 71:
					    PayWayBase.Self.NetResultDo_GetOrderNo(pMsg);
					    break;
				    case 57:
					    PayWayBase.Self.NetResultDo_GetOrderNo(pMsg);
					    break;
				    case CMDDef.UDP_SUBMIT_RECEIPT_RESP:
					    PayWay_Appstore.NetResultDo_SubmitReceipt(pMsg);
					    break;	
				    case CMDDef.UDP_WEIXIN_SUBMIT_ORDER_RESP:
					    PayWay_LineAndroid.NetResultDo_SubmitReceipt(pMsg);
					    break;
				    case CMDDef.UDP_CHECK_TO_ACCOUNT_RESULT:
				    case CMDDef.UDP_WEB_RESULT_RESPONSE:
					    UI_PayWait.Self.NetResultDo_CheckToAccount(pMsg);
					    break;
                    case CMDDef.UDP_COUPON_EXCHANGE_RESP:
					    UI_Pay.NetResultDo_CouponExchange(pMsg);
					    break;
                    case CMDDef.UDP_HEART_REQ:
					    CHeart.NetResultDo_Heart(pMsg);
					    break;
				}
			}
		}

		/// <summary>
		/// Calls Init until it succeeds: nothing happens before login, and after bInit is set the
		/// call does no work.
		/// </summary>
		public void UpdateFiftyMs(){
            if(bLogin && !bInit){
				Init ();
			}
		}

		private void Init(){
			BY_GamePlayerNode myPlay = (GDUtil.myPlay as BY_GamePlayerNode);
			BY_GameGlobalParam globalParams = (GDUtil.globalParams as BY_GameGlobalParam);
			// Needs both login and at least one equipped weapon; if the weapon list is still
			// empty, Init returns without setting bInit, so a later UpdateFiftyMs call retries.
			if (bLogin && myPlay.m_equipmentWeapons.Count > 0) {
				bInit = true;
				// The same click handler is registered on three panels before the N-bomb and plane
				// info panels are initialised.
				m_operationPanel.registerMouseClick (UIMediatorClick);
				m_planeInfoPanel.registerMouseClick (UIMediatorClick);
				m_playMainPanel.registerMouseClick (UIMediatorClick);

                UI_NbombAim.self.Init();
				m_planeInfoPanel.Init ();

				// Requests the player's current seat at zero cost; the reply comes back as
				// UDP_SELECT_SEAT in HandleNetMsg and adjusts the layout.
				SelectSeatReq selectSeatReq = new SelectSeatReq();
				selectSeatReq.cSelectSeat = (sbyte)myPlay.m_iTableNumExtra;
				selectSeatReq.cCostMoney = 0;
				selectSeatReq.cPos = (byte)myPlay.m_iTableNumExtra;
				if( CPrint.isPrint) {
					Debug.Log("BY_UIMediator 0x62 发送入座、换座请求");
				}

				DispatcherUtil.SendMsg (CMDDef.UDP_SELECT_SEAT, selectSeatReq, globalParams.m_strFishChildKey);
			}
		}

		private void UIMediatorClick(GameObject go){
		}

        /// <summary>
        /// Requests the player's current maximum bet, then adjusts three panels for match rules.
        /// </summary>
        private void MatchAdjust(){
            BY_GamePlayerNode myPlay = (GDUtil.myPlay as BY_GamePlayerNode);

            myPlay.ChangeBetReq((uint)myPlay.m_iCurMaxBetValue);

            m_lockBetPanel.MatchAdjust ();
            m_planeInfoPanel.MatchAdjust();
            m_playMainPanel.MatchAdjust ();

            // With zero or fewer match shots left, the match panel is shown.
            if (myPlay.m_iMatchLeftShotNum <= 0) {
                m_matchPanel.ShowPanel (true);
            }
        }

        /// <summary>
        /// The bet is fixed to the speed match profile's value for turn 1, then the lock bet, award
        /// pool and main panels switch to fast match layout.
        /// </summary>
        private void FastMatchAdjust(){
            BY_GamePlayerNode myPlay = (GDUtil.myPlay as BY_GamePlayerNode);

            uint betValue = (uint)BY_SpeedMatchProfile.GetGunBetByTurn(1);
            myPlay.ChangeBetReq(betValue);

            m_lockBetPanel.MatchAdjust();
            m_awardPoolPanel.FastMatchAdjust();
            m_playMainPanel.FastMatchAdjust();
        }
	}
}
