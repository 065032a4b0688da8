/*
 * Runs the lobby's bottom button bar. Awake caches the panel's tween and the bag button's
 * animation, and fills btnArr so OnPress and EnterCommonRefresh can treat most buttons as a group.
 * OnClick first checks the global click gates, then compares the clicked object with each button
 * in turn: it opens a UI by id, toggles the bag, starts play, or posts inside message "-206".
 * LoadUI creates the panel only while the static self is null, and DestroyUI clears self so the
 * panel can be loaded again. ShowUI hides the faction button and swaps in library sprites when
 * BY_BasePanel.isReadFromLib is set.
 */
using Happy_BuYu;
using Happy_BuYu.CustomActivity;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using Happy_BuYus.Util;
using PokerCommon.Music;
using PokerCommon.Util;
using System;
using UnityEngine;

namespace Happy_BuYu.Lobby
{
	public class UI_Lb_Bottom : BY_BasePanel
	{
		private const string TAG = "UI_Lb_Bottom ";

		private const string pfbName = "UI_Lb_Bottom";

		/// <summary>
		/// Assigned in Awake and reset to null in DestroyUI; LoadUI relies on it to avoid opening a
		/// second copy.
		/// </summary>
		public static UI_Lb_Bottom self;

		public UISprite root_LB;

		public UISprite root_AO;

		public UIButton btn_Activity;

		public UISprite spr_Activity_finishTag;

		public UIButton btn_Rank;

		public UIButton btn_Faction;

		public UIButton btn_Bag;

		public UIButton btn_Forge;

		public UIButton btn_GoPlay;

		public UIButton btn_Friend;

		public UIButton btn_Task;

		public UISprite spr_Task_finishTag;

		public UISprite spr_Bag_new;

		private TweenPosition m_tweenPos;

		private Animation btn_Bag_Anim;

		public UIButton btn_Strengthen;

		public UIButton btn_Skill;

		public UISprite spr_faction_point;

		public UISprite spr_activity_libpic;

		public UISprite spr_rank_libpic;

		public UISprite spr_faction_libpic;

		public UISprite spr_bag_libpic;

		public UISprite spr_forge_libpic;

		public UISprite spr_goplay_libpic;

		public UISprite spr_friend_libpic;

		public UISprite spr_task_libpic;

		/// <summary>
		/// Awake fills slots 1 to 7, so slot 0 stays null; GoPlay, Strengthen and Skill are not in
		/// the array, so OnPress and EnterCommonRefresh never touch them.
		/// </summary>
		public UIButton[] btnArr = new UIButton[8];

		public override void Awake()
		{
			self = this;
			base.Awake();
			// PlayMoveAnim needs a TweenPosition on this panel's own GameObject.
			this.m_tweenPos = base.gameObject.GetComponent<TweenPosition>();
			this.btn_Bag_Anim = this.btn_Bag.GetComponent<Animation>();
			this.btnArr[1] = this.btn_Friend;
			this.btnArr[2] = this.btn_Forge;
			this.btnArr[3] = this.btn_Bag;
			this.btnArr[4] = this.btn_Task;
			this.btnArr[5] = this.btn_Rank;
			this.btnArr[6] = this.btn_Activity;
			this.btnArr[7] = this.btn_Faction;
			// The panel always starts with root_LB shown and root_AO hidden; no other method here
			// switches them.
			this.root_LB.gameObject.SetActive(true);
			this.root_AO.gameObject.SetActive(false);
		}

		protected override void OnClick(GameObject go)
		{
			CPrint.printString("UI_Lb_Bottom OnClick() go=" + go.name + ",isOpenIng=" + UIManager.isOpenIng + "," + BY_LbIslandPanel.isAllowOnClick() + "," + UIManager.isAllowClickOpenUI);
			// A click is dropped when the island panel refuses clicks, while a UI is opening, or
			// while UIManager.isAllowClickOpenUI is true.
			if (!BY_LbIslandPanel.isAllowOnClick() || UIManager.isOpenIng || UIManager.isAllowClickOpenUI)
			{
				return;
			}
			// Faction, Friend and Rank open no panel; each only posts inside message "-206" with
			// the text alert_161.
			if (go == this.btn_Faction.gameObject)
			{
				InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_161"));
				return;
			}
			if (go == this.btn_Bag.gameObject)
			{
				MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
				// The bag button works as a toggle: if a UI_Bag exists and is active it is hidden,
				// otherwise UI "113" is opened.
				if (UI_Bag.self != null && UI_Bag.self.gameObject != null && UI_Bag.self.gameObject.activeSelf)
				{
					UI_Bag.self.HideUI();
					return;
				}
				UIManager.OpenUI("113", null, 0f, 0f);
				return;
			}
			else
			{
				if (go == this.btn_Forge.gameObject)
				{
					MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
					UIManager.OpenUI("131", null, 0f, 0f);
					return;
				}
				if (go == this.btn_GoPlay.gameObject)
				{
					// Records game node 132 for the current user before entering the room, and
					// plays no click sound; BY_LbChooseScenePanel.self must already exist.
					BY_GameRecord.getInstance().SendGameNode(BY_GlobalData.m_iUserId, 132, "UI_Lb_Bottom " + TextLib.GetText("alert_242"));
					BY_LbChooseScenePanel.self.GotoRoom_GoPlay(true);
					return;
				}
				if (go == this.btn_Friend.gameObject)
				{
					InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_161"));
					return;
				}
				if (go == this.btn_Task.gameObject)
				{
					MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
					UIManager.OpenUI("162", null, 0f, 0f);
					return;
				}
				if (go == this.btn_Strengthen.gameObject)
				{
					MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
					UIManager.OpenUI("165", null, 0f, 0f);
					return;
				}
				if (go == this.btn_Skill.gameObject)
				{
					MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
					UIManager.OpenUI("166", null, 0f, 0f);
					return;
				}
				if (go == this.btn_Activity.gameObject)
				{
					MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
					// Activity is the only button here that passes an argument (2) when opening
					// its UI.
					UIManager.OpenUI("196", 2, 0f, 0f);
					return;
				}
				if (go == this.btn_Rank.gameObject)
				{
					InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_161"));
				}
				return;
			}
		}

		protected override void OnPress(GameObject go, bool bState)
		{
			CPrint.printString("UI_Lb_Bottom OnPress() go=" + go.name + ",bState=" + bState);
			// Each button listed in btnArr must have a child named "spr_select"; its visibility
			// follows the press state, so it shows while the button is held down.
			for (int i = 0; i < this.btnArr.Length; i++)
			{
				if (!(this.btnArr[i] == null) && go == this.btnArr[i].gameObject)
				{
					this.btnArr[i].transform.FindChild("spr_select").gameObject.SetActive(bState);
				}
			}
		}

		public void OpenUIFriend()
		{
			// Goes through OnClick, so the same gates apply and the result is the "-206" message.
			this.OnClick(this.btn_Friend.gameObject);
		}

		public void CallBack_BackLogin()
		{
			// The auto-login flag is set before BackLogin runs.
			BY_GlobalData.m_bAutoLoginClick = true;
			UI_LoginBase.BackLogin();
		}

		private void CallBack_ScreenCapture(byte[] data)
		{
			CPrint.printString("UI_Lb_Bottom data=" + data.Length);
		}

		public override void HideUI()
		{
			base.HideUI();
		}

		/// <summary>
		/// Shows or hides the seven buttons in btnArr together; GoPlay, Strengthen and Skill keep
		/// their state.
		/// </summary>
		public void EnterCommonRefresh(bool active)
		{
			// Skips the unassigned slot 0 of btnArr, as OnPress does.
			for (int i = 0; i < this.btnArr.Length; i++)
			{
				if (!(this.btnArr[i] == null))
				{
					this.btnArr[i].gameObject.SetActive(active);
				}
			}
		}

		public override void DestroyUI()
		{
			base.DestroyUI();
			self = null;
		}

		public override void ShowUI(object objEx)
		{
			base.ShowUI(objEx);
			// The faction button is hidden again on every show.
			this.btn_Faction.gameObject.SetActive(false);
			this.LabReadMoreFormLib();
		}

		public static void LoadUI()
		{
			if (self != null)
			{
				return;
			}
			UIManager.OpenUI("-203", "UIPrefab/Lb_Bottom/UI_Lb_Bottom", "Happy_BuYu.Lobby.UI_Lb_Bottom", "UI_Root/Camera_UI_Bg/BottomAnchor", "UI_Bg", null, 0f, 0f, 1f);
		}

		public void PlayMoveAnim()
		{
			// Enabling the tween and rewinding it before PlayForward makes each call replay the
			// move from its start.
			this.m_tweenPos.enabled = true;
			this.m_tweenPos.ResetToBeginning();
			this.m_tweenPos.PlayForward();
		}

		public void PlayBagBtnScale()
		{
			this.btn_Bag_Anim.enabled = true;
			// Stop before Play restarts the animation even if it is still running.
			this.btn_Bag_Anim.Stop();
			this.btn_Bag_Anim.Play();
		}

		public void SetTaskGanAwardTag(bool isShow)
		{
			this.spr_Task_finishTag.gameObject.SetActive(isShow);
		}

		public void SetBagNewTag(bool isShow)
		{
			this.spr_Bag_new.gameObject.SetActive(isShow);
		}

		public void SetActivityGanAwardTag(bool isShow)
		{
			// While CheckDBActivity is true the tag is always shown with the by_lobby_tips_db
			// sprite and isShow is ignored.
			if (UI_CustomizeActivity.CheckDBActivity())
			{
				GameTools.SetPicUISprite(this.spr_Activity_finishTag, "by_lobby_tips_db", true);
				this.spr_Activity_finishTag.gameObject.SetActive(true);
				return;
			}
			this.spr_Activity_finishTag.gameObject.SetActive(isShow);
		}

		public static void OpenElemeAwardUrl()
		{
			string webUrl = BY_CenterServerManage.GetWebUrl();
			// The page URL is the web URL cut just before "/data/handleMsg.do?hex=", followed by
			// "/elm.html?userId=<id>&userToken=<token>". The marker must be present: if it is
			// missing, IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
			int num = webUrl.IndexOf("/data/handleMsg.do?hex=");
			string uRL = webUrl.Substring(0, num) + "/elm.html?userId=" + BY_GlobalData.m_iUserId + "&userToken=" + BY_GlobalData.m_szUserToken;
			PlatformAPI.OpenWebView(uRL, string.Empty, true, "|1");
		}

		public void SetFactionRedPoint()
		{
		}

		private void LabReadMoreFormLib()
		{
			// Runs only in library mode; it also resets both finish tags to by_lobby_finish on
			// every ShowUI.
			if (!BY_BasePanel.isReadFromLib)
			{
				return;
			}
			GameTools.SetPicUISprite(this.spr_activity_libpic, "by_lobby_btn_hd", true);
			GameTools.SetPicUISprite(this.spr_rank_libpic, "by_lobby_btn_ph", true);
			GameTools.SetPicUISprite(this.spr_faction_libpic, "by_lobby_btn_jlb", true);
			GameTools.SetPicUISprite(this.spr_bag_libpic, "by_lobby_btn_bb", true);
			GameTools.SetPicUISprite(this.spr_forge_libpic, "by_lobby_btn_dz", true);
			GameTools.SetPicUISprite(this.spr_friend_libpic, "by_lobby_btn_level", true);
			GameTools.SetPicUISprite(this.spr_task_libpic, "by_lobby_btn_quest", true);
			GameTools.SetPicUISprite(this.spr_goplay_libpic, "by_lobby_btn_msw", true);
			GameTools.SetPicUISprite(this.spr_Task_finishTag, "by_lobby_finish", true);
			GameTools.SetPicUISprite(this.spr_Activity_finishTag, "by_lobby_finish", true);
		}
	}
}
