/*
 * Drives one seat's gold and gem display on the play screen. The constructor finds the named child
 * widgets under the given sprite and caches their tweens, start scales and label positions. Add
 * methods change the stored count, put the label back to its cached scale and position, and replay
 * the highlight and scale tweens. Reduce, clear and reset only change the count and text. For the
 * local seat, AddGold and ReductionGold also add to the player's m_viewAddMoney and
 * m_viewReduceMoney. Fast-match setters turn a target value into a delta routed through these
 * methods. Init must run before AddGold, since ShowAddGoldLab looks the player up by m_iPos.
 */
using UnityEngine;
using PokerUtil;
using Happy_BuYu.Lobby;
using PokerCommon.Util;

namespace Happy_BuYu.Game
{
	//the class using for play screen contain gold and gem
	//负责处理 加金币 金币特效（金币扩散+金币数增大+金币移动晃动+增加表现用的金币底色特效） 减金币特效 设置金币
	internal class PlayMainSubContain
	{
		/// <summary>
		/// Display counts only. They change only through this class's methods, with no floor at
		/// zero.
		/// </summary>
		private int m_iGoldNum = 0;  //@current gold num
		private int m_iGemNum = 0;   //@current gem num

		public int m_iPos = -1;
		public int m_iDisplayPos = -1;

		public UISprite widget;      //@this contain sprite

		//gold tween_effect
		private UISprite gold_bg_liang;   //@current bg_liang gameobject
		private UISprite gem_bg_liang;    //@current bg_liang gameobject
		private UILabel  gold_num_lab;    //@current gold label
		private UILabel  gem_num_lab;     //@current gem label
		private UILabel  gold_add_lab;    //@current tip add gold label
		/// <summary>
		/// Lets the first AddGold through even with zero. That first amount is also kept out of
		/// m_viewAddMoney.
		/// </summary>
		public  bool m_bFirstAddGold = true;
		private UISprite gold_spr;        //@current gold icon
		private UISprite gem_spr;         //@current gem icon

		/// <summary>
		/// Start and end scales and label positions captured from the prefab in the constructor.
		/// Each add restores them so a replay always starts from the same state.
		/// </summary>
		UnityEngine.Vector3 m_goldScaleStar = UnityEngine.Vector3.zero;
		UnityEngine.Vector3 m_gemScaleStar  = UnityEngine.Vector3.zero;
		
		UnityEngine.Vector3 m_goldScaleEnd  = UnityEngine.Vector3.zero;
		UnityEngine.Vector3 m_gemScaleEnd   = UnityEngine.Vector3.zero;
		
		UnityEngine.Vector3 m_goldPos   = UnityEngine.Vector3.zero;
		UnityEngine.Vector3 m_gemPos    = UnityEngine.Vector3.zero;
		
		TweenAlpha m_goldLianEffect     = null;
		TweenAlpha m_gemLianEffect      = null;
		
		TweenScale m_goldNumEffect      = null;
		TweenScale m_gemNumEffect       = null;
		
		TweenColor m_goldNumColorEffect = null;
		TweenColor m_gemNumColorEffect  = null;

		TweenAlpha m_addGoldLableEffect = null;//金币数渐隐
		
		bool m_bIsShowAddGoldLab = true; //炸金花中添加金币不需要金币数渐隐效果

		//init the game object
		public PlayMainSubContain(UISprite widget)
		{
			this.widget = widget;
			// Each named child must exist under the widget. The bg_liang sprites and number labels
			// must also carry the tweens read below, or the constructor fails.
			this.gold_bg_liang = TransforUtil.GetBone("gold_bg_liang",widget.transform).GetComponent<UISprite>();
			this.gold_num_lab  = TransforUtil.GetBone("gold_num_lab",widget.transform).GetComponent<UILabel>();
			this.gem_bg_liang = TransforUtil.GetBone("gem_bg_liang",widget.transform).GetComponent<UISprite>();
			this.gem_num_lab  = TransforUtil.GetBone("gem_num_lab",widget.transform).GetComponent<UILabel>();
			this.gold_add_lab = TransforUtil.GetBone("gold_add_lab",widget.transform).GetComponent<UILabel>();
			this.gold_spr     = TransforUtil.GetBone("gold_spr",widget.transform).GetComponent<UISprite>();
			this.gem_spr     = TransforUtil.GetBone("gem_spr",widget.transform).GetComponent<UISprite>();
			
			this.gold_add_lab.gameObject.SetActive(false);
			
			this.gold_bg_liang.alpha = 0.0f;
			this.m_goldLianEffect    = this.gold_bg_liang.gameObject.GetComponent<TweenAlpha>();
			this.m_goldLianEffect.enabled = false;
			this.m_goldNumEffect         = this.gold_num_lab.gameObject.GetComponent<TweenScale>();
			this.m_goldNumEffect.ResetToBeginning();
			this.m_goldNumEffect.enabled = false;
			this.m_goldNumColorEffect    = this.gold_num_lab.gameObject.GetComponent<TweenColor>();
			this.m_goldNumColorEffect.ResetToBeginning();
			this.m_goldNumColorEffect.enabled = false;

			this.m_goldScaleStar = this.m_goldNumEffect.from;
			this.m_goldScaleEnd  = this.m_goldNumEffect.to;
			this.m_goldPos       = this.gold_num_lab.transform.localPosition;

			this.gem_bg_liang.alpha  = 0.0f;
			this.m_gemLianEffect     = this.gem_bg_liang.gameObject.GetComponent<TweenAlpha>();
			this.m_gemLianEffect.enabled = false;
			this.m_gemNumEffect      = this.gem_num_lab.gameObject.GetComponent<TweenScale>();
			this.m_gemNumEffect.ResetToBeginning();
			this.m_gemNumEffect.enabled = false;
			this.m_gemNumColorEffect = this.gem_num_lab.gameObject.GetComponent<TweenColor>();
			this.m_gemNumColorEffect.ResetToBeginning();
			this.m_gemNumColorEffect.enabled = false;

			this.m_gemScaleStar   = this.m_gemNumEffect.from;
			this.m_gemScaleEnd    = this.m_gemNumEffect.to;
			this.m_gemPos         = this.gem_num_lab.transform.localPosition;

			m_addGoldLableEffect = this.gold_add_lab.gameObject.GetComponent<TweenAlpha>();
		}

		//set default gold and gem num    
		//@int iPos server pos
		public void Init(int iPos,int iDisplay)
		{
			this.m_iGoldNum = 0;
			this.m_iGemNum  = 0;
			
			this.m_iPos        = iPos;
			this.m_iDisplayPos = iDisplay;
			
			this.gold_num_lab.text = this.m_iGoldNum.ToString();
			this.gem_num_lab.text = this.m_iGemNum.ToString();
			
			// The seat counts as self when iPos equals the local player's m_iTableNumExtra.
			this.m_bIsSelf = iPos == (GDUtil.myPlay as BY_GamePlayerNode).m_iTableNumExtra;
		}

		//reset gold num and gem num and hide
		public void clear()
		{
			// Init(0,0) also recomputes m_bIsSelf as if this were seat 0.
			Init(0,0);
			widget.gameObject.SetActive(false);
		}

		bool m_bIsSelf;

		//@add gold num and change width of bg_liang
		public void AddGold(int moneyNum)
		{
			// After the first call, zero amounts are ignored. For example, AddGold(0) then
			// AddGold(50) on the local seat adds only 50 to m_viewAddMoney.
			if(!this.m_bFirstAddGold && moneyNum == 0)
				return;

			BY_GamePlayerNode myself = GDUtil.myPlay as BY_GamePlayerNode;
			if(!m_bFirstAddGold && m_bIsSelf)
				myself.m_viewAddMoney += moneyNum;

			// Runs before the count changes. It takes at most one queued amount from the player,
			// not moneyNum.
			ShowAddGoldLab();

			this.m_goldNumEffect.from = this.m_goldScaleStar;
			this.m_goldNumEffect.to   = this.m_goldScaleEnd;
			this.m_goldNumEffect.ResetToBeginning();

			this.m_iGoldNum=this.m_iGoldNum+moneyNum;
			gold_num_lab.transform.localPosition = this.m_goldPos;
			this.gold_num_lab.text = m_iGoldNum+string.Empty;

			this.m_goldLianEffect.ResetToBeginning();
			this.m_goldLianEffect.PlayForward();

			this.m_goldNumEffect.PlayForward();

			this.m_bFirstAddGold = false;
		}

		void ShowAddGoldLab()
		{
			if(!m_bIsShowAddGoldLab)
				return;

			BY_GamePlayerNode player = GDUtil.tableItem.m_ArrSPlayers[m_iPos] as BY_GamePlayerNode;
			int iAddMoney = 0;
			// Shot amounts are taken before extra amounts, one per call. If both queues are empty,
			// or the amount dequeued is 0, no "+" label is shown.
			if(player.m_queShotAddMoney.Count > 0)
			{
				iAddMoney = player.m_queShotAddMoney.Dequeue();
			}
			else if(player.m_queExtraAddMoney.Count > 0)
			{
				iAddMoney = player.m_queExtraAddMoney.Dequeue();
			}

			if(iAddMoney == 0)
				return;

				gold_add_lab.text = "+";
				gold_add_lab.text +=iAddMoney.ToString();

				gold_add_lab.gameObject.SetActive(true);

				m_addGoldLableEffect.ResetToBeginning();
				m_addGoldLableEffect.PlayForward();
		}
		void HideAddGoldLab()
		{
			gold_add_lab.gameObject.SetActive(false);
		}
		public void AddGem(int gemNum)
		{
			CPrint.printString("BY_PlayMainPanel AddGem() 前="+this.m_iGemNum);
			// Going up from zero just sets the text with no animation: 0 plus 5 shows 5 silently,
			// while 5 plus 5 plays the effects.
			if(this.m_iGemNum == 0)
			{
				//++ num  do nothing
				this.m_iGemNum=this.m_iGemNum+gemNum;
				this.gem_num_lab.text = m_iGemNum+string.Empty;
			}
			else
			{
				this.m_gemNumEffect.from = this.m_gemScaleStar;
				this.m_gemNumEffect.to   = this.m_gemScaleEnd;
				this.m_gemNumEffect.ResetToBeginning();

				this.m_iGemNum=this.m_iGemNum+gemNum;
				this.gem_num_lab.transform.localPosition = this.m_gemPos;
				this.gem_num_lab.text = m_iGemNum+string.Empty;

				this.m_gemLianEffect.ResetToBeginning();
				this.m_gemLianEffect.PlayForward();

				this.m_gemNumEffect.PlayForward();
			}
			CPrint.printString("BY_PlayMainPanel AddGem() 后="+this.m_iGemNum);
		}

		//减少金币
		public void ReductionGold(int moneyNum)
		{
			// Subtracts without a floor. Only the local seat's reductions are added to
			// m_viewReduceMoney.
			this.m_iGoldNum = this.m_iGoldNum - moneyNum;
			this.gold_num_lab.text = m_iGoldNum+string.Empty;

			BY_GamePlayerNode myself = GDUtil.myPlay as BY_GamePlayerNode;
			if(myself.m_iTableNumExtra == m_iPos)
				myself.m_viewReduceMoney += moneyNum;
		}

		/// <summary>
		/// Does nothing when the count is already zero. It does not touch the view totals.
		/// </summary>
		public void ClearGold()
		{
			if(this.m_iGoldNum == 0)
				return;

			this.m_iGoldNum = 0;
			this.gold_num_lab.text = m_iGoldNum+string.Empty;
		}

		public void ResetGold(int iMoney)
		{
			this.m_iGoldNum = iMoney;
			this.gold_num_lab.text = m_iGoldNum+string.Empty;
		}

		//减少宝石
		public void ReductionGem(int gemNum)
		{
			this.m_iGemNum = this.m_iGemNum - gemNum;
			this.gem_num_lab.text = m_iGemNum+string.Empty;
		}

		//金币不足提示
		public void RemindNoGold()
		{
			// Replays the scale and colour tweens without changing the count.
			this.m_goldNumEffect.from = this.m_goldScaleStar;
			this.m_goldNumEffect.to   = this.m_goldScaleEnd;
			this.m_goldNumEffect.ResetToBeginning();
			this.m_goldNumEffect.PlayForward();

			this.m_goldNumColorEffect.ResetToBeginning();
			this.m_goldNumColorEffect.PlayForward();
		}
		//宝石不足提示
		public void RemindNoGem()
		{
			this.m_gemNumEffect.from = this.m_gemScaleStar;
			this.m_gemNumEffect.to   = this.m_gemScaleEnd;
			this.m_gemNumEffect.ResetToBeginning();
			this.m_gemNumEffect.PlayForward();

			this.m_gemNumColorEffect.ResetToBeginning();
			this.m_gemNumColorEffect.PlayForward();

		}
		//平凡场的特殊效果
		public void AdjustRotation()
		{
			// Each of these widgets is flipped 180 degrees about X.
			gold_spr.transform.localRotation     = UnityEngine.Quaternion.Euler(180f,0f,0f);
			gold_num_lab.transform.localRotation = UnityEngine.Quaternion.Euler(180f,0f,0f);
			gem_spr.transform.localRotation      = UnityEngine.Quaternion.Euler(180f,0f,0f);
			gem_num_lab.transform.localRotation  = UnityEngine.Quaternion.Euler(180f,0f,0f);

			gold_add_lab.transform.localRotation =  UnityEngine.Quaternion.Euler(180f,0f,0f);
		}

		//炸金花中加千下注飞金币不需要显示加注数标签
		public void UnShowAddGoldLab()
		{
			m_bIsShowAddGoldLab = false;
		}

		//快速比赛中设置分
		public void FastMatchAdjust(bool bIsSelf)
		{
			GameTools.SetPicUISprite(this.gold_spr,"by_kks_icon_score",false);

			if(bIsSelf)
			{
				GameTools.SetPicUISprite(this.gem_spr,"by_lobby_icon_diamond",false);
			}
			else
			{
				GameTools.SetPicUISprite(this.gem_spr,"by_kks_yxb",false);
			}
		}
		
		//快速比赛中增加炮数
		public void AddSelfGem(int iAddNum)
		{
			// Unlike AddGem, this always animates, even when the count was zero.
			this.m_gemNumEffect.from = this.m_gemScaleStar;
			this.m_gemNumEffect.to   = this.m_gemScaleEnd;
			this.m_gemNumEffect.ResetToBeginning();

			this.m_iGemNum=this.m_iGemNum+iAddNum;
			this.gem_num_lab.transform.localPosition = this.m_gemPos;
			this.gem_num_lab.text = m_iGemNum+string.Empty;

			this.m_gemLianEffect.ResetToBeginning();
			this.m_gemLianEffect.PlayForward();

			this.m_gemNumEffect.PlayForward();
		}

		//快速比赛中减少炮数
		public void ReduceSelfGem(int iReduceNum)
		{
			this.m_iGemNum = this.m_iGemNum - iReduceNum;
			this.gem_num_lab.text = m_iGemNum+string.Empty;
		}

		//快速比赛中设置分数
		public void SetFastMatchPoint(int iPoint)
		{
			// Converts a target score into a delta. For 100 to 130 it calls AddGold(30). For 100
			// to 80 it calls ReductionGold(20). An equal target calls ReductionGold(0).
			int iDetlaMoney = iPoint - m_iGoldNum;
			
			if(iDetlaMoney > 0)
				AddGold(iDetlaMoney);
			else
				ReductionGold(-iDetlaMoney);
		}
		
		//快速比赛中设置剩余炮数
		public void SetFastMatchShotNum(int iShotNum)
		{
			// Same delta approach for shots. A rise from zero goes through AddGem, so it updates
			// with no animation.
			int iDetlaNum = iShotNum - m_iGemNum;
			
			if(iDetlaNum > 0)
				AddGem(iDetlaNum);
			else
				ReductionGem(-iDetlaNum);
		}
	}
}
