/*
 * Drives a lobby panel with three tabs: chat (t_message), system and club mail (t_sysMail), and
 * gift records (t_give). The static type field selects the tab, and RefreshInfo builds rows for
 * that tab from the static stores MessageMsg, SystemMsg and GiveMsg. Every click goes through
 * OnClick. Chat rows are appended one by one into msgObjList, and m_bRefreshScrollView and
 * m_iNewMessageCount decide whether the chat view follows new messages or shows a new-message
 * button and tab badge instead. Club-mail agree or refuse sends an HTTP request; its response
 * handler removes selectMsg from sysList_club and calls MsgResult, which redraws the rows.
 */
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using PokerCommon.Model.Msg;
using PokerCommon.Util;
using Sdk;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Happy_BuYu.Lobby
{
	public class UI_MGMessage : BY_BasePanel
	{
		/// <summary>
		/// Request body for accepting a club mail, sent with code 149 by SendAgree. Sequential
		/// layout keeps the fields in declared order: header, then info_id, then mail_id.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class AgreeSend
		{
			public LBMsgHeadDef msgHead = new LBMsgHeadDef();

			public int info_id;

			public int mail_id;
		}

		/// <summary>
		/// Request body for refusing a club mail, sent with code 150 by SendRefuse. It holds only
		/// the header and mail id.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class RefuseSend
		{
			public LBMsgHeadDef msgHead = new LBMsgHeadDef();

			public int mail_id;
		}

		private const string TAG = "UI_MGMessage ";

		/// <summary>
		/// Set in Awake and cleared in DestroyUI. The static handlers check it for null before
		/// touching the panel, so they still work when the panel is closed.
		/// </summary>
		public static UI_MGMessage self;

		public UIButton btn_close;

		public UIButton btn_1;

		public UIButton btn_2;

		public UIButton btn_3;

		public UITable table;

		private Transform tm_table;

		public UISprite spr_Clone;

		public UIScrollView listView;

		public UITable table_c;

		private Transform tm_table_c;

		public UISprite spr_Clone_c;

		public UISprite spr_Clone_s;

		public UIScrollView listView_c;

		public UILabel lab_alert;

		public UIInput input_chat;

		public UISprite spr_Input;

		public UILabel lab_chat;

		public UIButton send_chat_btn;

		public UIButton stick_btn;

		public UISprite spr_tips;

		public UILabel lab_tips;

		public UIButton btn_new_msg;

		public UILabel new_msg_lab;

		public UILabel lab_send_word;

		public UILabel lab_stick_word;

		public UIPanel stickView;

		public UISprite stick_title_spr;

		public UIInput input_stick;

		public UILabel lab_stick;

		public UIButton send_stick_btn;

		public UILabel stick_price_lab;

		public UIButton stick_close_btn;

		public UILabel stick_tips_lab;

		public UIPanel spr_Stick;

		public UIPanel AddFriend;

		public UISprite collider_AddFriend;

		public UIButton btn_add_AddFriend;

		public UILabel lab_add_AddFriend;

		public UILabel lab_name_AddFriend;

		public UITexture tex_head_AddFriend;

		public UISprite spr_vip_AddFriend;

		public UILabel lab_vip_AddFriend;

		/// <summary>
		/// Filled in ShowUI from btn_1..btn_3, so index 0 is chat, 1 is mail and 2 is gifts. These
		/// indices match the t_* type values that OnClick compares against.
		/// </summary>
		private UIButton[] topBtnArr = new UIButton[3];

		/// <summary>
		/// Sprite names for each tab's title, in the same index order as topBtnArr.
		/// </summary>
		private string[] btnFontArr = new string[]
		{
			"by_mail_title_zh",
			"by_mail_title_yj",
			"by_mail_title_jl"
		};

		/// <summary>
		/// Badge objects found under each tab button in ShowUI. SetTopCount only updates indices 0
		/// and 1.
		/// </summary>
		private GameObject[] objCountArr = new GameObject[3];

		private UILabel[] labCountArr = new UILabel[3];

		public static int t_message = 0;

		public static int t_sysMail = 1;

		public static int t_give = 2;

		/// <summary>
		/// Static current tab, shared with the static handlers. ShowUI resets it to t_message on
		/// every open.
		/// </summary>
		public static int type = 0;

		/// <summary>
		/// Chat rows in the same order as MessageMsg.chatList. RefreshInfo only builds rows for
		/// chatList indices from msgObjList.Count onward, so the two lists must stay aligned;
		/// ClearMessage trims both together.
		/// </summary>
		private List<GameObject> msgObjList = new List<GameObject>();

		/// <summary>
		/// Rows for sysList entries only, with club rows excluded. Index k here matches
		/// SystemMsg.sysList[k] in OnClick.
		/// </summary>
		private List<GameObject> sysObjList = new List<GameObject>();

		private BY_LbPlayerNode lobbyPlayerNode;

		/// <summary>
		/// While true, OnClick ignores every click. ShowUI resets it to false.
		/// </summary>
		public static bool isSending = false;

		/// <summary>
		/// True while the chat view should follow new messages to the bottom. While false, arriving
		/// messages are counted in m_iNewMessageCount and offered through btn_new_msg.
		/// </summary>
		private bool m_bRefreshScrollView = false;

		private int m_iNewMessageCount = 0;

		public string m_stickExtraContent = string.Empty;

		/// <summary>
		/// The club mail being agreed to or refused. The response handlers remove exactly this
		/// object from sysList_club.
		/// </summary>
		private static SystemMsg.SystemMessage selectMsg;

		/// <summary>
		/// Index l matches SystemMsg.sysList_club[l] because RefreshInfo builds all club rows
		/// first, in list order.
		/// </summary>
		public List<GameObject> btn_agree_list = new List<GameObject>();

		public List<GameObject> btn_refuse_list = new List<GameObject>();

		private TweenPosition m_tweenPos;

		private Texture default_Texture;

		/// <summary>
		/// Key prefix; combined with the user id, it stores a comma-separated list of ids of
		/// marker-named mails already shown to this user.
		/// </summary>
		public static string showOnceTag_Message = "showOnceTag_Message";

		public UISprite spr_agree_libpic;

		public UISprite spr_refuse_libpic;

		public override void Awake()
		{
			self = this;
			base.Awake();
		}

		public override void HideUI()
		{
			base.HideUI();
			base.gameObject.SetActive(false);
		}

		public override void DestroyUI()
		{
			base.DestroyUI();
			self = null;
		}

		/// <summary>
		/// Opening sequence: caches the tab badges and components, hooks the input and drag
		/// callbacks, selects the chat tab and draws it, layers the popups, records the marker
		/// mails as seen, then snaps to the final position.
		/// </summary>
		public override void ShowUI(object objEx)
		{
			base.ShowUI(objEx);
			Tools.SetUICloseBtnBoxCollider(this.btn_close);
			base.PlayUIOpenVClose(0, null);
			this.topBtnArr[0] = this.btn_1;
			this.topBtnArr[1] = this.btn_2;
			this.topBtnArr[2] = this.btn_3;
			// Each tab button must have spr_MailCount/lab_MailCount children; FindChild returns
			// null otherwise, and the following member access would throw.
			for (int i = 0; i < this.objCountArr.Length; i++)
			{
				this.objCountArr[i] = this.topBtnArr[i].transform.FindChild("spr_MailCount").gameObject;
				this.labCountArr[i] = this.topBtnArr[i].transform.FindChild("spr_MailCount/lab_MailCount").GetComponent<UILabel>();
			}
			UI_MGMessage.isSending = false;
			// Supplies the VIP level, points and nickname used by IsCanSend and SetAddFriendInfo.
			this.lobbyPlayerNode = (GDUtil.myPlay as BY_LbPlayerNode);
			this.tm_table = this.table.transform;
			this.tm_table_c = this.table_c.transform;
			this.m_tweenPos = base.gameObject.GetComponent<TweenPosition>();
			this.input_stick.onChange.Add(new EventDelegate(new EventDelegate.Callback(this.OnInputChange)));
			this.listView_c.onDragFinished = new UIScrollView.OnDragFinished(this.OnDragFinished);
			// The template's head texture is kept as a placeholder, so rows show it before their
			// head download finishes.
			this.default_Texture = this.spr_Clone.transform.FindChild("head_sprBg/head_tex").GetComponent<UITexture>().mainTexture;
			UI_MGMessage.type = UI_MGMessage.t_message;
			base.gameObject.SetActive(true);
			this.RefreshTopButton();
			this.RefreshInfo();
			// Layering: the sticky banner sits one above the chat scroll panel, and the shout
			// popup and add-friend popup sit one above the banner.
			this.spr_Stick.depth = this.listView_c.transform.GetComponent<UIPanel>().depth + 1;
			this.stickView.depth = this.spr_Stick.depth + 1;
			this.AddFriend.depth = this.spr_Stick.depth + 1;
			// X is the grandparent's x divided by its scale, taken as absolute, minus the tween
			// target x. For example, grandparent x -300 at scale 1 with to.x 100 gives 300 - 100 =
			// 200.
			this.stickView.transform.localPosition = new Vector3(Mathf.Abs(this.stickView.transform.parent.parent.localPosition.x / this.stickView.transform.parent.parent.localScale.x) - this.m_tweenPos.to.x, this.stickView.transform.localPosition.y, this.stickView.transform.localPosition.z);
			string text = PlayerPrefs.GetString(UI_MGMessage.showOnceTag_Message + BY_GlobalData.m_iUserId, string.Empty);
			// Appends every marker-named sysList id, even ids already stored. GetInvalidMailCount
			// only tests membership, so repeated ids do not change its count.
			for (int j = 0; j < SystemMsg.sysList.Count; j++)
			{
				SystemMsg.SystemMessage systemMessage = SystemMsg.sysList[j];
				if (systemMessage.name.Contains("兑换"))
				{
					if (text.Equals(string.Empty))
					{
						text += systemMessage.id;
					}
					else
					{
						text = text + "," + systemMessage.id;
					}
				}
			}
			// Saved at once, so badge counts computed right after opening already treat these
			// mails as seen.
			PlayerPrefs.SetString(UI_MGMessage.showOnceTag_Message + BY_GlobalData.m_iUserId, text);
			PlayerPrefs.Save();
			this.LabReadMoreFormLib();
			this.PlayMoveAnim();
		}

		/// <summary>
		/// Shows how many characters remain, never below zero. With characterLimit 50 and 12
		/// characters typed, the label gets 38.
		/// </summary>
		private void OnInputChange()
		{
			this.stick_tips_lab.text = TextLib.GetText("alert_652", new object[]
			{
				Mathf.Max(0, this.input_stick.characterLimit - this.input_stick.value.Length)
			});
		}

		/// <summary>
		/// Following resumes only when a drag in the positive direction ends at the top or bottom
		/// edge; that also clears the pending count and badge. Any other drag end stops following.
		/// </summary>
		private void OnDragFinished()
		{
            if (this.listView_c.dir > 0f && this.listView_c.isDragFinished && this.listView_c.isToTopOrBottom)
			{
				this.m_bRefreshScrollView = true;
				this.btn_new_msg.gameObject.SetActive(false);
				this.m_iNewMessageCount = 0;
				this.SetTopCount();
			}
			else
			{
				this.m_bRefreshScrollView = false;
			}
		}

		/// <summary>
		/// Checks run in a fixed order and the first failure wins: guest (offer to log in),
		/// authentication, mute, then per mode VIP level, cooldown or price, and empty text.
		/// Failures show a tip and return false.
		/// </summary>
		private bool IsCanSend(bool bChat)
		{
			if (BY_GlobalData.IsGuest())
			{
				BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_674"), TextLib.GetText("alert_035"), new MessageCallBack(UI_Lb_Bottom.self.CallBack_BackLogin), true, null, 0, new MessageCallBack(UI_Lb_Bottom.self.CallBack_BackLogin), 0);
				return false;
			}
			if (!BY_LbMessageCommand.m_bAuthenSucess)
			{
				this.ShowMsgTips(TextLib.GetText("alert_025"), bChat);
				return false;
			}
			if (BY_LbMessageCommand.m_bifMute)
			{
				this.ShowMsgTips(TextLib.GetText("alert_192"), bChat);
				return false;
			}
			if (bChat)
			{
				if (BY_VipProfiles.GetVipLevel(this.lobbyPlayerNode.m_iTotalInfullNum) < BY_LbMessageCommand.m_biChatVip)
				{
					this.ShowMsgTips(TextLib.GetText("alert_634", new object[]
					{
						BY_LbMessageCommand.m_biChatVip
					}), bChat);
					return false;
				}
				// Now is in milliseconds (ticks / 10000). With a 5 s cooldown and a last send 3000
				// ms ago, 3000 < 5000 blocks the send.
				if (DateTime.UtcNow.Ticks / 10000L - BY_LbMessageCommand.m_lastSendTime < (long)BY_LbMessageCommand.m_biChatCD * 1000L)
				{
					this.ShowMsgTips(TextLib.GetText("alert_651"), bChat);
					return false;
				}
				// Text made only of spaces counts as empty, but tabs or newlines do not.
				if (string.IsNullOrEmpty(this.input_chat.value.Replace(" ", string.Empty)))
				{
					this.ShowMsgTips(TextLib.GetText("alert_650"), bChat);
					return false;
				}
			}
			else
			{
				if (BY_VipProfiles.GetVipLevel(this.lobbyPlayerNode.m_iTotalInfullNum) < BY_LbMessageCommand.m_biShoutVip)
				{
					this.ShowMsgTips(TextLib.GetText("alert_634", new object[]
					{
						BY_LbMessageCommand.m_biShoutVip
					}), bChat);
					return false;
				}
				// A shout costs m_biShoutPrice points, so the player needs at least that many to
				// send.
				if (this.lobbyPlayerNode.m_iIntegral < BY_LbMessageCommand.m_biShoutPrice)
				{
					this.ShowMsgTips(TextLib.GetText("alert_140"), bChat);
					return false;
				}
				if (string.IsNullOrEmpty(this.input_stick.value.Replace(" ", string.Empty)))
				{
					this.ShowMsgTips(TextLib.GetText("alert_113"), bChat);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// bChat is not used; every tip goes to the lobby's main tips display.
		/// </summary>
		private void ShowMsgTips(string content, bool bChat)
		{
			BY_LbTipsPanel.self.DisplayMainTips(content);
		}

		private void HideMsgTips()
		{
			this.spr_tips.gameObject.SetActive(false);
		}

		/// <summary>
		/// Routes every click on the panel. The first if/else chain covers chat, shout and banner
		/// buttons. After it, control always reaches the head check and the add-friend, tab and
		/// mail checks, which buttons already handled match none of.
		/// </summary>
		protected override void OnClick(GameObject go)
		{
			CPrint.printString("UI_MGMessage OnClick() go=" + go.name + ",isSending=" + UI_MGMessage.isSending);
			if (UI_MGMessage.isSending)
			{
				return;
			}
			if (go == this.btn_close.gameObject)
			{
				base.PlayUIOpenVClose(1, "Close");
				return;
			}
			if (go == this.send_chat_btn.gameObject)
			{
				if (!this.IsCanSend(true))
				{
					return;
				}
				string text = this.input_chat.value;
				// Newlines, carriage returns and tabs are removed and the ends trimmed before the
				// 20-character cut, so " hi\n " becomes "hi". The cut text is then masked.
				text = text.Replace("\n", string.Empty).Replace("\r", string.Empty).Replace("\t", string.Empty).Trim();
				text = text.Substring(0, Mathf.Min(text.Length, 20));
				text = BY_GlobalData.MaskWork(text);
				MessageMsg.SendCMsg(text);
				this.input_chat.value = string.Empty;
				// After sending their own message the player is taken back to following mode, so
				// the new line scrolls into view.
				this.m_bRefreshScrollView = true;
				this.btn_new_msg.gameObject.SetActive(false);
				this.m_iNewMessageCount = 0;
				this.SetTopCount();
			}
			else if (go == this.stick_btn.gameObject)
			{
				this.stickView.gameObject.SetActive(true);
				// The shout popup shows the current price each time it opens.
				this.stick_price_lab.text = BY_LbMessageCommand.m_biShoutPrice.ToString();
			}
			else if (go == this.stick_close_btn.gameObject)
			{
				this.stickView.gameObject.SetActive(false);
			}
			else if (go == this.send_stick_btn.gameObject)
			{
				if (!this.IsCanSend(false))
				{
					return;
				}
				string stickMsg = this.input_stick.value;
				stickMsg = stickMsg.Replace("\n", string.Empty).Replace("\r", string.Empty).Replace("\t", string.Empty).Trim();
				// Shouts get the same cleanup as chat but may be up to 50 characters, and the
				// popup closes after sending.
				stickMsg = stickMsg.Substring(0, Mathf.Min(stickMsg.Length, 50));
				stickMsg = BY_GlobalData.MaskWork(stickMsg);
				MessageMsg.SendSMsg(stickMsg);
				this.input_stick.value = string.Empty;
				this.m_bRefreshScrollView = true;
				this.btn_new_msg.gameObject.SetActive(false);
				this.m_iNewMessageCount = 0;
				this.SetTopCount();
				this.stickView.gameObject.SetActive(false);
			}
			else if (go == this.btn_new_msg.gameObject)
			{
				if (this.msgObjList.Count > 4)
				{
					// Rows are 124 units tall and 4 fit in view, so the offset shows the last
					// four. With 10 rows the offset is (10 - 4) * 124 = 744.
					SpringPanel.Begin(this.listView_c.gameObject, new Vector3(0f, (float)((this.msgObjList.Count - 4) * 124), 0f), 100f);
				}
				else
				{
					SpringPanel.Begin(this.listView_c.gameObject, new Vector3(0f, 0f, 0f), 100f);
				}
				this.m_bRefreshScrollView = true;
				this.btn_new_msg.gameObject.SetActive(false);
				this.m_iNewMessageCount = 0;
				this.SetTopCount();
			}
			else if (go == this.spr_Stick.gameObject && this.m_stickExtraContent.StartsWith("http"))
			{
				if (this.m_stickExtraContent.IndexOf("line.me") != -1 || this.m_stickExtraContent.IndexOf("youtube.com") != -1)
				{
					PlatformAPI.OpenBrowser(this.m_stickExtraContent);
				}
				else
				{
					PlatformAPI.OpenWebView(string.Empty, this.m_stickExtraContent, true, "|1");
				}
			}
			// Head clicks open the add-friend popup, and stop here so they do not fall through to
			// the tab and mail checks below.
			if (go.name == "head_sprBg")
			{
				this.SetAddFriendInfo(go.transform);
				return;
			}
			if (go == this.collider_AddFriend.gameObject)
			{
				this.AddFriend.gameObject.SetActive(false);
			}
			else if (go == this.btn_add_AddFriend.gameObject)
			{
				// Finds the chat entry by the nickname shown in the popup; the first match wins.
				// Opens UI "173" with its id and name, one depth above the popup.
				for (int i = 0; i < MessageMsg.chatList.Count; i++)
				{
					if (MessageMsg.chatList[i].szNickName.Equals(this.lab_name_AddFriend.text))
					{
						UIManager.OpenUI("173", new string[]
						{
							MessageMsg.chatList[i].iUserID.ToString(),
							MessageMsg.chatList[i].szNickName,
							(this.AddFriend.depth + 1).ToString()
						}, 0f, 0f);
						break;
					}
				}
			}
			else
			{
				// Clicking the active tab does nothing. Leaving the chat tab trims chat history to
				// its last four entries.
				for (int j = 0; j < this.topBtnArr.Length; j++)
				{
					if (go == this.topBtnArr[j].gameObject)
					{
						if (UI_MGMessage.type == j)
						{
							return;
						}
						UI_MGMessage.type = j;
						this.RefreshTopButton();
						if (UI_MGMessage.type != UI_MGMessage.t_message)
						{
							this.ClearMessage();
							this.m_bRefreshScrollView = false;
						}
						if (UI_MGMessage.type == UI_MGMessage.t_give)
						{
							// Cached gift records are shown directly. If there are none, a request
							// is sent instead and the list is not redrawn here.
							if (GiveMsg.giveList.Count > 0)
							{
								this.RefreshInfo();
							}
							else
							{
								GiveMsg.SendMsg();
							}
						}
						else
						{
							this.RefreshInfo();
						}
						return;
					}
				}
				// Mail-row and agree/refuse clicks only count on the mail tab, where these lists
				// were last rebuilt.
				if (UI_MGMessage.type == UI_MGMessage.t_sysMail)
				{
					for (int k = 0; k < this.sysObjList.Count; k++)
					{
						if (go == this.sysObjList[k])
						{
							// Mails without an award id are not clickable in effect; the others
							// request their award.
							if (null == SystemMsg.sysList[k].awardId)
							{
								return;
							}
							SystemMsg.SendGetAward(SystemMsg.sysList[k]);
							break;
						}
					}
					for (int l = 0; l < this.btn_agree_list.Count; l++)
					{
						if (go == this.btn_agree_list[l])
						{
							UI_MGMessage.selectMsg = SystemMsg.sysList_club[l];
							// Club info has the form "text,id". The second field is parsed as
							// info_id, and the first is what SetListItemInfo displays. With fewer
							// than two fields no request is sent, but selectMsg is still set.
							string[] array = Tools.splitStr(SystemMsg.sysList_club[l].info, ",", false);
							if (array != null && array.Length > 1)
							{
								UI_MGMessage.SendAgree(int.Parse(array[1]), UI_MGMessage.selectMsg.id);
							}
							break;
						}
					}
					for (int m = 0; m < this.btn_refuse_list.Count; m++)
					{
						if (go == this.btn_refuse_list[m])
						{
							UI_MGMessage.selectMsg = SystemMsg.sysList_club[m];
							UI_MGMessage.SendRefuse(SystemMsg.sysList_club[m].id);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Keeps only the last four chat rows and entries, moving the kept rows onto the positions
		/// of the first four so the list starts at the top again. With 7 rows, rows 0–2 are
		/// destroyed and rows 3–6 take the old positions of 0–3. Nothing happens while either list
		/// has four or fewer.
		/// </summary>
		private void ClearMessage()
		{
			if (this.msgObjList.Count <= 4 || MessageMsg.chatList.Count <= 4)
			{
				return;
			}
			Vector3[] array = new Vector3[4];
			for (int i = 0; i < 4; i++)
			{
				array[i] = this.msgObjList[i].transform.localPosition;
			}
			for (int j = 0; j < this.msgObjList.Count - 4; j++)
			{
				// Unparenting takes the row out of the table's children at once, since Unity
				// destroys objects only at the end of the frame.
				this.msgObjList[j].transform.parent = null;
				UnityEngine.Object.DestroyObject(this.msgObjList[j]);
			}
			this.msgObjList.RemoveRange(0, this.msgObjList.Count - 4);
			// Each list is trimmed by its own count, which keeps the two aligned only when they
			// had the same length.
			MessageMsg.chatList.RemoveRange(0, MessageMsg.chatList.Count - 4);
			for (int k = 0; k < this.msgObjList.Count; k++)
			{
				this.msgObjList[k].transform.localPosition = array[k];
			}
			SpringPanel.Begin(this.listView_c.gameObject, new Vector3(0f, 0f, 0f), 100f);
		}

		/// <summary>
		/// Trims chat history before hiding, then tells the top bar the panel closed and has it
		/// recount system mail.
		/// </summary>
		public void Close()
		{
			this.ClearMessage();
			UIManager.HideUI(UI_MGMessage.self.Num);
			UI_Lb_Top.self.CloseMGMessage();
			UI_Lb_Top.UpdateSysMsgCount();
			this.m_bRefreshScrollView = false;
		}

		/// <summary>
		/// Only the highlight background differs between the active and inactive tabs; the title
		/// sprite is the same in both branches.
		/// </summary>
		private void RefreshTopButton()
		{
			for (int i = 0; i < this.topBtnArr.Length; i++)
			{
				UISprite bgSpr = this.topBtnArr[i].transform.FindChild("spr_bg").GetComponent<UISprite>();
				UISprite fontSpr = this.topBtnArr[i].transform.FindChild("spr_font").GetComponent<UISprite>();
				if (UI_MGMessage.type == i)
				{
					bgSpr.gameObject.SetActive(true);
					GameTools.SetPicUISprite(fontSpr, this.btnFontArr[i], false);
				}
				else
				{
					bgSpr.gameObject.SetActive(false);
					GameTools.SetPicUISprite(fontSpr, this.btnFontArr[i], false);
				}
				fontSpr.MakePixelPerfect();
			}
		}

		/// <summary>
		/// Shows the chat list and input only on the chat tab. With four or fewer chat entries
		/// everything fits, so following mode is forced and the pending count cleared.
		/// </summary>
		private void RefreshView()
		{
			if (UI_MGMessage.type == UI_MGMessage.t_message)
			{
				this.listView.gameObject.SetActive(false);
				this.listView_c.gameObject.SetActive(true);
				this.spr_Input.gameObject.SetActive(true);
				if (MessageMsg.chatList.Count <= 4)
				{
					this.m_bRefreshScrollView = true;
					this.m_iNewMessageCount = 0;
				}
				if (!this.m_bRefreshScrollView && this.m_iNewMessageCount > 0)
				{
					this.btn_new_msg.gameObject.SetActive(true);
					this.new_msg_lab.text = TextLib.GetText("alert_653", new object[]
					{
						this.m_iNewMessageCount
					});
				}
				BY_LbMessageCommand.CheckMessageServer();
			}
			else
			{
				this.listView.gameObject.SetActive(true);
				this.listView_c.gameObject.SetActive(false);
				this.spr_Input.gameObject.SetActive(false);
				this.btn_new_msg.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// tm is a row's head_sprBg. Name, head texture and VIP data are read from that row's
		/// children through its parent. Clicking your own name, or the name given by alert_671,
		/// closes the popup instead of filling it.
		/// </summary>
		private void SetAddFriendInfo(Transform tm)
		{
			this.lab_name_AddFriend.text = tm.parent.FindChild("name_lab").GetComponent<UILabel>().text;
			if (this.lab_name_AddFriend.text.Equals(this.lobbyPlayerNode.GetNickName()) || this.lab_name_AddFriend.text.Equals(TextLib.GetText("alert_671")))
			{
				this.AddFriend.gameObject.SetActive(false);
				return;
			}
			this.AddFriend.gameObject.SetActive(true);
			this.tex_head_AddFriend.mainTexture = tm.parent.FindChild("head_sprBg/head_tex").GetComponent<UITexture>().mainTexture;
			this.spr_vip_AddFriend.gameObject.SetActive(tm.parent.FindChild("head_sprBg/vip_spr").GetComponent<UISprite>().gameObject.activeSelf);
			this.lab_vip_AddFriend.text = tm.parent.FindChild("head_sprBg/vip_spr/vip_lab").GetComponent<UILabel>().text;
			base.AddClick(this.btn_add_AddFriend.gameObject);
			base.AddClick(this.collider_AddFriend.gameObject);
		}

		/// <summary>
		/// Fills a chat, shout or banner row. The bubble width is the label width + 32, capped at
		/// 632, and the height is the larger of the current height and label height + 12. A 200×30
		/// label gives a 232-wide bubble at least 42 tall.
		/// </summary>
		private void SetListItemInfo(Transform tm, bool reverse, bool bChat, string headUrl, string name, string info, int vipLev)
		{
			UISprite headBgSpr = tm.FindChild("head_sprBg").GetComponent<UISprite>();
			UITexture headTex = tm.FindChild("head_sprBg/head_tex").GetComponent<UITexture>();
			UILabel nameLab = tm.FindChild("name_lab").GetComponent<UILabel>();
			UILabel infoLab = tm.FindChild("info_lab").GetComponent<UILabel>();
			UISprite infoSpr = tm.FindChild("info_spr").GetComponent<UISprite>();
			UISprite vipSpr = tm.FindChild("head_sprBg/vip_spr").GetComponent<UISprite>();
			UILabel vipLab = tm.FindChild("head_sprBg/vip_spr/vip_lab").GetComponent<UILabel>();
			UISprite signSpr = tm.FindChild("sign_spr").GetComponent<UISprite>();
			headTex.mainTexture = this.default_Texture;
			FriendManage.DownloadFriendHead(headUrl, null, headTex, null, false);
			nameLab.text = name;
			nameLab.MakePixelPerfect();
			infoLab.text = info;
			infoLab.MakePixelPerfect();
			infoSpr.SetDimensions((int)Mathf.Min(632f, GameTools.GetUILabelWH(infoLab).x + 32f), (int)Mathf.Max((float)infoSpr.height, GameTools.GetUILabelWH(infoLab).y + 12f));
			// The VIP badge is only switched on here, for levels above zero.
			if (vipLev > 0)
			{
				vipLab.text = vipLev.ToString();
				vipSpr.gameObject.SetActive(true);
			}
			// Only the player's own chat lines are mirrored. Head, name, bubble and text move to
			// the opposite x, the bubble is turned 180° and tinted, and the name is right-pivoted.
			if (reverse && bChat)
			{
				float num = -1f * headBgSpr.transform.localPosition.x;
				headBgSpr.transform.localPosition = new Vector3(num, headBgSpr.transform.localPosition.y, headBgSpr.transform.localPosition.z);
				num = -1f * signSpr.transform.localPosition.x;
				nameLab.pivot = UIWidget.Pivot.Right;
				nameLab.transform.localPosition = new Vector3(num, nameLab.transform.localPosition.y, nameLab.transform.localPosition.z);
				num = -1f * infoSpr.transform.localPosition.x;
				infoSpr.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
				infoSpr.transform.localPosition = new Vector3(num, infoSpr.transform.localPosition.y, infoSpr.transform.localPosition.z);
				num = -1f * infoLab.transform.localPosition.x;
				infoLab.pivot = UIWidget.Pivot.Right;
				infoLab.transform.localPosition = new Vector3(num, infoLab.transform.localPosition.y, infoLab.transform.localPosition.z);
				infoLab.pivot = UIWidget.Pivot.Left;
				infoSpr.color = new Color(0.6666667f, 0.78431374f, 1f, 1f);
				// Places the sign sprite left of the right-pivoted name: name x minus name width,
				// a 12-unit gap, and the sign's width.
				num = nameLab.transform.localPosition.x - (float)nameLab.width - 12f - (float)signSpr.width;
				signSpr.transform.localPosition = new Vector3(num, signSpr.transform.localPosition.y, signSpr.transform.localPosition.z);
			}
			// Makes the head clickable, which opens the add-friend popup in OnClick.
			base.AddClick(headBgSpr.gameObject);
		}

		/// <summary>
		/// Fills a mail or gift row. Gift tab rows return early with no award icon. mType 1 (club
		/// invites) gets agree/refuse buttons, registered in list order, and shows only the first
		/// comma field. Other mails lay out the award and time by itemId.
		/// </summary>
		private void SetListItemInfo(Transform tm, int id, string headUrl, string name, string info, long time, string itemId, string itemCount, int mType)
		{
			UITexture headTex = tm.FindChild("head_sprBg/head_tex").GetComponent<UITexture>();
			UILabel nameLab = tm.FindChild("name_lab").GetComponent<UILabel>();
			UILabel infoLab = tm.FindChild("info_lab").GetComponent<UILabel>();
			UISprite awardSpr = tm.FindChild("spr_award").GetComponent<UISprite>();
			GameObject timeObj = tm.FindChild("spr_time").gameObject;
			UILabel timeLab = tm.FindChild("spr_time/time_lab").GetComponent<UILabel>();
			GameObject agreeBtn = tm.FindChild("btn_agree").gameObject;
			GameObject refuseBtn = tm.FindChild("btn_refuse").gameObject;
			agreeBtn.SetActive(false);
			refuseBtn.SetActive(false);
			headTex.mainTexture = this.default_Texture;
			FriendManage.DownloadFriendHead(headUrl, null, headTex, null, true);
			nameLab.text = name;
			infoLab.text = info;
			// Shows the age of the mail: current server time minus the mail time converted by
			// JavaTimeToUnityTime.
			timeLab.text = Tools.GetTimeStr(BY_GlobalData.GetServerTime() - Tools.JavaTimeToUnityTime(time));
			if (UI_MGMessage.type == UI_MGMessage.t_give)
			{
				awardSpr.gameObject.SetActive(false);
				timeLab.transform.parent.localPosition = new Vector3(266f, 20f, 0f);
				return;
			}
			if (mType == 1)
			{
				agreeBtn.SetActive(true);
				refuseBtn.SetActive(true);
				awardSpr.gameObject.SetActive(false);
				timeObj.gameObject.SetActive(false);
				base.AddClick(agreeBtn);
				base.AddClick(refuseBtn);
				this.btn_agree_list.Add(agreeBtn);
				this.btn_refuse_list.Add(refuseBtn);
				infoLab.text = Tools.splitStr(info, ",", false)[0];
			}
			else
			{
				awardSpr.gameObject.SetActive(true);
				timeObj.gameObject.SetActive(true);
				Vector3 localPosition;
				localPosition.x = timeObj.transform.localPosition.x;
				localPosition.y = 7f;
				localPosition.z = timeObj.transform.localPosition.z;
				// A null itemId hides the award and lowers the time to y 15. A single space hides
				// the award at y 7. Any other value must parse as an int.
				if (itemId == null)
				{
					awardSpr.gameObject.SetActive(false);
					localPosition.y = 15f;
					timeObj.transform.localPosition = localPosition;
				}
				else if (itemId.Equals(" "))
				{
					timeObj.transform.localPosition = localPosition;
					awardSpr.gameObject.SetActive(false);
				}
				else
				{
					timeObj.transform.localPosition = localPosition;
					int awardId = int.Parse(itemId);
					awardSpr.gameObject.SetActive(true);
					// Award id 0 shows itemCount and ids of 1000 or more show "1". Other ids show
					// the count only if a prop description exists; otherwise the label keeps its
					// previous text.
					if (awardId == 0)
					{
						tm.FindChild("spr_award/lab_count").GetComponent<UILabel>().text = itemCount.ToString();
					}
					else if (awardId >= 1000)
					{
						tm.FindChild("spr_award/lab_count").GetComponent<UILabel>().text = "1";
					}
					else
					{
						PropDescription propDes = BY_PropManage.GetPropDes(awardId);
						if (propDes != null)
						{
							tm.FindChild("spr_award/lab_count").GetComponent<UILabel>().text = string.Empty + itemCount.ToString();
						}
					}
					GameTools.SetGoodsIconUISprite(awardSpr, awardId, false);
					timeLab.transform.parent.localPosition = new Vector3(123f, 20f, 0f);
				}
			}
		}

		/// <summary>
		/// Reuses the table child at index if it exists, otherwise clones spr_Clone. Row y is -62 -
		/// 124 * index, so index 0 is at -62 and index 2 at -310. Surplus rows are not hidden here;
		/// RefreshInfo hides all rows first on non-chat tabs.
		/// </summary>
		private Transform GetObj(int index)
		{
			Transform transform = null;
			if (index < this.tm_table.childCount)
			{
				transform = this.tm_table.GetChild(index);
				transform.localPosition = new Vector3(400f, (float)(-62 + -124 * index), 0f);
				transform.gameObject.SetActive(true);
			}
			else
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.spr_Clone.gameObject);
				gameObject.SetActive(true);
				transform = gameObject.transform;
				transform.parent = this.table.transform;
				transform.localPosition = new Vector3(400f, (float)(-62 + -124 * index), 0f);
				transform.localScale = Vector3.one;
			}
			return transform;
		}

		/// <summary>
		/// Chat rows are always new clones, from the chat template or the shout template, laid out
		/// on the same 124-unit grid as GetObj.
		/// </summary>
		private Transform GetCObj(int index, bool bChat)
		{
			GameObject gameObject = null;
			if (bChat)
			{
				gameObject = UnityEngine.Object.Instantiate(this.spr_Clone_c.gameObject);
			}
			else
			{
				gameObject = UnityEngine.Object.Instantiate(this.spr_Clone_s.gameObject);
			}
			gameObject.SetActive(true);
			Transform transform = gameObject.transform;
			transform.parent = this.table_c.transform;
			transform.localPosition = new Vector3(400f, (float)(-62 + -124 * index), 0f);
			transform.localScale = Vector3.one;
			return transform;
		}

		/// <summary>
		/// Redraws the active tab. Chat adds rows only for new entries; mail and gifts rewrite the
		/// reused rows from the start. Scrolling is then set for chat's follow or new-message mode,
		/// or reset to the top for the other tabs.
		/// </summary>
		private void RefreshInfo()
		{
			this.RefreshView();
			this.SetTopCount();
			this.lab_alert.gameObject.SetActive(false);
			if (UI_MGMessage.type != UI_MGMessage.t_message)
			{
				for (int i = 0; i < this.tm_table.childCount; i++)
				{
					Transform child = this.tm_table.GetChild(i);
					child.gameObject.SetActive(false);
				}
			}
			if (UI_MGMessage.type == UI_MGMessage.t_message)
			{
				if (MessageMsg.chatList.Count <= 0)
				{
					return;
				}
				// When every entry already has a row, this returns before the scroll and
				// new-message handling below.
				if (this.msgObjList.Count == MessageMsg.chatList.Count)
				{
					return;
				}
				for (int j = this.msgObjList.Count; j < MessageMsg.chatList.Count; j++)
				{
					Transform cObj = this.GetCObj(j, MessageMsg.chatList[j].bChat);
					this.SetListItemInfo(cObj, MessageMsg.chatList[j].iUserID == BY_GlobalData.m_iUserId, MessageMsg.chatList[j].bChat, MessageMsg.chatList[j].szHeadIconUrl, MessageMsg.chatList[j].szNickName, MessageMsg.chatList[j].szContent, MessageMsg.chatList[j].iVipLev);
					this.msgObjList.Add(cObj.gameObject);
				}
			}
			else if (UI_MGMessage.type == UI_MGMessage.t_sysMail)
			{
				if (SystemMsg.sysList.Count <= 0 && SystemMsg.sysList_club.Count <= 0)
				{
					this.lab_alert.gameObject.SetActive(true);
					return;
				}
				// Fresh lists on each mail redraw, so button and row indices always match the
				// current list order.
				this.sysObjList = new List<GameObject>();
				this.btn_agree_list = new List<GameObject>();
				this.btn_refuse_list = new List<GameObject>();
				// Club mails take the first rows and sysList the rest. With 2 club and 3 system
				// mails, k 0–1 map to club 0–1 and k 2–4 to sysList 0–2.
				for (int k = 0; k < SystemMsg.sysList_club.Count + SystemMsg.sysList.Count; k++)
				{
					int num = k;
					SystemMsg.SystemMessage systemMessage = null;
					int mType = 0;
					Transform obj = this.GetObj(k);
					if (num < SystemMsg.sysList_club.Count)
					{
						systemMessage = SystemMsg.sysList_club[num];
						mType = 1;
					}
					else
					{
						num -= SystemMsg.sysList_club.Count;
						systemMessage = SystemMsg.sysList[num];
						base.AddClick(obj.gameObject);
						this.sysObjList.Add(obj.gameObject);
					}
					this.SetListItemInfo(obj, systemMessage.id, systemMessage.headUrl, systemMessage.name, systemMessage.info, systemMessage.time, systemMessage.awardId, systemMessage.awardNum, mType);
				}
			}
			else
			{
				if (GiveMsg.giveList.Count <= 0)
				{
					this.lab_alert.gameObject.SetActive(true);
					return;
				}
				for (int l = 0; l < GiveMsg.giveList.Count; l++)
				{
					GiveMsg.GiveMessage giveMessage = GiveMsg.giveList[l];
					// When giveIdList[l] equals the player's id, the row shows the receiver with
					// alert_295; otherwise it shows the sender with alert_296.
					if (BY_GlobalData.m_iUserId == GiveMsg.giveIdList[l])
					{
						this.SetListItemInfo(this.GetObj(l), 0, giveMessage.receiveHeadUrl, giveMessage.receiveName, TextLib.GetText("alert_295", new object[]
						{
							TextLib.GetText(giveMessage.itemName),
							giveMessage.itemCount
						}), giveMessage.time, "0", "0", -1);
					}
					else
					{
						this.SetListItemInfo(this.GetObj(l), 0, giveMessage.sendHeadUrl, giveMessage.sendName, TextLib.GetText("alert_296", new object[]
						{
							TextLib.GetText(giveMessage.itemName),
							giveMessage.itemCount
						}), giveMessage.time, "0", "0", -1);
					}
				}
			}
			if (UI_MGMessage.type == UI_MGMessage.t_message)
			{
				this.table_c.repositionNow = true;
				GameTools.SetUIScrollViewScroll(this.listView_c, this.tm_table_c, 4);
				if (this.m_bRefreshScrollView)
				{
					if (this.msgObjList.Count > 4)
					{
						SpringPanel.Begin(this.listView_c.gameObject, new Vector3(0f, (float)((this.msgObjList.Count - 4) * 124), 0f), 100f);
					}
					else
					{
						SpringPanel.Begin(this.listView_c.gameObject, new Vector3(0f, 0f, 0f), 100f);
					}
				}
				else
				{
					// When not following, a zero count is replaced by the rows beyond the first
					// four, and the new-message button is shown.
					if (this.m_iNewMessageCount == 0 && this.msgObjList.Count > 4)
					{
						this.m_iNewMessageCount = this.msgObjList.Count - 4;
					}
					this.btn_new_msg.gameObject.SetActive(true);
					this.new_msg_lab.text = TextLib.GetText("alert_653", new object[]
					{
						this.m_iNewMessageCount
					});
				}
			}
			else
			{
				this.table.repositionNow = true;
				SpringPanel.Begin(this.listView.gameObject, new Vector3(0f, 0f, 0f), 100f);
				GameTools.SetUIScrollViewScroll(this.listView, this.tm_table, 4);
			}
		}

		/// <summary>
		/// Disables the tween and places the panel straight at its end position, so no move
		/// animation plays.
		/// </summary>
		private void PlayMoveAnim()
		{
			this.m_tweenPos.enabled = false;
			this.m_tweenPos.transform.localPosition = this.m_tweenPos.to;
		}

		public void MsgResult()
		{
			this.RefreshInfo();
		}

		/// <summary>
		/// Shows one queued banner at a time, taken from the front of stickList. HideSprStick runs
		/// after that entry's iShowTime seconds and calls this again, so the queue plays out until
		/// it is empty.
		/// </summary>
		public void ShowSprStick()
		{
			if (this.spr_Stick.gameObject.activeSelf)
			{
				return;
			}
			if (MessageMsg.stickList.Count > 0)
			{
				base.CancelInvoke("HideSprStick");
				base.Invoke("HideSprStick", (float)MessageMsg.stickList[0].iShowTime);
				this.spr_Stick.gameObject.SetActive(true);
				this.SetListItemInfo(this.spr_Stick.transform, false, false, MessageMsg.stickList[0].szHeadIconUrl, MessageMsg.stickList[0].szNickName, MessageMsg.stickList[0].szContent, MessageMsg.stickList[0].iVipLev);
				MessageMsg.stickList.RemoveAt(0);
			}
		}

		/// <summary>
		/// Clears the link before hiding, so a later banner click opens nothing until new extra
		/// content is set.
		/// </summary>
		private void HideSprStick()
		{
			this.m_stickExtraContent = string.Empty;
			this.spr_Stick.gameObject.SetActive(false);
			this.ShowSprStick();
		}

		/// <summary>
		/// Dispatches by message type: 64 is the mail list, 67 gift records and 68 the award
		/// result. Other types are ignored.
		/// </summary>
		public static void HandleRes_MGMessage(byte byMsgType, byte[] pMsg)
		{
			if (byMsgType != 64)
			{
				if (byMsgType != 67)
				{
					if (byMsgType == 68)
					{
						SystemMsg.HandleInfoRes_GetAward(pMsg);
					}
				}
				else
				{
					GiveMsg.HandleInfoRes(pMsg);
				}
			}
			else
			{
				SystemMsg.HandleInfoRes(pMsg);
			}
		}

		public static void SendMGMessage()
		{
			SystemMsg.SendMsg(1);
		}

		/// <summary>
		/// Once the player has joined a club, pending club invites are dropped. The badges are
		/// refreshed only when the panel exists.
		/// </summary>
		public static int GetSysMsgCount()
		{
			if (BY_GlobalData.isAddClub)
			{
				SystemMsg.sysList_club = new List<SystemMsg.SystemMessage>();
			}
			if (UI_MGMessage.self != null)
			{
				UI_MGMessage.self.SetTopCount();
			}
			// Seen marker mails are subtracted, matching the check used for the tab badge in
			// SetTopCount.
			return SystemMsg.sysList.Count + SystemMsg.sysList_club.Count - UI_MGMessage.GetInvalidMailCount();
		}

		/// <summary>
		/// Reports pending chat messages only while the panel exists and is not following.
		/// </summary>
		public static int GetNewMessageCount()
		{
			if (UI_MGMessage.self != null && !UI_MGMessage.self.m_bRefreshScrollView)
			{
				return UI_MGMessage.self.m_iNewMessageCount;
			}
			return 0;
		}

		/// <summary>
		/// Counts a new chat message as pending only when not following and more than four entries
		/// exist, since four or fewer always fit in view.
		/// </summary>
		public void SetNewMessageCount()
		{
			if (!this.m_bRefreshScrollView && MessageMsg.chatList.Count > 4)
			{
				this.m_iNewMessageCount++;
			}
			this.SetTopCount();
		}

		/// <summary>
		/// Above 20 stored entries, it removes the entry at index msgObjList.Count, the first one
		/// with no row yet, and lowers the pending count by one.
		/// </summary>
		public void UpdateNewMessageCount()
		{
			if (MessageMsg.chatList.Count > 20)
			{
				this.m_iNewMessageCount--;
				MessageMsg.chatList.RemoveAt(this.msgObjList.Count);
			}
		}

		/// <summary>
		/// Badge 0 shows the pending chat count. Badge 1 appears when some mail is unseen but shows
		/// the full total; with 3 system mails, 1 club mail and 2 seen, it appears with "4". Badge
		/// 2 is never changed.
		/// </summary>
		public void SetTopCount()
		{
			if (!this.m_bRefreshScrollView && this.m_iNewMessageCount > 0)
			{
				this.objCountArr[0].SetActive(true);
				this.labCountArr[0].text = this.m_iNewMessageCount.ToString();
			}
			else
			{
				this.objCountArr[0].SetActive(false);
			}
			if (SystemMsg.sysList.Count + SystemMsg.sysList_club.Count - UI_MGMessage.GetInvalidMailCount() > 0)
			{
				this.objCountArr[1].SetActive(true);
				this.labCountArr[1].text = (SystemMsg.sysList.Count + SystemMsg.sysList_club.Count).ToString();
			}
			else
			{
				this.objCountArr[1].SetActive(false);
			}
		}

		/// <summary>
		/// Counts sysList mails with the marker name whose id is in the stored list. An empty or
		/// unparsable list leaves the count at 0.
		/// </summary>
		public static int GetInvalidMailCount()
		{
			string @string = PlayerPrefs.GetString(UI_MGMessage.showOnceTag_Message + BY_GlobalData.m_iUserId, string.Empty);
			int[] array = Tools.splitStrToIntArr(@string, ",", false);
			int num = 0;
			for (int i = 0; i < SystemMsg.sysList.Count; i++)
			{
				SystemMsg.SystemMessage systemMessage = SystemMsg.sysList[i];
				if (systemMessage.name.Contains("兑换"))
				{
					bool isStored = false;
					if (array != null)
					{
						for (int j = 0; j < array.Length; j++)
						{
							if (systemMessage.id == array[j])
							{
								isStored = true;
								break;
							}
						}
					}
					if (isStored)
					{
						num++;
					}
				}
			}
			return num;
		}

		/// <summary>
		/// Empties all three message stores and destroys UI "133".
		/// </summary>
		public static void Clear()
		{
			GiveMsg.Clear();
			MessageMsg.Clear();
			SystemMsg.Clear();
			UIManager.DestroyUI("133");
		}

		/// <summary>
		/// Applies localized sprites and texts only when isReadFromLib is set; otherwise the
		/// prefab's own content stays.
		/// </summary>
		private void LabReadMoreFormLib()
		{
			if (!BY_BasePanel.isReadFromLib)
			{
				return;
			}
			GameTools.SetPicUISprite(this.spr_agree_libpic, "by_hy_sqlb_btn_yes", true);
			GameTools.SetPicUISprite(this.spr_refuse_libpic, "by_hy_sqlb_btn_no", true);
			GameTools.SetPicUISprite(this.stick_title_spr, "by_chat_hh", true);
			this.lab_send_word.text = TextLib.GetText("alert_417");
			this.lab_stick_word.text = TextLib.GetText("button_text_004");
			this.lab_add_AddFriend.text = TextLib.GetText("button_text_008");
			this.lab_alert.text = TextLib.GetText("alert_374");
			this.stick_tips_lab.text = TextLib.GetText("alert_652", new object[]
			{
				this.input_stick.characterLimit
			});
			this.lab_chat.text = TextLib.GetText("alert_650");
			this.lab_stick.text = TextLib.GetText("alert_113");
		}

		public static void SendAgree(int info_id, int mail_id)
		{
			UI_MGMessage.AgreeSend agreeSend = new UI_MGMessage.AgreeSend();
			agreeSend.info_id = info_id;
			agreeSend.mail_id = mail_id;
			BY_LbHttpMsgReq.HttpSendMsg(149, agreeSend);
		}

		/// <summary>
		/// Marks the player as in a club with club money reset to 0 and posts a notice naming the
		/// club. It then removes selectMsg from sysList_club and redraws the panel if it is open.
		/// </summary>
		public static void HandleInfoRes_SendAgree(byte[] pMsg)
		{
			BY_GlobalData.isAddClub = true;
			BY_GlobalData.clubMoney = 0;
			InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_388", new object[]
			{
				UI_MGMessage.selectMsg.GetClupName()
			}));
			SystemMsg.sysList_club.Remove(UI_MGMessage.selectMsg);
			if (UI_MGMessage.self != null)
			{
				UI_MGMessage.self.MsgResult();
			}
		}

		public static void SendRefuse(int mail_id)
		{
			UI_MGMessage.RefuseSend refuseSend = new UI_MGMessage.RefuseSend();
			refuseSend.mail_id = mail_id;
			BY_LbHttpMsgReq.HttpSendMsg(150, refuseSend);
		}

		/// <summary>
		/// Posts the refusal notice and removes selectMsg from sysList_club. Unlike the agree
		/// handler, it leaves the club flags untouched.
		/// </summary>
		public static void HandleInfoRes_SendRefuse(byte[] pMsg)
		{
			InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_389", new object[]
			{
				UI_MGMessage.selectMsg.GetClupName()
			}));
			SystemMsg.sysList_club.Remove(UI_MGMessage.selectMsg);
			if (UI_MGMessage.self != null)
			{
				UI_MGMessage.self.MsgResult();
			}
		}
	}
}
