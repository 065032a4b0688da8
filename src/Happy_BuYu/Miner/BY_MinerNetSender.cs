/*
 * Builds the miner mini-game's HTTP requests and turns the server's replies into game data and
 * screen changes. Every Send method fills a request class whose first field is the LBMsgHeadDef
 * header and passes it to BY_LbHttpMsgReq.HttpSendMsg with a BY_LbMsgType code. HandleInfoRes
 * receives the reply bytes with that same code and dispatches on it. It decodes each reply either
 * with XConvert, by class layout and byte offset, or by reading it field by field with
 * DataInputStream, then writes into BY_GoldenMinerData and the UI singletons. Some replies send
 * the next request themselves: the friend rank reply can ask for friend details, and each
 * area-score reply asks for the next area. SendOverNetFail and HandleCommonError handle failed
 * enter-round and pass-round calls.
 */
using PokerCommon.Model.Msg;
using PokerCommon.Util;
using Happy_BuYu.CustomActivity;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Sdk;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Utilities;
using PokerUtil;

namespace Happy_BuYu.Miner
{
    /// <summary>
    /// 金币矿工发送网络请求类
    /// </summary>
    public class BY_MinerNetSender
    {
        #region Msg def
        /// <summary>
        /// Fields are laid out in declared order. HandleInfoRes reads replies at offsets built from
        /// XConvert.GetObjectSize of these classes, so adding, removing or reordering a field
        /// shifts every later offset in that reply.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MsgGetMinerInfoReqDef
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        }
        /// <summary>
        /// Header of the info reply. A one-byte prop count (MsgGetMinerPropTypeResDef) follows it,
        /// then that many MsgGetMinerPropInfoResDef records, all packed back to back.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MsgGetMinerInfoResDef
        {
            public int iResult;
            public int iEnergy;
            public int iMaxRound;
            /// <summary>
            /// Raw time value from the server. The handlers pass it through
            /// Tools.JavaTimeToUnityTime before storing it as the energy start time.
            /// </summary>
            public long iEnergyStartTime;
            public int iAccumulateStar;
        }
        /// <summary>
        /// A single byte, so the info reply can list at most 255 prop records.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MsgGetMinerPropTypeResDef
        {
            public byte iPropType;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class MsgGetMinerNoteResDef
        {
            [MyAttribute(256)]
            public string iforbidNote;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class MsgGetMinerBoxResDef
        {
            [MyAttribute(64)]
            public string iboxNote;
        }
        /// <summary>
        /// One prop record: an id and its amount. The info reply reads it through XConvert, and the
        /// pass-round reply rebuilds it field by field with two ReadInt calls.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MsgGetMinerPropInfoResDef
        {
            public int iPropId;
            public int iPropAmount;
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MsgMinerRecoverEnergyReqDef
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        }
        [StructLayout(LayoutKind.Sequential)]
        public class MsgMinerRecoverEnergyResDef
        {
            public int iResult;
            public int iEnergy;
            public long iEnergyStartTime;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class MsgMinerEnterRoundReqDef
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            /// <summary>
            /// Level number to enter, passed in unchanged from SendMinerEnterRound.
            /// </summary>
            public int num;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class MsgMinerEnterRoundResDef
        {
            public int iResult;
        }
        /// <summary>
        /// Settlement request. The prop lists are strings built by the caller (UI_RightActiveProp
        /// in HandleCommonError), and iParams is always filled with "{}" by SendMinerPassRound.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MsgMinerPassRoundReqDef
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int iScore;
            [MyAttribute(128)]
            public string iConsumeProps;
            [MyAttribute(256)]
            public string iParams;
            [MyAttribute(128)]
            public string iAddProps;
        }
        /// <summary>
        /// Matches the start of the pass-round reply: an int result, then a byte prop count. The
        /// handler reads these with DataInputStream in the same order rather than through this
        /// class.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MsgMinerPassRoundResDef
        {
            public int iResult;
            public byte iPropType;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class MsgMinerExitRoundReqDef
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        }
        [StructLayout(LayoutKind.Sequential)]
        public class MsgMinerExitRoundResDef
        {
            public int iResult;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class MsgMinerBuyItemReqDef
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int iPropId;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class MsgMinerBuyItemResDef
        {
            public int iResult;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class MsgGetMinerRoundFriendRankReqDef
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int iRoundNum;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class MsgGetMinerRoundFriendRankAmountResDef
        {
            public int iResult;
            public int iFriendAmount;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class MsgGetMinerRoundFriendInfoResDef
        {
            public int iUserID;
            [MyAttribute(64)]
            public string iName;
            public int iLv;
            public int iSex;
            [MyAttribute(64)]
            public string iHeadUrc;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class MsgGetMinerRoundScoreReqDef
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            /// <summary>
            /// Area index. The reply handler raises UI_MinerMap.self.curGetAreaNum and calls the
            /// sender again until the last area has been fetched.
            /// </summary>
            public int iAreaNum;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class MsgGetMinerRoundScoreResDef
        {
            public int iResult;
            [MyAttribute(512)]
            public string iRoundScore;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class MsgMinerAddTimeReqDef
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        }
        [StructLayout(LayoutKind.Sequential)]
        public class MsgGetMinerAddTimeResDef
        {
            public int iResult;
        }
        /// <summary>
        /// Carries the id string built by the friend rank handler: ids of rank entries not yet
        /// cached in FriendManage, separated by commas.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MsgMinerGetFriendInfoReqDef
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            [MyAttribute(64)]
            public string sId;//参数
        }

        //消息结构体声明完毕
        #endregion
        #region 发送指令
        private const string TAG = "BY_MinerNetSender ";
        /// <summary>
        /// 获取信息
        /// </summary>
        public static void SendGetMinerInfo()
        {
            CPrint.printString("BY_MinerNetSender SendMsg---SendGetInfo");
            MsgGetMinerInfoReqDef req = new MsgGetMinerInfoReqDef();
            // Fire-and-forget: nothing is returned here. The reply arrives later in HandleInfoRes
            // under HANDLE_MINER_GET_INFO, which replaces the energy, max level, star total and
            // prop list.
            BY_LbHttpMsgReq.HttpSendMsg((byte)BY_LbMsgType.HANDLE_MINER_GET_INFO, req);
        }
        /// <summary>
        /// 请求恢复
        /// </summary>
        public static void SendMinerRecoverEnergy()
        {
            CPrint.printString("BY_MinerNetSender SendMsg---SendMinerRecoverEnergy");
            MsgMinerRecoverEnergyReqDef req = new MsgMinerRecoverEnergyReqDef();
            // On success the reply handler stores the new energy and start time, then restarts the
            // UI_MinerEnergy countdown.
            BY_LbHttpMsgReq.HttpSendMsg((byte)BY_LbMsgType.HANDLE_MINER_RECOVER_ENERGY, req);
        }
        /// <summary>
        /// 进入游戏
        /// </summary>
        /// <param name="num">关卡编号</param>
        public static void SendMinerEnterRound(int num)
        {
            CPrint.printString("BY_MinerNetSender SendMsg---SendMinerEnterRound");
            MsgMinerEnterRoundReqDef req = new MsgMinerEnterRoundReqDef();
            req.num=num;
            // The reply decides what happens next. Success plays the enter effect on
            // UI_MinerChoiceProp; failure goes to the energy screen. A network failure is routed
            // through SendOverNetFail to EnterLevelFail.
            BY_LbHttpMsgReq.HttpSendMsg((byte)BY_LbMsgType.HANDLE_MINER_ENTER_ROUND, req);
        }
        /// <summary>
        /// 通关结算
        /// </summary>
        /// <param name="score">得分</param>
        /// <param name="consumePropStr">消耗的道具</param>
        /// <param name="addPropStar">获得道具</param>
        public static void SendMinerPassRound(int score, string consumePropStr, string addPropStar)
        {
            CPrint.printString("BY_MinerNetSender SendMsg---SendMinerPassRound");
            MsgMinerPassRoundReqDef req = new MsgMinerPassRoundReqDef();
            req.iScore = score;
            req.iConsumeProps = consumePropStr;
            // iParams is sent as a fixed empty JSON object; only score and the two prop strings
            // vary per call. HandleCommonError also calls this with score 0 to settle a level that
            // could not be entered.
            req.iParams = "{}";
            req.iAddProps = addPropStar;
            BY_LbHttpMsgReq.HttpSendMsg((byte)BY_LbMsgType.HANDLE_MINER_PASS_ROUND, req);
        }
        /// <summary>
        /// 退出游戏
        /// </summary>
        public static void SendMinerExitRound(string propStr)
        {
            CPrint.printString("BY_MinerNetSender SendMsg---SendMinerExitRound");
            MsgMinerExitRoundReqDef req = new MsgMinerExitRoundReqDef();
            // The reply to this request is only logged by HandleInfoRes; no state changes when it
            // arrives.
            BY_LbHttpMsgReq.HttpSendMsg((byte)BY_LbMsgType.HANDLE_MINER_EXIT_ROUND, req);
        }
        /// <summary>
        /// 购买道具
        /// </summary>
        public static void SendMinerBuyItem(int propId)
        {
            CPrint.printString("BY_MinerNetSender SendMsg---SendMinerBuyProp");
            MsgMinerBuyItemReqDef req = new MsgMinerBuyItemReqDef();
            req.iPropId = propId;
            // The handler does not read the bought item from the reply. It uses
            // UI_MinerMap.self.sendStoreData, so that field must describe this purchase until the
            // reply arrives.
            BY_LbHttpMsgReq.HttpSendMsg((byte)BY_LbMsgType.HANDLE_MINER_BUY_PROPS, req);
        }

		/// <summary>
		/// Asks for friend scores on one level. The reply handler merges in the player's own score,
		/// picks the top entries and may send SendMinerGetFriendInfo before the rank UI opens.
		/// </summary>
		public static void SendGetMinerRoundFriendRank(int roundNum)
		{
			CPrint.printString("BY_MinerNetSender SendMsg---SendGetMinerRoundFriendRank");
			MsgGetMinerRoundFriendRankReqDef req = new MsgGetMinerRoundFriendRankReqDef();
			req.iRoundNum=roundNum;
			BY_LbHttpMsgReq.HttpSendMsg((byte)BY_LbMsgType.HANDLE_MINER_GET_FRIEND_RANK, req);
		}

        /// <summary>
        /// Starts or continues the area-by-area score download. Each successful reply loads that
        /// area into levelManage and sends the next area number, until the computed last area opens
        /// the map.
        /// </summary>
        public static void SendGetMinerAreaRoundScore(int areaNum)
        {
            CPrint.printString("BY_MinerNetSender SendMsg---SendGetMinerAreaRoundScore");
            MsgGetMinerRoundScoreReqDef req = new MsgGetMinerRoundScoreReqDef();
            req.iAreaNum = areaNum;
            BY_LbHttpMsgReq.HttpSendMsg((byte)BY_LbMsgType.HANDLE_MINER_GET_ROUNDINFO, req);
        }

        /// <summary>
        /// 时间不够增加时间请求
        /// </summary>
        public static void SendMinerAddTime()
        {
            CPrint.printString("BY_MinerNetSender SendMsg---SendMinerAddTime");
            MsgMinerAddTimeReqDef req = new MsgMinerAddTimeReqDef();
            // On success the handler charges UI_TimeRunningOut.self.addtimeData.BuyPrice, adds
            // time or steps, resumes play and counts the purchase in BuyAmount.
            BY_LbHttpMsgReq.HttpSendMsg((byte)BY_LbMsgType.HANDLE_MINER_ADD_TIME, req);
        }
        /// <summary>
        /// 通过ID获取好友信息
        /// </summary>
        /// <param name="idStr"></param>
        public static void SendMinerGetFriendInfo(string idStr)
        {
            CPrint.printString("BY_MinerNetSender SendMsg---SendMinerAddTime");
            MsgMinerGetFriendInfoReqDef req = new MsgMinerGetFriendInfoReqDef();
            // idStr may hold several ids joined by commas. The reply caches each returned friend
            // with FriendManage.AddRankFriend and opens the rank UI.
            req.sId = idStr;
            BY_LbHttpMsgReq.HttpSendMsg((byte)BY_LbMsgType.HANDLE_MINER_GET_FRIEND_INFO, req);
        }
        #endregion
        #region 消息处理
        /// <summary>
        /// 消息响应处理
        /// </summary>
        /// <param name="pMsg"></param>
        /// <param name="type"></param>
        public static void HandleInfoRes(byte[] pMsg, int type)
        {
            // Each branch below parses pMsg without a length check, so the reply must hold every
            // field the branch reads.
            if (pMsg == null)
                return;
            if (type == BY_LbMsgType.HANDLE_MINER_GET_INFO)
            {
                CPrint.printString("BY_MinerNetSender HandleInfoRes---BY_LbMsgType.HANDLE_MINER_GET_INFO");
                int iOffset = 0;
                //获取关卡信息
				MsgGetMinerInfoResDef res_info = XConvert.ToObject<MsgGetMinerInfoResDef>(pMsg, ref iOffset);
				// Any non-zero iResult leaves every stored miner value untouched.
				if (res_info.iResult == 0)
                {
                    int iMsgGetMinerInfoResDef_Size = XConvert.GetObjectSize<MsgGetMinerInfoResDef>();
                    int iMsgGetMinerPropInfoResDef_Size = XConvert.GetObjectSize< MsgGetMinerPropInfoResDef >();
                    int iAllSize = iMsgGetMinerInfoResDef_Size;

                    BY_GoldenMinerData.m_MinerEnergy = res_info.iEnergy;
                    BY_GoldenMinerData.m_MinerPassMaxLevelNum = res_info.iMaxRound;
                    BY_GoldenMinerData.m_MinerEnergyStartTime = Tools.JavaTimeToUnityTime(res_info.iEnergyStartTime);
                    BY_GoldenMinerData.m_MinerAccumulateStar = res_info.iAccumulateStar;

                    // Layout trace with header size H, type size T and prop size P: the count byte
                    // is read at H, and prop i at H + T + i×P. For example, with 2 props they sit
                    // at H+T and H+T+P.
                    iOffset = iAllSize;
					MsgGetMinerPropTypeResDef res_Type = XConvert.ToObject<MsgGetMinerPropTypeResDef>(pMsg, ref iOffset);
                    iAllSize += XConvert.GetObjectSize<MsgGetMinerPropTypeResDef>();
                    //获取道具信息
                    if (res_Type.iPropType > 0)
                    {
                        // A new list replaces the old one, so props from an earlier info reply
                        // never carry over.
                        BY_GoldenMinerData.m_listMinerPropInfo = new List<MsgGetMinerPropInfoResDef>();

                        for (int i = 0; i < res_Type.iPropType; i++)
                        {
                            iOffset = iAllSize;
							MsgGetMinerPropInfoResDef res_prop_info = XConvert.ToObject<MsgGetMinerPropInfoResDef>(pMsg, ref iOffset);
                            BY_GoldenMinerData.m_listMinerPropInfo.Add(res_prop_info);
                            iAllSize += iMsgGetMinerPropInfoResDef_Size;
                        }
                    }
                    else
                    {
                        // With a count of zero the list becomes null, not empty, so readers of
                        // m_listMinerPropInfo must check for null.
                        BY_GoldenMinerData.m_listMinerPropInfo = null;
                    }
                }
            }
            else if (type == BY_LbMsgType.HANDLE_MINER_RECOVER_ENERGY)
            {
                CPrint.printString("BY_MinerNetSender HandleInfoRes---BY_LbMsgType.HANDLE_MINER_RECOVER_ENERGY");
                int iOffset = 0;
				MsgMinerRecoverEnergyResDef res_recover = XConvert.ToObject<MsgMinerRecoverEnergyResDef>(pMsg, ref iOffset);
				if (res_recover.iResult == 0)
                {
                    BY_GoldenMinerData.m_MinerEnergy = res_recover.iEnergy;
                    BY_GoldenMinerData.m_MinerEnergyStartTime = Tools.JavaTimeToUnityTime(res_recover.iEnergyStartTime);
                     
                    // The timer restarts only after the new energy and start time are stored,
                    // since it counts from those values.
                    UI_MinerEnergy.self.StartTiLiTime();
                }
            }
            else if (type == BY_LbMsgType.HANDLE_MINER_ENTER_ROUND)
            {
                CPrint.printString("BY_MinerNetSender HandleInfoRes---BY_LbMsgType.HANDLE_MINER_ENTER_ROUND");
                int iOffset = 0;
				MsgMinerEnterRoundResDef res_enter = XConvert.ToObject<MsgMinerEnterRoundResDef>(pMsg, ref iOffset);
				if (res_enter.iResult == 0)
                {
					// Success only plays the scene-entry effect when the prop-choice UI exists;
					// otherwise nothing visible happens here.
					if (UI_MinerChoiceProp.self != null)
						UI_MinerChoiceProp.self.EffPlay_EnterScene();
                }
                else
                {
					if (UI_MinerEnergy.self != null)
					{
						// Same steps as EnterLevelFail: hide UI "194" and show the energy-restore
						// state.
						UIManager.HideUI("194");
						UI_MinerEnergy.self.SetRestoreEnergy();
					}
                }
            }
            else if (type == BY_LbMsgType.HANDLE_MINER_PASS_ROUND)
            {
                CPrint.printString("BY_MinerNetSender HandleInfoRes---BY_LbMsgType.HANDLE_MINER_PASS_ROUND");
                // Read order matters: int result, byte prop count, count × (int id, int amount), a
                // 256 string, then a 64 string. Skipping any read shifts all later values.
                DataInputStream pDis = new DataInputStream(pMsg, 0);
                int iResult = pDis.ReadInt();
                if (iResult == 0)
                {
                    
                    //先清除进入消耗的道具
                    UI_MinerChoiceProp.self.ClearIntoPropList();
                    UI_RightActiveProp.self.HandNetResult();
                    CPrint.printString("是否主动退出闯关游戏："+UI_GoldenMiner.self.isActiveClickExit);
                    // True when the player left on purpose, or when HandleCommonError settled a
                    // failed entry. In that case the rest of the reply is not read and the map
                    // exit runs instead.
                    if (UI_GoldenMiner.self.isActiveClickExit)
                    {
                        UI_MinerMap.self.activeExitGame();
                        return;
                    }

                    //结算成功
                    byte iRes_PropType = pDis.ReadByte();
                    for (int i = 0; i < iRes_PropType; i++)
                    {
                        MsgGetMinerPropInfoResDef pPropInfo = new MsgGetMinerPropInfoResDef();
                        pPropInfo.iPropId = pDis.ReadInt();
                        pPropInfo.iPropAmount = pDis.ReadInt();
                        UI_MinerResult.self.list_RandomProp.Add(pPropInfo);
                    }
                    // Read only to advance the stream past the 256-length field; its value is not
                    // used.
                    string params_info = pDis.ReadString(256);
                    string sRes_Box = pDis.ReadString(64);

                    //广告弹窗奖励
                    if (!sRes_Box.Equals(string.Empty))
                    {
                        // The box string is split with "|" and "," separators into AwardData. The
                        // icon is taken from the next level's box, index curLevelIndex + 1, when
                        // that level object exists.
                        UI_ShowAwardUI05.AwardData = Tools.splitStrToIntArr2(sRes_Box, "|", ",", false);

                        int iNextPassLevelNum = BY_GoldenMinerData.GetLevelNumByIndex(UI_MinerMap.self.curLevelIndex + 1);
                        BY_MinerLevelBase nextLevelObj = UI_MinerMap.self.levelManage.GetLevelObjByNum(iNextPassLevelNum);
                        if (nextLevelObj != null)
                        {
                            UI_ShowAwardUI05.award_icon = nextLevelObj.boxIcon;
                        }
                    }
                    // When CheckProgress fails, no star or level state changes and the time-over
                    // result screen shows instead.
                    if (UI_GoldenMiner.self.CheckProgress())
                    {
                        // A latelyStar of 0 skips everything in this block, including EndGame and
                        // the activity progress update.
                        if (UI_MinerMap.self.levelManage.curLevel.latelyStar > 0)
                        {
                            int addNum = 0;
                            // First clear: refreshCount 2, mark passed, record this level as the
                            // max passed, and add the full latelyStar to the total. For example, 2
                            // stars on a first clear add 2 and open the next level.
                            if (UI_MinerMap.self.levelManage.curLevel.mIsPass < 1)
                            {
                                UI_MinerMap.self.refreshCount = 2;
                                UI_MinerMap.self.levelManage.curLevel.mIsPass = 1;
                                BY_GoldenMinerData.m_MinerPassMaxLevelNum = UI_MinerMap.self.levelManage.curLevel.levelNum;

                                UI_MinerMap.self.levelManage.curLevel.mPreviousStar = UI_MinerMap.self.levelManage.curLevel.mLevelPassStar;
                                UI_MinerMap.self.levelManage.curLevel.mLevelPassStar = UI_MinerMap.self.levelManage.curLevel.latelyStar;
                                BY_GoldenMinerData.m_MinerAccumulateStar += UI_MinerMap.self.levelManage.curLevel.latelyStar;

                                //改变下一关状态
                                int iNextPassLevelNum = BY_GoldenMinerData.GetLevelNumByIndex(UI_MinerMap.self.curLevelIndex + 1);

                                BY_MinerLevelBase nextLevelObj = UI_MinerMap.self.levelManage.GetLevelObjByNum(iNextPassLevelNum);
                                if (nextLevelObj != null)
                                {
                                    nextLevelObj.mIsOpen = 1;
                                }
                            }
                            else
                            {
                                // Replay: the total grows only by the improvement. For example,
                                // best 1 and latest 3 add 2 and set best to 3, while latest 2
                                // against best 3 changes nothing except mPreviousStar.
                                UI_MinerMap.self.refreshCount = 1;
                                UI_MinerMap.self.levelManage.curLevel.mPreviousStar = UI_MinerMap.self.levelManage.curLevel.mLevelPassStar;
                                if (UI_MinerMap.self.levelManage.curLevel.latelyStar > UI_MinerMap.self.levelManage.curLevel.mLevelPassStar)
                                {
                                    addNum = UI_MinerMap.self.levelManage.curLevel.latelyStar - UI_MinerMap.self.levelManage.curLevel.mLevelPassStar;
                                    UI_MinerMap.self.levelManage.curLevel.mLevelPassStar = UI_MinerMap.self.levelManage.curLevel.latelyStar;
                                    BY_GoldenMinerData.m_MinerAccumulateStar += addNum;
                                }
                            }
                            // EndGame runs 0.2 seconds later through Unity's Invoke, after the
                            // star fields above are already updated.
                            UI_GoldenMiner.self.Invoke("EndGame", 0.2f);

                            if (CustomizeActivityManage.self != null)
                                CustomizeActivityManage.self.UpdateActivityProgress(CustomizeActivity.ActivityType.CA_AdvancePassLevel, 1);
                        }
                    }
                    else
                    {
                        UI_MinerResult.self.ShowUI(UI_MinerResult.ResultType.TYPE_TIMEOVER, null);
                    }
                }
                else //结算失败
                {
                    // On a failed settlement the only action is restarting the energy timer; level
                    // and star data stay as they were.
                    UI_MinerEnergy.self.StartTiLiTime();
                }
            }
            else if (type == BY_LbMsgType.HANDLE_MINER_EXIT_ROUND)
            {
                CPrint.printString("BY_MinerNetSender HandleInfoRes---BY_LbMsgType.HANDLE_MINER_EXIT_ROUND");
            }
            else if (type == BY_LbMsgType.HANDLE_MINER_BUY_PROPS)
            {
                CPrint.printString("BY_MinerNetSender HandleInfoRes---BY_LbMsgType.HANDLE_MINER_BUY_PROPS");
                int iOffset = 0;
				MsgMinerBuyItemResDef res_buy_item = XConvert.ToObject<MsgMinerBuyItemResDef>(pMsg, ref iOffset);
				if (res_buy_item.iResult == 0)
                {
                    // Both store types deduct price[1] of currency price[0] with a negative
                    // amount. When price[0] is 2 they also add price[1] to m_iTotalInfullNum and
                    // copy it to the global.
                    if (UI_MinerMap.self.sendStoreData.type == BY_MinerStoreItem.StoreType.Type_Prop)
                    {
                        // 购买道具
                        BY_LbPlayerNode myPlayer = GDUtil.myPlay as BY_LbPlayerNode;
						myPlayer.AddMoneyOrPropEtc(UI_MinerMap.self.sendStoreData.price[0],-UI_MinerMap.self.sendStoreData.price[1],true);
                        if (UI_MinerMap.self.sendStoreData.price[0] == 2)
                        {
                            myPlayer.m_iTotalInfullNum += UI_MinerMap.self.sendStoreData.price[1];
                            BY_GlobalData.g_iTotalInfullNum = myPlayer.m_iTotalInfullNum;
                        }
                        //刷新对话框
                        UI_MinerMap.self.goodsManage.AddProp(UI_MinerMap.self.sendStoreData.includeItemsArr[0], UI_MinerMap.self.sendStoreData.includeItemsArr[1]);
						UI_MinerChoiceProp.self.InitChoicePropShow();
						UI_MinerChoiceProp.self.panel_buyConfirm.gameObject.SetActive(false);
                    }
                    else if (UI_MinerMap.self.sendStoreData.type == BY_MinerStoreItem.StoreType.Type_Energy)
                    {
                        // 购买体力
                        BY_GoldenMinerData.ChangeEnergy(UI_MinerMap.self.sendStoreData.includeItemsArr[1], false);
                        BY_LbPlayerNode myPlayer = GDUtil.myPlay as BY_LbPlayerNode;
                        myPlayer.AddMoneyOrPropEtc(UI_MinerMap.self.sendStoreData.price[0], -UI_MinerMap.self.sendStoreData.price[1], true);
                        if (UI_MinerMap.self.sendStoreData.price[0] == 2)
                        {
                            myPlayer.m_iTotalInfullNum += UI_MinerMap.self.sendStoreData.price[1];
                            BY_GlobalData.g_iTotalInfullNum = myPlayer.m_iTotalInfullNum;
                        }
                        // The alert text is two localized strings around the bought energy amount
                        // (includeItemsArr[1]).
                        string mesInfo = TextLib.GetText("alert_144") + UI_MinerMap.self.sendStoreData.includeItemsArr[1]+ TextLib.GetText("item_name_901");
                        BY_AlertPanel.m_instance.Display(mesInfo, null, null);
                    }
                }

            }
            else if (type == BY_LbMsgType.HANDLE_MINER_GET_FRIEND_RANK)
            {
                CPrint.printString("BY_MinerNetSender HandleInfoRes---BY_LbMsgType.HANDLE_MINER_GET_FRIEND_RANK");
                
				DataInputStream pDis = new DataInputStream(pMsg, 0);
				// Read order: int result, int count, then count × (int user id, int score).
				int result = pDis.ReadInt();
				CPrint.printError("矿工获取关卡好友排行result：" + result);
				if (result == 0)
				{
					int friendtotal = pDis.ReadInt();
					CPrint.printError("矿工获取关卡好友排行friendTotal：" + friendtotal);
					List<int[]> list_friendData = new List<int[]>();
					for (int i = 0; i < friendtotal; i++)
					{
						int[] arr = new int[2];
						arr[0] = pDis.ReadInt();
						arr[1] = pDis.ReadInt();

						// Entries with a score of 0 or less are dropped, so friends without a
						// score never reach the rank list.
						if(arr[1] > 0)
							list_friendData.Add(arr);
					}

					int[] arrMy = new int[2];
					arrMy[0] = GDUtil.globalParams.m_iUserId;
					// The player's own score comes from the current level in UI_MinerMap, not from
					// the reply, and is appended last.
					arrMy[1] = UI_MinerMap.self.levelManage.curLevel.mLevelScore;
					if(arrMy[1] > 0)
						list_friendData.Add(arrMy);

					int showCount = 0;
					// Sorting by score, highest first, happens only above 3 entries; 3 or fewer
					// keep reply order with the player last. Example: scores 50, 80, 30 plus own
					// 40 sort to 80, 50, 40, 30, and the top 3 are kept.
					if (list_friendData.Count > 3)
					{
						showCount = 3;
						list_friendData.Sort((a,b)=>{ return b[1].CompareTo(a[1]);});
					}
					else
					{
						showCount = list_friendData.Count;
					}
					// Reset to null so the loop rebuilds the array from scratch through
					// Tools.addToIntArr2.
					BY_GoldenMinerData.m_FriendRankDataArr = null;

					string strId = string.Empty;
					CPrint.printError("showCount显示数量："+ showCount);
					for(int i=0; i< showCount; i++)
					{
						CPrint.printError("showCount积分："+ list_friendData[i][1]);
						BY_GoldenMinerData.m_FriendRankDataArr = Tools.addToIntArr2(BY_GoldenMinerData.m_FriendRankDataArr, list_friendData[i]);

						// Only ids that are positive and missing from the FriendManage rank cache
						// are collected. The shown entry at index 0 is written without a leading
						// comma, later ones with one.
						if (list_friendData[i][0] > 0)
						{
							Friend checkFriend = FriendManage.GetRankFriendById(list_friendData[i][0]);
							if (checkFriend == null)
							{
								if (i == 0)
									strId += list_friendData[i][0];
								else
									strId += "," + list_friendData[i][0];
							}
						}
					}

					if (BY_GoldenMinerData.m_FriendRankDataArr != null)
						CPrint.printError("m_FriendRankDataArr长度："+ BY_GoldenMinerData.m_FriendRankDataArr.Length);
					
					CPrint.printError("发请求获取好友信息的字符串：" + strId);
					CPrint.printError("发请求获取好友信息list_friendData.Count：" + list_friendData.Count);
					// The rank screen opens straight away when no lookup is needed or the only
					// entry is the player's own. Otherwise it opens only after the friend-info
					// reply arrives.
					if (strId.Equals(string.Empty) || (list_friendData.Count < 2 && list_friendData[0][0] == GDUtil.globalParams.m_iUserId))
					{
                        UIManager.OpenUI("207", null, 0f, 0f);
                    }
					else
					{
						SendMinerGetFriendInfo(strId);                        
					}
				}

            }
            else if (type == BY_LbMsgType.HANDLE_MINER_GET_FRIEND_INFO)
            {
                CPrint.printString("BY_MinerNetSender HandleInfoRes---BY_LbMsgType.HANDLE_MINER_GET_FRIEND_RANK");
                
                DataInputStream pDis = new DataInputStream(pMsg, 0);
				int result = pDis.ReadInt();
				CPrint.printError("矿工获得好友result：" + result);
				if (result == 0)
				{
					// Read order per friend: int id, 32 string name, int level, int sex, 256
					// string head URL.
					int friendCount = pDis.ReadInt();
					CPrint.printError("矿工获得好友friendCount："+ friendCount);
					if (friendCount > 0)
					{
						for (int i = 0; i < friendCount; i++)
						{
							Friend fd = new Friend();
							fd.userID = pDis.ReadInt();
							fd.nickName = pDis.ReadString(32);
							fd.lv = pDis.ReadInt();
							fd.sex = pDis.ReadInt();
							fd.headIconUrl = pDis.ReadString(256);
							FriendManage.AddRankFriend(fd);
						}
                        // The rank UI opens only when at least one friend came back. A zero count
                        // or a failed result leaves it closed.
                        UIManager.OpenUI("207", null, 0f, 0f);
                    }
				}
				
            }
            else if (type == BY_LbMsgType.HANDLE_MINER_GET_ROUNDINFO)
            {
                CPrint.printString("BY_MinerNetSender HandleInfoRes---BY_LbMsgType.HANDLE_MINER_GET_ROUNDINFO");
                int iOffset = 0;
                MsgGetMinerRoundScoreResDef res_score = XConvert.ToObject<MsgGetMinerRoundScoreResDef>(pMsg, ref iOffset);
                if (res_score.iResult == 0)
                {
                    List<int> lvList = new List<int>();
                    // iRoundScore is a comma-separated string split into ints and handed to
                    // levelManage.Init for this area.
                    ext<int>.ArrToList(Tools.splitStrToIntArr(res_score.iRoundScore, ",", true), ref lvList);
                    UI_MinerMap.self.levelManage.Init(lvList);
                    // The last area is total levels / 100 + 1 by integer division. For example,
                    // 250 levels give 2 + 1 = 3, so the map opens only after area 3's reply.
                    if (BY_GoldenMinerData.GetAllLevelData().Count / 100 + 1 == UI_MinerMap.self.curGetAreaNum)
                    {
                        UI_MinerMap.self.OpenCopyMap();
                    }
                    else
                    {
                        // The prefix ++ writes the next area back into curGetAreaNum before
                        // sending, so the next reply is compared against the new value.
                        int areatemp = ++UI_MinerMap.self.curGetAreaNum;
                        SendGetMinerAreaRoundScore(areatemp);
                    }
                }
            }
            else if (type == BY_LbMsgType.HANDLE_MINER_ADD_TIME)
            {
                CPrint.printString("BY_MinerNetSender HandleInfoRes---BY_LbMsgType.HANDLE_MINER_ADD_TIME");
                int iOffset = 0;
                MsgGetMinerAddTimeResDef res_addTime = XConvert.ToObject<MsgGetMinerAddTimeResDef>(pMsg, ref iOffset);
                if (res_addTime.iResult == 0)
                {
                    BY_LbPlayerNode myPlayer = GDUtil.myPlay as BY_LbPlayerNode;
                    // Same charge rule as the store: deduct BuyPrice[1] of currency BuyPrice[0],
                    // and count it into the global total when BuyPrice[0] is 2.
                    myPlayer.AddMoneyOrPropEtc(UI_TimeRunningOut.self.addtimeData.BuyPrice[0], -UI_TimeRunningOut.self.addtimeData.BuyPrice[1], true);
                    if (UI_TimeRunningOut.self.addtimeData.BuyPrice[0] == 2)
                    {
                        myPlayer.m_iTotalInfullNum += UI_TimeRunningOut.self.addtimeData.BuyPrice[1];
                        BY_GlobalData.g_iTotalInfullNum = myPlayer.m_iTotalInfullNum;
                    }
                    UI_GoldenMiner.self.panel_Second.gameObject.SetActive(false);
                    UI_TimeRunningOut.self.gameObject.SetActive(false);
                    // Time-limited levels add AddTimeOrStep[0]; every other limit type adds
                    // AddTimeOrStep[1] through the same AddCurTime call.
                    if (UI_GoldenMiner.self.passLimitType == BY_MinerLevelBase.PassLevelLimitType.PASSTYPE_TIME)
                    {
                        UI_GoldenMiner.self.AddCurTime(UI_TimeRunningOut.self.addtimeData.AddTimeOrStep[0]);
                    }
                    else
                    {
                        UI_GoldenMiner.self.AddCurTime(UI_TimeRunningOut.self.addtimeData.AddTimeOrStep[1]);
                    }
                    UI_GoldenMiner.self.ChangeMinerGameState(UI_GoldenMiner.GameState.GAME_INGAME);
                    // Counted only after a successful reply, so failed purchases leave BuyAmount
                    // unchanged.
                    UI_TimeRunningOut.self.BuyAmount++;
                }
            }
        }
        #endregion
        /// <summary>
        /// 网络不通的处理方式。
        /// </summary>
        /// <param name="reqType"></param>
        /// <returns></returns>
        public static bool SendOverNetFail(int reqType)
        {
            // Returns true when it shows the alert for this request type, with the follow-up
            // action as the alert callback. Every other type returns false and gets no handling
            // here.
            if (reqType == BY_LbMsgType.HANDLE_MINER_PASS_ROUND)//闯关结算失败
            {
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_004"), null, BackMapLevel);
                return true;
            }
            if (reqType == BY_LbMsgType.HANDLE_MINER_ENTER_ROUND)//进入关卡失败
            {
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_004"), null, EnterLevelFail);
                return true;
            }
            return false;
        }
        private static Comparison<int[]> eq;
        /// <summary>
        /// 通用处理
        /// </summary>
        /// <param name="iReqType"></param>
        /// <param name="errorInfo"></param>
        public static void HandleCommonError(int iReqType, string errorInfo)
        {
            // The prefix test runs before the type checks, so an error starting with this text
            // only stops the energy timer, whatever request it came from.
            if (errorInfo.StartsWith("请先退出关卡再结算体力"))
            {
                if (UI_MinerEnergy.self != null)
                    UI_MinerEnergy.self.StopTiLiTime();
            }
            else
            {
                if (iReqType == BY_LbMsgType.HANDLE_MINER_ENTER_ROUND)
                {
                    // A failed entry is settled with score 0 and the current used and obtained
                    // prop lists. Setting isActiveClickExit first makes the pass-round reply take
                    // its early exit to the map.
                    UI_GoldenMiner.self.isActiveClickExit = true;
                    SendMinerPassRound(0, UI_RightActiveProp.self.UsePropListToStr(), UI_RightActiveProp.self.ObtainPropListToStr());
                }
                else if (iReqType == BY_LbMsgType.HANDLE_MINER_PASS_ROUND)
                {
                    // Uses the same exit steps as the pass-round network failure alert.
                    BackMapLevel();
                }
            }

        }

        /// <summary>
        /// 网络请求异常退出游戏
        /// </summary>
        public static void ExceptionExitFun()
        {
            // The quit flag is set before Tools.Exit so it is already in place when the exit runs.
            BY_LobbyMain.m_bQuitAllGame = true;
            Tools.Exit();
        }

        public static void BackMapLevel()
        {
            // Props taken into the level are cleared before leaving, matching the order used in
            // the successful pass-round path.
            UI_MinerChoiceProp.self.ClearIntoPropList();
            UI_MinerMap.self.activeExitGame();
        }
        public static void EnterLevelFail()
        {
            // Does nothing when the energy UI is absent, so no screen is hidden in that case.
            if (UI_MinerEnergy.self != null)
            {
				UIManager.HideUI("194");
                UI_MinerEnergy.self.SetRestoreEnergy();
            }
        }
    }
}
