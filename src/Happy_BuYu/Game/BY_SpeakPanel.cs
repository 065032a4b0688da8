/*
 * Runs the shout panel that sends a message to the room. HandleSpeak opens the panel and focuses
 * the input. A send click or the Enter key goes through OnClick, which calls CheckSpeak; its
 * result code chooses between sending, a tip, a low-balance alert or a paid-shout confirmation.
 * OnSpeak calls the player's BuyShout when shouts cost something. Otherwise it builds and
 * dispatches a C2GRP_Stick message itself. SpeakOver hides the panel and clears both flags. Init
 * must run once the local player exists, because it reads a per-user PlayerPrefs key.
 */
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using Happy_BuYu.Lobby;
using Happy_BuYu.Game;
using PlayerVOCore;
using PokerCommon.Util;
using System.Collections.Generic;

namespace Happy_BuYu.Game
{
	public class BY_SpeakPanel : BY_BasePanel
	{
		public UIButton    send_btn;
		public UIButton    close_btn;

		public UIInput 	   speak_content_input;
		
		public UITexture      mask_collider;
		
		public UILabel     cost_lab;

		/// <summary>
		/// True from HandleSpeak until SpeakOver, so it marks the panel as open for typing;
		/// GetIsInPut exposes it to other code.
		/// </summary>
		private bool g_bIsInput= false;
		/// <summary>
		/// Set once a send is accepted. OnClick and Update ignore further sends while it is true,
		/// and only HandleSpeak and SpeakOver clear it.
		/// </summary>
		private bool m_bIsAlreadySpeak = false;

		public override void Start()
		{
			base.Start();
			
			this.gameObject.SetActive(false);

			g_bIsInput = false;
			m_bIsAlreadySpeak = false;

			// The cost label starts empty so that HandleSpeak fills in the price on the first
			// open.
			cost_lab.text = string.Empty;

			LabReadMoreFormLib();
		}
		/// <summary>
		/// 免费次数送完后再次购买喊话，不再提示
		/// </summary>
		private bool m_bIsShowBuyTip = false;
		/// <summary>
		/// The key is per user ID. If the key exists, the user has already chosen not to see the
		/// paid-shout confirmation again.
		/// </summary>
		public void Init()
		{
			if(PlayerPrefs.HasKey("NoTipAgainforBuyShout" + (GDUtil.myPlay as BY_GamePlayerNode).m_iUserID))
			{
				m_bIsShowBuyTip = false;
			}
			else
			{
				m_bIsShowBuyTip = true;
			}
		}

		List<string> m_lisSelfSpeak = new List<string>();
		/// <summary>
		/// Guests and chat-banned users are stopped before CheckSpeak runs, so CheckSpeak's
		/// trimming of the input never happens for them.
		/// </summary>
		protected override void OnClick(UnityEngine.GameObject go)
		{
			if(go == send_btn.gameObject && !m_bIsAlreadySpeak)
			{
				if(BY_GlobalData.IsGuest())
				{
					BY_UIMediator.Instance.m_tipsPanel.DisplayMainTips(TextLib.GetText("alert_675"));
					return;
				}

				//禁言
				if(UI_Chat.IsBanMsgTime()) {
					return;
				}

				BY_GameGlobalParam globalParams = GDUtil.globalParams as BY_GameGlobalParam;
				int checkResult = CheckSpeak();
				// Codes come from CheckSpeak in its test order: 1 empty, 2 balance below price, 3
				// confirmation needed, 0 send.
				switch(checkResult)
				{
				case 0: //Check Success
					m_bIsAlreadySpeak = true;
					OnSpeak();
					break;
				case 1: //Content is Empty
					BY_UIMediator.Instance.m_tipsPanel.DisplayMainTips(TextLib.GetText("alert_113"));
					break;
				case 2: //Gold is Not Enough
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_018"),null,ShowChargeGemPanel,true,null);
					SpeakOver();
					break;
				case 3: //First Buy Shout
					int iGemPay = globalParams.m_iBuyShoutSecondMoney;
					// The alert is handed OnSpeak, SpeakOver and OnSelectNoTipAgain as callbacks.
					// m_bIsAlreadySpeak stays false here, so the panel stays open until one of
					// those runs.
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_114",new object[]{iGemPay}),null,OnSpeak,true,SpeakOver,10,SpeakOver,true,OnSelectNoTipAgain);
					break;
				case 4:
					//花费炮币，光速喊话
					BY_UIMediator.Instance.m_tipsPanel.DisplayMainTips(TextLib.GetText("alert_115"));
					break;
				default:
					Debug.LogError("Get Wrong check result!");
					break;
				}
			}
			else if((go == mask_collider.gameObject) || (go == close_btn.gameObject))
			{
				SpeakOver();
			}
		}

		public void ShowChargeGemPanel()
		{
			//宝石不足
			UI_PayWait.ShowRedGemCharge(null);
		}

		/// <summary>
		/// The price is copied into the label only while the label is empty, so it is read once per
		/// panel lifetime.
		/// </summary>
		public void HandleSpeak()
		{
			this.gameObject.SetActive(true);

			if(string.Empty == cost_lab.text)
			{
				cost_lab.text = ((BY_GameGlobalParam)GDUtil.globalParams).m_iBuyShoutSecondMoney.ToString();
			}

			speak_content_input.value = string.Empty;
			speak_content_input.label.text = TextLib.GetText("alert_113");
			speak_content_input.isSelected = true;

			g_bIsInput = true;
			m_bIsAlreadySpeak = false;
		}

		void Update()//喊话面板物理按键Esc取消，enter发送
		{
			if(this.gameObject.activeSelf && !m_bIsAlreadySpeak)
			{
				if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
				{
					// Enter goes through OnClick, so keyboard sends get the same guest, ban and
					// balance checks as the button.
					OnClick(send_btn.gameObject);
				}
				else if(Input.GetKeyDown(KeyCode.Escape))
				{
					SpeakOver();
				}
			}
		}

		public void SendSpeakContent()
		{
			BY_GamePlayerNode myself = GDUtil.myPlay as BY_GamePlayerNode;
			string nickName = string.Empty;
			if(myself.m_strNickName2.Length > 0)
				nickName = myself.m_strNickName2;
			else
				nickName = myself.m_strNickName;
			
			// Builds the same message as the free branch of OnSpeak, but also calls RestCDTime on
			// the plane info panel first.
			BY_UIMediator.Instance.m_planeInfoPanel.RestCDTime();

			ClientUserStickMsgDef ss = new ClientUserStickMsgDef();
			ss.iUserID = BY_GlobalData.m_iUserId;
			ss.iDiamond = myself.m_iIntegral;
			ss.szNickName = nickName;
			ss.szHeadIconUrl = myself.headIconUrl;
			ss.szContent = BY_GlobalData.MaskWork(speak_content_input.value);
			ss.iVipLev  = myself.m_iVipLev;
			
			DispatcherUtil.SendMsg((int)MessageProto.C2GRP_Stick,ss);

			SpeakOver();
		}

		/// <summary>
		/// Toggling the object three parents up needs the panel to sit at least that deep in the
		/// hierarchy.
		/// </summary>
		private void SpeakOver()
		{
			this.gameObject.SetActive(false);
			g_bIsInput = false;
			m_bIsAlreadySpeak = false;

			//关闭喊话面板后延优先级到最上层
			this.transform.parent.parent.parent.gameObject.SetActive(false);
			this.transform.parent.parent.parent.gameObject.SetActive(true);
		}

		private void OnSpeak()
		{
			// Content is capped at 25 characters, so a 30-character input keeps its first 25.
			if(speak_content_input.value.Length > 25)
				speak_content_input.value = speak_content_input.value.Remove(25);

			BY_GameGlobalParam globalParams = (BY_GameGlobalParam)GDUtil.globalParams;
			BY_GamePlayerNode myself = GDUtil.myPlay as BY_GamePlayerNode;
			
			// With a positive price, the send is handed to BuyShout and the panel stays open. A
			// price of zero or less sends at once and closes the panel.
			if(globalParams.m_iBuyShoutSecondMoney > 0)
			{
				myself.BuyShout();
			}
			else
			{
				ClientUserStickMsgDef ss = new ClientUserStickMsgDef();
				ss.iUserID = BY_GlobalData.m_iUserId;
				ss.iDiamond = myself.m_iIntegral;
				ss.szNickName = myself.m_strNickName2.Length > 0 ? myself.m_strNickName2 : myself.m_strNickName;
				ss.szHeadIconUrl = myself.headIconUrl;
				ss.szContent = BY_GlobalData.MaskWork(speak_content_input.value);
				ss.iVipLev = myself.m_iVipLev;
				
				DispatcherUtil.SendMsg((int)MessageProto.C2GRP_Stick,ss);
				SpeakOver();
			}
		}

		public bool GetIsInPut()
		{
			return g_bIsInput;
		}

		/// <summary>
		/// Cuts the input at the first newline and writes it back, so "hi\nthere" becomes "hi".
		/// With a price of zero the confirmation test is skipped and the result is 0.
		/// </summary>
		private int CheckSpeak()
		{
			BY_GamePlayerNode myself = GDUtil.myPlay as BY_GamePlayerNode;
			BY_GameGlobalParam globalParams = (BY_GameGlobalParam)GDUtil.globalParams;

	        string content=speak_content_input.value;  
	        int i = content.IndexOf('\n');  
	        if (i >= 0)  
	            content = content.Remove(i); 
			speak_content_input.value = content;
			
			if(string.Empty == speak_content_input.value)
			{
				return 1;
			}
			
			if(myself.m_iIntegral < globalParams.m_iBuyShoutSecondMoney)
			{
				return 2;
			}
			
			if(m_bIsShowBuyTip && globalParams.m_iBuyShoutSecondMoney > 0)
			{
				return 3;
			}
			
			return 0;
		}

		/// <summary>
		/// Stores the choice under the same per-user key that Init checks, so it survives restarts.
		/// </summary>
		public void OnSelectNoTipAgain()
		{
			m_bIsShowBuyTip = false;
			PlayerPrefs.SetInt("NoTipAgainforBuyShout" + (GDUtil.myPlay as BY_GamePlayerNode).m_iUserID, 1);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Normalizes the text with ReduceSurplus, then removes the first stored entry that
		/// matches. Each stored entry can therefore match only once.
		/// </summary>
		public bool CheckIsSelfSpeak(string szContent)
		{
			string strContent = BY_Stringutil.ReduceSurplus(szContent);
			
			for(int i=0;i<m_lisSelfSpeak.Count;++i)
			{
				if(string.Compare(strContent,m_lisSelfSpeak[i]) == 0)
				{
					m_lisSelfSpeak.RemoveAt(i);
					return true;
				}
			}

			return false;
		}

		public UILabel lab_send_libpub;

		/// <summary>
		/// Overwrites the labels with text-library strings only when BY_BasePanel.isReadFromLib is
		/// set.
		/// </summary>
		private void LabReadMoreFormLib()
		{
			if(!BY_BasePanel.isReadFromLib)
				return;
			
			lab_send_libpub.text = TextLib.GetText("alert_417");
			
			speak_content_input.label.text = TextLib.GetText("alert_113");
		}
	}
}
