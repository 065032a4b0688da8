/*
 * Shows floating tips during play. DisplayMainTips forwards to the lobby tips panel, but only once
 * the local player has sat down. Sub tips and gun-status tips are cloned from hidden templates,
 * given scale, rise and fade tweens, and queued. Each clone's fade tween calls SubTipsFinal or
 * GunStatusTipsFinal by name, and that method dequeues and destroys the oldest clone. Matching
 * callbacks to clones therefore relies on each queue's clones finishing in creation order, which
 * their equal timings give. ChangeMatchRoomTip runs a one-second Invoke countdown that ends by
 * sending "gotoMatch". Start must run first, because it finds tipsContent3 and the main tween.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Happy_BuYu.UITool;
using Happy_BuYu.Game;
using PokerCommon.Util;
using Happy_BuYu.Lobby;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Game
{
	public class BY_TipsPanel : BY_BasePanel
	{
		public UILabel  tipsContent;
		public UILabel  tipsContent2;

		public UITexture   mask_spr;

		private TweenAlpha m_mainAlphaTween;

		private UISprite m_tipsBg;

		/// <summary>
		/// -1 when no countdown is running. ChangeMatchRoomTip sets it to 3, and it counts down
		/// from there.
		/// </summary>
		private int m_iChangRoomTimeCount = -1;

		private GameObject tipsContent3;

		private Queue<GameObject> m_queSubTips = new Queue<GameObject>();
		/// <summary>
		/// Nothing in this class enqueues to this queue. GrandsonTipsFinal still dequeues from it.
		/// </summary>
		private Queue<GameObject> m_queGrandsonTips = new Queue<GameObject>();
		private Queue<GameObject> m_queStatusTips   = new Queue<GameObject>();

		public static Vector3 m_spTips = new Vector3(-200,243,0f);
		/// <summary>
		/// Four screen slots, indexed by a player's display position rather than their server seat.
		/// </summary>
		public static Vector3 []m_arrGunTips = {new Vector3(-345f,-311f,0f),new Vector3(-147f,-311f,0f),new Vector3(110f,-311f,0f),new Vector3(330f,-311f,0f)};

		public override void Start()
		{
			base.Start();

			tipsContent.gameObject.SetActive(false);
			tipsContent2.gameObject.SetActive(false);

			mask_spr.gameObject.SetActive(false);

			tipsContent3 = transform.FindChild("tipsContent3").gameObject;
			tipsContent3.SetActive(false);

			// The main tween reports to this panel, and when it finishes it calls MainTipsFinal by
			// name to hide tipsContent.
			this.m_mainAlphaTween = tipsContent.GetComponent<TweenAlpha>();
			this.m_mainAlphaTween.eventReceiver=this.gameObject;
			this.m_mainAlphaTween.ResetToBeginning();
			this.m_mainAlphaTween.enabled = false;
			this.m_mainAlphaTween.callWhenFinished = "MainTipsFinal";

			this.m_tipsBg = tipsContent.transform.FindChild("bg").GetComponent<UISprite>();
		}
		
		public void DisplayMainTips(string content)
		{
			BY_GamePlayerNode myself = (BY_GamePlayerNode)GDUtil.myPlay;
			if(!myself.m_bAlreadySitedown)
				return;

			Happy_BuYu.Lobby.BY_LbTipsPanel.self.DisplayMainTips(content);
		}
		
		/// <summary>
		/// Drops the new tip when its first two characters match those of the oldest queued tip.
		/// Substring(0,2) needs both strings to be at least two characters long.
		/// </summary>
		public void AddSubTips(string content,Vector3 position)
		{
			//去重
			if(m_queSubTips.Count>0 && m_queSubTips.Peek().GetComponent<UILabel>().text.Substring(0,2).Equals(content.Substring(0,2)))
				return;


			GameObject tempTips2 = GameObject.Instantiate(tipsContent2.gameObject);
			tempTips2.SetActive(true);
			tempTips2.transform.parent = this.tipsContent2.gameObject.transform.parent;
			tempTips2.transform.localPosition = position;
			tempTips2.transform.localScale    = this.tipsContent2.transform.localScale;
			
			UILabel  txTemp   = tempTips2.GetComponent<UILabel>();
			txTemp.text = content;

			// Timing: scale-in over 0.2s, rise from 0.5s to 2.5s, fade from 1s to 2s. SubTipsFinal
			// destroys the clone when the fade ends.
			TweenAlpha   tempAlpha= tempTips2.AddComponent<TweenAlpha>();
			tempAlpha.from=1;
			tempAlpha.to=0;
			tempAlpha.duration=1;
			tempAlpha.eventReceiver=this.gameObject;
			tempAlpha.callWhenFinished="SubTipsFinal";
			tempAlpha.delay = 1f;

			TweenPosition tempPosition=tempTips2.AddComponent<TweenPosition>();
			tempPosition.from = position;
			tempPosition.to   = position+new Vector3(0,50,0);
			tempPosition.delay= 0.5f;
			tempPosition.duration=2;

			TweenScale    tempScale   =   tempTips2.AddComponent<TweenScale>();
			tempScale.from = new Vector3(0.1f,0.1f,0.1f);
			tempScale.to = Vector3.one;
			tempScale.duration = 0.2f;
			tempScale.method = UITweener.Method.Linear;

			UISprite bgTemp = tempTips2.transform.FindChild("bg").GetComponent<UISprite>();
			// The width grows 40 per character past five: 8 characters gives 226 + 3*40 = 346.
			bgTemp.width = 226 + Mathf.Max(0,content.Length - 5)*40;
			
			m_queSubTips.Enqueue(tempTips2);
		}

		public void AddGunStatusTips(BY_GameGlobalParam.GunStatus gunStatus,int iPos)
		{
			BY_GameTableItem tableItem=(BY_GameTableItem)GDUtil.tableItem;
			// The player is looked up by server seat iPos, but the screen slot comes from that
			// player's m_iDisplayPos.
			BY_GamePlayerNode playerNode=(BY_GamePlayerNode)tableItem.m_ArrSPlayers[iPos];
			Vector3 position = m_arrGunTips[playerNode.m_iDisplayPos];

			// Only the two speed statuses and the two multi-shot statuses make a tip. Any other
			// status returns before anything is cloned.
			if(gunStatus != BY_GameGlobalParam.GunStatus.GUNBASE_SPEED_STATUS
				&& gunStatus != BY_GameGlobalParam.GunStatus.GUNBASE_TOPSPEED_STATUS
				&& gunStatus != BY_GameGlobalParam.GunStatus.GUNBASE_DOUBLESHOT_STATUS
				&& gunStatus != BY_GameGlobalParam.GunStatus.GUNBASE_TRIBLESHOT_STATUS)
				return;

			GameObject tempTips = GameObject.Instantiate(this.tipsContent3);
			tempTips.SetActive(true);
			tempTips.transform.parent = this.tipsContent3.transform.parent;
			tempTips.transform.localPosition = position;
			tempTips.transform.localScale    = this.tipsContent3.transform.localScale;

			UISprite sp_Zi = tempTips.transform.FindChild("hlby_main_zi").GetComponent<UISprite>();
			UISprite sp_Max= tempTips.transform.FindChild("hlby_main_max").GetComponent<UISprite>();

			switch(gunStatus)
			{
			case BY_GameGlobalParam.GunStatus.GUNBASE_SPEED_STATUS:
			case BY_GameGlobalParam.GunStatus.GUNBASE_TOPSPEED_STATUS:
				GameTools.SetPicUISprite(sp_Zi,"hlby_main_fh5",false);
				GameTools.SetPicUISprite(sp_Max,"hlby_main_fh2",false);
				break;
			case BY_GameGlobalParam.GunStatus.GUNBASE_DOUBLESHOT_STATUS:
			case BY_GameGlobalParam.GunStatus.GUNBASE_TRIBLESHOT_STATUS:
				GameTools.SetPicUISprite(sp_Zi,"hlby_main_fh4",false);
				GameTools.SetPicUISprite(sp_Max,"hlby_main_fh2",false);
				break;
			}
			sp_Zi.MakePixelPerfect();
			sp_Max.MakePixelPerfect();

			TweenAlpha   tempAlpha= tempTips.AddComponent<TweenAlpha>();
			tempAlpha.from=1;
			tempAlpha.to=0;
			tempAlpha.duration=1;
			tempAlpha.eventReceiver=this.gameObject;
			tempAlpha.callWhenFinished="GunStatusTipsFinal";
			tempAlpha.delay = 1f;

			// Unlike sub tips, the rise has no delay, so it runs from 0 to 2s while the fade runs
			// from 1s to 2s.
			TweenPosition tempPosition=tempTips.AddComponent<TweenPosition>();
			tempPosition.from = position;
			tempPosition.to   = position+new Vector3(0,50,0);
			tempPosition.duration=2;
			
			m_queStatusTips.Enqueue(tempTips);
		}

		public void ChangeMatchRoomTip()
		{
			this.mask_spr.gameObject.SetActive(true);
			this.tipsContent.gameObject.SetActive(true);
			this.tipsContent.alpha = 1.0f;
			this.m_tipsBg.width = 850;

			// Starting at 3, ShowChangRoomTip shows 3, 2, 1, 0 one second apart, then sends
			// gotoMatch on the call that drops the count to -1.
			m_iChangRoomTimeCount = 3;
			ShowChangRoomTip();
		}

		private void ShowChangRoomTip()
		{
			// Cancelling first means a repeated ChangeMatchRoomTip does not stack a second chain
			// of invokes.
			CancelInvoke("ShowChangRoomTip");

			string tips = TextLib.GetText("alert_153",new object[]{m_iChangRoomTimeCount});
			tipsContent.text = tips;

			m_iChangRoomTimeCount --;

			if(m_iChangRoomTimeCount < 0)
			{
				// The child key from the global params is passed as the message argument.
				InsideMsgUtil.SendInsideMsg("gotoMatch",null,((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
			}
			else
			{
				Invoke("ShowChangRoomTip",1.0f);
			}
		}
		
		private void MainTipsFinal()
		{
			tipsContent.gameObject.SetActive(false);
		}
		
		private void SubTipsFinal()
		{
			GameObject temp=m_queSubTips.Dequeue();
			GameObject.Destroy(temp);
		}

		private void GrandsonTipsFinal()
		{
			GameObject temp=m_queGrandsonTips.Dequeue();
			GameObject.Destroy(temp);
		}

		private void GunStatusTipsFinal()
		{
			GameObject temp=m_queStatusTips.Dequeue();
			GameObject.Destroy(temp);
		}
	}
}
