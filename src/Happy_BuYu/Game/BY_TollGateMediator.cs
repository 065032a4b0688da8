/*
 * Connects the fish-game subsystems and routes game messages to them. The constructor makes sure
 * the main camera has one BY_GameContain and gives it the fish, toll-gate, shot, support and
 * background containers. HandleNetMsg switches on a key built from the main and sub command IDs.
 * Most cases read data already parsed into the shared BY_GameTableItem from GDUtil and forward it
 * to the containers. HandleInsideMsg handles internal events keyed by string, whose payloads are
 * object arrays. UpdateFiftyMs counts down the delayed influence coefficient that the
 * influence-notice message schedules.
 */
using Happy_BuYu.Lobby;
using System;
using System.Collections.Generic;
using UnityEngine;
using PokerCommon.MsgIntercept.Interface;
using PokerCommon.Msg;
using PokerCommon.Util;
using PokerUtil;
namespace Happy_BuYu.Game
{
    /// <summary>
    /// 主游戏逻辑处理器
    /// </summary>
    public class BY_TollGateMediator : IGameLogicMediator
    {
        //定义日志打印出来的TAG
        const string TAG = "BY_TollGateMediator ";

        /// <summary>
        /// Set in the constructor from the main camera's component, so every later call goes
        /// through the same instance that InitFishSystem configured.
        /// </summary>
        private BY_GameContain m_gameContain;

        /// <summary>
        /// Cached on the first UpdateFiftyMs call; the message handlers declare a local with the
        /// same name and read GDUtil afresh on each call instead.
        /// </summary>
        private BY_GameTableItem tableItem;
        //加载本关所有场景鱼
        private BY_FishContain m_fishContain = new BY_FishContain();

        //加载当前关卡数据
        private BY_FishTollGate m_fishTollGate = new BY_FishTollGate();

        //过关发射管理器
        private BY_FishShotContain m_fishShotContain = new BY_FishShotContain();

        /// <summary>
        /// Created here and passed to InitFishSystem along with the other four containers.
        /// </summary>
        private BY_SupportContain m_supportContain = new BY_SupportContain();

        /// <summary>
        /// Also used directly by this class for background changes on login, toll-gate notices,
        /// boss events and seat moves.
        /// </summary>
        private BY_BackGroundContain m_bgContain = new BY_BackGroundContain();

        public BY_TollGateMediator()
        {
           
            // A component is added only when none exists, so SetInstance runs only for a newly
            // created container and a second mediator reuses the existing one.
            if (Camera.main.gameObject.GetComponent<BY_GameContain>() == null)
            {
                m_gameContain = Camera.main.gameObject.AddComponent<BY_GameContain>();
				//准备开始
                BY_GameContain.SetInstance(m_gameContain);
            }
            // Re-read after the check so both paths end with the camera's component, whether it
            // was just added or already there.
            m_gameContain = Camera.main.gameObject.GetComponent<BY_GameContain>();

			//处理场景上各种鱼的容器
			m_gameContain.InitFishSystem(m_fishContain, m_fishTollGate,m_fishShotContain,
				m_supportContain,m_bgContain);
			//给静态变量赋值
			BY_FishTollGate.m_instance = m_fishTollGate;
        }
        //需要不停处理时间相关的
        public void UpdateFiftyMs()
        
        {
            if (tableItem == null)
            {
                tableItem = GDUtil.tableItem as BY_GameTableItem;
            }
            // m_iDelayInfluenceTime counts the ticks left before the pending coefficient applies.
            // For example, a value of 3 reaches 0 on the third call, which copies next into
            // current; after that each call returns here.
            if (tableItem.m_iDelayInfluenceTime <= 0)
            {
                //没有prepareChange
                return;
            }
            tableItem.m_iDelayInfluenceTime--;
            if (tableItem.m_iDelayInfluenceTime == 0)
            {
                //准备切换变化
                tableItem.m_iCurInfluenceCoefficient = tableItem.m_iNextInfluenceCoefficient;

            }
        }
        /// <summary>
        /// 处理网络数据
        /// </summary>
        /// <param name="iMsgType">消息类型</param>
        /// <param name="pMsg">字节数据</param>
        /// <param name="iLen">数据长度</param>
        /// <param name="strSocketDispatcherKey">分发键字符串</param>
        public void HandleNetMsg(int iMsgType, byte[] pMsg, int iLen, string strSocketDispatcherKey)
        {
			BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
			BY_GamePlayerNode myPlayer = GDUtil.myPlay as BY_GamePlayerNode;
            BY_GameGlobalParam globalParams = GDUtil.globalParams as BY_GameGlobalParam;

            // The case key is mainID * 1000 + subID; for example, main 7 with sub 21 gives 7021.
            switch (iMsgType)
            {
					//某人登陆消息回应
				case (int)MsgCommandID.MDM_GR_LOGON * 1000 + (int)TGMdm_GR_LogonSub.SUB_GR_LOGON_FINISH:
				//登录信息接收完毕
					if (CPrint.isPrint)
					{
						Debug.Log (TAG + "0x02 登录子端口回应，time=" + Sdk.Tools.NowFormatStr ());
					}
					//记录必要的过关信息
					m_fishTollGate.SetNowTollGateInfo (tableItem.m_iTollGateId, tableItem.m_iRandSwatchId, tableItem.m_iLineupId, tableItem.m_iServerFrameIndex, tableItem.m_iEnterMainIDs, tableItem.m_iEnterSubIDs);
					//初始化鱼
					if (CPrint.isPrint)
					{
						Debug.Log (TAG + "0x02 登录子端口回应,当进入的时屏幕上鱼的数量=" + tableItem.m_lisEnterFishCreateInfo.Count);

					}
					//找到当前关卡的原始鱼
					for (int i = 0; i < tableItem.m_lisEnterFishCreateInfo.Count; i++)
					{
						// Fish that were already on screen when the player joined are registered
						// only after the toll-gate info is set, and before GameStart runs.
						m_fishTollGate.AddSpeFishCreateInfo (tableItem.m_lisEnterFishCreateInfo [i]);

					}

					//开始游戏时处理
					m_gameContain.GameStart ();
					//背景初始化
					m_bgContain.FirstBG ();

					UI_NewTask.Open_newTaskUI ();

					break;
				case (int)MsgCommandID.MDM_GR_XY_FRAME_ACTION * 1000 + (int)XYFrameActionSubId.L2C_SPE_FISH_CREATE:
					//添加特殊鱼生成消息
					if (CPrint.isPrint)
					{
						Debug.Log (TAG + "0x15 特殊鱼/鱼群生成通知(boss等单鱼以及变种鱼群)");

					}
					// The creation data is taken from the table item, which already holds the
					// parsed message; pMsg is not read in this case.
					LogicSpeFishCreateInfo speFishCreateInfo = tableItem.m_lastSpeFishCreate;
					m_fishTollGate.AddSpeFishCreateInfo (speFishCreateInfo);
					break;
				case (int)MsgCommandID.MDM_GR_XY_FRAME_ACTION * 1000 + (int)XYFrameActionSubId.L2C_TOLLGATE_NOTICE:
					//过关通知
					if (CPrint.isPrint)
					{
						Debug.Log (TAG + "0x08 关卡通知");
					}
					UdpTollGateNoticeDef tollGateNoticeRes = XConvert.ToObject <UdpTollGateNoticeDef> (pMsg);
					byte cShowEffect;
					// Only the low two bits count. For example, 0x05 & 0x03 gives 0x01 and takes
					// the end branch, while results 2 and 3 only clear the fish.
					cShowEffect = (byte)(tollGateNoticeRes.cShowEffect & 0x03);
					//清除场上所有类型的鱼
					m_gameContain.ClearFishGeneral ();
					if (cShowEffect == 0x00)
                    {
						m_fishContain.TollGate ();
						//开始转换成新背景
						m_bgContain.ReadyChangeTollGate();
					}else if(cShowEffect == 0x01){
						//过关结束

						//记录必要的过关信息
						m_fishTollGate.SetNowTollGateInfo (tableItem.m_iTollGateId, tableItem.m_iRandSwatchId, tableItem.m_iLineupId, tableItem.m_iServerFrameIndex, tableItem.m_iEnterMainIDs, tableItem.m_iEnterSubIDs);

						//过关结束，跳转到新的条
						m_fishContain.TollGateEnd ();


					}
					break;
				case (int)MsgCommandID.MDM_GR_XY_FRAME_ACTION * 1000 + (int)XYFrameActionSubId.L2C_FISH_DEAD:
					//有鱼落单死亡
					{
						// Each death in the table item's last dead-fish list is passed on with a
						// final argument of 0.
						List<LogicFishDeadInfo> lstFishDeadInfos = tableItem.m_lisLastDeadFishInfo;
						for (int i = 0; i < lstFishDeadInfos.Count; i++)
						{
							m_fishContain.FishDead (lstFishDeadInfos [i].iMainID, lstFishDeadInfos [i].iSubID, lstFishDeadInfos [i].iFishType, lstFishDeadInfos [i].iExtraGoldNum, lstFishDeadInfos [i].bDoubleMatchScore, 0);
						}
					}
					break;
				case (int)MsgCommandID.MDM_GR_XY_FRAME_ACTION * 1000 + (int)XYFrameActionSubId.L2C_FORCES_FISH:
					//被强制捕获鱼
					{
						// Forced captures go through the same FishDead path as ordinary deaths,
						// using the same list and arguments.
						List<LogicFishDeadInfo> lstFishDeadInfos = tableItem.m_lisLastDeadFishInfo;
						for (int i = 0; i < lstFishDeadInfos.Count; i++)
						{
							m_fishContain.FishDead (lstFishDeadInfos [i].iMainID, lstFishDeadInfos [i].iSubID, lstFishDeadInfos [i].iFishType, lstFishDeadInfos [i].iExtraGoldNum, lstFishDeadInfos [i].bDoubleMatchScore, 0);
								
						}
					}
					break;
				case (int)MsgCommandID.MDM_GR_XY_FRAME_ACTION * 1000 + (int)XYFrameActionSubId.L2C_NUMB_FISH:
					{
						// Runs only when the table item holds numb-fish entries. pMsg is then
						// decoded as a shot request so its numb-fish main ID can go to OnElectric,
						// and each death passes 25 rather than 0.
						if (tableItem.m_listNumbFishInfo.Count > 0)
                        {
                            int offset = 0;
                            UdpShotNetReqDef shotRes = XConvert.ToObject<UdpShotNetReqDef>(pMsg, ref offset);
                            List<LogicFishDeadInfo> lstFishDeadInfos = tableItem.m_lisLastDeadFishInfo;
                            for (int i = 0; i < lstFishDeadInfos.Count; i++)
                            {
                                m_fishContain.FishDead(lstFishDeadInfos[i].iMainID, lstFishDeadInfos[i].iSubID, lstFishDeadInfos[i].iFishType, lstFishDeadInfos[i].iExtraGoldNum, lstFishDeadInfos[i].bDoubleMatchScore, 25);
							}
							//当前的炮有电光炮，并且本次唯一活动本次的捕获的鱼
							if (lstFishDeadInfos.Count >= 0)
							{
								//电光一次结束
								BY_ShotContain.m_instance.OnElectric((int)(shotRes.uiNumbFishMainID));
							}
						}
					}
					break;
				case (int)MsgCommandID.MDM_GR_XY_FRAME_ACTION * 1000 + (int)XYFrameActionSubId.L2C_FISH_ATTACK:
					// While every fish is leaving the screen, attacks are ignored; the return
					// leaves the method, and no code follows the switch.
					if (tableItem.m_screenStatus == BY_GameTableItem.ScreenStatus.ALL_FISH_LEAVE)
					{
						return;
					}
					LogicShotInfo lstShot;
					lstShot = tableItem.m_lastFishShotInfo;
					m_fishContain.FishAttack (lstShot);
					break;
				case (int)MsgCommandID.MDM_GR_XY_FRAME_ACTION * 1000 + (int)XYFrameActionSubId.L2C_SKIP_SCENE:
					// Gap between the server frame and the local toll-gate frame. For example,
					// server 150 and local 120 give 30, which is over 20, so SkipFrame(30) runs;
					// gaps of 20 or less are left alone.
					int skipFrameSize = (int)(tableItem.m_iServerFrameIndex - m_fishTollGate.GetNowTollGateFrameIndex());
					if (skipFrameSize > 20)
					{
						m_gameContain.SkipFrame(skipFrameSize);
					}
					break;
					
				case (int)MsgCommandID.MDM_GR_XY_FRAME_ACTION * 1000 + (int)XYFrameActionSubId.L2C_INFLUENCEFACTOR_NOTICE:
					PlayerNumInfluenceCoefficient playerNuminfluence = XConvert.ToObject <PlayerNumInfluenceCoefficient>(pMsg);
					if(CPrint.isPrint)
						Debug.Log ("=============playerNuminfluence.cCoefficient:"+playerNuminfluence.cCoefficient);
					// A start frame of 0 means the coefficient applies now and clears any pending
					// countdown.
					if(playerNuminfluence.usStartFrameIndex == 0)
					{
						//马上生效
						tableItem.m_iDelayInfluenceTime = 0;

						tableItem.m_iCurInfluenceCoefficient = playerNuminfluence.cCoefficient;
					}
					else
					{
						// Example: start frame 500 at local frame 480 gives a delay of 20, so the
						// coefficient is stored as next and UpdateFiftyMs applies it after 20
						// ticks.
						tableItem.m_iDelayInfluenceTime = playerNuminfluence.usStartFrameIndex - m_fishTollGate.GetNowTollGateFrameIndex();
						// A start frame that has already been reached is applied at once instead of
						// being scheduled.
						if(tableItem.m_iDelayInfluenceTime <= 0)
						{
							//马上生效
							tableItem.m_iDelayInfluenceTime = 0;
							
							tableItem.m_iCurInfluenceCoefficient = playerNuminfluence.cCoefficient;
						}
						else{
							tableItem.m_iNextInfluenceCoefficient = playerNuminfluence.cCoefficient;
						}
					}
					break;
				//过场
				case (int)MsgCommandID.MDM_GR_XY_FRAME_ACTION * 1000 + (int)XYFrameActionSubId.L2C_SELECTPOS:
					SelectSeatReq selectSeatRes = XConvert.ToObject <SelectSeatReq> (pMsg);
					//当前玩家发生摄像机移动
					if (selectSeatRes.cPos == myPlayer.m_iTableNumExtra)
					{
						m_fishContain.AdjustPosition();
						m_bgContain.AdjustCameraBg();
                    }
					break;
			}
		
		}

		/// <summary>
		/// 处理内部消息交互
		/// </summary>
		/// <param name="strMsgType">消息类型</param>
		/// <param name="msgContent">内容</param>
		public void HandleInsideMsg(string strMsgType, object msgContent)
		{
			BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
			BY_GamePlayerNode myPlayer = GDUtil.myPlay as BY_GamePlayerNode;
			BY_GameGlobalParam globalParams = GDUtil.globalParams as BY_GameGlobalParam;
			switch(strMsgType)
			{
				case "addFishSpeStatus":
					// The payload must hold boxed ints in the order main ID, sub ID, status;
					// unboxing any other type throws InvalidCastException.
					object[] lstValues = (object[])msgContent;
					m_fishContain.AddSpeStatus((int)lstValues[0],(int)lstValues[1],(BY_GameGlobalParam.FishSpeStatus)(int)lstValues[2]);
					break;
				case "removeFishSpeStatus":
					object[] lstValue = (object[])msgContent;
					m_fishContain.RemoveSpeStatus((int)lstValue[0],(int)lstValue[1],(BY_GameGlobalParam.FishSpeStatus)(int)lstValue[2]);
					break;
				//boss出现
				case "addGaintFish":
					m_bgContain.FishBossAppear();
					break;
				//boss离开
				case "removeGaintFish":
					m_bgContain.FishBossDisAppear();
					break;
					
					

					
				// The payload holds main ID, sub ID, angle and initial speed, in that order.
				case "EjectUrchin":
					
					object[] targetIds = (object[])msgContent;
					int FishMainID = (int)targetIds[0];
					int FishSubID = (int)targetIds[1];
					
					int angle = (int)targetIds[2];
					int initSpeed = (int)targetIds[3];
					// The first fish of type 11 whose m_iShotID is -1 takes the ejection and the
					// method returns; if none matches, nothing happens.
					for(int i = 0;i<m_fishContain.m_lisFishs.Count;i++){
						if(m_fishContain.m_lisFishs[i].m_iFishType == 11)
						{
							BY_Urchins urChins = m_fishContain.m_lisFishs[i] as BY_Urchins;
							if(urChins.m_iShotID == -1)
							{
								urChins.HandleEjection(FishMainID,FishSubID,angle,initSpeed);
								return;
							}
						}
						
					}
					break;
				case "UrchinTrack":
					
					object[] urchinTrackTarget = (object[])msgContent;
					// These reuse the variables declared in the EjectUrchin case, since all switch
					// sections share one scope.
					FishMainID = (int)urchinTrackTarget[0];
					FishSubID = (int)urchinTrackTarget[1];
					// The search returns at the first urchin whose m_iShotID equals the given main
					// ID, so only one urchin is retargeted.
					foreach(BY_FishBase bfb in m_fishContain.m_lisFishs){
						if(bfb.m_iFishType == 11)
						{
							BY_Urchins urChins = bfb as BY_Urchins;
							
							if(urChins.m_iShotID == FishMainID)
							{
								urChins.HanleTrackTarget(FishSubID);
								return;
							}
						}
					}
					
					// Reached only when no urchin matched, so the failure is just logged.
					if(CPrint.isPrint){
						Debug.Log("Can not find urchin to Track!!");
					}
					break;
			}
		}
        /// <summary>
		/// 快速匹配初始鱼
		/// </summary>
		public void FastMatchInit()
        {
            //背景初始化
            m_bgContain.FirstBG();
        }
	}
}
