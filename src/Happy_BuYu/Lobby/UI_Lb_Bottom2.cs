/*
 * Runs the second lobby bottom bar with the exchange, invite, service, sound and back-to-login
 * buttons. Awake looks up each button's label sprite, OnClick dispatches on the clicked object
 * once the click gates pass, and ShowUI sets the library sprites and the sound icon to match the
 * current music state.
 */
using Happy_BuYu;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using PokerCommon.Music;
using PokerCommon.Util;
using UnityEngine;

namespace Happy_BuYu.Lobby
{
	public class UI_Lb_Bottom2 : BY_BasePanel
	{
		private const string TAG = "UI_Lb_Bottom2 ";

		public static UI_Lb_Bottom2 self;

		public UIButton btn_Exchange;

		public UIButton btn_Invite;

		public UIButton btn_Service;

		public UIButton btn_Sound;

		public UISprite spr_Sound;

		public UIButton btn_BackLogin;

		public UISprite spr_Box;

		public UISprite spr_Exchange_libpic;

		public UISprite spr_Invite_libpic;

		public UISprite spr_Service_libpic;

		public UISprite spr_Sound_libpic;

		public UISprite spr_BackLogin_libpic;

		public override void Awake()
		{
			self = this;
			base.Awake();
			// Each button needs a child at "btn/zi" with a UISprite; these lookups replace
			// anything assigned to the libpic fields in the inspector.
			this.spr_Exchange_libpic = this.btn_Exchange.transform.FindChild("btn/zi").GetComponent<UISprite>();
			this.spr_Invite_libpic = this.btn_Invite.transform.FindChild("btn/zi").GetComponent<UISprite>();
			this.spr_Service_libpic = this.btn_Service.transform.FindChild("btn/zi").GetComponent<UISprite>();
			this.spr_Sound_libpic = this.btn_Sound.transform.FindChild("btn/zi").GetComponent<UISprite>();
			this.spr_BackLogin_libpic = this.btn_BackLogin.transform.FindChild("btn/zi").GetComponent<UISprite>();
		}

		protected override void OnClick(GameObject go)
		{
			Debug.Log("UI_Lb_Bottom2 OnClick() go = " + go.name);
			// Unlike UI_Lb_Bottom, this panel does not check UIManager.isOpenIng.
			if (!BY_LbIslandPanel.isAllowOnClick() || UIManager.isAllowClickOpenUI)
			{
				return;
			}
			if (go == this.btn_Exchange.gameObject)
			{
				UI_Pay.OpenUI("104", null);
				return;
			}
			if (go == this.btn_Invite.gameObject)
			{
				InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_161"));
				return;
			}
			if (go == this.btn_Service.gameObject)
			{
				string confData_lineCustomerServiceURL = GameSet.confData_lineCustomerServiceURL;
				// The URL comes from GameSet config; the title is the localized webview_title_001
				// text.
				PlatformAPI.OpenWebView(confData_lineCustomerServiceURL, TextLib.GetText("webview_title_001"), true, "|1");
				return;
			}
			if (go == this.btn_Sound.gameObject)
			{
				// Flips the music state and sets the matching icon: by_lobby_stbg09 when switched
				// on, by_lobby_stbg08 when switched off, the same mapping ShowUI uses.
				if (!MusicManage.GetMusicOnOff())
				{
					MusicManage.SetMusicOnOff(true);
					GameTools.SetPicUISprite(this.spr_Sound, "by_lobby_stbg09", false);
				}
				else
				{
					MusicManage.SetMusicOnOff(false);
					GameTools.SetPicUISprite(this.spr_Sound, "by_lobby_stbg08", false);
				}
				MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
				return;
			}
			if (go == this.btn_BackLogin.gameObject)
			{
				// Only a non-guest user sets m_bHideGuestLogin before returning to login; for
				// guests the flag is left as it was.
				if (!BY_GlobalData.IsGuest())
				{
					BY_GlobalData.m_bHideGuestLogin = true;
				}
				UI_LoginBase.BackLogin();
				return;
			}
			// A click on spr_Box passes the gate but does nothing.
			if (!(go == this.spr_Box.gameObject))
			{
				return;
			}
		}

		public override void HideUI()
		{
			base.HideUI();
		}

		public override void DestroyUI()
		{
			base.DestroyUI();
			self = null;
		}

		public override void ShowUI(object objEx)
		{
			base.ShowUI(objEx);
			this.LabReadMoreFormLib();
			// The icon is set again on each show, so it stays correct if music was toggled
			// somewhere else.
			if (!MusicManage.GetMusicOnOff())
			{
				GameTools.SetPicUISprite(this.spr_Sound, "by_lobby_stbg08", false);
				return;
			}
			GameTools.SetPicUISprite(this.spr_Sound, "by_lobby_stbg09", false);
		}

		private void LabReadMoreFormLib()
		{
			if (!BY_BasePanel.isReadFromLib)
			{
				return;
			}
			GameTools.SetPicUISprite(this.spr_Exchange_libpic, "by_lobby_stbg07", true);
			GameTools.SetPicUISprite(this.spr_Invite_libpic, "by_lobby_stbg03", true);
			GameTools.SetPicUISprite(this.spr_Service_libpic, "by_lobby_stbg05", true);
			GameTools.SetPicUISprite(this.spr_Sound_libpic, "by_lobby_stbg10", true);
			GameTools.SetPicUISprite(this.spr_BackLogin_libpic, "by_lobby_stbg13", true);
		}
	}
}
