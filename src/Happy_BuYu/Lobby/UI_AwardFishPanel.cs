using UnityEngine;
using PokerCommon.Util;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Game;

namespace Happy_BuYu.Lobby
{
	/// <summary>
	/// Award fish panel (135): how many award fish the player has caught of those the next draw
	/// needs, and the gold in the award pool; close hides it.
	/// </summary>
	public class UI_AwardFishPanel : BY_BasePanel
	{
		private const string TAG = "UI_AwardFishPanel ";
		public static UI_AwardFishPanel self = null;

		public UIButton close_btn;
		public UILabel lab_fishNum;
		public UILabel lab_poolGold;

		public override void Awake()
		{
			self = this;
			base.Awake();
		}

		public override void ShowUI(object objEx)
		{
			base.ShowUI(objEx);
			BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
			if (myPlay != null)
			{
				if (lab_fishNum != null)
				{
					lab_fishNum.text = myPlay.m_iCurAwardFishNum + "/" + myPlay.m_iNeedAwardFishNum;
				}
				if (lab_poolGold != null)
				{
					lab_poolGold.text = myPlay.m_iCurAwardPoolGoldNum.ToString();
				}
			}
			PlayUIOpenVClose(UIOpenClose.eOpen);
		}

		protected override void OnClick(GameObject go)
		{
			if (close_btn != null && go == close_btn.gameObject)
			{
				UIManager.HideUI(Num);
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
	}
}
