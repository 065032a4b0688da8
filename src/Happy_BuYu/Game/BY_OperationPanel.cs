/*
 * Runs the in-game bar of six prop and skill buttons. Button indices 0, 1, 2 and 5 are buyable
 * props, and 3 and 4 are the violent and avatar skills. Every per-button array, mask list and
 * propNumArr shares that index order. Start gathers each button's child widgets and hides the
 * panel. Init shows the panel, loads per-user flags from PlayerPrefs, refreshes the display and
 * starts repeating timers for cooldown ticks, hints and auto fire. A click goes from OnClick to
 * HandleOperationProp or HandleOperationSkill, and from there to a direct use, a buy path behind
 * an optional confirmation alert, or a tip message. The alert callbacks read m_iLastPropClick, so
 * OnClick must set it first. External calls set each cooldown, and UpdateFiveMs counts it down and
 * draws it as a mask fill. One shared tip overlay serves both the newcomer guide and four timed
 * hints, tracked by m_iCurTipStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Happy_BuYus.Util;
using Happy_BuYu.GlobalVO;
using PokerCommon.Util;
using PokerCommon.Model.Msg;
using Happy_BuYu.UITool;
using Happy_BuYu.Lobby;
using PokerCommon.Music;

namespace Happy_BuYu.Game
{
	public class BY_OperationPanel : BY_BasePanel
	{
		#region 成员定义
		private const string TAG = "BY_OperationPanel ";	//日志标记

		//道具
		private const int count_PropOpItem = 6;	        //道具个数
		public const int index_PropOpItem_LockFish = 0;	//道具索引 锁定鱼
		private const int index_PropOpItem_Ice = 1;	    //道具索引 寒冰
		private const int index_PropOpItem_Cucurbit = 2;//道具索引 葫芦
		public const int index_PropOpItem_Violent = 3;	//道具索引 暴击
		public const int index_PropOpItem_Avatar = 4;	//道具索引 替身
		private const int index_PropOpItem_Nbomb = 5;	//道具索引 超级炸弹
		/// <summary>
		/// Subtracted from each running cooldown on every UpdateFiveMs tick. With the 0.05 s
		/// repeat, a cooldown of 1000 reaches 0 after 20 ticks, one second, unless it is paused.
		/// </summary>
		public const int propCdTime_Change = 50;	    //道具CD减少

        public static BY_OperationPanel instance;
		public UILabel tip_obj;		    //升级区域提示
		public UILabel tip_lab;		    //升级提示文本
		public GameObject tip_lab_Bg;   //升级提示背景
		public UISprite tip_bg_spr;     //升级提示背景
		private Transform tm_Arrow;     //箭头容器
		public UISprite spr_Arrow;      //箭头
		public UISprite spr_yingdao_shou;//引导手
		private GameObject go_Eff_Shou; //特效 引导手
		private GameObject go_Eff_Shou_B;//特效 引导手_横屏
		private Transform tm_Circle;    //位置圈容器
		public UITexture circle_spr_zi; //位置环中间字样

		public UIButton prop_1_btn = null;      //锁定鱼
		public UIButton prop_2_btn = null;      //寒冰
		public UIButton prop_3_btn = null;      //葫芦
		public UIButton prop_4_btn = null;      //暴击
		public UIButton prop_5_btn = null;      //替身
		public UIButton prop_6_btn = null;      //炸弹
		public UIButton btn_Pause;              //暂停
        /// <summary>
        /// Captured in Start before anything moves the button. CheckNBomberShow uses it to put the
        /// gourd button back after a fast-match room moved it onto the ice slot.
        /// </summary>
        private Vector3 posInit_Btn_3;          //葫芦button 初始位置
        /// <summary>
        /// Makes the right-anchor and vertical shift in Init happen once, so repeated Init calls
        /// don't stack the offsets.
        /// </summary>
        private bool m_bIsBtnOffsetApplied = false; //按钮位移是否已处理
		public UISprite spr_Prop3 = null;       //葫芦
		public UISprite spr_Prop3_2 = null;     //葫芦2
        public UISprite prop_3_mask_2 = null;   //葫芦2 CD遮罩
		public UISprite prop_1_mask = null;     //锁定鱼 CD遮罩
		public UISprite prop_2_mask = null;     //寒冰 CD遮罩
		public UISprite prop_3_mask = null;     //葫芦 CD遮罩
		public UISprite prop_4_mask = null;     //暴击 CD遮罩
		public UISprite prop_5_mask = null;     //替身 CD遮罩
		public UISprite prop_6_mask = null;     //炸弹 CD遮罩
        /// <summary>
        /// Filled in Start in index order. The arrays below are filled by child-name lookups, so an
        /// entry stays null when its child object is missing.
        /// </summary>
        private List<UIButton> btnArr_Prop = new List<UIButton>();
		private UISprite[] sprArr_PropPrice = new UISprite[count_PropOpItem];	//价格图片
		private UILabel[] labArr_PropPrice = new UILabel[count_PropOpItem];		//价格文本 黄金或钻石
		private UILabel[] labArr_PropCount = new UILabel[count_PropOpItem];		//道具数量
		private UISprite[] sprArr_PropLock = new UISprite[count_PropOpItem];	//道具锁
		private UISprite[] sprArr_PropLv1 = new UISprite[count_PropOpItem];		//道具等级
		private UISprite[] sprArr_PropLv2 = new UISprite[count_PropOpItem];		//道具等级
		private TweenScale[] twSArr_PropCount = new TweenScale[count_PropOpItem];//道具数量调整大小动画
		/// <summary>
		/// Taken from the last button whose count label has a TweenScale. PropFlyToCountEff writes
		/// these back before it replays the animation on any button.
		/// </summary>
		private Vector3 startValue_TwS_PropCount = Vector3.zero;//道具数量调整大小动画
		private Vector3 endValue_TwS_PropCount = Vector3.zero;	//道具数量调整大小动画

		public UISprite prop_des_spr;                   //道具图片
		public UILabel prop_des_lab;                    //道具名字及描述
		private bool m_bAlreadyTipLock = false;		    //引导_锁定
		private bool m_bAlreadyTipMatch = false;	    //引导_比赛
		private bool m_bAlreadyTipViolent = false;	    //引导_暴击
		private bool m_bAlreadyTipMatchGemAward = false;//引导_比赛钻石奖励
		/// <summary>
		/// Values are 0 for no tip, 1 for match, 2 for violent, 3 for lock fish and 4 for gem
		/// award, as used by the CheckTip switch.
		/// </summary>
		private int m_iCurTipStatus = 0;			    //当前显示提示状态
		private List<UISprite> m_lisMask = new List<UISprite>();//道具遮罩
		/// <summary>
		/// Remaining cooldown per button index. A value above 0 blocks the click in OnClick and
		/// keeps that button's mask on.
		/// </summary>
		private int[] m_arrPropCdTime = new int[count_PropOpItem];//道具CD时间
		private bool m_bAutoFire = false;	//是否自动射击
        private bool m_bIsNeedShowPropDes = false;	//是否需要弹出道具说明
        private bool m_bIsAlredayStopNewerGuide = false;	//是否已经停止显示新手引导

        /// <summary>
        /// True means a confirmation alert appears before buying. OnSelectNoTipAgain sets it to
        /// false and persists it. Init reloads it from PlayerPrefs.
        /// </summary>
        private bool[] m_bShowBuyPropTip = new bool[count_PropOpItem];//是否显示购买提示
        /// <summary>
        /// -1 means there is no accepted click. ConfirmBuyProp and OnSelectNoTipAgain, which run
        /// later as alert callbacks, use it to know which button started the purchase.
        /// </summary>
        private int m_iLastPropClick = -1;      //最近使用的按钮序号

        private BY_GamePlayerNode playerNode;       //玩家
        private BY_GameGlobalParam globalParams;    //游戏参数

        /// <summary>
        /// Entries of 0 mark the two skill slots. OnClick sends those to the skill path, and
        /// UpdatePropNum skips them.
        /// </summary>
        private static int[] propNumArr = new int[] { 310, 309, 364, 0, 0, 368 };	//各按钮对应的道具ID，技能为0
		#endregion

        public override void Start()
		{
			base.Start();

			// The panel stays hidden until Init turns it on.
			gameObject.SetActive (false);

            playerNode = PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode;
			globalParams = PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam;
			// Replaces any inspector value with the label's parent object. CheckTip and NewerGuide
			// move and rotate that parent.
			tip_lab_Bg = tip_lab.transform.parent.gameObject;

			//道具数量调整大小动画
			btnArr_Prop.Add (prop_1_btn);
			btnArr_Prop.Add (prop_2_btn);
			btnArr_Prop.Add (prop_3_btn);
			btnArr_Prop.Add (prop_4_btn);
			btnArr_Prop.Add (prop_5_btn);
			btnArr_Prop.Add (prop_6_btn);
            // Must be read before CheckNBomberShow can move the button into the ice slot.
            posInit_Btn_3 = prop_3_btn.transform.localPosition;
            for (int i = 0; i < btnArr_Prop.Count; i++)
			{
				UIButton temBtn = btnArr_Prop[i];
				// Each widget is found by a fixed child name. When a child is missing, its array
				// entry is left null.
				Transform temTm = temBtn.transform.FindChild("prop_price");
				sprArr_PropPrice[i] = temTm != null ? temTm.GetComponent<UISprite>() : null;
				// The price text label is looked up under the price sprite, not directly under the
				// button.
				temTm = sprArr_PropPrice[i].transform.FindChild("price_lab");
				labArr_PropPrice[i] = temTm != null ? temTm.GetComponent<UILabel>() : null;
				temTm = temBtn.transform.FindChild("prop_num_lab");
				labArr_PropCount[i] = temTm != null ? temTm.GetComponent<UILabel>() : null;
				temTm = temBtn.transform.FindChild("lock_spr");
				sprArr_PropLock[i] = temTm != null ? temTm.GetComponent<UISprite>() : null;
				temTm = temBtn.transform.FindChild("LV1");
				sprArr_PropLv1[i] = temTm != null ? temTm.GetComponent<UISprite>() : null;
				temTm = temBtn.transform.FindChild("LV2");
				sprArr_PropLv2[i] = temTm != null ? temTm.GetComponent<UISprite>() : null;

				if (labArr_PropCount[i] != null)
				{
					// The count-pop tween is rewound and disabled here, so it plays only when
					// PropFlyToCountEff starts it.
					twSArr_PropCount[i] = labArr_PropCount[i].GetComponent<TweenScale>();
					if (twSArr_PropCount[i] != null)
					{
						twSArr_PropCount[i].ResetToBeginning();
						twSArr_PropCount[i].enabled = false;
						startValue_TwS_PropCount = twSArr_PropCount[i].from;
						endValue_TwS_PropCount = twSArr_PropCount[i].to;
					}
				}
			}

			//遮罩
			m_lisMask.Add(prop_1_mask);
			m_lisMask.Add(prop_2_mask);
			m_lisMask.Add(prop_3_mask);
			m_lisMask.Add(prop_4_mask);
			m_lisMask.Add(prop_5_mask);
			m_lisMask.Add(prop_6_mask);

			//查找提示对象
			tm_Arrow = tip_obj.transform.Find("tm_Arrow");
			go_Eff_Shou = tip_obj.transform.Find("eff_tip").gameObject;
			go_Eff_Shou_B = tip_obj.transform.Find("eff_tip_B").gameObject;
			tm_Circle = tip_obj.transform.Find("tm_Circle");
			// Overrides any inspector value with the texture found under the circle container.
			// NewerGuide later changes its picture.
			circle_spr_zi = tm_Circle.transform.FindChild("weizhi_myself/zi").GetComponent<UITexture>();
			tip_obj.gameObject.SetActive(false);

			//引导
			m_bAlreadyTipLock = false;
			m_bAlreadyTipMatch = false;
			m_bAlreadyTipViolent = false;
			m_bAlreadyTipMatchGemAward = false;

			//说明
			m_bIsNeedShowPropDes = false;
			prop_des_spr.gameObject.SetActive(false);
		}

        public void Init()
		{
            if (!m_bIsBtnOffsetApplied)
            {
                GameTools.PosAdjust_RightAnchor(base.transform.parent, prop_1_btn.gameObject);
                GameTools.PosAdjust_RightAnchor(base.transform.parent, prop_2_btn.gameObject);
                // Compensates for the parent's vertical scale. With a parent scale y of 0.8, 720 /
                // 0.8 - 720 = 180, so both buttons move 180 units down. With a scale of 1 they do
                // not move. CheckTip uses the same formula for the lock-fish tip.
                prop_1_btn.gameObject.transform.localPosition -= new Vector3(0.0f, 720.0f / base.transform.parent.localScale.y - 720.0f);
                prop_2_btn.gameObject.transform.localPosition -= new Vector3(0.0f, 720.0f / base.transform.parent.localScale.y - 720.0f);
                m_bIsBtnOffsetApplied = true;
            }

			gameObject.SetActive (true);
            // The player node is fetched again because Init can run after the player object has
            // changed since Start.
            playerNode = PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode;

			//检测是否达成引导条件
			int iCurDay = System.DateTime.Now.DayOfYear;
			// Each flag holds the day-of-year on which the tip was last shown. A match suppresses
			// that tip for the rest of the day. The default of -1 never matches, because DayOfYear
			// runs from 1 to 366.
			if (PlayerPrefs.GetInt("matchTipDate_" + playerNode.m_iUserID, -1) == iCurDay)
				m_bAlreadyTipMatch = true;
			if (PlayerPrefs.GetInt("matchViolentTip_" + playerNode.m_iUserID, -1) == iCurDay)
				m_bAlreadyTipViolent = true;
			if (PlayerPrefs.GetInt("matchRedGemAwardTip_" + playerNode.m_iUserID, -1) == iCurDay)
				m_bAlreadyTipMatchGemAward = true;

			//道具价格
			labArr_PropPrice[0].text = BY_ShopProfiles.GetSysBuyAttri(310).m_iBuyPrice.ToString();
			labArr_PropPrice[1].text = BY_ShopProfiles.GetSysBuyAttri(309).m_iBuyPrice.ToString();
			labArr_PropPrice[2].text = BY_ShopProfiles.GetSysBuyAttri(364).m_iBuyPrice.ToString();
			
			RefreshSkill();

			//提示是否购买
			for (int i = 0; i < count_PropOpItem; i++)
			{
				// The key joins the text, the index and the user id without separators. For
				// example, index 1 and user 23 give "NoTipAgainforBuyPorp123". Any stored value
				// turns the prompt off.
				if (!PlayerPrefs.HasKey("NoTipAgainforBuyPorp" + i + playerNode.m_iUserID))
				{
				    m_bShowBuyPropTip[i] = true;
				}
				else
				{
                    m_bShowBuyPropTip[i] = false;
				}
			}

			UpdatePropNum();

			//每50毫秒刷新技能和道具按钮CD
			UpdateFiveMs();
            CheckNBomberShow();
			// Cancelling first stops a second Init from running two overlapping cooldown timers.
			CancelInvoke("UpdateFiveMs");
			InvokeRepeating("UpdateFiveMs", 0.05f, 0.05f);

			//新手引导 or 定时查看是否需要引导
			if (BY_GlobalData.g_bIsNewer)
			{
				// Newcomers get the seat guide instead of timed hints. NewerGuide(false) starts
				// CheckTip once the player touches the screen.
				NewerGuide(true);
			}
			else
			{
				CancelInvoke("CheckTip");
				// The first hint check comes 15 s after Init, then one every 5 s.
				InvokeRepeating("CheckTip", 15f, 5f);
			}

            //自动射击
			InvokeRepeating("JudgeAutoFire", 1f, 1f);
		}

		//检测是否存在锁定鱼遮罩，决定是否应该自动射击
		void JudgeAutoFire()
		{
			// Auto fire is off unless m_bAutoFire is true.
			if (!m_bAutoFire)
				return;

			//是否存在锁定鱼 道具遮罩
			if (!m_lisMask[0].gameObject.activeSelf)
			{
				OnClick(prop_1_btn.gameObject);
			}
		}

		/// <summary>
		/// Lets guide code use lock fish (310) or ice (309) through the normal click path, so all
		/// of OnClick's checks and m_iLastPropClick still apply. Any other id does nothing.
		/// </summary>
		public void NewerGuideUseProp(int iPropId)
		{
			//使用锁定鱼
			if (iPropId == 310)
			{
				OnClick(prop_1_btn.gameObject);
				return;
			}
			
			//使用冰冻鱼
			if (iPropId == 309)
			{
				OnClick(prop_2_btn.gameObject);
				return;
			}
		}

        //新手点击屏幕后停止显示引导
		private void Update()
		{
			// The player node may still be missing here, because Update can run before Start or
			// Init has cached it.
			if (playerNode == null)
				playerNode = PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode;
            //是不是在聊天
			if ((BY_UIMediator.Instance.m_speakPanel.GetIsInPut() || (UI_Chat.self != null && UI_Chat.self.GetIsInPut()))
                || playerNode.m_bIsPauseFire)
						return;
			//是不是在比赛初始界面
            if (playerNode.m_bFirstRoomMaxWin)
						return;

			if (BY_GlobalData.g_bIsNewer)
			{
				//点击了屏幕
                if (Input.GetMouseButton(0))
                    NewerGuide(false);
			}
		}

		#region 按钮响应事件
		/// <summary>
		/// 事件转交，确保按钮与事件匹配。
		/// </summary>
		/// <param name="go"></param>
		override protected void OnClick ( GameObject go )
		{
			if(CPrint.isPrint)Debug.Log("BY_OperationPanel OnClick() go = " + go.name);

            // The pause button is checked before the pause-fire test, so the pause menu still
            // opens while firing is paused.
            if (go == btn_Pause.gameObject)
            {
                UIManager.OpenUI("125", UI_GamePause.FromType.Type_Common, 0f, 0f);
                return;
            }

            //是否暂停开炮
            if (playerNode.m_bIsPauseFire)
            {
                return;
            }

			//道具按钮
			m_iLastPropClick = -1;
			for (int i = 0; i < btnArr_Prop.Count; i++)
			{
				UIButton temBtn = btnArr_Prop[i];
				if (go == temBtn.gameObject)
				{
				    //道具是否处在CD，今日使用次数是否已经用完
				    if (m_arrPropCdTime[i] > 0)
                        break;
				    // Lock fish, violent and avatar also stop when the daily-use check for 0
				    // reports it is over. Ice, gourd and bomb skip this check.
				    if (i == 0 || i == 3 || i == 4)
				    {
				        if (BY_GlobalData.IsOver_TodayUse(0))
                            break;
				    }

				    m_iLastPropClick = i;

					//使用道具
					int tempPropId = propNumArr[i];
					if (tempPropId > 0)
					{
						HandleOperationProp(tempPropId);

						//是否关闭锁定鱼提示
					    if (tempPropId == 310)
					        HideTip(3);
					}
					//使用技能
					else
					{
					    // The skill id comes from the player node. 0 means the skill is not owned,
					    // and HandleOperationSkill turns that into the VIP alert.
					    if (i == 3)
					        HandleOperationSkill(playerNode.GetViolent());
                        else if (i == 4)
                            HandleOperationSkill(playerNode.GetAvatar());
					}
					break;
				}
			}
		}
		#endregion

        #region 道具及技能处理
        //处理使用技能
	    private void HandleOperationSkill(int iSkillType)
	    {
            // The checks run in a fixed order: fast-match room, skill not owned, max bet below 10,
            // then the player node's usability result. The first failure shows its message and
            // stops.
            string content = string.Empty;
            // Falls back to the global parameters when Start has not cached them yet.
            BY_GameGlobalParam tem_globalParams = globalParams;
            if (tem_globalParams == null)
                tem_globalParams = PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam;

	        //是否处于快速赛
            if (tem_globalParams.m_bIsFastMatchRoom)
            {
                content = TextLib.GetText("alert_102");
                InsideMsgUtil.SendInsideMsg("tipsShow", content, tem_globalParams.m_strFishChildKey);
                return;
            }

	        //是否已经获得技能
	        if (iSkillType <= 0)
	        {
                // The alert text depends on which skill button was pressed. Its confirm button
                // opens the VIP panel.
                if (m_iLastPropClick == BY_OperationPanel.index_PropOpItem_Violent)
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_103"), null, ShowVipPanel, true, null, 10, null, 0);
                else
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_104"), null, ShowVipPanel, true, null, 10, null, 0);
	            return;
	        }

            //金币是否大于一定值，防止玩家购买技能后破产
            if (playerNode.m_iCurMaxBetValue < 10)
            {
                content = TextLib.GetText("alert_105");
                InsideMsgUtil.SendInsideMsg("tipsShow", content, tem_globalParams.m_strFishChildKey);
                return;
            }

	        //判断能否能使用
            switch (playerNode.JudgeUseSkill(iSkillType, ref content))
	        {
                case 1:
                case 2:
                    InsideMsgUtil.SendInsideMsg("tipsShow", content, tem_globalParams.m_strFishChildKey);
                    break;
                case 3:
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_018"), null, ShowChargeGemPanel, true, null, 10, null, 0);
                    break;
                default:
                    //显示提示窗口
		            if (IsShowBuyTip(iSkillType))
		            {
                        string temContent = string.Empty;
		                // The prompt text includes the price shown on the button. If the stored
		                // index is neither skill, the method returns with no alert and no
		                // purchase.
		                if (m_iLastPropClick == BY_OperationPanel.index_PropOpItem_Violent)
                            temContent += TextLib.GetText("alert_106", labArr_PropPrice[m_iLastPropClick].text);
                        else if (m_iLastPropClick == BY_OperationPanel.index_PropOpItem_Avatar)
                            temContent += TextLib.GetText("alert_107", labArr_PropPrice[m_iLastPropClick].text);
		                else
		                    return;
		                
		                // Confirming calls ConfirmBuyProp. The extra callback saves the "don't ask
		                // again" choice for the stored index.
		                BY_AlertPanel.m_instance.Display(temContent, null, ConfirmBuyProp, true, null, 10, null, true, OnSelectNoTipAgain);
		            }
		            else
		            {
		                ConfirmBuyProp();
		            }
		            break;
            }
	    }

        public void ShowVipPanel()
        {
            // Used as an alert confirm callback by several failure branches.
            UIManager.OpenUI("132", UI_Vip.openByUIButtom, 0f, 0f);
        }

		//使用道具
		public void HandleOperationProp(int iPropId)
		{

			string strContent = string.Empty;
			// Result 0 uses an owned prop, 1 goes to the buy path, 2 shows strContent, 3 returns
			// without any sound, and 4 offers the VIP panel. Other values only play the sound.
			int iRes = playerNode.JudgeUseProp(iPropId, ref strContent);
			if (CPrint.isPrint)Debug.Log("BY_OperationPanel HandleOperationProp() iResult=" + iRes + ",content=" + strContent);
			switch (iRes)
			{
				case 0:
					playerNode.UseProp(iPropId);
					break;
				case 1:
					HandleBuyProp(iPropId);
					break;
				case 2:
					if (globalParams == null)
						globalParams = PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam;
					InsideMsgUtil.SendInsideMsg("tipsShow", strContent, globalParams.m_strFishChildKey);
					break;
				case 3:
					return;
				case 4:
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_108"), null, ShowVipPanel, true, null, 10, null, 0);
					break;
			}

			// The button sound plays after every result except 3.
			MusicManage.PlayMusicByNum("by_btn_1");
		}

		//购买道具
		private void HandleBuyProp(int iPropId)
		{
			//金币是否大于一定值，防止玩家购买技能后破产
            string strContent = string.Empty;
            // The buy path stops when the player's max bet value is below 10.
            if (playerNode.m_iCurMaxBetValue < 10)
			{
                strContent = TextLib.GetText("alert_109");
                if (globalParams == null)
                    globalParams = PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam;
                InsideMsgUtil.SendInsideMsg("tipsShow", strContent, globalParams.m_strFishChildKey);
                return;
			}

            //是否可以购买道具
            var iRes = playerNode.JudgeBuyProp(iPropId, ref strContent);
            switch (iRes)
			{
				case 0:	//是否显示购买提示
					if (IsShowBuyTip(iPropId))
					{
                        // Price and name fill the confirmation text. ConfirmBuyProp later works
                        // out the prop from m_iLastPropClick, not from iPropId, so the caller must
                        // have come through OnClick.
                        int iBuyPrice = BY_ShopProfiles.GetSysBuyAttri(iPropId).m_iBuyPrice;
                        string strPropName = BY_PropManage.GetPropDes(iPropId).GetPropName();
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_243", iBuyPrice, strPropName), null, ConfirmBuyProp, true, null, 10, null, true, OnSelectNoTipAgain);
					}
					else
					{
						ConfirmBuyProp();
					}
					break;
				case 1:
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_018"), null, ShowChargeGemPanel, true, null, 10, null, 0);
					break;
				case 2:
                    if (globalParams == null)
                        globalParams = PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam;
                    InsideMsgUtil.SendInsideMsg("tipsShow", strContent, globalParams.m_strFishChildKey);
					break;
			}
		}
        //Alert窗口使用调用
        public void ShowChargeGemPanel()
        {
            // Used as an alert confirm callback when the player lacks gems.
            UI_PayWait.ShowRedGemCharge();
        }

        //确认购买道具
		private void ConfirmBuyProp()
		{
            // Nothing happens without an accepted click, for example when an alert callback fires
            // after OnClick rejected a later press.
            if (m_iLastPropClick < 0)
                return;

            //道具
            int iPropId = propNumArr[m_iLastPropClick];
            // Prop slots buy through BuyProp. Skill slots send UseSkillReq for the skill id the
            // player currently holds.
            if (iPropId > 0)
            {
                playerNode.BuyProp(iPropId);
            }
            //技能
            else
            {
                if (m_iLastPropClick == BY_OperationPanel.index_PropOpItem_Violent)
                    playerNode.UseSkillReq(playerNode.GetViolent());
                else if (m_iLastPropClick == BY_OperationPanel.index_PropOpItem_Avatar)
                    playerNode.UseSkillReq(playerNode.GetAvatar());

                // Only the skill branch plays the sound here. The prop branch already played it in
                // HandleOperationProp.
                MusicManage.PlayMusicByNum("by_btn_1");

                //隐藏暴击引导
                HideTip(2);
            }
		}
        #endregion

        #region 更新
		//更新道具CD
		public void UpdatePropCdTime(int iPropId)
		{
			// Sets the full configured cooldown for the given prop, which UpdateFiveMs then counts
			// down. Ids outside the four props are ignored.
			switch (iPropId)
			{
				case 310:	//锁定鱼
                    m_arrPropCdTime[BY_OperationPanel.index_PropOpItem_LockFish] = BY_PropManage.GetPropUseCDTime(iPropId);
					break;
				case 309:	//寒冰
                    m_arrPropCdTime[BY_OperationPanel.index_PropOpItem_Ice] = BY_PropManage.GetPropUseCDTime(iPropId);
					break;
				case 364:	//葫芦
                    m_arrPropCdTime[BY_OperationPanel.index_PropOpItem_Cucurbit] = BY_PropManage.GetPropUseCDTime(iPropId);
					break;
				case 368:	//炸弹
                    m_arrPropCdTime[BY_OperationPanel.index_PropOpItem_Nbomb] = BY_PropManage.GetPropUseCDTime(iPropId);
					break;
			}
		}

		//更新技能CD
		public void UpdateSkillCdTime(int iSkillType)
		{
			// Both levels of a skill share one button, and each uses its own level's configured
			// cooldown.
			switch (iSkillType)
			{
                case 106:	//暴击
                case 107:
					m_arrPropCdTime[BY_OperationPanel.index_PropOpItem_Violent] = BY_SkillProfiles.GetActiveSkillAttri(iSkillType).m_iCdTime;
					break;
                case 104:	//替身
                case 105:
                    m_arrPropCdTime[BY_OperationPanel.index_PropOpItem_Avatar] = BY_SkillProfiles.GetActiveSkillAttri(iSkillType).m_iCdTime;
					break;
			}
		}

		//更新道具数量
		public void UpdatePropNum()
		{
            if (globalParams == null)
                globalParams = PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam;

			for (int i = 0; i < btnArr_Prop.Count; i++)
			{
				// Skill slots carry prop id 0, so this loop handles only indices 0, 1, 2 and 5.
				int tempPropId = propNumArr[i];
				if (tempPropId <= 0)
					continue;

				PropInfoDef tempProp = playerNode.GetPropIDInfo(tempPropId);
                // A missing record and a count of 0 are treated alike: the count is hidden, and
                // either the price or the cooldown mask is shown.
                if (tempProp == null || tempProp.iPropNum == 0)
				{
                    labArr_PropCount[i].gameObject.SetActive(false);

                    // With no cooldown running, the buy price is shown and the mask is cleared.
                    // The gourd's second mask is cleared too.
                    if (m_arrPropCdTime[i] == 0)
                    {
                        sprArr_PropPrice[i].gameObject.SetActive(true);
                        labArr_PropPrice[i].gameObject.SetActive(true);
                        m_lisMask[i].gameObject.SetActive(false);
                        if (i == 2)//葫芦
                        {
                            prop_3_mask_2.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        sprArr_PropPrice[i].gameObject.SetActive(false);
                        labArr_PropPrice[i].gameObject.SetActive(false);
                        //葫芦：快速赛比较特殊
                        if (i == 2)
                        {
                            if (globalParams.m_bIsFastMatchRoom)
                                prop_3_mask_2.gameObject.SetActive(true);
                            else
                                m_lisMask[i].gameObject.SetActive(true);
                        }
                        else
                            m_lisMask[i].gameObject.SetActive(true);
                    }
				}
				else
				{
                    // When the prop is owned, its count replaces the price. Masks are left for
                    // UpdateFiveMs to set.
                    labArr_PropCount[i].text = tempProp.iPropNum.ToString();
                    labArr_PropCount[i].gameObject.SetActive(true);

                    sprArr_PropPrice[i].gameObject.SetActive(false);
                    labArr_PropPrice[i].gameObject.SetActive(false);
				}
			}
		}

		//每50毫秒调用一次
		private void UpdateFiveMs()
		{
			// The first pass only decrements. A value can drop below 0 (30 becomes -20), and every
			// check treats any value at or below 0 as finished.
			for (int i = 0; i < m_arrPropCdTime.Length; i++)
			{
				if (m_arrPropCdTime[i] > 0)
				{
					//锁定鱼CD是否暂停
                    bool bIsPausePropCdTime = false;
                    // Only the lock-fish cooldown can be frozen, and BY_PlaneInfoPanel decides
                    // when.
                    if (i == index_PropOpItem_LockFish)
                        if (BY_PlaneInfoPanel.instance.IsPausePropCdTime(i))
                            bIsPausePropCdTime = true;
					
				    if (!bIsPausePropCdTime)
						m_arrPropCdTime[i] -= propCdTime_Change;
				}
			}

            if (globalParams == null)
                globalParams = PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam;
			for (int i = 0; i < m_arrPropCdTime.Length; i++)
            {
                //更新道具数量
                UpdatePropNum();
				//是否遮罩
				if (m_arrPropCdTime[i] <= 0)
				{
					m_lisMask[i].gameObject.SetActive(false);
					//葫芦处理
					if (globalParams.m_bIsFastMatchRoom && i == 2)
					{
						prop_3_mask_2.gameObject.SetActive(false);
					}
				}
				else
				{
					//葫芦处理
					if (i == 2)
					{
						if (globalParams.m_bIsFastMatchRoom)
							prop_3_mask_2.gameObject.SetActive(true);
						else
							m_lisMask[i].gameObject.SetActive(true);
					}
					else
						m_lisMask[i].gameObject.SetActive(true);

					switch (i)
					{
						case 0:
                            // The fill is the fraction of cooldown left. For example, 1500 left of
                            // 3000 gives 0.5, so half the button stays covered.
                            m_lisMask[i].fillAmount = (float)m_arrPropCdTime[i] / (float)BY_PropManage.GetPropUseCDTime(310);
							break;
						case 1:
                            m_lisMask[i].fillAmount = (float)m_arrPropCdTime[i] / (float)BY_PropManage.GetPropUseCDTime(309);
							break;
						case 2:
							//葫芦处理
							if (globalParams.m_bIsFastMatchRoom)
							{
                                prop_3_mask_2.fillAmount = (float)m_arrPropCdTime[i] / (float)BY_PropManage.GetPropUseCDTime(364);
							}
							else
							{
                                m_lisMask[i].fillAmount = (float)m_arrPropCdTime[i] / (float)BY_PropManage.GetPropUseCDTime(364);
							}
							break;
						case 3:
                            // The skill fills divide by the cooldown of the player's current skill
                            // level. A level change while a cooldown runs changes the ratio.
                            m_lisMask[i].fillAmount = (float)m_arrPropCdTime[i] / (float)BY_SkillProfiles.GetActiveSkillAttri(playerNode.GetViolent()).m_iCdTime;
							break;
						case 4:
                            m_lisMask[i].fillAmount = (float)m_arrPropCdTime[i] / (float)BY_SkillProfiles.GetActiveSkillAttri(playerNode.GetAvatar()).m_iCdTime;
							break;
						case 5:
                            m_lisMask[i].fillAmount = (float)m_arrPropCdTime[i] / (float)BY_PropManage.GetPropUseCDTime(368);
							break;
					}
				}
			}
		}
        #endregion

        #region 提示引导条相关
        //提示当前能做什么
        private void CheckTip()
        {
            if (globalParams == null)
                globalParams = PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam;
            // No hints appear in ROOM_TIYAN rooms.
            if (globalParams.m_iRoomType == BY_GlobalData.SERVER_ROOM_TYPE.ROOM_TIYAN)
                return;

			//获取比赛状态
            int iMatchState = BY_UIMediator.Instance.m_matchPanel.GetCurMatchState();

			// The hints are checked in priority order: match, violent, gem award, lock fish. Each
			// of the first three fires at most once per day. When none applies, the current tip is
			// kept.
			int iNeedShow = 0;
			//检查游戏状态
			if (iMatchState == 1 && !m_bAlreadyTipMatch && playerNode.m_iCurMaxBetValue >= 100)
			{
				//非晚会活动炮弹界面
				if(!UI_FastMatchSignUp.isFishSceneBigAwardMatchBtnAsFastMatchAlertBtn)
					iNeedShow = 1;	//比赛提示
			}
			else if(iMatchState == 2 && !m_bAlreadyTipViolent	//比赛未获得优势，提示暴击卡优势
                        && playerNode.GetViolent() != 0 && playerNode.m_iMatchSignUpCount < 2 && playerNode.m_iIntegral >= BY_SkillProfiles.GetActiveSkillAttri(playerNode.GetViolent()).m_iPrice//有暴击筹码
                        && !playerNode.m_dicLogicGunStatus.ContainsKey((int)fish.BulletType.Violent2) && !playerNode.m_dicLogicGunStatus.ContainsKey((int)fish.BulletType.Violent3)//暴击没使用过
                        && globalParams.m_iRoomType == BY_GlobalData.SERVER_ROOM_TYPE.ROOM_MATCH)//不快速赛
			{
				// The violent hint needs match state 2 and no violent hint today. The player must
				// own a violent skill, have signed up fewer than 2 times, have at least the
				// skill's price in integral points, and have neither violent bullet status active.
				// The room must be ROOM_MATCH.
				iNeedShow = 2;	//暴击提示
			}
			//比赛积分满足钻石奖励基础积分且未达到钻石关
			else if(iMatchState == 2 && !m_bAlreadyTipMatchGemAward
                    && playerNode.m_iMatchCurPoint >= 1500 && playerNode.m_iMatchHighestPoint < 3000&& playerNode.m_iMatchCurPoint < 3000 
                    && globalParams.m_iRoomType == BY_GlobalData.SERVER_ROOM_TYPE.ROOM_MATCH)//不快速赛
			{
				// The gem hint needs match state 2 in ROOM_MATCH, and current points from 1500 up
				// to but not including 3000. The highest points must also be below 3000.
				iNeedShow = 4;	//钻石奖励提示
			}
			//锁定鱼未获得
			else if (!m_bAlreadyTipLock && labArr_PropCount[0].gameObject.activeSelf && m_arrPropCdTime[0] <= 0 	//锁定鱼存在 无CD
				&& m_iCurTipStatus == 0)	//当前无提示
			{
				// The lock-fish hint needs a visible count label (the prop is owned), no lock-fish
				// cooldown and no other tip showing.
				iNeedShow = 3;	//锁定鱼提示
			}
			else
				iNeedShow = m_iCurTipStatus;

			// When the status is unchanged nothing is rebuilt, so each tip is set up only once
			// while it stays current.
			if (iNeedShow == m_iCurTipStatus)
				return;
			
			switch (iNeedShow)
			{
				case 0:	//无提示
					HideTip();
					break;
				case 1:	//比赛提示
                    if (BY_GlobalData.g_bIsNewer || (UI_ModeSelect.self != null && UI_ModeSelect.self.modeLockState [1] == true))
                    {
						// This returns before m_iCurTipStatus is updated, so the match hint is
						// checked again on the next 5 s tick.
						return; //新用户不提示
                    }

					tip_lab.text = "参加[ffff00]大奖赛[-]，千元大奖等你拿";	//引导去比赛

					tip_obj.transform.localPosition = new Vector3(-815f, -550f, 0f);
					tip_obj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
					tip_obj.alpha = 1f;
					GameTools.SetPicUISprite(tip_bg_spr, "by_mfcj_kuang");	//背景
					tm_Arrow.gameObject.SetActive(true);
					tm_Circle.gameObject.SetActive(false);
					tm_Arrow.localRotation = Quaternion.Euler(0f, 0f, 180f);
					tm_Arrow.transform.localPosition = new Vector3(-206f, 1.5f, 0f);
					spr_Arrow.gameObject.SetActive(true);
					spr_yingdao_shou.gameObject.SetActive(false);
					go_Eff_Shou.SetActive(false);
					go_Eff_Shou_B.SetActive(false);
					tip_lab_Bg.transform.localPosition = new Vector3(0f, 0f, 0f);
					tip_lab_Bg.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

					m_bAlreadyTipMatch = true;
					// Saving the day-of-year keeps Init and this method from showing the match
					// hint again the same day, even after a restart.
					PlayerPrefs.SetInt("matchTipDate_" + playerNode.m_iUserID, System.DateTime.Now.DayOfYear);
					PlayerPrefs.Save();
					tip_obj.gameObject.SetActive(true);

					//让hide函数可用
					CancelInvoke("HideTip");
					// Cancelling first replaces any pending hide from an earlier tip. The
					// parameterless HideTip then hides this one after 15 s.
					Invoke("HideTip", 15f);
					break;

				case 2:	//暴击提示
                    if (playerNode.GetViolent() == 106)
					    tip_lab.text = "击杀鱼概率x2,比赛[ffff00]积分+40%[-]";
                    else
						tip_lab.text = "击杀鱼概率x3,比赛[ffff00]积分+60%[-]";

					// The tip is lined up vertically with the violent button and shows the hand
					// effect instead of the arrow.
					tip_obj.transform.localPosition = new Vector3(-395f, prop_4_btn.transform.localPosition.y, 0f);
					tip_obj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
					tip_obj.alpha = 1f;
					GameTools.SetPicUISprite(tip_bg_spr, "by_mfcj_kuang");	//背景
					tm_Arrow.gameObject.SetActive(true);
					tm_Circle.gameObject.SetActive(false);
					tm_Arrow.localRotation = Quaternion.Euler(0f, 0f, 0f);
					tm_Arrow.transform.localPosition = new Vector3(218f, 1.5f, 0f);
					spr_Arrow.gameObject.SetActive(false);
					spr_yingdao_shou.gameObject.SetActive(true);
					go_Eff_Shou.SetActive(true);
					go_Eff_Shou_B.SetActive(false);
					tip_lab_Bg.transform.localPosition = new Vector3(0f, 0f, 0f);
					tip_lab_Bg.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

					m_bAlreadyTipViolent = true;
					// Same daily persistence as the match hint, under its own key. It hides after
					// 25 s.
					PlayerPrefs.SetInt("matchViolentTip_" + playerNode.m_iUserID, System.DateTime.Now.DayOfYear);
					PlayerPrefs.Save();
					tip_obj.gameObject.SetActive(true);

					//让hide函数可用
					CancelInvoke("HideTip");
					Invoke("HideTip", 25);
					break;
				case 3:	//锁定鱼提示
					tip_lab.text = TextLib.GetText("alert_279");

					tm_Arrow.gameObject.SetActive(true);
					tm_Circle.gameObject.SetActive(false);

                    //横屏下需要调整提示位置
                    Transform tm_parent = this.gameObject.transform.parent;
                    // Horizontal correction for the scaled parent. For example, x 100 and scale
                    // 0.8 give 100 × 0.2 = 20. The vertical part is the same scale shift that Init
                    // applied to the lock-fish button.
                    float temLeft = tm_parent.transform.localPosition.x * (1 - tm_parent.transform.localScale.x);
                    float temBottom = 720.0f / base.transform.parent.localScale.y - 720.0f;

                    tip_obj.transform.localPosition = new Vector3(-534f - temLeft, -327f - temBottom, 0f);
					// The whole tip is rotated 270 degrees and the label background is rotated
					// back 90 degrees, so the tip lies along the button column while its text
					// still reads upright.
					tip_obj.transform.localRotation = Quaternion.Euler(0f, 0f, 270f);
					tip_obj.alpha = 1f;
					GameTools.SetPicUISprite(tip_bg_spr, "by_mfcj_kuang");	//背景
					tm_Arrow.localRotation = Quaternion.Euler(0f, 0f, 0f);
					tm_Arrow.transform.localPosition = new Vector3(218f, 1.5f, 0f);
					spr_Arrow.gameObject.SetActive(false);
					spr_yingdao_shou.gameObject.SetActive(true);
					go_Eff_Shou.SetActive(false);
					go_Eff_Shou_B.SetActive(true);
					tip_lab_Bg.transform.localPosition = new Vector3(140f, 0f, 0f);
					tip_lab_Bg.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);

					//让 锁定函数不hide
					CancelInvoke("HideTip");
					tip_obj.gameObject.SetActive(true);
					break;

				case 4:
					//钻石提示
					tip_lab.text = "积分达到" + 3000 + "即可获得[ffff00]" + BY_MatchProfiles.GetMatchConf().m_iRedGemAward + "钻石[-]";

					tip_obj.transform.localPosition = new Vector3(-600f, -450f, 0f);
					tip_obj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
					tip_obj.alpha = 1f;
					GameTools.SetPicUISprite(tip_bg_spr, "by_mfcj_kuang");	//背景
					tm_Arrow.gameObject.SetActive(true);
					tm_Circle.gameObject.SetActive(false);
					tm_Arrow.localRotation = Quaternion.Euler(0f, 0f, -90f);
					tm_Arrow.transform.localPosition = new Vector3(0f, -55f, 0f);
					spr_Arrow.gameObject.SetActive(false);
					spr_yingdao_shou.gameObject.SetActive(true);
					go_Eff_Shou.SetActive(true);
					go_Eff_Shou_B.SetActive(false);
					tip_lab_Bg.transform.localPosition = new Vector3(0f, 0f, 0f);
					tip_lab_Bg.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

					m_bAlreadyTipMatchGemAward = true;
					// Same daily persistence under its own key. The tip hides after 10 s.
					PlayerPrefs.SetInt("matchRedGemAwardTip_" + playerNode.m_iUserID, System.DateTime.Now.DayOfYear);
					PlayerPrefs.Save();
					tip_obj.gameObject.SetActive(true);

					//让hide函数可用
					CancelInvoke("HideTip");
					Invoke("HideTip", 10);
					break;
				default:
					break;
			}
			// The status is recorded only after a successful switch. An early return inside a case
			// leaves it unchanged.
			m_iCurTipStatus = iNeedShow;
		}

		private void NewerGuide(bool bIsShow)
		{
			if (bIsShow)
			{
				// The guide places the circle over the player's own seat marker and shows no text
				// panel.
				tip_lab.text = TextLib.GetText("alert_542");

				//提示
				int iMySeatIndex = (PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode).m_iDisplayPos;
				Vector3 temPos = BY_PlaneInfoPanel.instance.m_weizhi[iMySeatIndex].gameObject.transform.localPosition;
				//减去父容器偏移量
				temPos -= new Vector3(base.transform.parent.localPosition.x / base.transform.parent.localScale.x,
                        base.transform.parent.localPosition.y / base.transform.parent.localScale.y,
                        base.transform.parent.localPosition.z);
				//减去自身偏移量进行调整
				temPos -= tip_obj.transform.FindChild("tm_Circle").localPosition;
				temPos -= tip_obj.transform.FindChild("tm_Circle/weizhi_myself").localPosition;
				tip_obj.transform.localPosition = temPos;
				tip_obj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
				tip_obj.alpha = 1f;
				GameTools.SetPicUISprite(tip_bg_spr, "by_mfcj_kuang");	//背景
				GameTools.SetPicUITexture(circle_spr_zi, "weizhi_2", true);
				tm_Arrow.localRotation = Quaternion.Euler(0f, 0f, -90f);
				tm_Arrow.transform.localPosition = new Vector3(0f, -55f, 0f);
				spr_Arrow.gameObject.SetActive(true);
				spr_yingdao_shou.gameObject.SetActive(false);
				go_Eff_Shou.SetActive(false);
				tip_obj.gameObject.SetActive(true);
				tm_Arrow.gameObject.SetActive(false);
				tm_Circle.gameObject.SetActive(true);
				// The label background is moved far to the side, out of view, and the arrow is
				// hidden, so only the circle shows.
				tip_lab_Bg.transform.localPosition = new Vector3(20000f, 0f, 0f);
				tip_lab_Bg.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

                //根据房间类型弹出相应界面
                if ((PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam).m_iRoomType == BY_GlobalData.SERVER_ROOM_TYPE.ROOM_TIYAN)
                {
                    // In ROOM_TIYAN rooms, the lock-fish and ice button positions are passed to UI
                    // "206" after adding the parent's scaled offset.
                    Vector3 temOffset = new Vector3(base.transform.parent.localPosition.x / base.transform.parent.localScale.x,
                        base.transform.parent.localPosition.y / base.transform.parent.localScale.y);
                    UIManager.OpenUI("206",
                        new object[] { prop_1_btn.gameObject.transform.localPosition + temOffset, prop_2_btn.gameObject.transform.localPosition + temOffset }, 0f, 0f);
                }


                // Sends record 165 when the guide is shown. Record 167 is sent when it ends.
                BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, 165);
			}
			else if (!m_bIsAlredayStopNewerGuide)
			{
				HideTip(0);

                //定时检查提示
				CancelInvoke("CheckTip");
				// Timed hints start only after the guide ends, with the same 15 s delay and 5 s
				// repeat as Init.
				InvokeRepeating("CheckTip", 15f, 5f);
                BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, 167);

                m_bIsAlredayStopNewerGuide = true;
			}
		}

		public void HideTip()
		{
			// This is the target of Invoke("HideTip"). Cancelling stops a duplicate call, and
			// status 0 hides whatever tip is showing.
			CancelInvoke("HideTip");
			HideTip(0);
		}

        //当外部存在处理某种提示的事件时，展示提示时有可能使提示不能正确显示只能进行隐藏
		public void HideTip(int iHideStatus)
		{
			//重置这几个提示的已显示
			if (iHideStatus == 2 || iHideStatus == 3)
				m_bAlreadyTipLock = true;

			//只隐藏当前显示的提示
			if (iHideStatus != 0 && iHideStatus != m_iCurTipStatus)
			{
                //隐藏暴击提示时也可隐藏锁定鱼提示
                if (iHideStatus == 2 && m_iCurTipStatus == 3)
                {
                }
                else
				    return;
			}

			// A visible tip fades out, and UnActiveTip deactivates it when the fade ends. An
			// already transparent tip is deactivated at once.
			if (tip_obj.gameObject.activeSelf)
			{
				if (tip_obj.alpha != 0)
				{
					// This expects tip_obj to have a TweenAlpha, and reuses it with fresh from/to
					// values on every hide.
					TweenAlpha twA = tip_obj.gameObject.GetComponent<TweenAlpha>();
					twA.from = 1f;
					twA.to = 0f;
					twA.ResetToBeginning();
					twA.PlayForward();
					twA.eventReceiver = this.gameObject;
					twA.callWhenFinished = "UnActiveTip";
				}
				else
				{
					UnActiveTip();
				}
			}
			// The status is reset even when the tip object was already inactive, so CheckTip may
			// show a new tip on its next tick.
			m_iCurTipStatus = 0;
		}

		public void UnActiveTip()
		{
			// Called by name as the fade's finish callback, so renaming it breaks the fade-out.
			tip_obj.gameObject.SetActive(false);
		}

        /// <summary>
        /// 是否显示购买提示
        /// </summary>
        /// <returns></returns>
        private bool IsShowBuyTip(int iPropType)
        {
            // Maps a prop id, or the player's current skill id, to its button's prompt flag.
            // Unknown ids return true, so they always prompt.
            if (iPropType == 310)
            {
                return m_bShowBuyPropTip[0];
            }
            else if (iPropType == 309)
            {
                return m_bShowBuyPropTip[1];
            }
            else if (iPropType == 364)
            {
                return m_bShowBuyPropTip[2];
            }
            else if (iPropType == playerNode.GetViolent())
            {
                return m_bShowBuyPropTip[3];
            }
            else if (iPropType == playerNode.GetAvatar())
            {
                return m_bShowBuyPropTip[4];
            }
            else if (iPropType == 368)
            {
                return m_bShowBuyPropTip[5];
            }

            return true;
        }

        //不再提示
        public void OnSelectNoTipAgain()
        {
            // A click that OnClick rejected leaves -1 here, and then nothing is saved.
            if (m_iLastPropClick < 0)
                return;

            m_bShowBuyPropTip[m_iLastPropClick] = false;
            // This uses the same key format that Init reads, so the choice lasts across sessions
            // for this user and button.
            PlayerPrefs.SetInt("NoTipAgainforBuyPorp" + m_iLastPropClick + playerNode.m_iUserID, 1);
            PlayerPrefs.Save();
        }
        #endregion

        //vip 升级
        public void OnVipLevUp()
        {
            // Skill locks and level badges, and the bomb unlock (VIP 2 or higher), are refreshed
            // together after a VIP level change.
            RefreshSkill();
            CheckNBomberShow();
        }

        //刷新技能信息
		private void RefreshSkill()
        {
			//暴击
			bool isLock = false;
			if(globalParams == null)
				globalParams = PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam;
            // A skill id of 0 means the skill is not owned. Fast-match rooms lock the skill even
            // when it is owned. A locked button shows the lock and hides the price and level
            // badges.
            if (playerNode.GetViolent() == 0 || globalParams.m_bIsFastMatchRoom)
				isLock = true;
			sprArr_PropLock[index_PropOpItem_Violent].gameObject.SetActive(isLock);
			sprArr_PropPrice[index_PropOpItem_Violent].gameObject.SetActive(!isLock);
			if (isLock)	//不存在 锁定或等级图片隐藏
			{
				sprArr_PropLv1[index_PropOpItem_Violent].gameObject.SetActive(false);
				sprArr_PropLv2[index_PropOpItem_Violent].gameObject.SetActive(false);
			}
			else
			{
                // Ids 106 and 107 select the first or second level badge. Any other id leaves both
                // badges as they were, but the price text still updates.
                switch (playerNode.GetViolent())
				{
                    case 106:	//双倍暴击
						sprArr_PropLv1[index_PropOpItem_Violent].gameObject.SetActive(true);
						sprArr_PropLv2[index_PropOpItem_Violent].gameObject.SetActive(false);
						break;
                    case 107:	//三倍暴击
						sprArr_PropLv1[index_PropOpItem_Violent].gameObject.SetActive(false);
						sprArr_PropLv2[index_PropOpItem_Violent].gameObject.SetActive(true);
						break;
				}
                labArr_PropPrice[index_PropOpItem_Violent].text = BY_SkillProfiles.GetActiveSkillAttri(playerNode.GetViolent()).m_iPrice.ToString();
			}

            //替身
			isLock = false;
            if (playerNode.GetAvatar() == 0 || globalParams.m_bIsFastMatchRoom)
				isLock = true;
			sprArr_PropLock[index_PropOpItem_Avatar].gameObject.SetActive(isLock);
			sprArr_PropPrice[index_PropOpItem_Avatar].gameObject.SetActive(!isLock);
			if (isLock)	//不存在 锁定或等级图片隐藏
			{
				sprArr_PropLv1[index_PropOpItem_Avatar].gameObject.SetActive(false);
				sprArr_PropLv2[index_PropOpItem_Avatar].gameObject.SetActive(false);
			}
			else
			{
                // Ids 104 and 105 select the avatar's first or second level badge, just as the
                // violent skill does above.
                switch (playerNode.GetAvatar())
				{
                    case 104:	//替身等级1
						sprArr_PropLv1[index_PropOpItem_Avatar].gameObject.SetActive(true);
						sprArr_PropLv2[index_PropOpItem_Avatar].gameObject.SetActive(false);
						break;
                    case 105:	//替身等级2
						sprArr_PropLv1[index_PropOpItem_Avatar].gameObject.SetActive(false);
						sprArr_PropLv2[index_PropOpItem_Avatar].gameObject.SetActive(true);
						break;
				}
                labArr_PropPrice[index_PropOpItem_Avatar].text = BY_SkillProfiles.GetActiveSkillAttri(playerNode.GetAvatar()).m_iPrice.ToString();
			}
		}

        //炸弹按钮显示
        public void CheckNBomberShow()
        {
            if (globalParams == null)
                globalParams = PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam;
            //房间不同显示不同道具
            if (globalParams.m_bIsMatchRoom || globalParams.m_bIsFastMatchRoom)
            {
                btnArr_Prop[index_PropOpItem_Nbomb].gameObject.SetActive(false);
            }
            else
            {
                btnArr_Prop[index_PropOpItem_Nbomb].gameObject.SetActive(true);
                //道具数量
                int iTemPropNum = playerNode.GetPropNum(368);
                labArr_PropCount[index_PropOpItem_Nbomb].text = iTemPropNum.ToString();
                //是否解锁
                if (playerNode.m_iVipLev >= 2)
                {
                    sprArr_PropLock[index_PropOpItem_Nbomb].gameObject.SetActive(false);
                    labArr_PropPrice[index_PropOpItem_Nbomb].text = BY_ShopProfiles.GetSysBuyAttri(368).m_iBuyPrice.ToString();
                    labArr_PropPrice[index_PropOpItem_Nbomb].gameObject.SetActive(iTemPropNum <= 0);
                }
                else
                {
                    sprArr_PropLock[index_PropOpItem_Nbomb].gameObject.SetActive(true);
                    sprArr_PropPrice[index_PropOpItem_Nbomb].gameObject.SetActive(false);
                }
                labArr_PropCount[index_PropOpItem_Nbomb].gameObject.SetActive(iTemPropNum > 0);
            }
            //特殊房间隐藏道具
            btnArr_Prop[index_PropOpItem_Ice].gameObject.SetActive(!globalParams.m_bIsFastMatchRoom);
            btnArr_Prop[index_PropOpItem_Violent].gameObject.SetActive(!globalParams.m_bIsFastMatchRoom);
            btnArr_Prop[index_PropOpItem_Avatar].gameObject.SetActive(!globalParams.m_bIsFastMatchRoom);
            //快速赛中葫芦显示为发射界面
            if (globalParams.m_bIsFastMatchRoom)
            {
                // In fast-match rooms the gourd takes the hidden ice button's position and
                // switches to its alternate image, which pairs with prop_3_mask_2 in the cooldown
                // code.
                btnArr_Prop[index_PropOpItem_Cucurbit].transform.localPosition = btnArr_Prop[index_PropOpItem_Ice].transform.localPosition;
                spr_Prop3_2.gameObject.SetActive(true);
                spr_Prop3.gameObject.SetActive(false);
            }
            else
            {
                btnArr_Prop[index_PropOpItem_Cucurbit].transform.localPosition = posInit_Btn_3;
                spr_Prop3_2.gameObject.SetActive(false);
                spr_Prop3.gameObject.SetActive(true);
            }

            //体验场时暴击、替身和炸弹隐藏
            if (globalParams.m_iRoomType == BY_GlobalData.SERVER_ROOM_TYPE.ROOM_TIYAN)
            {
                btnArr_Prop[index_PropOpItem_Violent].gameObject.SetActive(false);
                btnArr_Prop[index_PropOpItem_Avatar].gameObject.SetActive(false);
                btnArr_Prop[index_PropOpItem_Nbomb].gameObject.SetActive(false);
            }
        }

        public bool GetPropFlyToPos(int playerSeatIndex, int propNum, ref Vector3 toPos)
        {
            // Only the local player's seat index has fly-in targets. Any other seat returns false
            // and leaves toPos unchanged.
            if (playerSeatIndex != PokerCommon.Util.GDUtil.myPlay.m_iTableNumExtra)
            {
                return false;
            }
            if (propNum == 310)
            {
                // The target is the button's local position plus a fixed (600, 360) offset. Only
                // the four prop ids get a target, and skills return false.
                toPos = btnArr_Prop[index_PropOpItem_LockFish].transform.localPosition + new Vector3(600, 360);
                return true;
            }
            if (propNum == 309)
            {
                toPos = btnArr_Prop[index_PropOpItem_Ice].transform.localPosition + new Vector3(600, 360);
                return true;
            }
            if (propNum == 364)
            {
                toPos = btnArr_Prop[index_PropOpItem_Cucurbit].transform.localPosition + new Vector3(600, 360);
                return true;
            }
            if (propNum == 368)
            {
                toPos = btnArr_Prop[index_PropOpItem_Nbomb].transform.localPosition + new Vector3(600, 360);
                return true;
            }
            return false;
        }
        public bool PropFlyToCountEff(int propNum)
        {
            // Maps the four prop ids to their button index. Skill ids and unknown ids keep -1 and
            // return false.
            int opeItemIndex = -1;
            if (propNum == 310)
            {
                opeItemIndex = index_PropOpItem_LockFish;
            }
            else if (propNum == 309)
            {
                opeItemIndex = index_PropOpItem_Ice;
            }
            else if (propNum == 364)
            {
                opeItemIndex = index_PropOpItem_Cucurbit;
            }
            else if (propNum == 368)
            {
                opeItemIndex = index_PropOpItem_Nbomb;
            }
            if (opeItemIndex >= 0)
            {
                // The saved start and end scales are written back, then the count-pop tween is
                // rewound and played once.
                twSArr_PropCount[opeItemIndex].from = startValue_TwS_PropCount;
                twSArr_PropCount[opeItemIndex].to = endValue_TwS_PropCount;
                twSArr_PropCount[opeItemIndex].ResetToBeginning();
                twSArr_PropCount[opeItemIndex].PlayForward();
                return true;
            }
            return false;
        }
    }
}
