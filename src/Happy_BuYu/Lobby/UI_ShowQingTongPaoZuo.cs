using UnityEngine;
using PokerCommon.Util;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Lobby
{
	/// <summary>
	/// Fish-scene pop-up (147) for the first bronze cannon seat the player gets. Confirming it
	/// asks for the seat to be equipped: back in the lobby LoadEquipSeat points the bag guide at
	/// the seat.
	/// </summary>
	public class UI_ShowQingTongPaoZuo : BY_BasePanel
	{
		private const string TAG = "UI_ShowQingTongPaoZuo ";
		public static UI_ShowQingTongPaoZuo self = null;

		/// <summary>
		/// Set when the player chose to equip the seat; read once in the lobby.
		/// </summary>
		private static bool m_bEquipSeat = false;

		public UIButton confirm_btn;
		public UIButton close_btn;

		public static void LoadUI()
		{
			if (self == null)
			{
				UIManager.OpenUI("147");
			}
			if (self != null)
			{
				self.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Lobby side: when the player chose to equip the bronze seat in the fish scene, the bag
		/// guides to it.
		/// </summary>
		public static void LoadEquipSeat()
		{
			if (!m_bEquipSeat)
			{
				return;
			}
			m_bEquipSeat = false;
			BY_LbPlayerNode lbPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
			if (lbPlayerNode != null)
			{
				lbPlayerNode.m_iGunSeatGuideId = BY_PropManage.GUN_BASE_ID;
			}
		}

		public override void Awake()
		{
			self = this;
			base.Awake();
		}

		public override void ShowUI(object objEx)
		{
			base.ShowUI(objEx);
			PlayUIOpenVClose(UIOpenClose.eOpen);
		}

		protected override void OnClick(GameObject go)
		{
			if (confirm_btn != null && go == confirm_btn.gameObject)
			{
				m_bEquipSeat = true;
				Close();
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
