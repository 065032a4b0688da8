/*
 * Shows the daily login reward panel: a row of seven daily rewards for the current week and a bar
 * of three continuous-login rewards, both built from EverydayLoginGiftData and the claimed-number
 * arrays on the player node. ShowUI reads the player state, works out the week phase and the
 * continuous-reward group, then Init, UpdateEveryDay and UpdateContinueDay build both views. It
 * then either shows the panel or closes it and opens the next UI when nothing is left to claim.
 * Claiming today's reward grants it locally and sets a flag that PlayLoginAwardAnim consumes.
 * Claiming a bar reward queues its index in a static list and sends a request; the static
 * HandleInfoRes takes that index, grants the award and refreshes through the static self instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using Happy_BuYus.Util;

namespace Happy_BuYu.Lobby
{
	public class UI_EverydayLoginGift : BY_BasePanel
	{
		
		private const string TAG = "UI_EverydayLoginGift ";
		/// <summary>
		/// Set in Awake and cleared in DestroyUI; HandleInfoRes updates the panel only while this
		/// is non-null.
		/// </summary>
		public static UI_EverydayLoginGift self;
		
		public UIButton btn_close;
		public UILabel lab_totalDay;
		public UIButton gain_btn;
		public UILabel lab_gain_word;
		public UISprite spr_iconClone;
		
		public UISprite spr_bar;
		public UISprite spr_barBg;
		public UISprite spr_upIcon;
		public UITexture tex_upTexture;
		public UILabel click_gain;

		private Transform[] barGoodsArr;
		/// <summary>
		/// Reusable clones of spr_iconClone, one per weekday slot, created on first use in
		/// UpdateEveryDay and kept across refreshes.
		/// </summary>
		private GameObject[] dayGoodsObjArr = new GameObject[7];

		string[] weekStrArr = {"Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday"};
		private GameObject collision;

		private BY_LbPlayerNode pLBPlayerNode;

		private int spr_barW = 766;
		private int openServerDay = 1;

		private int loginDay;
		private int awardPhase = 1;

		private int curGainNumDay = 4;
		private bool bTodayHaveGain;
		private int continueDay = 4;
		private int continuePhase = 1;

		/// <summary>
		/// Daily reward numbers already claimed; ShowUI replaces this with the player node's array,
		/// or with an empty array when that is null.
		/// </summary>
		private byte[] haveGainNumArr = {1,3,4};//已奖励天数_

		/// <summary>
		/// Continuous reward numbers already claimed; HandleInfoRes appends to it after each
		/// successful bar claim.
		/// </summary>
		private byte[] tHaveGainNumArr = {1,2,3};

		private EDLoginData curEDLoginData;
		private EDLoginData curEDLoginCData;

		private bool isOpen_First = false;

		string qihanlibaoStr;

 		public UISprite spr_title_libpic1;
 		public UISprite spr_bar_libpic2;
 		public UISprite spr_up_libpic;

		/// <summary>
		/// Indexed by BY_CenterServerManage.languageType, so only language values 0 to 3 have an x
		/// position for the total-day label.
		/// </summary>
		float[] arrDayPosX = { -239f, -239f, -158f, -265f };

		public UISprite spr_1;

		private bool isPlayLoginAwardAnim = false;
		private bool isShowTopAward = false;
		/// <summary>
		/// Bar reward indices waiting for a server reply; new ones go in at the front and
		/// HandleInfoRes consumes the front entry.
		/// </summary>
		private static List<int> sendGetCAwardList = new  List<int> ();
		private int showTopAwardCDay = 7;

		//下载图片
		string url = "https://images.example/images";
		private string downLoadTexName = string.Empty;

		private int topAwardNumId = 1501;
		private int topAwardDay = 7;

		/// <summary>
		/// Sequential layout keeps the header ahead of num in memory, in declared order, for the
		/// message sent with type 85.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class sendMsg
		{
			public PokerCommon.Model.Msg.LBMsgHeadDef msgHead = new PokerCommon.Model.Msg.LBMsgHeadDef();
			public int num;
		}

		public override void Awake()
		{
			self = this;
			
			base.Awake();
		}
		
		public override void HideUI()
		{
			
			base.HideUI();
			gameObject.SetActive(false);
		}
		
		public override void DestroyUI()
		{
			base.DestroyUI();
			self = null;
		}
		
		public override void ShowUI(object objEx)
		{
			base.ShowUI(objEx);

			GameTools.SetPicUISprite (spr_1, "zs_ui_24", true);

			url = BY_CenterServerManage.GetDownLoadImageUrl();
			qihanlibaoStr = TextLib.GetText("startgift_name");
			isOpen_First = true;

			LoginGameOpenUI.isForbidClick = true;

			collision = transform.FindChild("collision").gameObject;
			AddClick(collision);
			AddClick(spr_upIcon.gameObject);
			AddClick(click_gain.gameObject);

			pLBPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode;
			downLoadTexName = pLBPlayerNode.everydayLoginTopDownLoadTexName;
			sendGetCAwardList = new  List<int> ();

			// DayOfWeek gives Sunday as 0; mapping it to 7 makes Monday to Sunday run 1 to 7,
			// matching the weekStrArr order.
			int weekNum = (int)BY_GlobalData.GetServerDateTime ().DayOfWeek;
			if (weekNum == 0) { weekNum = 7; }

			curGainNumDay = pLBPlayerNode.m_iReceiveContinousLogin;//当天领取号
			continueDay = pLBPlayerNode.m_iContinousLoginDays;

			haveGainNumArr = pLBPlayerNode.everydayLoginDNumArr;
			tHaveGainNumArr = pLBPlayerNode.everydayLoginCNumArr;

			// True only when this is not the first login today and the player is not a newcomer,
			// meaning today's reward is treated as taken.
			bTodayHaveGain = pLBPlayerNode.m_iTodayFirstLogin == 1 || BY_GlobalData.g_bIsNewer ? false : true;

			if (haveGainNumArr == null) {
				haveGainNumArr = new byte[0];
			}

			if (tHaveGainNumArr == null) {
				tHaveGainNumArr = new byte[0];
			}

			loginDay = pLBPlayerNode.loginDay;

			// Groups daily numbers into weeks of seven: 1 to 7 give phase 0, 8 to 14 phase 1, so
			// 14 gives 14/7-1 = 1 and 15 gives 2.
			if (curGainNumDay > 0) {
				if (curGainNumDay % 7 == 0) {
					awardPhase = (curGainNumDay / 7) - 1;
				} else {
					awardPhase = curGainNumDay / 7;
				}
			} else {
				if (haveGainNumArr.Length <= 0) {
					awardPhase = 0;
				} else {
					if (haveGainNumArr [0] % 7 == 0) {
						awardPhase = (haveGainNumArr [0] / 7) -1;
					} else {
						awardPhase = haveGainNumArr [0] / 7;
					}
				}

				// With no server day, today's number is rebuilt from the phase and weekday, e.g.
				// phase 1 on Wednesday gives 1*7+3 = 10.
				curGainNumDay = awardPhase * 7 + weekNum;
			}
			// A claimed number of 0 yields 0/7-1 = -1, so the phase is clamped back to 0.
			if (awardPhase < 0) {
				awardPhase = 0;
			}
			// Continuous rewards come in groups of three; the group of the first unclaimed one is
			// shown, e.g. first unclaimed at index 4 gives group 1. If all are claimed the group
			// stays 0.
			continuePhase = 0;
			for (int i = 0; i < EverydayLoginGiftData.m_listEDLoginTDataAttri.Count; i++) {
				bool isGain = IsContinueDayIsGain ( EverydayLoginGiftData.m_listEDLoginTDataAttri[i] );
				if (!isGain) {
					continuePhase = i / 3;
					break;
				}
			}

			Transform lab_totalDay = transform.FindChild("spr_upIcon/lab_totalDay");
			lab_totalDay.localPosition = new Vector3(arrDayPosX[(int)BY_CenterServerManage.languageType], lab_totalDay.localPosition.y, lab_totalDay.localPosition.z);

			transform.FindChild("spr_upIcon/lab_totalDay/1").GetComponent<UILabel>().text = string.Empty;
			transform.FindChild("spr_upIcon/spr_awardname/spr_1").GetComponent<UISprite>();

			UILabel labNewLoginDay = transform.FindChild("spr_upIcon/lab_totalDay/2").GetComponent<UILabel>();
			labNewLoginDay.text = loginDay.ToString ();
			labNewLoginDay.alpha = 1;

			Init ();
			
			UpdateEveryDay ();
			UpdateContinueDay ();	

			// On the first open today, label 2 shows yesterday's count so PlayLoginAwardAnim can
			// later animate it up to loginDay.
			if (pLBPlayerNode.m_iTodayFirstLogin == 1 || BY_GlobalData.g_bIsNewer) {
				gameObject.SetActive(true);
                labNewLoginDay.text = (loginDay - 1).ToString();
			} else {//面板存在，进游戏时已领奖励
				// Today's reward is already taken; the panel stays open only if a reached but
				// unclaimed continuous reward exists in the current group.
				bool isAllDayGain = true;
				for (int i = 0; i < barGoodsArr.Length; i++) {
					EDLoginTData edLoginTData = EverydayLoginGiftData.m_listEDLoginTDataAttri[continuePhase * 3 + i];
					bool isGain = IsContinueDayIsGain ( edLoginTData );
					if (!isGain && continueDay >= edLoginTData.day) {
						isAllDayGain = false;
						break;
					}
				}

				// Nothing to claim, so the panel id "136" is destroyed and the login-open sequence
				// moves to its next UI.
				if (isAllDayGain) {
					UIManager.DestroyUI ("136");
					LoginGameOpenUI.OpenSortUI ();
				} else {
					btn_close.gameObject.SetActive (true);
					gain_btn.gameObject.SetActive (false);

					gameObject.SetActive (true);
				}
			}

			LabReadMoreFormLib ();
		}
		
		/// <summary>
		/// Looks up the three bar reward items only once and registers their clicks; later calls
		/// reuse them.
		/// </summary>
		private void Init(){
			
			if (barGoodsArr == null) {
				barGoodsArr = new Transform[3];
				barGoodsArr[0] = transform.FindChild ("spr_barBg/tf_bar_1");
				barGoodsArr[1] = transform.FindChild ("spr_barBg/tf_bar_2");
				barGoodsArr[2] = transform.FindChild ("spr_barBg/tf_bar_3");;
				
				AddClick(barGoodsArr[0].gameObject);
				AddClick(barGoodsArr[1].gameObject);
				AddClick(barGoodsArr[2].gameObject);
			}
		}

		private void UpdateEveryDay(){
			
			// The stored value is "serverTime,dayNumber"; a day number found there gets the
			// starter gift name on its slot.
			string str = PlayerPrefs.GetString (qihanlibaoStr + BY_GlobalData.m_iUserId, string.Empty);
			int day = 0;
			if (!string.IsNullOrEmpty (str)) {
				string[] strArr = Sdk.Tools.splitStr (str, ",");
				if (strArr != null && strArr.Length > 1) {
					long time = long.Parse (strArr [0]);
					// The age is compared in milliseconds against seven days (604,800,000); older
					// entries are cleared and saved.
					if (BY_GlobalData.GetServerTime () - time <= (7 * 24 * 3600 * 1000)) {
						day = int.Parse (strArr [1]);
					} else {
						PlayerPrefs.SetString (qihanlibaoStr + BY_GlobalData.m_iUserId, string.Empty);
						PlayerPrefs.Save ();
					}
				}
			}

			int tempNum = awardPhase * 7;

			// Walks only the seven entries of the current phase, e.g. phase 1 covers list indices
			// 7 to 13, capped at the list length.
			for (int i = tempNum; i < (awardPhase + 1) * 7 && i < EverydayLoginGiftData.m_listEDLoginDataAttri.Count; i++) {
				
				EDLoginData edLoginData = EverydayLoginGiftData.m_listEDLoginDataAttri[i];

				int j = i - tempNum;

				if (dayGoodsObjArr [j] == null) {
					dayGoodsObjArr [j] = Sdk.Tools.Instantiate(spr_iconClone.gameObject, transform, Vector3.zero, Vector3.one);
				}
				GameObject cloneGo = dayGoodsObjArr [j];
				cloneGo.SetActive (true);
				cloneGo.name = "EDLoginData_" + (i + 1);

				Transform cloneTF = cloneGo.transform;

				UILabel dayLabUI = cloneTF.FindChild ("day_lab").GetComponent<UILabel> ();
				UILabel nameLabUI = cloneTF.FindChild ("lab_name").GetComponent<UILabel> ();
				UISprite frontUI = cloneTF.FindChild ("front_spr").GetComponent<UISprite> ();
				UISprite havePicUI = cloneTF.FindChild ("have_spr").GetComponent<UISprite> ();
				UISprite iconUI = cloneTF.FindChild ("icon_spr").GetComponent<UISprite> ();
				UISprite zhuanTuUI = cloneTF.FindChild ("spr_zhuang").GetComponent<UISprite> ();

				dayLabUI.text = TextLib.GetText (weekStrArr [j]);
				nameLabUI.text = edLoginData.GetName ();
				GameTools.SetPicUISprite (iconUI, edLoginData.iconName, false);
				// Slots are spaced 130 apart from -390, so the seventh slot (j = 6) sits at x =
				// 390.
				cloneTF.localPosition = new Vector3 (-390 + j * 130, -110, 0);

				bool isHaveGainDay = false;
				for (int k = 0; k < haveGainNumArr.Length; k++) {
					if (haveGainNumArr [k] == edLoginData.num) {
						isHaveGainDay = true;
						break;
					}
				}

				// The checks run in order: today's taken reward, today's claimable reward, earlier
				// claimed days, then passed days that were not claimed, which get only the front
				// cover.
				if (curGainNumDay == edLoginData.num && bTodayHaveGain) {//当天已领奖
					cloneTF.FindChild ("front_spr").gameObject.SetActive (true);
					cloneTF.FindChild ("have_spr").gameObject.SetActive (true);
					cloneTF.FindChild ("eff_kuang_zhuan").gameObject.SetActive (false);
					cloneTF.FindChild ("spr_zhuang").GetComponent<TweenRotation>().enabled = false;
				} else if (curGainNumDay == edLoginData.num && gain_btn.gameObject.activeSelf) {
					cloneTF.FindChild ("eff_kuang_zhuan").gameObject.SetActive (true);
					cloneTF.FindChild ("spr_zhuang").GetComponent<TweenRotation>().enabled = true;
					curEDLoginData = edLoginData;
					// For a newcomer the slot is renamed to the starter gift and its day number is
					// stored with the server time for later opens.
					if (BY_GlobalData.g_bIsNewer) {
						nameLabUI.text = qihanlibaoStr;
						PlayerPrefs.SetString (qihanlibaoStr + BY_GlobalData.m_iUserId, BY_GlobalData.GetServerTime () + "," + curGainNumDay.ToString ());
						PlayerPrefs.Save ();
					}
				} else if (isHaveGainDay) {//已领奖的天数
					cloneTF.FindChild ("front_spr").gameObject.SetActive (true);
					cloneTF.FindChild ("have_spr").gameObject.SetActive (true);
					cloneTF.FindChild ("eff_kuang_zhuan").gameObject.SetActive (false);
					cloneTF.FindChild ("spr_zhuang").GetComponent<TweenRotation>().enabled = false;
				} else if (curGainNumDay > edLoginData.num) {
					cloneTF.FindChild ("front_spr").gameObject.SetActive (true);
				}

				if (day == edLoginData.num) {
					nameLabUI.text = qihanlibaoStr;
				}

			}
		}

		/// <summary>
		/// Positions the three rewards of the current group along the bar and fills the bar in
		/// proportion to the days logged in.
		/// </summary>
		private void UpdateContinueDay(){//持续领奖天数

			int curDay = continueDay;
			if (pLBPlayerNode.m_iTodayFirstLogin == 1 || BY_GlobalData.g_bIsNewer) {
				// Only the first build after ShowUI subtracts a day; later refreshes from
				// GainAwardAfter show the real count.
				if (isOpen_First) {//首次进入时显示为昨天的时间
					curDay -= 1;
					isOpen_First = false;
				}
			}

			float barInitX = spr_bar.transform.localPosition.x;

			// The bar spans from the last reward day of the previous group to the third reward day
			// of this one; the list must hold at least continuePhase*3+3 entries.
			int startDay = continuePhase == 0 ? 0 : EverydayLoginGiftData.m_listEDLoginTDataAttri [continuePhase * 3 - 1].day;
			int endDay = EverydayLoginGiftData.m_listEDLoginTDataAttri [continuePhase * 3 + 2].day;
			int sumDay = endDay - startDay;

			for (int i = 0; i < 3; i++) {
				
				int phaseNum = continuePhase * 3 + (i + 1);
				barGoodsArr [i].name = "spr_continue_" + phaseNum;
				EDLoginTData edLoginTData = EverydayLoginGiftData.m_listEDLoginTDataAttri [phaseNum - 1];

				int needDay = edLoginTData.day;

				// Example: startDay 7, rewards at 10, 14 and 21 give sumDay 14, so the first item
				// sits 766*3/14 ≈ 164 right of the bar start.
				float dayP = (float)(needDay - startDay) / (float)sumDay;
				barGoodsArr [i].transform.localPosition = new Vector3 (barInitX + spr_barW * dayP, 10, 0);

				UILabel dayNumLabUI = barGoodsArr [i].FindChild ("spr_day/lab_daynum").GetComponent<UILabel> ();
				UISprite iconSprUI = barGoodsArr [i].FindChild ("spr_iconBg/spr_icon").GetComponent<UISprite> ();

				dayNumLabUI.text = needDay.ToString ();
				GameTools.SetPicUISprite (iconSprUI, edLoginTData.iconName, false);

				bool isGain = IsContinueDayIsGain (edLoginTData);

				if (isGain) {//已领取的
					barGoodsArr [i].FindChild ("spr_front").gameObject.SetActive (true);
					barGoodsArr [i].FindChild ("spr_iconBg/eff_JL").gameObject.SetActive (false);
				} else {
					// Reached but unclaimed rewards pulse and show the effect; this is what makes
					// them claimable in OnClick.
					if (curDay >= needDay) {//需领取的
						barGoodsArr [i].GetComponent<TweenScale>().enabled = true;
						barGoodsArr [i].FindChild ("spr_iconBg/eff_JL").gameObject.SetActive (true);
					}
				}

				UISprite zhuanTuUI = barGoodsArr [i].FindChild ("spr_day").GetComponent<UISprite> ();
				GameTools.SetPicUISprite (zhuanTuUI, "zs_ui_23");
				dayNumLabUI.transform.localPosition = new Vector3( - (zhuanTuUI.width / 2 + 2), dayNumLabUI.transform.localPosition.y, dayNumLabUI.transform.localPosition.z);
			}
			
			// The fill compares the offset from startDay with sumDay.
			if (curDay - startDay >= sumDay) {
				spr_bar.width = spr_barW;
			} else if (curDay - startDay <= 0) {
				spr_bar.gameObject.SetActive (false);
			} else {

				spr_bar.gameObject.SetActive (true);

				// Example: startDay 7, sumDay 14 and curDay 12 give a width of 5*766/14 = 273.
				spr_bar.width = (int)((float)(curDay - startDay) * (float)spr_barW / sumDay);
			}
		}

		/// <summary>
		/// Linear search of the claimed continuous numbers for this entry's num.
		/// </summary>
		private bool IsContinueDayIsGain(EDLoginTData edLoginTData){//持续领奖是否已领奖

			for (int i = 0; i < tHaveGainNumArr.Length; i++) {
				if (tHaveGainNumArr [i] == edLoginTData.num) {
					return true;
				}
			}
			return false;
		}
		
		protected override void OnClick( GameObject go )
		{
			if ( go == btn_close.gameObject)
			{
				UIManager.DestroyUI ("136");
				LoginGameOpenUI.OpenSortUI ();
			}else if (go == spr_upIcon.gameObject) {
				// The top award info opens only while the login count is below topAwardDay.
				if (loginDay < topAwardDay) {
					UIManager.OpenUI ("140", GameTools.GetGoodsInfoStrArrByNumId(topAwardNumId));
				}
			} else if (go == gain_btn.gameObject || go == click_gain.gameObject) {//立即领取或者领取按钮
				// The hidden gain button means today's reward is already taken, so both the button
				// and the text click do nothing.
				if (!gain_btn.gameObject.activeSelf) {
					return;
				}

				if (BY_GlobalData.g_bIsNewer) {
					
					BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, 33);

					UIManager.OpenUI ("119");
					UIManager.DestroyUI ("136");
					UIManager.isAllowClickOpenUI = false;
				}else{
					isPlayLoginAwardAnim = true;

					// An award id of 0 is doubled for players whose VIP level from total top-ups
					// is above zero; PlayLoginAwardAnim applies the same rule to the displayed
					// amount.
					if (curEDLoginData.GetAwardNumId () == 0 && BY_VipProfiles.GetVipLevel (pLBPlayerNode.m_iTotalInfullNum) > 0) {
						GameTools.AddAward_lobby (curEDLoginData.GetAwardNumId(), curEDLoginData.GetAwardCount () * 2, 2);
					} else {
						GameTools.AddAward_lobby (curEDLoginData.GetAwardNumId(), curEDLoginData.GetAwardCount(), 2);
					}
				}
				PokerCommon.Music.MusicManage.PlayMusicByNum("by_fishappear_spe", -1);
			}else {
				for (int i = 0; i < barGoodsArr.Length; i++) {
					if (barGoodsArr[i].gameObject == go) {
						// The index comes from the "spr_continue_N" name set in UpdateContinueDay,
						// e.g. "spr_continue_5" gives 5.
						int index = GameTools.GetSubStringIntByEndTag(barGoodsArr[i].name, "_");
						EDLoginTData edLoginTData = EverydayLoginGiftData.m_listEDLoginTDataAttri [index - 1];
						bool isGain = IsContinueDayIsGain (edLoginTData);
						// Rewards not yet reached, or already claimed, only show their item info
						// instead of sending a claim.
						if (continueDay < edLoginTData.day || isGain) {
							int awardNumId = edLoginTData.GetAwardNumId ();
							UIManager.OpenUI ("140", GameTools.GetGoodsInfoStrArrByNumId(awardNumId));
							return;
						}
						// Inserting at the front means HandleInfoRes handles the most recently
						// sent index first.
						sendGetCAwardList.Insert (0, index);
						SendMsg (index);

						PokerCommon.Music.MusicManage.PlayMusicByNum("by_fishappear_spe", -1);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Redraws both views, then shows the close button once today's reward is taken and no bar
		/// item has an unclaimed day below continueDay.
		/// </summary>
		public void GainAwardAfter(){
			UpdateEveryDay ();
			UpdateContinueDay ();

			bool isAllGain = true;

			if (gain_btn.gameObject.activeSelf) {
				isAllGain = false;
			}

			if (isAllGain) {
				for (int i = 0; i < barGoodsArr.Length; i++) {
					int index = GameTools.GetSubStringIntByEndTag(barGoodsArr[i].name, "_");
					EDLoginTData edLoginData = EverydayLoginGiftData.m_listEDLoginTDataAttri [index - 1];
					bool isGain = IsContinueDayIsGain (edLoginData);
					if (!isGain && continueDay > edLoginData.day) {
						isAllGain = false;
						break;
					}
				}
			}

			if (isAllGain) {
				btn_close.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Runs once per daily claim: the flag set in OnClick is cleared here, so repeated calls do
		/// nothing.
		/// </summary>
		public void PlayLoginAwardAnim(){
			if (!isPlayLoginAwardAnim) {
				return;
			}
			isPlayLoginAwardAnim = false;

			int awardNumId = curEDLoginData.GetAwardNumId ();
			if (awardNumId == 0 && BY_VipProfiles.GetVipLevel (pLBPlayerNode.m_iTotalInfullNum) > 0) {
				UI_Lb_Top.self.AddMoneyEtc (awardNumId, curEDLoginData.GetAwardCount () * 2);
			} else {
				UI_Lb_Top.self.AddMoneyEtc (awardNumId, curEDLoginData.GetAwardCount ());
			}

			isShowTopAward = true;
			gain_btn.gameObject.SetActive(false);

			// Label 1 shows the previous count and label 2 the current one; with loginDay 0 or
			// less there is no previous value.
			Transform lab_totalDayTF = transform.FindChild ("spr_upIcon/lab_totalDay");

			if (loginDay <= 0) {
				lab_totalDayTF.FindChild ("1").GetComponent<UILabel> ().text = string.Empty;
				lab_totalDayTF.FindChild ("2").GetComponent<UILabel>().text = loginDay.ToString();
			} else {
				lab_totalDayTF.FindChild ("1").GetComponent<UILabel> ().text = (loginDay - 1).ToString ();
				lab_totalDayTF.FindChild ("2").GetComponent<UILabel>().text = loginDay.ToString();
			}

			// Deactivating and reactivating the label object restarts its Animation.
			lab_totalDayTF.GetComponent<Animation> ().enabled = true;
			lab_totalDayTF.gameObject.SetActive(false);
			lab_totalDayTF.gameObject.SetActive(true);

			GainAwardAfter ();
		}

		/// <summary>
		/// Opens the top award display at most once after a daily claim, and only when the player
		/// node marks the top award as gained.
		/// </summary>
		public void ShowTopAward(){
			if (pLBPlayerNode.everydayLoginGainTopAward == 1 && isShowTopAward) {
				isShowTopAward = false;

				GlobalVO.SpecialGunAttribute cmAt = BY_SpecialGunProfiles.GetEquipmentBaseAtt(topAwardNumId);
				if (cmAt != null) {
					string showN = cmAt.iconName;
					UIManager.OpenUI ("137", new object[]{showN, "1", null});
				}
			}
		}

		/// <summary>
		/// Without a texture name the built-in sprite is shown; otherwise the PNG is fetched from
		/// url into the local edLoginTex folder and shown in the texture.
		/// </summary>
		public void DownloadPicture_EDLogin(){
			if (string.IsNullOrEmpty (downLoadTexName)) {
				spr_upIcon.gameObject.SetActive (true);
				tex_upTexture.gameObject.SetActive (false);
			} else {
				DownloadPicture.DownloadPic(url + "/" + downLoadTexName + ".png", GameSet.resFullPath + "edLoginTex/" + downLoadTexName + ".png", false, tex_upTexture);
				spr_upIcon.gameObject.SetActive (false);
				tex_upTexture.gameObject.SetActive (true);
			}
		}

		/// <summary>
		/// Replaces sprites and the gain text with library resources only when isReadFromLib is
		/// set.
		/// </summary>
		void LabReadMoreFormLib()
		{
			if (!isReadFromLib) return;

			GameTools.SetPicUISprite (spr_title_libpic1, "by_sign_title");
			GameTools.SetPicUISprite (spr_bar_libpic2, "zs_ui_continue");
			GameTools.SetPicUISprite (spr_up_libpic, "banner");
			lab_gain_word.text = TextLib.GetText("alert_657");
		}

		/// <summary>
		/// Sends message type 85 carrying the continuous reward index; the reply is handled by
		/// HandleInfoRes.
		/// </summary>
		public static void SendMsg(int num)
		{
			CPrint.printString("SendMsg---num=" + num);

			sendMsg data = new sendMsg();
			data.num = num;
			BY_LbHttpMsgReq.HttpSendMsg ((byte)85, data);
		}

		public static void HandleInfoRes(Byte[] pMsg)
		{

			// Replies arriving with an empty queue are ignored; otherwise the front index is
			// granted, marked as claimed and removed.
			if (sendGetCAwardList != null && sendGetCAwardList.Count > 0) {
				EDLoginTData edLoginTData = EverydayLoginGiftData.m_listEDLoginTDataAttri [sendGetCAwardList [0] - 1];
				GameTools.AddAward_lobby (edLoginTData.GetAwardNumId (), edLoginTData.GetAwardCount ());
				if (self != null) {
					self.tHaveGainNumArr = Sdk.Tools.addToByteArr (self.tHaveGainNumArr, (byte)sendGetCAwardList [0]);
					self.GainAwardAfter ();
				}
				sendGetCAwardList.RemoveAt (0);
			}
		}
	}
}
