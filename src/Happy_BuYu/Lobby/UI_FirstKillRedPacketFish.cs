using UnityEngine;
using PokerCommon.Util;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Game;

namespace Happy_BuYu.Lobby
{
	/// <summary>
	/// Pop-up (184) after the first red-packet fish a player without a faction catches: red
	/// packets go to faction members. Going to the factions returns to the lobby, which then
	/// looks up the player's faction (isFromFirstKillRedPacketFish). It shows once per account.
	/// </summary>
	public class UI_FirstKillRedPacketFish : BY_BasePanel
	{
		private const string TAG = "UI_FirstKillRedPacketFish ";
		public static UI_FirstKillRedPacketFish self = null;

		/// <summary>
		/// Set when the player left the fish scene from this pop-up; the lobby clears it.
		/// </summary>
		public static bool isFromFirstKillRedPacketFish = false;

		public UIButton go_btn;
		public UIButton close_btn;

		public override void Awake()
		{
			self = this;
			base.Awake();
		}

		public override void ShowUI(object objEx)
		{
			base.ShowUI(objEx);
			PlayerPrefs.SetString("FirstKillRedPacketFish_UI" + BY_GlobalData.m_iUserId, "1");
			PlayerPrefs.Save();
			PlayUIOpenVClose(UIOpenClose.eOpen);
		}

		protected override void OnClick(GameObject go)
		{
			if (go_btn != null && go == go_btn.gameObject)
			{
				isFromFirstKillRedPacketFish = true;
				Close();
				if (BY_GameMain.self != null)
				{
					BY_GameMain.self.ReturnLobby();
				}
			}
			else if (close_btn != null && go == close_btn.gameObject)
			{
				Close();
			}
		}

		private void Close()
		{
			UIManager.HideUI(Num);
			FishSceneOpenSpecialUI.CloseUI(Num);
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
	}
}
