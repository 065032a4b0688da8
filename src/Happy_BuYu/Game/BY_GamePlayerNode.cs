/*
 * Holds one seated player's client-side state in the fishing game, including gold, gems, coupons,
 * bet values, match shot counters, weapons and a dictionary of active gun statuses. The Judge
 * methods check a requested action against that state and return a numeric code, with a localized
 * message in the ref string on most blocked paths. The request methods build a message, send it
 * through DispatcherUtil with the fish child key and set an m_bAlready… or m_bSpendingRedGem flag.
 * Nothing in this class clears those flags, so repeat calls are ignored until they are set back to
 * false. The gun-status dictionary decides whether shooting, gun changes, cards and skills are
 * allowed, and it sets the per-shot cost multiplier. JudgeLeaveGame turns gold and match state
 * into exit codes, and CheckBroke sends a broke request only for code 5.
 */
#region U3DAutoCreate
#endregion

using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PokerCommon.Model;
using PokerCommon.Util;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using PokerCommon.Model.GlobalData;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Extends FactoryPlayerNode; inherited members are used here as follows: m_iIntegral as the
    /// gem balance, coupon as the coupon balance, m_iTableNumExtra as the seat byte put into
    /// requests, and m_iUserID to tell the local player apart from others.
    /// </summary>
    public class BY_GamePlayerNode : FactoryPlayerNode
    {
        #region TAG
		/// <summary>
		/// Prefix for the CPrint lines written by AddGem and AddCoupon.
		/// </summary>
		private const string TAG = "BY_GamePlayerNode ";
        #endregion

        #region COMMAND COLLECTION
        #endregion

        #region U3D AUTO
        #endregion

        #region Global Const

        /// <summary>
        /// 游戏启动时炮塔级数
        /// </summary>
        public const int GUN_LEVEL = 1;

        #endregion

        #region property

        public int m_iDisplayPos = -1;

        /// <summary>
        /// Current gold, changed only through AddGold, ReduceGold and ResetGold in this class;
        /// JudgeLeaveGame subtracts the server kick limit from it before any affordability check.
        /// </summary>
        public int m_iCurGlodNum = 0;
        ///<summary>
        ///玩家经验大等级
        ///</summary>
        public int m_iCurExpLevel = 0;
        ///<summary>
        ///玩家经验小等级
        ///</summary>
        public int m_iCurExpValue = 0;

        /// <summary>
        /// Current bet, returned by GetCurBetValue; several checks block actions when it exceeds
        /// m_iCurMaxBetValue, and JudgeLeaveGame compares it with the room minimum.
        /// </summary>
        public int m_iCurBetValue = 0;

        /// <summary>
        /// Remaining fast-match shots, changed by AddFastMatchShot and ReduceFastMatchShot;
        /// JudgeLeaveGame compares it against the per-turn thresholds in BY_SpeedMatchProfile.
        /// </summary>
        public int m_iFastMatchLeftShotNum = 0;

        public int m_iFastMatchPoint = 0;

        public uint m_iCurPower;

        /// <summary>
        /// 当前使用武器的编号
        /// </summary>
        public int m_iGunBasePropId = 0;

        /// <summary>
        /// Last id handed out by GetShotMainID; it starts at 0, so the first id issued is 1.
        /// </summary>
        public int m_iNowShotMainID = 0;

        public uint m_iTotalFrame = 0;
        ///<summary>
        ///进入房间时间
        ///</summary>
        public long m_iEnterTime;
        
        public long m_lLastLevelTime = 0;
		//udp是否登录游戏服务器成功
		public bool m_bUdpLoginSuccess = false;
		
		public uint m_iOnlineGiftValue = 0;

        /// <summary>
        /// 当前最大投入值
        /// </summary>
        public int m_iCurMaxBetValue;

        /// <summary>
        /// 当前用户（普通炮倍数）下一档解锁投入值
        /// </summary>
        public uint m_iNextBetValue = 0;

        /// <summary>
        /// 当前用户（下一档）解锁投入值所花的红宝石
        /// </summary>
        public uint m_iNextBetRedGemValue = 0;
        
        /// <summary>
        /// 当前档解锁成X（X>1）炮后,当前投入值的倍数奖励金币
        /// </summary>
        public uint m_iNextBetAwardGold = 0;

        /// <summary>
        /// 用户还可以得到的救助金次数
        /// </summary>
        public int m_iCanReliefCount;

        /// <summary>
        /// 是否已经发送射击请求
        /// </summary>
        private bool[] m_bAlreadyShotReq = new bool[3];

        /// <summary>
        /// 发射子弹时间（单位：毫秒）
        /// </summary>
        private long[] m_alreadyShotReqTime = new long[3];


        /// <summary>
        /// 击中鱼后，鱼死亡时间增加倍数(默认为0，表示没有增加）
        /// </summary>
        public float m_fShotHitFrameAddSpeed = 0f;

        /// <summary>
        /// 仅gunLogic.cs中使用
        /// </summary>
        public bool m_bViolentStatus = false;

        /// <summary>
        /// 表示剩余狂暴炮持续时间
        /// </summary>
        public int m_iViolentStatusTime = 0;
        /// <summary>
        /// 表示当前可以打爆的鱼的特殊类型，0为打爆全部，1为打爆彩色大炮鱼
        /// </summary>
        public int m_iBombFishType = 0;
        
        /// <summary>
        /// 表示用户第一次发送房间最大奖区值为5次炮弹的请求
        /// </summary>
        public bool m_bFirstRoomMaxWin = false;
        /// <summary>
        /// 用户在服务端最近的活动时间
        /// </summary>
        public long m_activeTime = 0;
        /// <summary>
        /// 玩家是否正在主动发送购买商品的请求（如道具，技能，喊话），只要玩家响应成功，此值又赋值为false。
        /// </summary>
        public bool m_bSpendingRedGem = false;
        /// <summary>
        /// 玩家是否已经发送过购买喊话的请求
        /// </summary>
        public bool m_bAlreadyBuyReq = false;
        /// <summary>
        /// 玩家发送购买喊话请求的时间
        /// </summary>
        public long m_bAlreadyBuyReqTime = 0;
        /// <summary>
        /// 是否发送已经过换炮请求
        /// </summary>
        public bool m_bAlreadyChangeGunReq = false;
        /// <summary>
        /// 发送炮台更换请求时间
        /// </summary>
        public long m_lastChangeGunTime = 0;
        /// <summary>
        /// 是否已经发送过换炮倍的请求
        /// </summary>
        public bool m_bAlreadyChangeBetReq = false;
        /// <summary>
        /// 发送炮倍更换请求
        /// </summary>
        public long m_lastChangeBetTime = 0;
        /// <summary>
        /// 是否已经发送过非技能炮台请求
        /// </summary>
        public bool m_bAlreadyUsePropReq = false;
        /// <summary>
        /// 是否已经发送过技能炮台请求
        /// </summary>
        public bool m_bAlreadyUseSkillReq = false;

        
        public bool m_bAlreadyUseViolent = false;
        /// <summary>
        /// 当前服务器中自己存在的炮弹数
        /// </summary>
        public int m_iCurExistsShot = 0;
        
        /// <summary>
        /// 穿戴装备
        /// </summary>
        public bool m_bAlreadyUseEquipmentReq = false;

        public bool m_bAlreadySignUpReq = false;

        public MissionStartNotice m_task;
        public MissionFinishNotice m_taskFinaly;

        /// <summary>
        /// 玩家可以操作，并且已经完成了坐下的动作
        /// </summary>
        public bool m_bAlreadySitedown = false;

        public bool m_bAlreadyCallBuyPanel = false;

        /// <summary>
        /// 发送换座位的请求时间
        /// </summary>
        public long m_lastChangeSeatTime = 0;

        public bool isFirstLockFish;
		//命中率概率公式需要的值：已经发送的子弹数
		public int iTotalShotNum = 0;
		//命中率概率公式需要的值：没有击中的子弹数
		public int iTotalErrorNum = 0;
        /// <summary>
        /// 上次使用任务葫芦的时间
        /// </summary>
        public long m_iLastUseGourdTime = 0;
        /// <summary>
        /// Gate for the prop handled in JudgeUseProp case 364, together with m_iLastUseGourdTime;
        /// while it is true and 30 seconds or less have passed, that prop is refused, and the first
        /// check after that clears it and restamps the time. No code here sets it to true.
        /// </summary>
        public bool m_bLockUseGourd = false;

        /// <summary>
        /// 记录发出发些请求之后，还没有得到服务器确认的子弹数量。此值用于判断是否可以发送换炮或者充值请求等。
        /// 当此值大于零时，玩家不能发送类似请求
        /// </summary>
        public int m_iShotReqConfirCount;

        /// <summary>
        /// 是否已经使用助威状态。此值用于前端判断何时可以发送换投入值或者换炮台的请求
        /// </summary>
        public bool m_bSupport;

        /// <summary>
        /// 锁定投入值
        /// </summary>
        public bool m_bLockBet = false;

        /// <summary>
        /// 出现助威卡的人数
        /// </summary>
        private int m_iAppearSupportCardNum = 0;
        /// <summary>
        /// 记录当前炮塔发了多少帧的子弹请求
        /// </summary>
        public int m_iNoFireFrame = 0;
        /// <summary>
        /// VIP level, which drives GetViolent, GetAvatar, bLockSpeedSlow, CanChat and the VIP check
        /// for prop 368 in JudgeUseProp.
        /// </summary>
        public int m_iVipLev = 0;

        public int m_iCurAwardFishNum;
        public int m_iNeedAwardFishNum;

        /// <summary>
        /// 当前消耗的道具的水晶瓶的钱数，主要用于领取福利金
        /// </summary>
        public int m_iCurAwardPoolGoldNum = 0;

        /// <summary>
        /// Equipped weapons; changeGunSuccess, ChangeGunReq and ChangeMaxGun move entries between
        /// this list and m_packWeapons, and ChangeGunReq reads index 0, so at least one entry must
        /// be present there.
        /// </summary>
        public List<UserWeapon> m_equipmentWeapons = new List<UserWeapon>();
        /// <summary>
        /// Weapons in the pack; for the local player changeGunSuccess swaps entries with
        /// m_equipmentWeapons, and ChangeMaxGun takes from here the entry with the highest sPropID.
        /// </summary>
        public List<UserWeapon> m_packWeapons = new List<UserWeapon>();
        /// <summary>
        /// 玩家的每日任务（分为三类，不同类有不同类别的任务）
        /// </summary>
        public List<GameDailyTaskInfo> m_listDailyTaskInfo = new List<GameDailyTaskInfo>();
        /// <summary>
        /// 记录玩家最后是以连续点击多少次进入充值界面的（1.1 1.2 1.3）
        /// </summary>
        public int m_iInfullCount;
        public int m_iInfullCountWithPoint;

        /// <summary>
        /// 玩家蓝转是否为钻皇
        /// </summary>
        public int m_iBlueDiamondType;
        /// <summary>
        /// 玩家蓝转等级
        /// </summary>
        public int m_iBlueDiamondLev;

		/// <summary>
		/// 竞技场暂存的总的剩余发炮次数
		/// </summary>
		public int m_iMatchLeftShotNum = 0;

		/// <summary>
		/// 竞技场玩家当前真实竞技值
		/// </summary>
		public int m_iMatchCurPoint = 0;

		/// <summary>
		/// 本次比赛已经报名过的次数
		/// </summary>
		public int m_iMatchSignUpCount = 0;


        /// <summary>
        /// 同FastMatchSignupRspDef.iVirPoint 竞技场玩家竞技分
        /// </summary>
        public int m_iMatchHighestPoint = 0;

		/// <summary>
		/// 是否暂停射击
		/// </summary>
		public bool m_bIsPauseFire = false;

        public List<int> m_lisFailShot = new List<int>();

		#region 锁金计算炮使大神不要改这段代码
		/// <summary>
		/// 是否需要上税
		/// </summary>
		public bool m_bIsNeedTax = true;

		/// <summary>
		/// 玩家当前星豆数量
		/// </summary>
		public int m_starMoney = 0;

		// 开炮后，如果服务器发送的数据是减少的，通知移动金币数量。此时，播放疯狂扣钱粒子。
		//　金币数量的增加数据分别记录在三个（特殊增加）或者两个（正常增加）字典中
		/// <summary>
		/// 开炮后一共扣除的金币量，如果大于0，表示是减少的，如果是附近的鱼死亡，表示第一发减少的数量
		/// </summary>
		public int m_iReduceMoneyTotal = 0;
		/// <summary>
		/// 附近的鱼死亡服务器返回的加钱数据。对于神龙、黑洞等带后续鱼的死亡帧数据，表示加钱数据源于第一发”供氧“的鱼，而不是
		// 神龙。
		/// </summary>
		public int m_iAddMoneyTotal = 0;
		/// <summary>
		/// 开炮没有击中鱼后服务器返回的加钱数据
		/// </summary>
		public int m_iAddMoneyShotFailTotal = 0;
		/// <summary>
		/// 该字段暂时没用上
		/// </summary>
		public int m_iAddMoneyUpgradTotal = 0;
		/// <summary>
		/// 该字段暂时没用上
		/// </summary>
		public int m_iAddMoneyLockBetTotal = 0;
		/// <summary>
		/// 救济金。现在没有使用
		/// </summary>
		public int m_iAddMoneyReliefTotal = 0;
		/// <summary>
		/// 该字段暂时没用上
		/// </summary>
		public int m_iAddMoneyLottery = 0;

		/// <summary>
		/// 相对上次显示，当前增加的金额
		/// </summary>
		public int m_viewAddMoney = 0;

		/// <summary>
		/// 相对上次显示，当前减少的金额
		/// </summary>
		public int m_viewReduceMoney = 0;

		/// <summary>
		/// 1发送射击请求 2同时超过10发 3主炮打中 4子弹存在完毕
		/// </summary>
		public int m_iRequestShotNum = 0;
		public int m_iResponseShotNum = 0;

		#endregion		

        /// <summary>
        /// Cached casts of the global params and table item, filled lazily by JudgeLeaveGame only;
        /// every other method casts GDUtil's values again on each call.
        /// </summary>
        private BY_GameGlobalParam globalParam;
        private BY_GameTableItem tableItem;

        /// <summary>
        /// 每个炮塔身上的逻辑状态的集合
        /// </summary>
        public Dictionary<int, LogicGunStatus> m_dicLogicGunStatus = new Dictionary<int, LogicGunStatus>();

        public bool[] isWaitClickLockFishArr = new bool[3];

        public List<LogicMeleeFishAttack> m_lisMeleeAttack = new List<LogicMeleeFishAttack>();
        
        public int[] m_iLockFishMainId = new int[3];
        public int[] m_iLockFishSubId = new int[3];

        public int[] m_iLastLockFishMainId = new int[3];
        public int[] m_iLastLockFishSunId = new int[3];
        public int m_iLastLockFishGunIndex = -1;

        /// <summary>
        /// 每个道具cd冷却当前剩余的秒数信息
        /// </summary>
        public Dictionary<int, int> m_dicPropCDTime = new Dictionary<int, int>();

        /// <summary>
        /// 当前处于第几个任务
        /// </summary>
        public int m_iNowDoingTask = -1;

        /// <summary>
        /// 当前玩家的每日任务中的每个任务目前相关于该任务类型的杀鱼数量
        /// </summary>
        public Dictionary<int, int> m_curTaskFishKillNum = new Dictionary<int, int>();

        /// <summary>
        /// 子弹发送时扣除的钱
        /// </summary>
        public Dictionary<int, int> m_dicShotMoneyHistroy = new Dictionary<int, int>();
        public Dictionary<int, int> m_dicShotLevelHistroy = new Dictionary<int, int>();

        /// <summary>
        /// 记录出现超级炮位置，用于开第二炮的时候，让位置保持恒定
        /// </summary>
        public Dictionary<int, float> m_dicSuperGunPos = new Dictionary<int, float>();

		public Queue<int> m_queShotAddMoney = new Queue<int>();
		public Queue<int> m_queExtraAddMoney = new Queue<int>();

		public Dictionary<int,Dictionary<int,int>> m_reduceMoneyLog = new Dictionary<int,Dictionary<int,int>>();
		public Dictionary<int,int> m_addMoneyFailShotLog = new Dictionary<int,int>();
		public Dictionary<int,Dictionary<int,Dictionary<int, int>>> m_addMoneyFishDeadLog = new Dictionary<int, Dictionary<int, Dictionary<int, int>>>();

        #endregion

        /// <summary>
        /// Sets the activity time 30 seconds ahead of now, in milliseconds counted from DateTime
        /// ticks (year 1, not the Unix epoch), so the player counts as active for that window after
        /// creation.
        /// </summary>
        public BY_GamePlayerNode()
        {
            m_activeTime = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond + 30000L;
        }
		
		/// <summary>
		/// 向金币数量中添加数值
		/// </summary>
		/// <param name="iAddNum"></param>
        public void AddGold(int iAddNum)
        {
            // A negative amount is only logged and is still added, so it lowers the gold; there is
            // no overflow or range guard.
            if (iAddNum < 0)
            {
                Debug.Log("add money error: " + iAddNum);
            }
            m_iCurGlodNum += iAddNum;
        }

		/// <summary>
		/// 从金币数量中减少数值
		/// </summary>
		/// <param name="iReduceNum"></param>
        public void ReduceGold(int iReduceNum)
        {
            // Like AddGold, a negative amount is logged but still applied, which raises the gold
            // here.
            if (iReduceNum < 0)
            {
                Debug.Log("reduce money error: " + iReduceNum);
            }
            m_iCurGlodNum -= iReduceNum;
            //增加用户在游戏中减少的金币量统计
            if (this == GDUtil.myPlay)
            {
                // Only the local player's spending goes into today's usage statistics; reductions
                // on other players' nodes change their gold and nothing else.
                BY_GlobalData.AddValue_TodayUse(0, iReduceNum);
            }
        }

        /// <summary>
        /// Overwrites gold outright; a negative value is logged and still stored.
        /// </summary>
        public void ResetGold(int iGoldNum)
        {
            if (iGoldNum < 0)
            {
                Debug.Log("ResetGold money error: " + iGoldNum);
            }
            m_iCurGlodNum = iGoldNum;
        }

        /// <summary>
        /// 增加钻石
        /// </summary>
        /// <param name="iAddNum"></param>
        public void AddGem(int iAddNum)
        {
            // Unlike ReduceGem there is no sign check here, and the balance is logged before and
            // after the change.
            CPrint.printString(TAG + "加钻石，前有 " + m_iIntegral + ",add " + iAddNum);
            m_iIntegral += iAddNum;
            CPrint.printString(TAG + "加钻石，后有 " + m_iIntegral);
        }

        /// <summary>
        /// 减少钻石
        /// </summary>
        /// <param name="iReduceNum"></param>
        public void ReduceGem(int iReduceNum)
        {
            // A negative argument is logged and still applied, which increases the gem balance.
            if (iReduceNum < 0)
            {
                Debug.Log("reduce gem error: " + iReduceNum);
            }
            m_iIntegral -= iReduceNum;
        }

		/// <summary>
		/// 增加点券
		/// </summary>
		/// <param name="add"></param>
		public void AddCoupon(int add)
		{
            // No sign check; logs the coupon balance before and after the change.
            CPrint.printString(TAG + "加点券，前有 " + coupon + ",add " + add);
			this.coupon += add;
            CPrint.printString(TAG + "加点券，后有 " + coupon);
		}

		/// <summary>
		/// 减少点券
		/// </summary>
		/// <param name="add"></param>
		public void ReduceCoupon(int add)
		{
			// A negative argument is logged and still applied, which increases coupons.
			if (add < 0)
			{
				UnityEngine.Debug.Log("BY_GamePlayerNode reduce 点券 error: " + add);
			}
			this.coupon -= add;
		}
        /// <summary>
        /// 增加捕鱼竞技积分
        /// </summary>
        /// <param name="iAddNum"></param>
        public void AddFastMatchPoint(int iAddNum)
        {
            // A negative amount is logged but still added to the fast-match point total.
            if (iAddNum < 0)
            {
                Debug.Log("add fastMatchPoint error: " + iAddNum);
            }
            m_iFastMatchPoint += iAddNum;
        }

		/// <summary>
		///  增加捕鱼竞技赛发炮次数
		/// </summary>
		/// <param name="iAddNum"></param>
		public void AddFastMatchShot(int iAddNum)
		{
			// A negative amount is logged but still applied to the remaining fast-match shots.
			if (iAddNum < 0)
			{
				Debug.Log("add fastMatchShot error: " + iAddNum);
			}
			m_iFastMatchLeftShotNum += iAddNum;
		}

		/// <summary>
		/// 减少捕鱼竞技赛发炮次数
		/// </summary>
		/// <param name="iReduceNum"></param>
		public void ReduceFastMatchShot(int iReduceNum)
		{
			// There is no floor at zero, so the count can go negative; JudgeLeaveGame and
			// JudgeUseProp treat any value ≤ 0 as out of shots.
			if (iReduceNum < 0)
			{
				Debug.Log("reduce fastMatchShot error: " + iReduceNum);
			}
            m_iFastMatchLeftShotNum -= iReduceNum;
        }

		#region 检查道具技能

		/// <summary>
		/// 玩家使用技能前的判断
		/// </summary>
		/// <param name="iSkillType"></param>
		public int JudgeUseSkill(int iSkillType, ref string content)
		{
			//判断金币
			if (m_iCurGlodNum <= 0)
			{
				// Return codes: 0 means allowed; 1 means blocked by gold, bet or match shots; 2
				// means the skill is not unlocked or the id is unknown; 3 means unlocked but too
				// few gems. Every non-zero path sets content.
				content = TextLib.GetText("alert_248");
				return 1;
			}
			//判断投入值 多倍 普通倍数 解锁了的倍数
			if (GetCurBetValue() > m_iCurMaxBetValue)
			{
				// A bet above the unlocked maximum blocks every skill.
				content = TextLib.GetText("alert_249");
				return 1;
			}
			//" 竞技场不能使用技能，发炮次数用完后返回扇贝宫重新报名"
			if (((BY_GameGlobalParam)GDUtil.globalParams).m_iRoomType == BY_GlobalData.SERVER_ROOM_TYPE.ROOM_MATCH
				 && this.m_iMatchLeftShotNum <= 0)
			{
				// In a match room, skills are refused once the stored match shots reach zero.
				content = TextLib.GetText("alert_250");
				return 1;
			}

			// Both helpers map VIP level to a skill enum value, and the switch compares that value
			// numerically with the requested id, so a level passes for every requested id that is
			// not above it.
			int curLevel = this.GetViolent();
			int avatarLevel = this.GetAvatar();

			switch (iSkillType)
			{
				// The price comes from the player's own avatar-tier skill (GetAvatar), not from
				// iSkillType, and is checked against the gem balance m_iIntegral.
				case 104:
				case 105://阿凡达、复仇之眼临时VIP权限
					{
						if (avatarLevel >= iSkillType)
						{
							if (this.m_iIntegral >= BY_SkillProfiles.GetActiveSkillAttri(this.GetAvatar()).m_iPrice)
							{
								return 0;
							}
							content = TextLib.GetText("alert_018");
							return 3;
						}
						content = TextLib.GetText("alert_251");
						return 2;
					}
				// Same pattern as the 104/105 branch, but the level and the price both come from
				// GetViolent.
				case 106:
				case 107://狂暴炮、致命狂毒炮永久VIP权限
					{
                        if (curLevel >= iSkillType)
						{
							if (this.m_iIntegral >= BY_SkillProfiles.GetActiveSkillAttri(this.GetViolent()).m_iPrice)
							{
								return 0;
							}
							content = TextLib.GetText("alert_018");
							return 3;
						}
						content = TextLib.GetText("alert_251");
						return 2;
					}
			}

			// Any id other than 104–107 is treated as not unlocked.
			content = TextLib.GetText("alert_251");
			return 2;
		}

		/// <summary>
		/// 玩家发送使用技能请求
		/// </summary>
		/// <param name="iSkillType"></param>
		public void UseSkillReq(int iSkillType)
		{
			// Only one skill request may be in flight; this flag is set below and is not cleared
			// in this class.
			if (m_bAlreadyUseSkillReq)
			{
				return;
			}

			UseSkillReqDef request = new UseSkillReqDef();
			// The seat and skill id are narrowed to single bytes; the extra-shot-info byte is
			// always sent as 0.
			request.cPos = (byte)this.m_iTableNumExtra;
			request.cSkillId = (Byte)iSkillType;
            request.cIfExtraShotInfo = 0;
            DispatcherUtil.SendMsg(37,
                request, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);

			// Set after sending, so a second call before a reset returns at the top without
			// sending.
			m_bAlreadyUseSkillReq = true;
		}
		//道具

		/// <summary>
		/// 游戏里购买道具
		/// </summary>
		/// <param name="iPropId"></param>
		public int JudgeBuyProp(int iPropId, ref string content)
		{
			// Returns 3 without setting content while the support state or a gem purchase is
			// pending, so the caller has no message to show.
			if (this.m_bSupport)
			{
				return 3;
			}

			if (this.m_bSpendingRedGem)
			{
				return 3;
			}
			// Zero or negative gold blocks every purchase except prop 368.
			if (this.m_iCurGlodNum <= 0 && iPropId != 368)
			{
				content = TextLib.GetText("alert_252");
				return 1;
			}

			BY_GameTableItem tableItem = (BY_GameTableItem)GDUtil.tableItem;
			// The shop buy price is compared with the gem balance m_iIntegral, not with gold.
			int iRedCostNum = BY_ShopProfiles.GetSysBuyAttri(iPropId).m_iBuyPrice;
			if(iRedCostNum > m_iIntegral)
			{
				content = TextLib.GetText("alert_253");
				return 1;
			}
			// Prop 368 can be bought only between 5 s and 470 s after the toll-gate start, both
			// read in milliseconds; for example, 4000 ms elapsed gives alert_255 and 480000 ms
			// gives alert_254, both code 2.
			if (iPropId == 368)
			{
				long current_time = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
				long gate_start_time = ((BY_GameTableItem)GDUtil.tableItem).m_iTollGateStartTime;
				if (current_time - gate_start_time > 470000L)
				{
					content = TextLib.GetText("alert_254");
					return 2;
				}
				if (
					 current_time - gate_start_time < 5000L
					 )
				{
					content = TextLib.GetText("alert_255");
					return 2;
				}
			}
			// Code 0 means the purchase may be sent with BuyProp.
			return 0;
		}
		/// <summary>
		/// 向服务器发送购买道具请求
		/// </summary>
		/// <param name="iPropId"></param>
		public void BuyProp(int iPropId)
		{
			// This guard and the flag set below allow only one gem purchase at a time, shared with
			// BuyShout and BuyUnlockBet.
			if (this.m_bSpendingRedGem)
			{
				return;
			}
			BuyPropReq request = new BuyPropReq();
			request.usBuyPropID = (UInt16)iPropId;
			// The quantity is the shop profile's group size, narrowed to a byte.
			request.usBuyPropNum = (Byte)BY_ShopProfiles.GetSysBuyAttri(iPropId).m_iBuyGroupNum;
			request.cPos = (Byte)this.m_iTableNumExtra;
            DispatcherUtil.SendMsg(100, request, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
			// Stays true until some other code resets it; JudgeBuyProp and JudgeChangeFenZhi also
			// check it.
			m_bSpendingRedGem = true;
		}

		/// <summary>
		/// 游戏里购买喊话
		/// </summary>
		public void BuyShout()
		{
			// Shares the single pending-purchase flag with BuyProp and BuyUnlockBet.
			if (this.m_bSpendingRedGem)
			{
				return;
			}
			//发网络请求
			ShoutReq request = new ShoutReq();
			request.cPos = (Byte)this.m_iTableNumExtra;
            DispatcherUtil.SendMsg(9, request, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
			// Marks the shout purchase as pending, which blocks the other gem purchases.
			m_bSpendingRedGem = true;
		}
		/// <summary>
		/// 游戏里购买解锁投入值
		/// </summary>
		public void BuyUnlockBet()
		{
			if (this.m_bSpendingRedGem)
			{
				return;
			}
			//发网络请求
			BY_GameGlobalParam gameParam = (BY_GameGlobalParam)GDUtil.globalParams;

			int effectGoldNum = (int)gameParam.serverUdpInfo.iClientKickLimit;
			int availableGold = m_iCurGlodNum - effectGoldNum;

			// A next-tier value of 0 means there is nothing to unlock, so no message is sent.
			if (m_iNextBetValue == 0)
			{
				return;
			}
			// With too few gems, only a tip is shown and the pending flag stays unchanged.
			if (m_iIntegral < m_iNextBetRedGemValue)
			{
                InsideMsgUtil.SendInsideMsg("tipsShow", TextLib.GetText("alert_167"), gameParam.m_strFishChildKey);
				return;
			}

			// When the unlocked maximum is already 1000 or more, no unlock request is sent; the
			// player is switched to the current maximum bet instead, and that request is subject
			// to ChangeBetReq's own guard.
			if (m_iCurMaxBetValue >= 1000)
			{
                InsideMsgUtil.SendInsideMsg("tipsShow", TextLib.GetText("alert_168"), gameParam.m_strFishChildKey);
				this.ChangeBetReq((uint)m_iCurMaxBetValue);
				return;
			}
			// The message type byte and the dispatcher id are both 44 for the unlock request.
			NextUnlockBetReq request = new NextUnlockBetReq();
			request.cMsgType = 44;
			DispatcherUtil.SendMsg(44, request, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
			m_bSpendingRedGem = true;
		}

		/// <summary>
		/// 玩家使用普通道具前的判断
		/// </summary>
		/// <param name="iPropId"></param>
		/// <param name="content"></param>
		/// <returns></returns>
		public int JudgeUseProp(int iPropId, ref string content)
		{
			// Return codes: 0 means allowed, 1 means none owned (content left untouched), 2 means
			// blocked with a message, 3 means a request is already pending (no message), and 4
			// means the VIP level is too low for prop 368.
			if (m_bAlreadyUsePropReq)
			{
				return 3;
			}

			if (m_bSupport)
			{
				content = TextLib.GetText("alert_256");
				return 2;
			}

			// Prop 310 is refused while a skill request is pending or any bet-status skill is in
			// the gun-status dictionary.
			if (iPropId == 310)//玩家使用技能炮台特有的判断
			{
				if (m_bAlreadyUseSkillReq || bUsingSkill())
				{
					content = TextLib.GetText("alert_257");
					return 2;
				}

				//判断投入值 多倍 普通倍数 解锁了的倍数
				if (GetCurBetValue() > m_iCurMaxBetValue)
				{
					content = TextLib.GetText("alert_258");
					return 2;
				}
			}
			// Prop 368 needs no lock status active and VIP level 2 or more; the VIP failure
			// returns the distinct code 4.
			if (iPropId == 368)//玩家使用任务福袋特有的判断
			{
				//玩家有锁定技能，不能使用任务神石
				if (bUsingLock())
				{
					content = TextLib.GetText("alert_259");
					return 2;
				}
				//玩家Vip等级小于2级不能使用任务福袋
				if (m_iVipLev < 2)
				{
					content = TextLib.GetText("alert_260");
					return 4;
				}

			}

			//判断金币
			if (m_iCurGlodNum <= 0 && iPropId != 368)
			{
				content = TextLib.GetText("alert_261");
				return 2;
			}

			BY_GameGlobalParam gameParam = (BY_GameGlobalParam)GDUtil.globalParams;
			BY_GameTableItem tableItem = (BY_GameTableItem)GDUtil.tableItem;

			//" 竞技场不能使用技能，发炮次数用完后返回扇贝宫重新报名"
			if (gameParam.m_iRoomType == BY_GlobalData.SERVER_ROOM_TYPE.ROOM_MATCH && this.m_iMatchLeftShotNum <= 0)
			{
				content = TextLib.GetText("alert_262");
				return 2;
			}

			// In a fast-match room, props are usable only during a turn and while fast-match shots
			// remain.
			if (gameParam.m_bIsFastMatchRoom)
			{
				if (tableItem.m_bIsInFastMatchTurn)
				{
					if (this.m_iFastMatchLeftShotNum <= 0)
					{
						content = TextLib.GetText("alert_263");
						return 2;
					}
				}
				else
				{
					content = TextLib.GetText("alert_264");
					return 2;
				}

			}
			//判断玩家道具数量
			if (GetPropNum(iPropId) <= 0)
			{
				// Code 1 is returned with content unchanged, so the caller decides what to show
				// when the player has none.
				return 1;
			}


			// All time windows below measure milliseconds elapsed since the table's toll-gate
			// start.
			long current_time = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
			long gate_start_time = ((BY_GameTableItem)GDUtil.tableItem).m_iTollGateStartTime;
			switch (iPropId)
			{
				// Prop 364 is allowed only between 30 s and 440 s into the toll gate, and then
				// only if the lock check below passes.
				case 364://充能葫芦，根据时间限制
					{
						if (
							current_time - gate_start_time < 30000L
							)
						{
							content = TextLib.GetText("alert_659");
							return 2;
						}
						if (current_time - gate_start_time > 440000L)
						{
							content = TextLib.GetText("alert_265");
							return 2;
						}
						// Elapsed seconds since the last stamped use; for example, a stamp 20000
						// ms ago gives 20 and stays blocked while locked, and 45000 ms gives 45,
						// which clears the lock and restamps the time.
						long iSinceLastTime = ((current_time) - m_iLastUseGourdTime) / 1000;
						if (m_bLockUseGourd && (iSinceLastTime <= 30L))
						{
							content = TextLib.GetText("alert_181");
							return 2;
						}
						else if (m_bLockUseGourd && (iSinceLastTime > 10L))
						{
							m_iLastUseGourdTime = (current_time);
							m_bLockUseGourd = false;
						}
						break;
					}
				// Prop 309 is allowed only between 3 s and 450 s into the toll gate.
				case 309://闪电蔓藤，根据时间限制
					{
						if (current_time - gate_start_time > 450000L)
						{
							content = TextLib.GetText("alert_266");
							return 2;
						}
						if (current_time - gate_start_time < 3000L)
						{
							content = TextLib.GetText("alert_267");
							return 2;
						}
						break;
					}
				// The same 5 s–470 s window as the purchase check in JudgeBuyProp.
				case 368://任务福袋，根据时间限制
					{
						if (current_time - gate_start_time > 470000L)
						{
							content = TextLib.GetText("alert_254");
							return 2;
						}
						if (
							current_time - gate_start_time < 5000L
							)
						{
							content = TextLib.GetText("alert_255");
							return 2;
						}
						break;
					}
			}

			// Any prop not named in the switch needs only the general checks above.
			return 0;

		}
		/// <summary>
		/// 玩家使用普通道具
		/// </summary>
		/// <param name="iPropId"></param>
		public void UseProp(int iPropId)
		{
			// Prop 364 sends a release request for the local player's seat (GDUtil.myPlay), not
			// this node's seat.
			switch (iPropId)
			{
				case 364://充能葫芦
					{
						RealseFishReq request = new RealseFishReq();
						request.cPos = (Byte)GDUtil.myPlay.m_iTableNumExtra;
						request.cUseType = 0;
						request.usUseID = (UInt16)iPropId;
                        DispatcherUtil.SendMsg(99, request, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
						break;
					}
				// Prop 368 only opens UI "5004" and sends nothing, yet the pending flag at the end
				// is still set.
				case 368://任务福袋，显示面板
					{
						UIManager.OpenUI("5004", null, 0f, 0f);
						break;
					}
				default:
					{
						UsePropReq request = new UsePropReq();
						request.iPropID = (UInt16)iPropId;
						// The seat is placed in the high four bits and the low four bits are zero;
						// for example, seat 2 becomes 0x20 = 32.
						request.cPosResult = (Byte)(GDUtil.myPlay.m_iTableNumExtra << 4);
                        DispatcherUtil.SendMsg(24, request, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
						break;
					}
			}

			// Set for every branch; JudgeUseProp returns 3 and JudgeChangeFenZhi returns false
			// until this is cleared.
			m_bAlreadyUsePropReq = true;
		}

		#endregion

        /// <summary>
        /// 更换投入值
        /// </summary>
        public void ChangeBetReq(uint iBetValue)
        {
            // One bet change at a time; ChangeSelfBetShow also sets this flag without sending a
            // request.
            if (m_bAlreadyChangeBetReq)
            {
                return;
            }
            ChangeBetReq request = new ChangeBetReq();
            request.cPos = (Byte)this.m_iTableNumExtra;
            // The bet is sent as given; nothing here checks it against m_iCurMaxBetValue or the
            // room minimum.
            request.cBetValue = iBetValue;

            DispatcherUtil.SendMsg(96, request, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);

            // Set after sending, so further calls are ignored until the flag is reset.
            m_bAlreadyChangeBetReq = true;
        }


        /// <summary>
        /// 获取玩家暴力等级
        /// </summary>
        /// <returns></returns>
        public int GetViolent()
        {
            // VIP 5 and above maps to the deadly variant, VIP 2–4 to the normal violent skill, and
            // anything lower to SKILL_NULL.
            if (this.m_iVipLev >= 5)
            {
                //致命狂毒炮
                return (int)BY_GlobalData.SKILL_ID.SKILL_VIOLENT_RB;
            }
            if (this.m_iVipLev >= 2)
            {
                //狂暴炮
                return (int)BY_GlobalData.SKILL_ID.SKILL_VIOLENT_S;
            }
            return (int)BY_GlobalData.SKILL_ID.SKILL_NULL;
        }

        /// <summary>
        /// 获取玩家是S级还是A级暗杀无法
        /// </summary>
        /// <returns></returns>
        public int GetAvatar()
        {
            // VIP 6 and above maps to SKILL_EYE, VIP 4–5 to SKILL_AVATAR, and anything lower to
            // SKILL_NULL.
            if (this.m_iVipLev >= 6)
            {
                //复仇之眼
                return (int)BY_GlobalData.SKILL_ID.SKILL_EYE;
            }
            if (this.m_iVipLev >= 4)
            {
                //阿凡达
                return (int)BY_GlobalData.SKILL_ID.SKILL_AVATAR;
            }
            return (int)BY_GlobalData.SKILL_ID.SKILL_NULL;
        }

		/// <summary>
        /// 计算命中子弹后影响鱼死亡时间间隔（提速，用于玩家有特殊枪且枪上技能等级达到一定级时）
		/// </summary>
		/// <returns></returns>
		public void CalculateHitFrameAddSpeed()
		{
			// Adds up the thunder passive's bonus for each equipped weapon that lists that
			// passive; weapons without it add nothing.
			float fPercent = 0;
			for (int i = 0; i < m_equipmentWeapons.Count; i++)
			{
				SpecialGunAttribute att = BY_SpecialGunProfiles.GetEquipmentBaseAtt(m_equipmentWeapons[i].sPropID);
				int iSkillIndex = att.m_listPassiveSkill.IndexOf((int)BY_GlobalData.SKILL_ID.SKILL_PASSIVE_THUNDER);

                if (iSkillIndex < 0)
                {
                    continue;
                }
                // The level is 1-based, so level 3 reads element 2 of the bonus list.
                int iSkillLevel = att.m_listPassiveSkillLevel[iSkillIndex];
                PassiveSkillAttribute skillAtt = BY_SkillProfiles.GetPassiveSkillAttri((int)BY_GlobalData.SKILL_ID.SKILL_PASSIVE_THUNDER);
                fPercent += skillAtt.m_listShotReboundAddSpeed[iSkillLevel - 1];
			}
			// The sum is in percent; for example, bonuses of 10 and 15 give 0.25.
			m_fShotHitFrameAddSpeed = fPercent / 100f;
		}

        /// <summary>
        /// 设定当前子弹已发射，当服务器广播有某人发子弹，玩家应该发起子弹消失请求
        /// </summary>
        /// <param name="bShotReq"></param>
        public void SetAlreadyShotReq(bool bShotReq, int iVirtualPos)
        {
            // iVirtualPos indexes arrays of length 3, so only 0–2 are valid. A true value counts
            // the shot in iTotalShotNum and m_iNoFireFrame and stamps the time in milliseconds; a
            // false value only clears the flag and keeps the old time.
            if (bShotReq)
            {
                iTotalShotNum++;
                m_bAlreadyShotReq[iVirtualPos] = true;
                m_alreadyShotReqTime[iVirtualPos] = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
                m_iNoFireFrame++;

            }
            else
            {
                m_bAlreadyShotReq[iVirtualPos] = false;
            }
        }

        /// <summary>
        /// Reads the per-position flag set by SetAlreadyShotReq; positions outside 0–2 throw.
        /// </summary>
        public bool GetAlreadyShotReq(int iVirtualPos)
        {
            return m_bAlreadyShotReq[iVirtualPos];
        }

        /// <summary>
        /// Millisecond timestamp of the last true call for that position, or 0 if there has been
        /// none.
        /// </summary>
        public long GetShotReqTime(int iVirtualPos)
        {
            return m_alreadyShotReqTime[iVirtualPos];
        }
        

        /// <summary>
        /// 能否聊天
        /// </summary>
        public bool CanChat()
        {
            // True for any non-negative VIP level, including the default 0.
            return m_iVipLev >= 0;
        }

        /// <summary>
        /// Finds the last index in m_allBet that equals the input; a value not in the table leaves
        /// the index at 0. At the lowest entry or the room's minimum bet it wraps to
        /// m_iCurMaxBetValue; otherwise it returns the entry before, so with a table {1, 2, 5} an
        /// input of 5 returns 2.
        /// </summary>
        public uint GetBeforeMultiplyPower(int iCurMultiplyPower)
        {
            BY_GameTableItem tableItem = (BY_GameTableItem)GDUtil.tableItem;
			BY_GameGlobalParam gameParam = (BY_GameGlobalParam)GDUtil.globalParams;
			int index = 0;

			for (int i = 0; i < BY_GlobalData.m_allBet.Length; i++)
			{
				if (BY_GlobalData.m_allBet[i] == iCurMultiplyPower)
				{
					index = i;
				}
			}

			if (index == 0 || iCurMultiplyPower == BY_RoomProfiles.GetMinGunBet((int)gameParam.m_iRoomType))
            {
                return (uint)m_iCurMaxBetValue;
            }
			index--;
            return (uint)(BY_GlobalData.m_allBet[index]);
        }

        /// <summary>
        /// Mirror of GetBeforeMultiplyPower: it returns the next table entry, and an input not in
        /// the table yields m_allBet[1].
        /// </summary>
        public uint GetNextMultiplyPower(int iCurMultiplyPower)
        {
            BY_GameTableItem tableItem = (BY_GameTableItem)GDUtil.tableItem;
			BY_GameGlobalParam gameParam = (BY_GameGlobalParam)GDUtil.globalParams;

			int index = 0;
			for (int i = 0; i < BY_GlobalData.m_allBet.Length;i++ )
			{
				if (BY_GlobalData.m_allBet[i] == iCurMultiplyPower)
				{
					index = i;
				}
			}
            // At the last entry or any entry of 5000 or more, it wraps back to the room's minimum
            // bet; the unlocked maximum is not checked here.
            if (index == BY_GlobalData.m_allBet.Length - 1 || BY_GlobalData.m_allBet[index] >= 5000)
            {
                //连续轮训
                return (uint)(BY_RoomProfiles.GetMinGunBet((int)gameParam.m_iRoomType)); 
            }
			index++;
            return (uint)(BY_GlobalData.m_allBet[index]);
        } 

        /// <summary>
        /// Scans m_allBet from high to low, skips entries above the unlocked maximum, and returns
        /// the first entry whose cost (entry × CalculateGunLevel) fits in the current gold, without
        /// subtracting the kick limit. For example, with gold 300, gun level 2, maximum 500 and
        /// table {1, 10, 100, 500}, 500 costs 1000, 100 costs 200, so it returns 100. If nothing
        /// fits, it returns m_allBet[0].
        /// </summary>
        public uint GetCurAvailableMaxPower()
        {
			for (int i = BY_GlobalData.m_allBet.Length - 1; i >= 0; i--)
			{
				if(BY_GlobalData.m_allBet[i] > m_iCurMaxBetValue)
				{
					continue;
				}
				if (BY_GlobalData.m_allBet[i] * this.CalculateGunLevel() <= this.m_iCurGlodNum)
				{
					return (uint)(BY_GlobalData.m_allBet[i]);
				}
			}
            return (uint)(BY_GlobalData.m_allBet[0]);
        } 

        /// <summary>
        /// 获取道具剩余CD时
        /// </summary>
        /// <param name="iPropID"></param>
        /// <returns></returns>
        public int GetPropCDTimeRemain(int iPropID)
        {
            // A prop with no entry reports 0 seconds left.
            if (!m_dicPropCDTime.ContainsKey(iPropID))
            {
                return 0;
            }
            return m_dicPropCDTime[iPropID];
        }

        /// <summary>
        /// 判断玩家是否可以射击
        /// </summary>
        /// <returns></returns>
        public bool bShot()
        {
            // Every status must allow shooting; an empty dictionary allows it.
            foreach (KeyValuePair<int, LogicGunStatus> item in m_dicLogicGunStatus)
            {
                if (item.Value.bAbleShot == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断玩家是否可以换炮
        /// </summary>
        /// <returns></returns>
        public bool bChangeGun()
        {
            // Same all-must-agree rule as bShot, applied to gun changes.
            foreach (KeyValuePair<int, LogicGunStatus> item in m_dicLogicGunStatus)
            {
                if (item.Value.bAbleChangeGun == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断玩家是否可以使用道具卡牌
        /// </summary>
        /// <returns></returns>
        public bool bUseCard()
        {
            // Same rule as bShot, applied to using cards.
            foreach (KeyValuePair<int, LogicGunStatus> item in m_dicLogicGunStatus)
            {
                if (item.Value.bAbleCard == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断玩家是否可以使用技能
        /// </summary>
        /// <returns></returns>
        public bool bUseSkill()
        {
            // Same rule as bShot, applied to using skills.
            foreach (KeyValuePair<int, LogicGunStatus> item in m_dicLogicGunStatus)
            {
                if (item.Value.bAbleSkill == false)
                {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// 判断玩家是否被免疫
        /// </summary>
        /// <returns></returns>
        public bool bImmunity()
        {
            // Returns false on every call.
            return false;
        }
        
        /// <summary>
        /// 判断当前是否有正在使用中的技能
        /// </summary>
        /// <returns></returns>
        public bool bUsingSkill()
        {
            // These are the same four statuses that ClearBetStatus removes.
            if (m_dicLogicGunStatus.ContainsKey(BY_GlobalData.GUN_STATUS_PLASMA) || m_dicLogicGunStatus.ContainsKey(BY_GlobalData.GUN_STATUS_BACKWASH) ||
                m_dicLogicGunStatus.ContainsKey(BY_GlobalData.GUN_STATUS_PASSIVE_SKILL_TIMELESS) || m_dicLogicGunStatus.ContainsKey(BY_GlobalData.GUN_STATUS_PASSIVE_SKILL_MULT))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// 判断当前是否有锁定技能
        /// </summary>
        /// <returns></returns>
        public bool bUsingLock()
        {
            // These are the same two statuses that bContainLockFishStatus checks and
            // ClearNoMoneyStatus removes.
            if (m_dicLogicGunStatus.ContainsKey(BY_GlobalData.GUN_STATUS_ACCRATE_LOCK) || m_dicLogicGunStatus.ContainsKey(BY_GlobalData.GUN_STATUS_MAGNETIC_TRACK))
            {
                return true;
            }
            return false;
        }
         
        /// <summary>
        /// 根据当前炮的储存其上面使用的技能卡牌，来计算发射一枚炮弹应该扣除多少金币
        /// </summary>
        public int CalculateGunLevel()
        {
            // Starts at 1 and applies only the first status (in dictionary enumeration order)
            // whose multiplier is not 1. The product is truncated to int, so 2.5 gives 2 and 0.5
            // gives 0. GetCurAvailableMaxPower and JudgeLeaveGame use the result as the cost per
            // bet unit.
            int iLocalGunlevel = 1;
            foreach (KeyValuePair<int, LogicGunStatus> item in m_dicLogicGunStatus)
            {
                if (item.Value.iGunLevelMuch != 1.0f)
                {
                    iLocalGunlevel = (int)(iLocalGunlevel * item.Value.iGunLevelMuch);
                    //当前每个炮台不同时拥有两张技能卡牌
                    break;  
                }
            }
            return iLocalGunlevel; 
        }

        /// <summary>
        /// 获取当前玩家的投入值
        /// </summary>
        public int GetCurBetValue()
        {
            return m_iCurBetValue;
        }
        
        /// <summary>
        /// 玩家身上所有技能卡牌的炮弹扣除值之和
        /// </summary>
        public int iChangeFireFreq()
        {
            // Adds up the fire-frequency change of all statuses; an empty dictionary gives 0.
            int iResult = 0;
            foreach (KeyValuePair<int, LogicGunStatus> item in m_dicLogicGunStatus)
            {
                iResult = iResult + item.Value.iChangeFireFreq;
            }

            return iResult;
        }

        /// <summary>
        /// 更换武器成功后，将原有武器移动到包裹，再把新武器从包裹移动到炮塔
        /// </summary>
        /// <param name="unUseGunUWID">待卸装备</param>
        /// <param name="willUseGunUWID">待装装备</param>
        /// <param name="willUseGunID">待装装备ID</param>
        public void changeGunSuccess(uint unUseGunUWID, uint willUseGunUWID, uint willUseGunID)
        {
            // Moves the first equipped weapon whose UWID matches into the pack; if none matches,
            // the equipment list is unchanged.
            for (int i = 0; i < m_equipmentWeapons.Count; i++)
            {
                if (m_equipmentWeapons[i].iUWID == unUseGunUWID)
                {
                    m_packWeapons.Add(m_equipmentWeapons[i]);
                    m_equipmentWeapons.RemoveAt(i);
                    break;
                }
            }
            // For the local player, the new weapon is expected to be in the pack and is moved out
            // of it; if it is not found, nothing is equipped.
            if (m_iUserID == GDUtil.myPlay.m_iUserID)
            {
                for (int i = 0; i < m_packWeapons.Count; i++)
                {
                    if (m_packWeapons[i].iUWID == willUseGunUWID)
                    {
                        m_equipmentWeapons.Add(m_packWeapons[i]);
                        m_packWeapons.RemoveAt(i);
                        break;
                    }
                }
            }
            else
            {
                // For other players, the pack is not consulted, so a new weapon entry is built
                // from the given ids with fixed default values.
                UserWeapon userWeapon = new UserWeapon();
                userWeapon.iUWID = willUseGunUWID;
                userWeapon.sPropID = (short)willUseGunID;
                userWeapon.iLastTime = 0;
                userWeapon.cLevelNum = 0;
                userWeapon.cPropUsed = 1;
                userWeapon.sWearNum = 1;
                userWeapon.sExperienceNum = 0;

                m_equipmentWeapons.Add(userWeapon);
            }
        }

        
        /// <summary>
        /// 每次进入技能卡牌的时候调用一次，所有人统计总助威卡数。
        /// 客户端在LogicGunStatus创建的时候调用+1，本地的助威卡attackCard消失-1.
        /// </summary>
        public void ChangeSupportNum(int iNum)
        {
            // The argument is a signed delta; JudgeChangeFenZhi allows bet changes only while the
            // sum is exactly zero.
            m_iAppearSupportCardNum += iNum;
        }
                
        
        /// <summary>
        /// 判断是否可以切换投入值。充值中状态，或者有人正在使用助威状态的时候不能切换
        /// </summary>
        public bool JudgeChangeFenZhi()
        {
            // Any non-zero count, including a negative one, blocks the change.
            if (m_iAppearSupportCardNum != 0)
            {
                return false;
            }
            if (this.m_bSupport)
            {
                return false;
            }
            if (m_bViolentStatus)
            {
                return false;
            }
            if (m_bSpendingRedGem)
            {
                return false;
            }
            if (m_bAlreadyUsePropReq)
            {
                return false;
            }
            return true;
        }

		public int JudgeLeaveGame()
		{
			// Fills the cached fields on first use; later calls reuse them.
			if (globalParam == null)
			{
				globalParam = (BY_GameGlobalParam)GDUtil.globalParams;
			}
			if (tableItem == null)
			{
				tableItem = (BY_GameTableItem)GDUtil.tableItem;
			}

			// With idouble fixed at 1, currentMinCost equals the gun-level multiplier.
			int idouble = 1;

			int currentMinCost = idouble * this.CalculateGunLevel();

			int effectGoldNum = (int)globalParam.serverUdpInfo.iClientKickLimit;    //当前选用游戏进入房间的限制值

			// Gold above the kick limit; for example, gold 500 with a limit of 100 gives 400.
			int availableGold = m_iCurGlodNum - effectGoldNum;	

			int CurMinBet = BY_RoomProfiles.GetMinGunBet((int)globalParam.m_iRoomType);

            // 竞技场发炮次数用完后并不能退出游戏，而是需要返回扇贝宫重新报名
            if (globalParam.m_bIsFastMatchRoom)
			{
				// Code 10 means the fast match cannot continue: either no shots are left or no
				// turn is running.
				if ((this.m_iFastMatchLeftShotNum <= 0) || (!tableItem.m_bIsInFastMatchTurn))
				{
					return 10;
				}
				// Checks turns from index 2 down to 0 and stops at the first one whose shot
				// threshold is not below the remaining shots. If the bet differs from that turn's
				// configured bet, it requests the change, announces it and returns 13; if the bet
				// already matches, the loop ends.
				for (int i = 2; i >= 0; i--)
				{
					if (this.m_iFastMatchLeftShotNum <= BY_SpeedMatchProfile.m_iTurnLeftShotNum[i])
					{
						if (this.m_iCurBetValue != BY_SpeedMatchProfile.m_iTurnBet[i])
						{
							//发请求，把数据投入值改为配置的倍数
							this.ChangeBetReq((uint)BY_SpeedMatchProfile.m_iTurnBet[i]);
							InsideMsgUtil.SendInsideMsg("fastMatchBetUp", null, globalParam.m_strFishChildKey);
							return 13;
						}
						else
						{
							break;
						}
					}
				}

				// Fast-match rooms never reach the gold checks below.
				return 0;
			}

			else if (globalParam.m_iRoomType == BY_GlobalData.SERVER_ROOM_TYPE.ROOM_MATCH)
			{
                // Code 6 means no match shots and no match points left; code 7 means no shots but
                // points remain.
                if (m_iMatchLeftShotNum <= 0)
				{
					if (m_iMatchCurPoint <= 0)
					{
						return 6;//发炮次数用完且竞技值不大于0
					}
					return 7;//发炮次数用完且仍有竞技值
				}
				else if (m_iCurBetValue < m_iCurMaxBetValue && availableGold >= currentMinCost * m_iCurMaxBetValue)
				{
					// Code 8 means the bet is below the unlocked maximum and the spare gold could
					// pay maximum × gun level; otherwise a match room goes on to the general
					// checks.
					return 8;
				}
			}

			int tmpBet = GetCurBetValue();

			// Code 3 means the bet is above the unlocked maximum.
			if (tmpBet > m_iCurMaxBetValue)
			{
				return 3;
			}

			//如果小于当前房间配置的最低投入值
			if (tmpBet < CurMinBet && tmpBet != (int)this.GetCurAvailableMaxPower())
			{
				return 4;
			}

			//当金币充足时直接返回
			if (availableGold >= currentMinCost * tmpBet)
			{
				return 0;					
			}
			
			// Code 1 means shots are still in flight on the server, so the outcome must wait.
			if (m_iCurExistsShot != 0)
			{
				return 1;
			}

			//金币不够当前投入值，但是可以降到最低投入值发射
			if (availableGold >= currentMinCost * BY_GlobalData.m_allBet[0])
			{
				return 2;
			}

            //金币量够最低投入值，清除技能状态后仍可发射		--破产赦免
			if (availableGold >= BY_GlobalData.m_allBet[0])
			{
				ClearBetStatus();
				return 1;
			}

			// Bankrupt: both status groups are removed before code 5 is returned, which CheckBroke
			// acts on.
			ClearNoMoneyStatus();
			ClearBetStatus();

			return 5;//破产，返回扇贝宫
			
		}

		
		/// <summary>
		/// 逻辑状态没有金币还能继续捕鱼的状态
		/// </summary>
		public bool bContainLockFishStatus()
		{
			// True while a lock or magnetic-track status is active.
			if (m_dicLogicGunStatus.ContainsKey(BY_GlobalData.GUN_STATUS_ACCRATE_LOCK) ||
				m_dicLogicGunStatus.ContainsKey(BY_GlobalData.GUN_STATUS_MAGNETIC_TRACK))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 是否锁定条件成立
		/// </summary>
		/// <returns></returns>
		public bool bLockSpeedSlow()
		{
			// Players below VIP 3 never qualify, even with a lock status active.
			if (m_iVipLev < 3)
			{
				return false;
			}
			if (m_dicLogicGunStatus.ContainsKey(BY_GlobalData.GUN_STATUS_ACCRATE_LOCK) ||
				m_dicLogicGunStatus.ContainsKey(BY_GlobalData.GUN_STATUS_MAGNETIC_TRACK)
				)
			{
				return true;
			}

			return false;
		}

        /// <summary>
        /// 玩家退出游戏或者金币为0后，破产时清除在玩家身上【没钱逻辑状态集合表】记录的技能卡牌
        /// </summary>
        public void ClearNoMoneyStatus()
        {
			// Removes only the two lock-type statuses; each removal is announced through
			// RemoveStatus.
			RemoveStatus((int)BY_GlobalData.GUN_STATUS_ACCRATE_LOCK);
			RemoveStatus((int)BY_GlobalData.GUN_STATUS_MAGNETIC_TRACK);
        }


		/// <summary>
		/// Removes the four statuses that bUsingSkill checks.
		/// </summary>
		public void ClearBetStatus()
		{
			RemoveStatus((int)BY_GlobalData.GUN_STATUS_PLASMA);
			RemoveStatus((int)BY_GlobalData.GUN_STATUS_BACKWASH);
			RemoveStatus((int)BY_GlobalData.GUN_STATUS_PASSIVE_SKILL_TIMELESS);
			RemoveStatus((int)BY_GlobalData.GUN_STATUS_PASSIVE_SKILL_MULT);
		}


		private void RemoveStatus(int iStatus)
		{
			// The removeGunStatus message with [seat, status] is sent only when an entry was
			// actually removed, so repeated clears send nothing.
			if (m_dicLogicGunStatus.ContainsKey(iStatus))
			{
				m_dicLogicGunStatus.Remove(iStatus);
				InsideMsgUtil.SendInsideMsg("removeGunStatus", new int[] { m_iTableNumExtra, iStatus }, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
			}
		}


        /// <summary>
        /// Rounds the balance down to a tier: 1000 or more gives 1000, 500 or more gives 500, 100
        /// or more gives 100, and anything lower is returned as is; for example, 750 gives 500 and
        /// 42 gives 42.
        /// </summary>
        public int GetInfullPokerMoney()
        {
            if (this.m_iPokerMoney >= 1000)
            {
                return 1000;
            }
            if (this.m_iPokerMoney >= 500)
            {
                return 500;
            }
            if (this.m_iPokerMoney >= 100)
            {
                return 100;
            }
            else
            {
                return (int)this.m_iPokerMoney;
            }
        }

        /// <summary>
        /// Increments before returning and wraps at 250, so ids run from 1 to 249: 248 gives 249,
        /// and 249 gives 1.
        /// </summary>
        public int GetShotMainID()
        {
            m_iNowShotMainID++;
            if (m_iNowShotMainID >= 250)
            {
                m_iNowShotMainID = 1;
            }
            return m_iNowShotMainID;
        }

        public void Rest()
        {
        }



        /// <summary>
        /// 判断装备是否包含指定的武器
        /// </summary>
        /// <param name="array">武器列表</param>
        /// <param name="equipmentIds">指定ID</param>
        public bool JudgeContain(List<UserWeapon> array, List<int> equipmentIds)
        {
            // True as soon as any weapon's prop id appears in the list; if either list is empty,
            // the result is false.
            for (int i = 0; i < array.Count; i++)
            {
                for (int j = 0; j < equipmentIds.Count; j++)
                {
                    if (array[i].sPropID == equipmentIds[j])
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// 搜索当前装备武器列表中包含参数ID武器的索引
        /// </summary>
        /// <returns>The equip dest medal I.</returns>
        public int SearchEquipDestMedalID(int iMedalID)
        {
            // Index of the first equipped weapon with that prop id, or -1 if none has it.
            for (int i = 0; i < m_equipmentWeapons.Count; i++)
            {
                if (m_equipmentWeapons[i].sPropID == iMedalID)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns 0 for equal levels. The sort puts higher levels first.
        /// </summary>
        public static int CompareUserWeapon(UserWeapon x, UserWeapon y)
        {
            // For levels 3 (x) and 5 (y), the result is 1, so y sorts ahead of x.
            if (x.cLevelNum > y.cLevelNum)
            {
                return -1;
            }
            else
            {
                return (x.cLevelNum < y.cLevelNum) ? 1 : 0;
            }
        }

        /// <summary>
        /// 玩家切换炮台的请求
        /// </summary>
        /// <param name="iGunID"></param>
        /// <returns></returns>
        public bool ChangeGunReq(int iGunID)
        {

			// A pending equipment request makes this return true without sending anything.
			if (m_bAlreadyUseEquipmentReq)
			{
				return true;
			}

            UseEquipmentReq request = new UseEquipmentReq();
            request.cPos = (Byte)this.m_iTableNumExtra;
            // Reads the first equipped weapon as the one to remove, so an empty equipment list
            // throws ArgumentOutOfRangeException.
            request.iUnUseEquipmentID = (UInt32)m_equipmentWeapons[0].sPropID;
            request.iUnUseEquipUWID = m_equipmentWeapons[0].iUWID;
            request.iWillUseEquipmentID = (UInt32)iGunID;
            
            // Uses the first pack weapon with the requested prop id; if none matches, it returns
            // false and leaves the flag unset.
            for (int i = 0; i < this.m_packWeapons.Count; i++)
            {
                if (iGunID == m_packWeapons[i].sPropID)
                {
                    request.iWillUseEquipUWID = m_packWeapons[i].iUWID;
                    DispatcherUtil.SendMsg(97,
                        request, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
                    m_bAlreadyUseEquipmentReq = true;
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 更换包内最大的炮塔
        /// </summary>
        public void ChangeMaxGun()
        {
            // Picks the pack weapon with the highest prop id; on a tie the earlier index wins, and
            // ids of 0 or less leave the index at 0.
            int iMaxGunId = 0;
            int iMaxGunIndex = 0;
            for (int i = 0; i < m_packWeapons.Count; i++)
            {
                if (m_packWeapons[i].sPropID > iMaxGunId)
                {
                    iMaxGunId = m_packWeapons[i].sPropID;
                    iMaxGunIndex = i;
                }
            }
            // An empty pack only logs an error.
            if (m_packWeapons.Count == 0 || m_packWeapons[iMaxGunIndex] == null)
            {
                Debug.LogError("玩家没有炮台可装备");
                return;
            }
            // The chosen weapon is added to the equipment without removing anything already
            // equipped.
            m_equipmentWeapons.Add(m_packWeapons[iMaxGunIndex]);
            m_packWeapons.RemoveAt(iMaxGunIndex);
        }

        /// <summary>
        /// 获取是否允许离开游戏提示
        /// </summary>
        public string GetLeaveGameTip()
        {
            string content = TextLib.GetText("alert_030"); //退出
			BY_GameGlobalParam globalParam = (BY_GameGlobalParam)GDUtil.globalParams;
            // Fast-match rooms get a turn-dependent message and skip the relief and match checks.
            if (globalParam.m_bIsFastMatchRoom)
            {
                if (((BY_GameTableItem)GDUtil.tableItem).m_bIsInFastMatchTurn)
                {
                    content = TextLib.GetText("alert_268");
                }
                else
                {
                    content = TextLib.GetText("alert_269");
                }

                return content;
            }

            // Relief timing is shown only when gold is exactly 0.
            if (m_iCurGlodNum == 0)
            {
                if (m_iCanReliefCount <= 0)
                {
                    content = TextLib.GetText("alert_270");
                }
                else
                {
                    // Maps the remaining relief count to the next relief slot: 3 remaining reads
                    // slot 1, and 1 remaining reads slot 3.
                    int iSec = BY_OperationProfiles.GetReliefTimeIndex(3 - this.m_iCanReliefCount + 1);
                    long lastReliefTimestamp = BY_GlobalData.GetReliefTimestamp(this.m_iUserID);
                    long curServiceTime = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond / 1000;
                    if (lastReliefTimestamp != 0)
                    {
                        // Subtracts the seconds elapsed since the last relief, taken from the
                        // local clock in seconds; for example, a 300 s wait with 120 s elapsed
                        // leaves 180.
                        iSec -= (int)(curServiceTime - lastReliefTimestamp);
                    }
                    // alert_271 is used when the wait is already over; alert_272 when there is no
                    // stored timestamp and time remains.
                    if (iSec <= 0)
                    {
                        content = TextLib.GetText("alert_271");
                    }
                    else if (lastReliefTimestamp == 0)
                    {
                        content = TextLib.GetText("alert_272");
                    }
                    else
                    {
                        // Minutes are rounded up by adding one after the division; for example,
                        // 180 s becomes 3 + 1 = 4.
                        int iMin = iSec / 60;
                        iMin++;
                        content = TextLib.GetText("alert_273", iMin.ToString() + "分钟就可以领取[fff000]免费金币[-]了，真的要现在离开游戏吗？");
                    }
                }
            }
            else if (((BY_GameGlobalParam)GDUtil.globalParams).m_iRoomType == BY_GlobalData.SERVER_ROOM_TYPE.ROOM_MATCH
                && this.m_iMatchLeftShotNum > 0)
            {
                content = TextLib.GetText("alert_274");//离开竞技场后还有未开完的子弹
            }
            return content;
        }

		public void LotteryReq(int iLotteryLevl)
        {
			// There is no pending-request guard, so each call sends a lottery request.
			LotteryReq request = new LotteryReq();
			request.cAwardLvl = (byte)iLotteryLevl;
            DispatcherUtil.SendMsg(48, 
				request, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
            Debug.Log("SendMsg UDP_LOTTERY_REQ");
        }

        public void ChooseLotteryAward(int iChooice)
        {
			// The choice is narrowed to a byte; each call sends without a guard.
			LotteryChooseReq request = new LotteryChooseReq();
			request.cPosResult = (byte)iChooice;
			DispatcherUtil.SendMsg(51, 
				request, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
			Debug.Log("UDP_LOTTERY_CHOOSE_REQ");
        }

		public void FroceAccountReq()
		{
			// Each call sends a force-account request for this seat.
			ForceAccountReq request = new ForceAccountReq();
			request.cPos = (Byte)this.m_iTableNumExtra;
			DispatcherUtil.SendMsg(65, 
				request, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
			Debug.Log("BY_GamePlayerNode UDP_FORCEACCOUNT_REQ 充值前强制玩家结算请求");
		}

        public void InfullCancelNotice()
        {
            // Each call sends the cancel notice for this seat.
            InfullCancelNotice request = new InfullCancelNotice();
            request.cPos = (Byte)this.m_iTableNumExtra;
            DispatcherUtil.SendMsg(66,
                request, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
            Debug.Log("BY_GamePlayerNode InfullCancelNotice() UDP_INFULL_CANCEL_NOTICE");
        }

		/// <summary>
		/// 发射后改变投入值并展示动画
		/// </summary>
		/// <param name="iShowBetValue"></param>
        public void ChangeSelfBetShow(int iShowBetValue)
        {
            // Sets the bet-change flag without sending a ChangeBetReq, so a later ChangeBetReq
            // call is ignored until the flag is reset.
            this.m_bAlreadyChangeBetReq = true;
            InsideMsgUtil.SendInsideMsg("changeBetSelf", iShowBetValue, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);

        }

		/// <summary>
		/// 发射后改变投入值并展示动画
		/// </summary>
		public void ChangeSelfBetShow()
		{
			// Shows the change to the unlocked maximum bet.
			this.ChangeSelfBetShow(m_iCurMaxBetValue);
		}

		/// <summary>
		/// 转更换成最小投入值
		/// </summary>
		public void ChangeMinBet()
		{
			// Requests the room's minimum bet; a pending bet change makes ChangeBetReq ignore it.
			uint min = (uint)BY_RoomProfiles.GetMinGunBet((int)((BY_GameGlobalParam)GDUtil.globalParams).m_iRoomType);
            this.ChangeBetReq(min);
		}

        /// <summary>
        /// 退出游戏检查自己是不是破产了 再决定是否判断返回或者退出游戏
        /// </summary>
        public void CheckBroke()
        {
			// JudgeLeaveGame's side effects (bet-change requests and status removal) happen even
			// when the result is not 5.
			int reason = JudgeLeaveGame();

			if (reason != 5)
			{
				return;
			}

			BrokeReq request = new BrokeReq();
			request.cPos = (Byte)this.m_iTableNumExtra;
            DispatcherUtil.SendMsg(17, 
				request, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
        }

		#region 世界聊天
		/// <summary>
		/// Sent without the fish child key; the record count is always 0.
		/// </summary>
		public void SendWorldChatOnOffMsg(int iStatus)
		{
			Lobby.WorldChatOnOffMsgDef WorldChatOnOffMsgDef = new Lobby.WorldChatOnOffMsgDef();
            WorldChatOnOffMsgDef.cStatus = (Byte)iStatus;
            WorldChatOnOffMsgDef.cRecordNum = (Byte)0;
			DispatcherUtil.SendMsg(42, WorldChatOnOffMsgDef);
		}

		public void SendChatReq(string szChatContent)
		{
			ClientUserChatMsgDef request = new ClientUserChatMsgDef();
            // The sender id comes from the global user id, not from this node's m_iUserID.
            request.iUserID = BY_GlobalData.m_iUserId;
            // m_strNickName2 is used when it has any characters; otherwise m_strNickName is used.
            request.szNickName = m_strNickName2.Length > 0 ? m_strNickName2 : m_strNickName;
            request.szHeadIconUrl = headIconUrl;
            request.szContent = szChatContent;
            request.iVipLev = m_iVipLev;

            DispatcherUtil.SendMsg(40, request);
		}
		#endregion
        

        #region 关于发炮
        /// <summary>
		/// 暂停发射
		/// </summary>
		/// <param name="bIsPause"></param>
		public void SetPauseFire(bool bIsPause)
		{
			m_bIsPauseFire = bIsPause;
		}
        #endregion
		
		#region 比赛相关

		/// <summary>
		/// With no earlier sign-ups the cost is 0. Otherwise the cost is the initial cost plus
		/// count × the step, capped at the maximum; for example, an initial cost of 10, a step of 5
		/// and 2 sign-ups give 20.
		/// </summary>
		public int GetMatchSignUpCost()
		{
			MatchConfAttribute matchConf = BY_MatchProfiles.GetMatchConf();
			int iCost = 0;
			if (m_iMatchSignUpCount > 0)
			{
				iCost = matchConf.m_iInitRedGemCost + m_iMatchSignUpCount * matchConf.m_iRedGemAddOnce;
			}
			if (iCost > matchConf.m_iMaxRedGemCost)
			{
				iCost = matchConf.m_iMaxRedGemCost;
			}
			return iCost;
		}
		#endregion

		/// <summary>
		/// 用于节省下炮可能产生的过场动画
		/// </summary>
		public void CheckNewerLeaveDirct()
		{
			// Sends newerFire only when CheckIsNewer holds.
			if (CheckIsNewer())
			{
				InsideMsgUtil.SendInsideMsg("newerFire", null, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
			}
		}

		/// <summary>
		/// 用于判断是否是新手
		/// </summary>
		/// <returns></returns>
		public bool CheckIsNewer()
		{
			// Every condition must match exactly: the global newer flag, gold 200, level 1, zero
			// experience, maximum bet 1, and no shots or misses counted, so any shot counted by
			// SetAlreadyShotReq makes this false.
			if (BY_GlobalData.g_bIsNewer &&
				m_iCurGlodNum == 200 &&
				m_iCurExpLevel == 1 &&
				m_iCurExpValue == 0 &&
				m_iCurMaxBetValue == 1 &&
				iTotalShotNum == 0&&
				this.iTotalErrorNum == 0)
			{
				return true;
			}
			return false;
		}

	}
}
