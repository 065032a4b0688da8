/*
 * Shows a club member leaderboard with two tabs: one ranked by contribution and one ranked by
 * red-packet award money. ShowUI fills the member-count label, highlights the tab buttons for the
 * current tab, and requests the club's member list. RefreshList rebuilds one row per member from
 * BY_GlobalData.club_Self and fills the footer with the local user's rank and values. The static
 * type field holds the selected tab, so the choice carries over when the panel is shown again.
 */
using UnityEngine;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using Sdk;

namespace Happy_BuYu.Lobby
{
	public class UI_FactionRankGS : BY_BasePanel
	{
		private const string TAG = "UI_FactionRankGS ";
		private const string pfbName = "UI_FactionRankGS";

		/// <summary>
		/// Set in Awake and cleared in DestroyUI, so it is null whenever no live instance exists.
		/// </summary>
		public static UI_FactionRankGS self;

		public UIButton btn_close;

		public UIScrollView scrollView;
		public UITable table;
		public UISprite clone_ClubItem;

		public UILabel lab_member;
		public UISprite spr_yes;
		public UILabel lab_Refresh;
		public UIButton btn_1;
		public UIButton btn_2;
		public UILabel lab_my_1;
		public UILabel lab_my_2;
		public UILabel lab_my_3;

		public UISprite spr_NC;
		public UISprite spr_Week;
		public UISprite spr_XB;

		/// <summary>
		/// Tab ids double as indexes into topBtnArr and the sprite arrays: 0 is btn_1 and
		/// contribution, 1 is btn_2 and luck.
		/// </summary>
		public static int t_luck = 1;
		public static int t_contribution = 0;
		/// <summary>
		/// Static and never reset here, so a reopened panel starts on the last chosen tab; it
		/// defaults to 0, the contribution tab.
		/// </summary>
		private static int type;

		private UIButton[] topBtnArr = new UIButton[2];
		private string[] btnSelectBgArr = new string[2]{"by_jlb_title_xz_bg", "by_jlb_title_xz_bg"};
		private string[] btnNoSelectBgArr = new string[2]{"by_jlb_title_wxz_bg", "by_jlb_title_wxz_bg"};

		private string[] btnSelectFontArr = new string[2]{"by_jlhb_gxphb", "by_jlhb_sqph"};
		private string[] btnNoSelectFontArr = new string[2]{"by_jlhb_hxphl", "by_jlhb_sqphbl"};

		public override void Awake ()
		{
			// Assigned before base.Awake so the static reference already exists while the base
			// setup runs.
			self = this;
			base.Awake ();
			GameTools.SetPicUISprite(btn_1.transform.FindChild("spr_font").GetComponent<UISprite>(), "by_jlb_title_gxph", true);
			GameTools.SetPicUISprite(btn_2.transform.FindChild("spr_font").GetComponent<UISprite>(), "by_jlb_title_sqph", true);
			lab_Refresh.text = TextLib.GetText("alert_488", new object[]{"00:00"});

			GameTools.SetPicUISprite(spr_NC, "by_jlb_xm_nc", true);
			GameTools.SetPicUISprite(spr_Week, "by_jlb_xm_bzgx", true);
			GameTools.SetPicUISprite(spr_XB, "by_jlb_xm_xb", true);
		}

		public override void Start ()
		{
			base.Start ();
		}

		public override void HideUI ()
		{
			base.HideUI ();
		}

		public void Close()
		{
			HideUI ();
		}

		public override void DestroyUI ()
		{
			base.DestroyUI ();
			self = null;
		}

		public override void ShowUI (object objEx)
		{
			base.ShowUI (objEx);
			PlayUIOpenVClose (0, null);
			this.gameObject.SetActive (true);

			// Shows the current member count over the member limit for the club's level, for
			// example 12/30.
			lab_member.text = TextLib.GetText("alert_492") + BY_GlobalData.club_Self.memberCount + "/" + FactionData.GetFactionDataByLv(BY_GlobalData.club_Self.lv).memberCount;

			// The button array is filled here rather than in Awake, and RefreshTopButton relies on
			// it being populated first.
			topBtnArr [0] = btn_1;
			topBtnArr [1] = btn_2;
			RefreshTopButton ();

			UI_FactionMember.SendMsg_GetMemberList (UI_Faction.clubID, false);
		}

		public void RefreshList()
		{
			// Old rows are destroyed first, so each call rebuilds the whole list from the current
			// member data.
			Tools.DestroyChild (table.transform);

			if(type == t_contribution)
				BY_GlobalData.club_Self.homeboys.Sort (HomeBoy.CompareByGongixian);
			else{
				// For the luck tab, each member's award money is copied from the record whose
				// first element matches their userID, so the sort below compares up-to-date
				// amounts; members with no record keep their previous value.
				for (int i=0; i<BY_GlobalData.club_Self.homeboys.Count; i++) {
					if (BY_GlobalData.club_Self.readPacketRecordArr != null) {
						for (int j = 0; j < BY_GlobalData.club_Self.readPacketRecordArr.Length; j++) {
							if (BY_GlobalData.club_Self.homeboys [i].userID == BY_GlobalData.club_Self.readPacketRecordArr [j] [0]) {
								BY_GlobalData.club_Self.homeboys [i].redPacketAwardMoney = BY_GlobalData.club_Self.readPacketRecordArr [j] [1];
								break;
							}
						}
					}
				}
				BY_GlobalData.club_Self.homeboys.Sort (HomeBoy.CompareByRedCount);
			}
			for (int i=0; i<BY_GlobalData.club_Self.homeboys.Count; i++) {
				if (BY_GlobalData.club_Self.readPacketRecordArr != null) {
					for (int j=0; j<BY_GlobalData.club_Self.readPacketRecordArr.Length; j++) {
						if (BY_GlobalData.club_Self.homeboys [i].userID == BY_GlobalData.club_Self.readPacketRecordArr [j] [0]) {
							BY_GlobalData.club_Self.homeboys [i].redPacketAwardMoney = BY_GlobalData.club_Self.readPacketRecordArr [j] [1];
							break;
						}
					}
				}
			}

			// mineHomeBoy stays null and rank stays 0 if the local user is not in the list.
			HomeBoy mineHomeBoy = null;
			int rank = 0;
			for(int i=0; i<BY_GlobalData.club_Self.homeboys.Count; i++)
			{
				// Each row is a copy of the hidden template and is activated below, because the
				// template itself stays inactive.
				GameObject go = Tools.Instantiate (clone_ClubItem.gameObject, table.transform, Vector3.zero, Vector3.one);
				go.name = "ClubItem_" + Tools.addPrefix (i, "0", 4);
				go.SetActive(true);
				Transform trans = go.transform;
				UITexture texture = trans.FindChild ("head_sprBg/head_tex").GetComponent<UITexture> ();
				UILabel vipLab = trans.FindChild ("head_sprBg/spr_vip/lab_vip").GetComponent<UILabel> ();
				GameObject vipBgGo = trans.FindChild ("head_sprBg/spr_vip").gameObject;
				UILabel nameLab = trans.FindChild ("lab_name").GetComponent<UILabel> ();
				UISprite sex = trans.FindChild ("spr_sex").GetComponent<UISprite> ();
				UILabel lvLab = trans.FindChild ("spr_lv/lab_lv").GetComponent<UILabel> ();
				UILabel lab_timesLAB = trans.FindChild ("spr_1/lab_1").GetComponent<UILabel> ();
				UILabel lab_gongixian = trans.FindChild ("spr_2/lab_2").GetComponent<UILabel> ();
				UISprite rankBg = trans.FindChild ("spr_rank").GetComponent<UISprite> ();
				UILabel lab_rank = trans.FindChild ("lab_rank").GetComponent<UILabel> ();
				HomeBoy hb = BY_GlobalData.club_Self.homeboys [i];
				// The first value column follows the tab: yesterday's contribution, or the
				// red-packet award money.
				if (type == t_contribution)
					lab_timesLAB.text = hb.yesterdayContribution.ToString();
				else
					lab_timesLAB.text = hb.redPacketAwardMoney.ToString();
				FriendManage.DownloadFriendHead (hb.headIconUrl, null, texture, null, true);
				vipLab.text = hb.lv_vip.ToString ();
				// The VIP badge is shown only for a VIP level above zero.
				vipBgGo.SetActive (hb.lv_vip > 0);
				nameLab.text = hb.nickName;
				lvLab.text = hb.lv.ToString();
				GameTools.SetLabText_LimitW(nameLab, 154.0f, 138.0f);

				GameTools.SetPicUISprite (sex, hb.sex == 0? "by_lobby_rank_male" : "by_lobby_rank_female", true);
				lab_gongixian.text = hb.gongixian.ToString();

				string rankStr = string.Empty;
				// Rows at index 0 to 2 get the gold, silver and bronze badge sprites, and later
				// rows hide the badge. Every row shows the index plus one as its rank, so rank is
				// list position with no ties.
				if (i < 3) {
					lab_rank.text = (i + 1).ToString();
					if (i == 0)
						rankStr = "by_level_rank_1st";
					else if (i == 1)
						rankStr = "by_level_rank_2nd";
					else if (i == 2)
						rankStr = "by_level_rank_3rd";
					GameTools.SetPicUISprite (rankBg, rankStr, false);
				} else {
					rankBg.gameObject.SetActive (false);
					lab_rank.text = (i + 1).ToString();
				}
				if(BY_GlobalData.club_Self.homeboys[i].userID == BY_GlobalData.m_iUserId)
				{
					mineHomeBoy = hb;
					rank = i + 1;
				}
			}

			// After rebuilding, the table re-lays out the rows and the scroll view springs back to
			// its top position.
			table.repositionNow = true;
			SpringPanel.Begin (scrollView.gameObject, new Vector3(-313.0f, -47.0f, 0.0f), 100.0f);
			GameTools.SetUIScrollViewScroll (scrollView, table.transform, 4);

			// The [rrggbb] tags are NGUI colour markup: the caption is white and the rank number
			// yellow. A rank of 0 means the user was not found.
			lab_my_1.text = "[ffffff]" + TextLib.GetText("alert_535") + "[ffff00]" + rank;
			// The footer values are only written when the user was found; otherwise they keep
			// their previous text.
			if(mineHomeBoy != null)
			{
				if(type == t_contribution)
					lab_my_2.text = TextLib.GetText("alert_536") + mineHomeBoy.yesterdayContribution;
				else
					lab_my_2.text = TextLib.GetText("alert_537") + mineHomeBoy.redPacketAwardMoney;
				lab_my_3.text = TextLib.GetText("alert_538") + mineHomeBoy.gongixian;
			}
		}

		private void RefreshTopButton()
		{
			for (int i=0; i<topBtnArr.Length; i++)
			{
				UISprite spr_bg = topBtnArr [i].transform.FindChild ("spr_bg").GetComponent<UISprite>();
				UISprite spr_font = topBtnArr [i].transform.FindChild ("spr_font").GetComponent<UISprite>();
				GameObject spr_point = topBtnArr [i].transform.FindChild ("spr_point").gameObject;
				// Highlights the button whose index equals type, using the selected background and
				// font sprites and showing its dot marker; the other button gets the unselected
				// sprites.
				if (type == i)
				{
                    GameTools.SetPicUISprite(spr_bg, btnSelectBgArr[i], false);
                    GameTools.SetPicUISprite(spr_font, btnSelectFontArr[i], false);
					spr_point.SetActive (true);
				}
				else
				{
                    GameTools.SetPicUISprite(spr_bg, btnNoSelectBgArr[i], false);
                    GameTools.SetPicUISprite(spr_font, btnNoSelectFontArr[i], false);
					spr_point.SetActive (false);
				}
				spr_font.MakePixelPerfect ();
			}
			// Swaps the column header sprite to match the active tab.
			if (type == t_contribution)
				GameTools.SetPicUISprite(spr_yes, "by_jlb_xm_zrgx", true);
			else
				GameTools.SetPicUISprite(spr_yes, "by_jlb_xm_zrjj", true);
		}

		protected override void OnClick (GameObject go)
		{
			CPrint.printString("UI_FactionRankGS OnClick() go="+go.name);
			if(go == btn_close.gameObject)
			{
				// Plays the close animation and passes the name of Close, rather than hiding the
				// panel at once.
				PlayUIOpenVClose (1, "Close");
				return;
			}
			for (int i=0; i<topBtnArr.Length; i++)
			{
				if(go == topBtnArr [i].gameObject)
				{
					// Clicking the tab that is already active returns early, so the list is not
					// rebuilt.
					if (type == i)
						return;
					type = i;
					RefreshTopButton ();
					RefreshList ();
					return;
				}
			}
		}
	}
}
