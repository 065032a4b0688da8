using UnityEngine;
using PokerCommon.Util;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Game;

namespace Happy_BuYu.Lobby
{
	/// <summary>
	/// Free lottery panel (134) of the award pool: award fish caught of those needed and the gold
	/// in the pool. Once enough award fish are caught the red dot shows and the lottery button
	/// asks for the draw and opens the card flip (139).
	/// </summary>
	public class UI_Lottery : BY_BasePanel
	{
		private const string TAG = "UI_Lottery ";
		public static UI_Lottery self = null;

		/// <summary>
		/// Award level asked for with the draw.
		/// </summary>
		public const int LOTTERY_LEVEL = 1;

		public UIButton lottery_btn;
		public UIButton close_btn;
		public UILabel lab_fishNum;
		public UILabel lab_poolGold;
		public UISprite spr_redDot;

		/// <summary>
		/// An award fish was caught or the pool changed: the open panel shows the new numbers.
		/// </summary>
		public static void OnCatchAwardFish()
		{
			if (self != null && self.gameObject.activeSelf)
			{
				self.Refresh();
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
			Refresh();
			PlayUIOpenVClose(UIOpenClose.eOpen);
		}

		private static bool CanLottery(BY_GamePlayerNode myPlay)
		{
			return myPlay != null && myPlay.m_iNeedAwardFishNum > 0 && myPlay.m_iCurAwardFishNum >= myPlay.m_iNeedAwardFishNum;
		}

		private void Refresh()
		{
			BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
			if (myPlay == null)
			{
				return;
			}
			if (lab_fishNum != null)
			{
				lab_fishNum.text = myPlay.m_iCurAwardFishNum + "/" + myPlay.m_iNeedAwardFishNum;
			}
			if (lab_poolGold != null)
			{
				lab_poolGold.text = myPlay.m_iCurAwardPoolGoldNum.ToString();
			}
			if (spr_redDot != null)
			{
				spr_redDot.gameObject.SetActive(CanLottery(myPlay));
			}
		}

		/// <summary>
		/// Asks for the draw and goes on to the card flip; without enough award fish nothing
		/// happens.
		/// </summary>
		public void GoToChooseLottery()
		{
			BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
			if (!CanLottery(myPlay))
			{
				return;
			}
			myPlay.LotteryReq(LOTTERY_LEVEL);
			UIManager.HideUI(Num);
			UIManager.OpenUI(UI_Id.UIId_Lb_ChooseLotteryPanel, BY_LotteryProfiles.GetAwards(LOTTERY_LEVEL));
		}

		protected override void OnClick(GameObject go)
		{
			if (lottery_btn != null && go == lottery_btn.gameObject)
			{
				GoToChooseLottery();
			}
			else if (close_btn != null && go == close_btn.gameObject)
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
