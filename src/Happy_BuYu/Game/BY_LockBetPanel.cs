/*
 * Drives the panel for unlocking the next bet level. It compares the player's m_iIntegral with
 * m_iNextBetRedGemValue to show either the gold award or a progress bar of what is still needed.
 * m_bCurExtend is the shared expanded-or-collapsed state, and only HandleShengShuo flips it, by
 * playing the container's scale and alpha tweens. UpdateRedGem refreshes the labels, expands a
 * collapsed panel and schedules DelayShuo to collapse it again. BetSuccess spawns a gold fountain,
 * collapses the panel and calls UpdateRedGem one second later. Start must run before the others,
 * because it caches the tweens, effect and animation they use.
 */
using UnityEngine;
using Happy_BuYu.UITool;
using PokerCommon.Util;
using PokerCommon.Music;

namespace Happy_BuYu.Game
{
	public class BY_LockBetPanel : BY_BasePanel 
	{		
		public UISprite control;
		Animation ani_LockBtn;
		
		public UISprite contain;
		
		public UILabel betLockBet;
		
		public UILabel awardContain;
		public UILabel awardGoldNum;
		
		/// <summary> 解锁缺乏的红石Sprite </summary>
		public UISprite needRedContain;
		
		/// <summary> 解锁缺乏的红石反馈 </summary>
		public UILabel redGemNum;
		
		/// <summary> 解锁缺乏的红石进度条 </summary>
		public UISprite redGemBar;
		
		GameObject eff_LockBet;
		private Vector3 m_vecAppearGold = new Vector3(-230f, 40f, 0f);
		public int m_iGlodJumpMaxTime = 20;
		
		public int iMax = 20;
		
		/// <summary> 收到服务器广播的奖励倒计时间。这样保证收到广播奖励后一段时间再播放奖励动画和倒3秒播放2次音效。</summary>
		public int m_iDelayCount = 2;
		
		TweenScale m_containTweenScale;
		
		TweenAlpha m_containTweenAlpha;
		/// <summary> 当前解锁界面是否是伸出状态 </summary>
		bool m_bCurExtend = false;
		
		public int m_iExtraData = -10001;
		
		/// <summary> 计数抛金币及飞行金币计数 </summary>
		int m_iCount = 0;
		
		bool m_bAlreadyFirstTips = false;
		public override void Start() 
		{
			base.Start();
			m_containTweenScale = contain.GetComponent<TweenScale>();
			m_containTweenAlpha = contain.GetComponent<TweenAlpha>();
			
			// Playing forward and then reverse in the same call leaves the container at the
			// tweens' starting values, which matches m_bCurExtend starting as false.
			m_containTweenScale.PlayForward();
			m_containTweenAlpha.PlayForward();
			m_containTweenScale.PlayReverse();
			m_containTweenAlpha.PlayReverse();
				
			eff_LockBet = PokerUtil.TransforUtil.GetBone("eff_LockBet",transform).gameObject;
			eff_LockBet.SetActive(false);
			
			ani_LockBtn = control.GetComponent<Animation>();		
			
			LabReadMoreFormLib();
			
			// The panel stays hidden until Init shows it.
			gameObject.SetActive(false);
			
		}
		public UILabel lab_contain_uplock_libtext;
		public UISprite spr_control_2_libpic;
		private void LabReadMoreFormLib()
		{
			// Localized texts and the button sprite are applied only when the base panel's
			// isReadFromLib flag is set.
			if(isReadFromLib == false)
			{
				
				return;
			}
			lab_contain_uplock_libtext.text = TextLib.GetText("alert_425");
			awardContain.text = TextLib.GetText("alert_426");
			GameTools.SetPicUISprite(spr_control_2_libpic,"by_fight_freedom_btn_outload",true);
		}
		public void Init()
		{
			BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
			
			// At a max bet of 1000 or more, the unlock container and its effect are hidden and the
			// button is put back at its rest position.
			if(myPlay.m_iCurMaxBetValue >= 1000)
			{
				//隐藏整个容器。并且强制复位
				control.GetComponent<Animation>().enabled = false;
				control.transform.localPosition = Vector3.zero;
				contain.gameObject.SetActive(false);
				eff_LockBet.SetActive(false);
			}
			gameObject.SetActive(true);
			
			betLockBet.text = myPlay.m_iNextBetValue.ToString();
			
			// With enough m_iIntegral, UpdateRedGem handles the display. Otherwise only the bounce
			// animation is stopped and the button reset.
			if(myPlay.m_iIntegral >= myPlay.m_iNextBetRedGemValue)
			{
				UpdateRedGem();
			}
			else
			{
				ani_LockBtn.Stop();
				control.transform.localPosition = Vector3.zero;
			}
		}
		
		/// <summary>
		/// 新手引导，指引玩家解锁开炮
		/// </summary>
		public void NewerGuideUnLockGunBet()
		{
			// The guide goes through the same handler as a tap on the button, so the same
			// bet-level checks apply.
			OnClick(control.gameObject);
		}
		
		//比赛调整界面
		public void MatchAdjust()
		{
			gameObject.SetActive(false);
		}
		
		public void TipsFirstPlay()
		{
			// Only the first call refreshes. Later calls do nothing.
			if(m_bAlreadyFirstTips == true)
			{
				return;
			}
			UpdateRedGem();
			m_bAlreadyFirstTips = true;
		}
		
		public void UpdateRedGem()
		{
			BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
			awardContain.gameObject.SetActive(false);
			needRedContain.gameObject.SetActive(false);
			
			betLockBet.text = myPlay.m_iNextBetValue.ToString();
			
			if(myPlay.m_iIntegral >= myPlay.m_iNextBetRedGemValue)
			{
				ani_LockBtn.Stop();
				ani_LockBtn.Play("eff_game_btn_tiaodong");
				awardContain.gameObject.SetActive(true);

				awardGoldNum.text = myPlay.m_iNextBetAwardGold.ToString();
			
				if(myPlay.m_iCurMaxBetValue >= 1000) 
				{
					//不播放光效
				}
				else
				{
					eff_LockBet.SetActive(true);
				}
				
			}
			else
			{
				ani_LockBtn.Stop();
				control.transform.localPosition = Vector3.zero;
				eff_LockBet.SetActive(false);
				needRedContain.gameObject.SetActive(true);
				redGemNum.text = myPlay.m_iIntegral + "/" + myPlay.m_iNextBetRedGemValue;
				
				// The float cast avoids integer division. For example, 3 of 50 gives 0.06, which
				// is raised to 0.1 so the bar stays visible. 25 of 50 gives 0.5, and 0 shows an
				// empty bar.
				float fPro = myPlay.m_iIntegral / ((float)myPlay.m_iNextBetRedGemValue);
				
				if(myPlay.m_iIntegral == 0)
				{
					redGemBar.fillAmount = 0;					
				}
				else if(fPro < 0.1f)
				{
					redGemBar.fillAmount = 0.1f;
				}
				else
				{
					redGemBar.fillAmount = fPro;
				}
			}
		
			// When collapsed, the toggle expands the panel. When already expanded, it stays open.
			if(m_bCurExtend == false)
			{
				//反正如果收缩一定会判断，所以在此出不需要缩回去
				HandleShengShuo();
			}
			
			if(myPlay.m_iIntegral < myPlay.m_iNextBetRedGemValue)
			{
				//没有超过解锁，延迟4s小炮台触动一下
				CancelInvoke("DelayShuo");
				Invoke("DelayShuo",4f);
			}
		}
		
		private void DelayShuo()
		{
			// The panel collapses only if it is still expanded and the player still lacks enough
			// to unlock. Otherwise it is left as is.
			if(m_bCurExtend == false)
			{
				return ;
			}
			BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
			if(myPlay.m_iIntegral >= myPlay.m_iNextBetRedGemValue)
			{
				return ;
			}
			HandleShengShuo();
		}
		
		public void BetSuccess(int iAwardNum)
		{
			// m_iCount makes each fountain's iShotId unique, for example 501, 502 and so on.
			m_iCount ++;
			PropGeneralInfo _propInfo = null;
			
			_propInfo = BY_GameContain.Instance().GetIdlePropGeneral();
			_propInfo.iPos = GDUtil.myPlay.m_iTableNumExtra;
			_propInfo.position = m_vecAppearGold;
			_propInfo.iPropId = 0;
			_propInfo.iPropNum = iAwardNum;
			_propInfo.iShotId = m_iCount + 500;
			_propInfo.iClickId = -1;
			_propInfo.m_bDisplayGoldNum = false;
			_propInfo.m_bFountain = true;
			_propInfo.iBetValue = 1;
			_propInfo.m_iExtraData = m_iExtraData;
			
			BY_GameContain.Instance().AddPropGeneralInfo(_propInfo);
			
			// The toggle runs whatever the current state is. The delayed UpdateRedGem expands the
			// panel again if this collapsed it.
			HandleShengShuo();//自动收缩
			
			CancelInvoke("UpdateRedGem");
			Invoke("UpdateRedGem",1f);//奖励抛出一秒钟后，刷新界面
			
			BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
			
			if(myPlay.m_iCurMaxBetValue >= 1000)
			{
				//隐藏整个容器。并且强制复位
				control.GetComponent<Animation>().enabled = false;
				control.transform.localPosition = Vector3.zero;
				contain.gameObject.SetActive(false);
				eff_LockBet.SetActive(false);
			}
			
		}
		
		#region 处理按钮响应事件
		
		protected override void OnClick(GameObject go)
		{
			BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
			
			// Checks run in order. A 5000 or 1000 max bet only shows a tip. Tapping the button
			// while collapsed only expands the panel. Otherwise the unlock is bought if
			// affordable. If not, a container tap offers a recharge, and a button tap collapses
			// the panel with a sound.
			if(contain.gameObject == go || control.gameObject == go)
			{
				if(myPlay.m_iCurMaxBetValue >= 5000)
				{
					BY_UIMediator.Instance.m_tipsPanel.DisplayMainTips(TextLib.GetText("alert_088"));
					return ;
				}
				
				if(myPlay.m_iCurMaxBetValue >= 1000)
				{
					BY_UIMediator.Instance.m_tipsPanel.DisplayMainTips(TextLib.GetText("alert_244"));
					return ;
				}
			
				if(control.gameObject == go && m_bCurExtend == false)
				{									
					UpdateRedGem();
					return ;
				}
			
				if(myPlay.m_iIntegral >= myPlay.m_iNextBetRedGemValue)
				{					
					myPlay.BuyUnlockBet();
				}
				else
				{
					if(contain.gameObject == go)
					{
						//点击弹窗，提示玩家充值
						BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_018"),null,ShowChargeGemPanel,true);
					}
					else
					{					
						HandleShengShuo();
						MusicManage.PlayMusicByNum("by_lobby_btn_1",-1);
					}
				}	
			}
		}
		
		public void ShowChargeGemPanel()
		{
			UI_PayWait.ShowRedGemCharge(null);
		}
		
		#endregion
		
		/// <summary>
		/// 游戏中自动收缩
		/// </summary>
		private void HandleShengShuo()
		{
			if(m_bCurExtend == true)
			{
				// Collapsing also hides the glow effect. Expanding does not show it, because
				// UpdateRedGem decides that.
				m_containTweenAlpha.PlayReverse();
				m_containTweenScale.PlayReverse();
				
				eff_LockBet.gameObject.SetActive(false);
			}
			else
			{
				m_containTweenAlpha.PlayForward();
				m_containTweenScale.PlayForward();
			}
			m_bCurExtend = !m_bCurExtend;
		}
		
		public bool GetIsExtend()
		{
			return m_bCurExtend;
		}
	}
}
