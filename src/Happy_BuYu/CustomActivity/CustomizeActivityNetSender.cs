/*
 * Builds and sends the client's customised-activity requests over the lobby HTTP channel and
 * parses the binary replies that come back for them. Each Send method fills a request class (a
 * header plus one or two ints) and hands it to BY_LbHttpMsgReq.HttpSendMsg with a message type.
 * HandleInfoRes receives a reply's bytes and type, decodes the matching reply class from offset 0,
 * and, for list replies, decodes fixed-size records that follow the header. Results go into
 * CustomizeActivityManage.self, the static dbActivityInfo cache and the static "send" item fields
 * on UI_CustomizeActivity, which tell the handler which row issued a request.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Utilities;
using Sdk;
using Happy_BuYu.Lobby;
using Happy_BuYu.GlobalVO;
using PokerCommon.Util;
using PokerCommon.Model.Msg;
using PokerUtil;

namespace Happy_BuYu.CustomActivity
{
	/// <summary>
	/// Stateless apart from the static fields; every member is static, so requests and reply
	/// handling can be called from anywhere in the lobby without an instance.
	/// </summary>
	public class CustomizeActivityNetSender
	{
		/// <summary>
		/// Prefix for the log lines written by the send methods and by the reply branches.
		/// </summary>
		private const string TAG = "CustomizeActivityNetSender ";
		public static int getActivityAwardStatusCount=0;
		#region 手机端发送的数据封包结构体  +++++
		/// <summary>
		/// Sequential layout keeps fields in declaration order. These classes are read and written
		/// field by field as binary messages, so reordering, adding or removing a field moves the
		/// offsets of every field after it.
		/// </summary>
		[StructLayout (LayoutKind.Sequential)]
		public class MsgGetActivityInfoReqDef
		{
			public LBMsgHeadDef msgHead = new LBMsgHeadDef ();                // 消息头
		};

		[StructLayout (LayoutKind.Sequential)]
		public class MsgGetActivityShareStateReqDef
		{
			public LBMsgHeadDef msgHead = new LBMsgHeadDef ();                // 消息头
			public int iActType;//活动类型
		}
		#endregion

		#region 手机端收到活动的数据结构体  -----
		/// <summary>
		/// Reply header for the activity list. iActivityCount records of MsgActivityInfoResDef
		/// follow it directly in the same byte array.
		/// </summary>
		[StructLayout (LayoutKind.Sequential)]
		public class MsgGetActivityInfoResDef
		{
			public int iResult;// 获取结果( 0 获取成功 1 获取失败)
			public int iActivityCount; // 活动数量
		}
		#endregion

		#region --活动信息--
		/// <summary>
		/// One activity record in the list reply. Records sit back to back after
		/// MsgGetActivityInfoResDef, and HandleInfoRes steps through them by this class's object
		/// size.
		/// </summary>
		[StructLayout (LayoutKind.Sequential)]
		public class MsgActivityInfoResDef
		{
			public int iId; // 活动编号
			[MyAttribute (64)]
			public string iName; // 活动名称

			public int iType; // 活动类型 1.永久签到 2.免费签到 3.一次性任务 4.每日任务 5.每周任务 6.非循环活动 7领取赠品限时免费 8倒计时赠品 9每个活动只能领取一次
			public long iShowTime; // 显示时间
			public long iStartTime; // 开始时间
			public long iEndTime; // 结束时间

			[MyAttribute (256)]
			public string iNote; // 说明

			[MyAttribute (256)]
			public string iParam; // 参数

			[MyAttribute (128)]
			public string iMainPic; // 主图片名称
			[MyAttribute (128)]
			public string iTitlePic; // 标题图片名称

			public int iResetType; // 重置类型 0.不重置 1.每日重置 2.每周重置
			[MyAttribute (64)]
			public string iProgress;//进度
			[MyAttribute (64)]
			public string iGetAward;//领取
			public int iGoNum;
		}
		#endregion

		#region --活动领取奖励--
		/// <summary>
		/// Shared by SendGetActivityAward and SendActivityExchange. Only the message type tells the
		/// two requests apart.
		/// </summary>
		[StructLayout (LayoutKind.Sequential)]
		public class MsgGetAwardReqDef
		{
			public LBMsgHeadDef msgHead = new LBMsgHeadDef ();                // 消息头
			public int iId;//与领取编号s对应
			public int iIndex;//哪个类型第几个index
		};

		[StructLayout (LayoutKind.Sequential)]
		public class MsgGetAwardResDef
		{
			public int iResult;// 获取结果( 0 获取成功 1 获取失败)
		};
		#endregion

		#region --活动领取奖励查询--
		[StructLayout (LayoutKind.Sequential)]
		public class MsgGetActivityAwardStatusReqDef
		{
			public LBMsgHeadDef msgHead = new LBMsgHeadDef ();                // 消息头
			public int iId;//与领取编号s对应
			public int iIndex;//哪个类型第几个index
		};

		/// <summary>
		/// Reply to SendGetActivityAwardStatus. HandleInfoRes applies it to the pending lottery
		/// row: iState 2 marks the row as received, and sNote becomes that row's tip text.
		/// </summary>
		[StructLayout (LayoutKind.Sequential)]
		public class MsgGetActivityAwardStateResDef
		{
			public int iResult;// 获取结果( 0 获取成功 1 获取失败)
			public int iState;//活动状态 0未完成 1完成 2已领取
			[MyAttribute (128)]
			public string sNote;//提示
			public int iAmount;
		}
		#endregion

		#region 发送获取快速赛排行信息

		/// <summary>
		/// Rank reply header. iCount MsgFastMatchRankResDef records follow it, then a count stored
		/// as a MsgSingleIntResDef, then that many further MsgSingleIntResDef values.
		/// </summary>
		[StructLayout (LayoutKind.Sequential)]
		public class MsgGetActivityFastMatchRankResDef
		{
			public int iResult;// 获取结果( 0 获取成功 1 获取失败)
			public int iCount; // 排行数量
		}

		[StructLayout (LayoutKind.Sequential)]
		public class MsgFastMatchRankResDef
		{
			public int iUserId;
			public int iChampionTime;
			[MyAttribute (64)]
			public string sName; // 用户名称

			public int iSex; // 性别
			public int iLv; // 级别 
			[MyAttribute (256)]
			public string sHead; // 头像地址
			public int iVip;
		}


		/// <summary>
		/// A bare int. The rank reply uses it both for the trailing count and for each value after
		/// that count.
		/// </summary>
		[StructLayout (LayoutKind.Sequential)]
		public class MsgSingleIntResDef
		{
			public int iData;
		}
		#endregion

		#region 获取数据驱动的活动信息
		/// <summary>
		/// Request for one data-driven activity, selected by iActiId.
		/// </summary>
		[StructLayout (LayoutKind.Sequential)]
		public class MsgDBGetInfoReqDef
		{
			public LBMsgHeadDef msgHead = new LBMsgHeadDef ();                // 消息头
			public int iActiId; // 活动编号
		};

		[StructLayout (LayoutKind.Sequential)]
		public class MsgDBGetInfoResDef
		{
			public int iResult;// 获取结果( 0 获取成功 1 获取失败)
			public int iActiId; // 活动编号
			public long iStartTime; // 活动开始时间
			public long iEndTime; // 活动结束时间
			public long iLotteryTime; // 抽奖时间
			public int iQuota; // 额度
			public int iLaveQuota; // 剩余额度
			public int iIntegral; // 积分
			public int iLastWinActiId; // 上一期活动编号
			public int iLastWinUserId; // 上一期中奖玩家编号
			public int iLastWinStatus; // 上一期玩家是否已领取奖励 0 未领取 1 已领取
		};

		/// <summary>
		/// Last successful HANDLE_DB_ACTI_GET_INFO reply, with its times already converted. The
		/// lottery reply writes into this object field by field, so a successful info reply has to
		/// come before a lottery reply is handled.
		/// </summary>
		public static MsgDBGetInfoResDef dbActivityInfo=null;
		#endregion

		#region 抽奖
		[StructLayout (LayoutKind.Sequential)]
		public class MsgDBLotteryReqDef
		{
			public LBMsgHeadDef msgHead = new LBMsgHeadDef ();                // 消息头
			public int iActiId; // 活动编号
		};

		/// <summary>
		/// Carries the same leading fields as MsgDBGetInfoResDef without the last-winner fields.
		/// HandleInfoRes copies its values into dbActivityInfo instead of replacing that object.
		/// </summary>
		[StructLayout (LayoutKind.Sequential)]
		public class MsgDBLotteryResDef
		{
			public int iResult;// 获取结果( 0 获取成功 1 获取失败)
			public int iActiId; // 活动编号
			public long iStartTime; // 活动开始时间
			public long iEndTime; // 活动结束时间
			public long iLotteryTime; // 抽奖时间
			public int iQuota; // 额度
			public int iLaveQuota; // 剩余额度
			public int iIntegral; // 积分
		};
		#endregion

		//发送获取活动的消息
		public static void SendGetActivityInfo ()
		{
			// Logged as a warning, unlike the other sends, which use printString.
			CPrint.printWarning (TAG + "SendMsg---SendGetActivityInfo");

			// Carries only the header; the activity list request needs no body.
			var msg = new MsgGetActivityInfoReqDef ();
			BY_LbHttpMsgReq.HttpSendMsg ((byte)BY_LbMsgType.GET_CUSTOM_ACTI_GET_INFO, msg);

			// The GET_CUSTOM_ACTI_GET_INFO reply branch calls CustomizeActivityManage.self.Init,
			// which needs this instance. It is created lazily here, and only when absent, so an
			// existing manager and its state are kept.
			if (CustomizeActivityManage.self == null) {
				CustomizeActivityManage.self = new CustomizeActivityManage ();	
			}

			//从捕鱼返回大厅的时候不用再次下载资源  因为本身已经有了所以就不是使用等待界面了
			if (!BY_GlobalData.isBackLobbyFromFishScene && !BY_GlobalData.g_bIsNewer) {
				// The loading wait flag is raised only when the activity UI is not open or was
				// opened with from == 0. In this file, HandleInfoRes removes the flag only on the
				// failure branch of the list reply.
				if (UI_CustomizeActivity.self == null || UI_CustomizeActivity.self.from == 0) {
					UI_Loading.AddWaitFlag ("WaitFlag_GetCustomizeActivity");
				}
			}
			// Stores the server time of this request on the manager.
			CustomizeActivityManage.self.rememberLast_SendActivityInfo = BY_GlobalData.GetServerTime ();
		}
		//发送领取运营活动奖励的消息
		public static void SendGetActivityAward (int id, int index)
		{
			CPrint.printString (TAG + "SendMsg---SendGetActivityAward");

			// iId and iIndex pick the activity and the entry within it. The reply gives only
			// iResult, so HandleInfoRes uses the UI's pending send items to decide what was
			// claimed.
			var msg = new MsgGetAwardReqDef ();
			msg.iId = id;
			msg.iIndex = index;
			BY_LbHttpMsgReq.HttpSendMsg ((byte)BY_LbMsgType.GET_CUSTOM_ACTI_GET_AWARD, msg);
		}
		//发送领取运营活动兑换的消息
		public static void SendActivityExchange (int id, int index)
		{
			CPrint.printString (TAG + "SendMsg---SendActivityExchange");

			// Same body as the award request, sent under HANDLE_CUSTOM_ACTI_EXCHANGE. The reply is
			// handled using UI_CustomizeActivity.sendActivityItemExchange, which has to be set
			// before this call.
			var msg = new MsgGetAwardReqDef ();
			msg.iId = id;
			msg.iIndex = index;
			BY_LbHttpMsgReq.HttpSendMsg ((byte)BY_LbMsgType.HANDLE_CUSTOM_ACTI_EXCHANGE, msg);
		}
		//发送领取满足条件的奖励奖励的消息
		public static void SendGetActivityAwardStatus (int id, int index)
		{
			CPrint.printString (TAG + "SendMsg---SendGetActivityAwardSTATUS");

			// The reply is applied to UI_CustomizeActivity.sendActivityItemLottery. If that field
			// is null, HandleInfoRes ignores the reply.
			var msg = new MsgGetActivityAwardStatusReqDef ();
			msg.iId = id;
			msg.iIndex = index;
			BY_LbHttpMsgReq.HttpSendMsg ((byte)BY_LbMsgType.GET_CUSTOM_ACTI_GET_AWARD_STATUS, msg);
		}


		public static void SendActivityShareState (int actType)
		{
			CPrint.printString (TAG + "SendMsg---SendActivityShareState");

			// On success, the reply raises share progress by 1, or comment progress by 1 when a
			// comment item is pending.
			var msg = new MsgGetActivityShareStateReqDef ();
			msg.iActType = actType;
			BY_LbHttpMsgReq.HttpSendMsg ((byte)BY_LbMsgType.HANDLE_CUSTOM_ACTI_SHARE, msg);
		}


		/// <summary>
		/// 发送获取快速赛排行数据
		/// </summary>
		public static void SendGetFastMatchRank ()
		{
			CPrint.printString (TAG + "SendMsg---SendGetFastMatchRank");

			// Reuses the header-only list request class, since the rank request needs no body.
			var msg = new MsgGetActivityInfoReqDef ();
			BY_LbHttpMsgReq.HttpSendMsg ((byte)BY_LbMsgType.HANDLE_CUSTOM_ACTI_GET_RANK, msg);
		}

		/// <summary>
		/// 发送获取数据驱动的活动信息
		/// </summary>
		public static void SendGetDBActivityInfo (int iActiId)
		{
			CPrint.printString (TAG + "SendMsg---SendGetDBActivityInfo");

			// On success, the reply is cached in dbActivityInfo and the activity UI redraws its
			// content.
			var msg = new MsgDBGetInfoReqDef ();
			msg.iActiId = iActiId;
			BY_LbHttpMsgReq.HttpSendMsg ((byte)BY_LbMsgType.HANDLE_DB_ACTI_GET_INFO, msg);
		}

		/// <summary>
		/// 发送抽奖
		/// </summary>
		public static void SendDBActivityLottery (int iActiId)
		{
			CPrint.printString (TAG + "SendMsg---SendDBActivityLottery");

			// The reply updates dbActivityInfo in place, so SendGetDBActivityInfo must have
			// succeeded earlier.
			var msg = new MsgDBLotteryReqDef ();
			msg.iActiId = iActiId;
			BY_LbHttpMsgReq.HttpSendMsg ((byte)BY_LbMsgType.HANDLE_DB_ACTI_LOTTERY, msg);
		}

		/// <summary>
		/// Single entry point for every reply type sent from this class. A null pMsg is ignored. An
		/// unmatched type, or a reply whose iResult is not 0, changes nothing, except that a failed
		/// list reply also removes the wait flag.
		/// </summary>
		public static void HandleInfoRes (byte[] pMsg, int type)
		{
			if (pMsg != null) {
				if (type == (int)BY_LbMsgType.HANDLE_DB_ACTI_GET_INFO) {
					CPrint.printString (TAG + "HandleInfoRes---BY_LbMsgType.HANDLE_DB_ACTI_GET_INFO");

					//从第0位开始解析包
					int begin = 0;
					//解析消息结构体
					MsgDBGetInfoResDef msgInfoRes = XConvert.ToObject<MsgDBGetInfoResDef> (pMsg, ref begin);

					// Times are converted with Tools.JavaTimeToUnityTime before caching, so
					// dbActivityInfo holds converted values only.
					if (msgInfoRes.iResult == 0) {//事件结果成功
						//获取结果( 0 获取成功 1 获取失败)

						//转换时间
						msgInfoRes.iStartTime = Tools.JavaTimeToUnityTime (msgInfoRes.iStartTime);
						msgInfoRes.iEndTime = Tools.JavaTimeToUnityTime (msgInfoRes.iEndTime);
						msgInfoRes.iLotteryTime = Tools.JavaTimeToUnityTime (msgInfoRes.iLotteryTime);

						dbActivityInfo = msgInfoRes;

						// Uses UI_CustomizeActivity.self without a null check, so the activity UI
						// has to exist when this reply arrives.
						UI_CustomizeActivity.self.SetContentShow ();
					}


				} else if (type == (int)BY_LbMsgType.HANDLE_DB_ACTI_LOTTERY) {

					CPrint.printString (TAG + "HandleInfoRes---BY_LbMsgType.HANDLE_DB_ACTI_LOTTERY");

					//从第0位开始解析包
					int begin = 0;
					//解析消息结构体
					MsgDBLotteryResDef msgInfoRes = XConvert.ToObject<MsgDBLotteryResDef> (pMsg, ref begin);

					if (msgInfoRes.iResult == 0) {//事件结果成功
						//获取结果( 0 获取成功 1 获取失败)

						//转换时间
						msgInfoRes.iStartTime = Tools.JavaTimeToUnityTime (msgInfoRes.iStartTime);
						msgInfoRes.iEndTime = Tools.JavaTimeToUnityTime (msgInfoRes.iEndTime);
						msgInfoRes.iLotteryTime = Tools.JavaTimeToUnityTime (msgInfoRes.iLotteryTime);

						// Copies field by field into the cached info object, which keeps the
						// last-winner fields that this reply does not carry.
						dbActivityInfo.iStartTime = msgInfoRes.iStartTime;
						dbActivityInfo.iEndTime = msgInfoRes.iEndTime;
						dbActivityInfo.iLotteryTime = msgInfoRes.iLotteryTime;

						dbActivityInfo.iQuota = msgInfoRes.iQuota;
						dbActivityInfo.iLaveQuota = msgInfoRes.iLaveQuota;

						dbActivityInfo.iIntegral = msgInfoRes.iIntegral;

						BY_LbPlayerNode mysel = GDUtil.myPlay as BY_LbPlayerNode;
						// Passes prop id 51 and the new integral value from the reply to the
						// player node.
						mysel.UseProp (51, msgInfoRes.iIntegral);

						UI_CustomizeActivity.self.UpdateActivityProgress ();
					}


				} else if (type == (int)BY_LbMsgType.HANDLE_CUSTOM_ACTI_EXCHANGE) {
					CPrint.printString (TAG + "HandleInfoRes---BY_LbMsgType.HANDLE_CUSTOM_ACTI_EXCHANGE");

					//从第0位开始解析包
					int begin = 0;
					//解析消息结构体
					MsgGetAwardResDef msgGetAwardRes = XConvert.ToObject<MsgGetAwardResDef> (pMsg, ref begin);

					// The reply carries no award data. Rewards come from the exchange item the UI
					// stored before sending: each mGainAward entry is a pair where arr[0] and
					// arr[1] go to AddAward_lobby, and the same pairs are collected in awardAll
					// for the award popup.
					if (msgGetAwardRes.iResult == 0) {//事件结果成功
						//获取结果( 0 获取成功 1 获取失败)

						int[][] awardAll = null;
						//服务端通知更改客户端道具数量
						for (int i = 0; i < UI_CustomizeActivity.sendActivityItemExchange.itemPropExchange.mGainAward.Length; i++) {
							int[] arr = UI_CustomizeActivity.sendActivityItemExchange.itemPropExchange.mGainAward [i];
							awardAll = Tools.addToIntArr2 (awardAll, arr);
							GameTools.AddAward_lobby (arr [0], arr [1], 1);
						}

						// mExchangeProp is a pair as well; its first and second values go to
						// UseProp on the local player.
						GDUtil.myPlay.UseProp (UI_CustomizeActivity.sendActivityItemExchange.itemPropExchange.mExchangeProp [0], UI_CustomizeActivity.sendActivityItemExchange.itemPropExchange.mExchangeProp [1]);

						UI_CustomizeActivity.self.RefreshActivityItemExchange ();
						UI_CustomizeActivity.self.RefreshSingleActivityRedDot (UI_CustomizeActivity.sendActivityItemExchange.itemPropExchange.mBelongActivity.mId);
						// Opens UI "190" with the gathered award pairs, marked as coming from the
						// customised activity.
						UI_ShowAwardUI04.ExParam ex = new UI_ShowAwardUI04.ExParam ();
						ex.list_Award = awardAll;
						ex.fromType = UI_ShowAwardUI04.FromType.FromType_CustomizeActivity;
						UIManager.OpenUI ("190", ex, 0, 0);
						UI_Lb_Bottom.self.SetActivityGanAwardTag (UI_CustomizeActivity.CheckRedDot ());
					}


				} else if (type == (int)BY_LbMsgType.GET_CUSTOM_ACTI_GET_AWARD_STATUS) {
					int begin = 0;
					MsgGetActivityAwardStateResDef msgStateRes = XConvert.ToObject<MsgGetActivityAwardStateResDef> (pMsg, ref begin);
					// The reply belongs to the 401 row that sent it (ActivityItem_Lottery); its note shows under it.
					if (msgStateRes.iResult == 0 && UI_CustomizeActivity.sendActivityItemLottery != null) {
						// Only state 2 changes the row's state. Other states leave it unchanged
						// but still update the tip text.
						if (msgStateRes.iState == 2) {
							UI_CustomizeActivity.sendActivityItemLottery.itemExChange.mState = CustomizeActivityItemBase.ActivityState.State_AlreadyReceive;
						}
						UI_CustomizeActivity.sendActivityItemLottery.lb_Tips.text = msgStateRes.sNote;
						// The tip label is hidden when sNote is null or empty, so a blank note
						// leaves no empty label on screen.
						UI_CustomizeActivity.sendActivityItemLottery.lb_Tips.gameObject.SetActive (!string.IsNullOrEmpty (msgStateRes.sNote));
					}
				}else if (type == (int)BY_LbMsgType.GET_CUSTOM_ACTI_GET_INFO) {//获取活动信息
					CPrint.printWarning (TAG + "HandleInfoRes---BY_LbMsgType.HANDLE_CUSTOM_ACTI_GET_INFO");

					//从第0位开始解析包
					int begin = 0;
					//解析消息结构体
					MsgGetActivityInfoResDef msgInfoRes = XConvert.ToObject<MsgGetActivityInfoResDef> (pMsg, ref begin);
					CPrint.printWarning ("CustomizeActivityNetSender " + "获取活动结果=" + msgInfoRes.iResult + ",活动数量" + msgInfoRes.iActivityCount);

					if (msgInfoRes.iResult == 0) {//事件结果成功
						//获取结果( 0 获取成功 1 获取失败)

						int preIndex = XConvert.GetObjectSize<MsgGetActivityInfoResDef> ();
						int typeofActivity = XConvert.GetObjectSize<MsgActivityInfoResDef> ();
						List<MsgActivityInfoResDef> tmpList = new List<MsgActivityInfoResDef> ();

						CPrint.printError ("活动数量：" + msgInfoRes.iActivityCount);
						MsgActivityInfoResDef msgActivityInfoRes;
						for (int i = 0; i < msgInfoRes.iActivityCount; ++i) {
							// begin is reset from preIndex on each pass, so the position of the
							// next record depends only on the fixed record size.
							begin = preIndex;
							msgActivityInfoRes = XConvert.ToObject<MsgActivityInfoResDef> (pMsg, ref begin);


							CPrint.printError ("======================================");
							CPrint.printError ("id：" + msgActivityInfoRes.iId);
							CPrint.printError ("名称：" + msgActivityInfoRes.iName);
							CPrint.printError ("类型：" + msgActivityInfoRes.iType);
							CPrint.printError ("显示时间：" + msgActivityInfoRes.iShowTime);
							CPrint.printError ("开始时间：" + msgActivityInfoRes.iStartTime);
							CPrint.printError ("结束时间：" + msgActivityInfoRes.iEndTime);
							CPrint.printError ("说明：" + msgActivityInfoRes.iNote);
							CPrint.printError ("参数：" + msgActivityInfoRes.iParam);
							CPrint.printError ("主图片：" + msgActivityInfoRes.iMainPic);
							CPrint.printError ("标题图片：" + msgActivityInfoRes.iTitlePic);
							CPrint.printError ("重置类型：" + msgActivityInfoRes.iResetType);
							CPrint.printError ("进度：" + msgActivityInfoRes.iProgress);
							CPrint.printError ("是否领奖：" + msgActivityInfoRes.iGetAward);
							CPrint.printError ("跳转编号：" + msgActivityInfoRes.iGoNum);

							// Records whose iType is not a defined CustomizeActivity.ActivityType
							// value are dropped. The offset still advances past them, so the
							// records after them stay aligned.
							if (Enum.IsDefined (typeof(CustomizeActivity.ActivityType), msgActivityInfoRes.iType)) {
								tmpList.Add (msgActivityInfoRes);
							}
							preIndex += typeofActivity;
						}

						// The manager receives only the filtered list, in the server's order.
						CustomizeActivityManage.self.Init (tmpList);

						// A UI opened with from != 0 rebuilds its tabs at once. Otherwise,
						// pictures are downloaded under the same fish-scene and newer conditions
						// that gated the wait flag in SendGetActivityInfo.
						if (UI_CustomizeActivity.self != null && UI_CustomizeActivity.self.from != 0) {
							UI_CustomizeActivity.self.InitTabList ();
						} else {
							if (!BY_GlobalData.isBackLobbyFromFishScene && !BY_GlobalData.g_bIsNewer) {
								UI_CustomizeActivity.DownLoadPic ();
							}
						}
						// The bottom-bar activity tag is refreshed from CheckRedDot after each
						// successful list load.
						UI_Lb_Bottom.self.SetActivityGanAwardTag (UI_CustomizeActivity.CheckRedDot ());
					} else {
						// On failure no list is built, so the wait flag raised by
						// SendGetActivityInfo is cleared here.
						UI_Loading.RemoveWaitFlag ("WaitFlag_GetCustomizeActivity");

					}

				} else if (type == (int)BY_LbMsgType.GET_CUSTOM_ACTI_GET_AWARD) {//活动领取奖励
					CPrint.printString (TAG + "HandleInfoRes---BY_LbMsgType.HANDLE_CUSTOM_ACTI_GET_AWARD");

					//从第0位开始解析包
					int begin = 0;
					//解析消息结构体
					MsgGetAwardResDef msgGetAwardRes = XConvert.ToObject<MsgGetAwardResDef> (pMsg, ref begin);

					if (msgGetAwardRes.iResult == 0) {//事件结果成功
						// The pending items are checked in a fixed order: comment first, then
						// ordinary. If neither is set, the reply is treated as a purchase and goes
						// to ExChangeGoods with isSendBill set.
						if (UI_CustomizeActivity.sendActivityItemComment != null) {
							int[][] awardAll = null;							
							//服务端通知更改客户端道具数量
							for (int i = 0; i < UI_CustomizeActivity.sendActivityItemComment.mGainAward.Length; i++) {
								int[] arr = UI_CustomizeActivity.sendActivityItemComment.mGainAward [i];
								awardAll = Tools.addToIntArr2 (awardAll, arr);
								GameTools.AddAward_lobby (arr [0], arr [1], 1);
							}

							// The comment item's data is cleared after its rewards are granted, so
							// the same comment cannot be claimed again from this state.
							UI_CustomizeActivity.self.CleanCommentData ();

							UI_ShowAwardUI04.ExParam ex = new UI_ShowAwardUI04.ExParam ();
							ex.list_Award = awardAll;
							ex.fromType = UI_ShowAwardUI04.FromType.FromType_CustomizeActivity;
							UIManager.OpenUI ("190", ex, 0, 0);
							UI_Lb_Bottom.self.SetActivityGanAwardTag (UI_CustomizeActivity.CheckRedDot ());
						} else if (UI_CustomizeActivity.sendActivityItemOrdinary != null) {
							int[][] awardAll = null;
							//遍历奖励
							for (int i = 0; i < UI_CustomizeActivity.sendActivityItemOrdinary.itemProgress.mGainAward.Length; i++) {
								int[] arr = UI_CustomizeActivity.sendActivityItemOrdinary.itemProgress.mGainAward [i];
								awardAll = Tools.addToIntArr2 (awardAll, arr);
								GameTools.AddAward_lobby (arr [0], arr [1], 1);
							}

							// Hides the claim button, shows the tick and marks the item as
							// received, so the row reads as claimed before the list is re-sorted.
							UI_CustomizeActivity.sendActivityItemOrdinary.btn_Get.gameObject.SetActive (false);
							UI_CustomizeActivity.sendActivityItemOrdinary.spr_Tick.gameObject.SetActive (true);
							UI_CustomizeActivity.sendActivityItemOrdinary.itemProgress.mState = CustomizeActivityItemBase.ActivityState.State_AlreadyReceive;
 
							UI_CustomizeActivity.self.RefreshSingleActivityRedDot (UI_CustomizeActivity.sendActivityItemOrdinary.itemProgress.mBelongActivity.mId);

							UI_ShowAwardUI04.ExParam ex = new UI_ShowAwardUI04.ExParam ();
							ex.list_Award = awardAll;
							ex.fromType = UI_ShowAwardUI04.FromType.FromType_CustomizeActivity;
							UIManager.OpenUI ("190", ex, 0, 0);

							// Re-sorts the award list after the state change, then refreshes the
							// bottom-bar tag.
							UI_CustomizeActivity.self.GetAwardSortList ();
							UI_Lb_Bottom.self.SetActivityGanAwardTag (UI_CustomizeActivity.CheckRedDot ());
						} else {
							// Marks that a purchase was sent before asking the UI to carry out the
							// goods exchange.
							CustomizeActivityManage.self.isSendBill = true;
							UI_CustomizeActivity.self.ExChangeGoods ();
						}
					}



				} else if (type == (int)BY_LbMsgType.HANDLE_CUSTOM_ACTI_SHARE) {
					CPrint.printString (TAG + "HandleInfoRes---BY_LbMsgType.HANDLE_CUSTOM_ACTI_SHARE");
					//从第0位开始解析包
					int begin = 0;
					//解析消息结构体
					MsgGetAwardResDef msgGetAwardRes = XConvert.ToObject<MsgGetAwardResDef> (pMsg, ref begin);
					if (msgGetAwardRes.iResult == 0) {//事件结果成功
						// No pending comment item means the reply is for a share, which raises
						// CA_Share progress by 1. Otherwise it raises CA_Comment progress by 1.
						if (UI_CustomizeActivity.sendActivityItemComment == null) {
							CustomizeActivityManage.self.UpdateActivityProgress (CustomizeActivity.ActivityType.CA_Share, 1);
						} else {
							CustomizeActivityManage.self.UpdateActivityProgress (CustomizeActivity.ActivityType.CA_Comment, 1);
							// The state is read after UpdateActivityProgress. When it is
							// State_Finish, the award request goes out at once, and its reply
							// reaches the GET_AWARD branch, where the pending comment item is
							// handled first.
							if (UI_CustomizeActivity.sendActivityItemComment.mState == CustomizeActivityItemBase.ActivityState.State_Finish) {
								//自动领取奖励
								SendGetActivityAward (UI_CustomizeActivity.sendActivityItemComment.mId, UI_CustomizeActivity.sendActivityItemComment.mIndex);
							}
						}
					}
				} else if (type == (int)BY_LbMsgType.HANDLE_CUSTOM_ACTI_GET_RANK) {
					CPrint.printString (TAG + "HandleInfoRes---BY_LbMsgType.HANDLE_CUSTOM_ACTI_GET_RANK");
					//从第0位开始解析包
					int begin = 0;
					//解析消息结构体
					MsgGetActivityFastMatchRankResDef msgGetActivityFastMatchRankRes = XConvert.ToObject<MsgGetActivityFastMatchRankResDef> (pMsg, ref begin);

					CPrint.printWarning (TAG + "获取快速赛排行结果=" + msgGetActivityFastMatchRankRes.iResult + ",排行数量" + msgGetActivityFastMatchRankRes.iCount);
					if (msgGetActivityFastMatchRankRes.iResult == 0) {
						// Same fixed-stride reading as the activity list: a header, then iCount
						// records of size typeofElem.
						int preIndex = XConvert.GetObjectSize<MsgGetActivityFastMatchRankResDef> ();
						int typeofElem = XConvert.GetObjectSize<MsgFastMatchRankResDef> ();

						//用来转换的实例
						MsgFastMatchRankResDef msgValue;

						//返回的排行信息

						List<MsgFastMatchRankResDef> tmpList = new List<MsgFastMatchRankResDef> ();

						for (int i = 0; i < msgGetActivityFastMatchRankRes.iCount; i++) {
							begin = preIndex;
							msgValue = XConvert.ToObject<MsgFastMatchRankResDef> (pMsg, ref begin);

							tmpList.Add (msgValue);

							preIndex += typeofElem;


						}

						// After the loop, preIndex points just past the last rank record. With
						// iCount 3 it is header size plus 3 record sizes, and the trailing count
						// is read there.
						begin = preIndex;
						MsgSingleIntResDef msgGetActivityAwardRes = XConvert.ToObject<MsgSingleIntResDef> (pMsg, ref begin);

						int typeofUint = XConvert.GetObjectSize<MsgSingleIntResDef> ();
						// Advances past the count so that the first trailing value is read from
						// the next int slot.
						preIndex += typeofUint;
						int[] rankDataMineAward = new int[2];

						// Each trailing value is read at successive int offsets and stored by
						// index into rankDataMineAward, which has two slots.
						for (int i = 0; i < msgGetActivityAwardRes.iData; i++) {
							begin = preIndex;
							MsgSingleIntResDef msgValue1 = XConvert.ToObject<MsgSingleIntResDef> (pMsg, ref begin);

							rankDataMineAward [i] = msgValue1.iData;
							preIndex += typeofUint;


						}

					}

				}
			}
		}




	}
}
