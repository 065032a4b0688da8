/*
 * Shows the add-friend verification dialog for one player and sends the request. ShowUI takes an
 * id and a name, plus an optional panel depth that stays applied until HideUI restores the saved
 * one. The add button refuses messages containing "#" or "|", runs the text through the profanity
 * mask, and sends it only when masking changed nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Sdk;
using Happy_BuYu.UITool;

namespace Happy_BuYu.Lobby
{
	public class UI_Friend_ThirdInfoUI : BY_BasePanel
	{
		private const string TAG = "UI_Friend_ThirdInfoUI ";

		//UI预设的名字
		private const string pfbName = "UI_Friend_ThirdInfoUI";
		public static UI_Friend_ThirdInfoUI self = null;

		public UIButton btn_close;
		public UIInput yanzhenginput;
		public UIButton btn_add;
		public UILabel lab_name;
		public static bool isSending;

		private int userID;
		private string userName;
		/// <summary>
		/// -1 means no depth was overridden; any other value is the depth to restore on hide.
		/// </summary>
		private int iPanelDepth=-1;

		public override void Awake()
		{
			self = this;
			base.Awake();
			yanzhenginput.transform.FindChild("lab_yanzheng").GetComponent<UILabel>().text = TextLib.GetText("alert_395");
			btn_add.transform.FindChild("Label").GetComponent<UILabel>().text = TextLib.GetText("alert_550");
		}

		// Use this for initialization
		public override void Start()
		{
			base.Start();
		}

		/// 单击事件
		protected override void OnClick(GameObject go)
		{
			CPrint.printString("UI_Friend_ThirdInfoUI OnClick() go=" + go.name + ",isSending=" + isSending);
			if (isSending)
			{
				return;
			}

			if (go == btn_close.gameObject)//关闭按钮
			{
				PlayUIOpenVClose(UIOpenClose.eClose, "Close");
			}
			else if (go == btn_add.gameObject)//验证添加
			{
				//输入有效性校验
				if (yanzhenginput.value.Contains("#") || yanzhenginput.value.Contains("|"))
				{
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_322"), null, null, false, null);
					return;
				}

				//输入脏话屏蔽
				string msg_yanzheng = yanzhenginput.value;
				CPrint.printString("msg_yanzheng = " + msg_yanzheng);
				msg_yanzheng = GlobalVO.BY_GlobalData.MaskWork(msg_yanzheng);
				// When masking changes the text, the masked version goes back into the box and
				// nothing is sent; pressing add again sends it, since it then matches.
				if (msg_yanzheng != yanzhenginput.value)
				{
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_323"), null, null, false, null);
					yanzhenginput.value = msg_yanzheng;
					return;
				}
				CPrint.printString("验证信息：" + yanzhenginput.value + ",msg_yanzheng=" + msg_yanzheng);
				UI_Friend.SendMsg_ApplyAddFriend(userID, msg_yanzheng, 0, int.Parse(GlobalVO.BY_GlobalData.g_pid));//发送添加好友请求

				yanzhenginput.value = string.Empty;
				PlayUIOpenVClose(UIOpenClose.eClose, "Close"); 
			}
		}

		private void Close()
		{
			HideUI();
		}

		public override void HideUI()
		{
			base.HideUI();
			yanzhenginput.value = string.Empty;
			if (iPanelDepth != -1)
			{
				transform.GetComponent<UIPanel>().depth = iPanelDepth;
				iPanelDepth = -1;
			}
		}

		public override void DestroyUI()
		{
			base.DestroyUI();
			self = null;
		}

		public override void ShowUI(System.Object objEx)
		{
			base.ShowUI(objEx);
			isSending = false;
			// Element 0 must parse as an int and element 1 is the name; a third element, if
			// present, becomes the panel depth.
			string[] _info = (string[])objEx;
			userID = int.Parse(_info[0]);
			userName = _info[1];
			if (_info.Length >= 3)
			{
				iPanelDepth = transform.GetComponent<UIPanel>().depth;
				transform.GetComponent<UIPanel>().depth = int.Parse(_info[2]);
			}

			// Names longer than 7 characters are cut: "ABCDEFGHIJ" becomes "ABCDEFG...".
			if (userName.Length > 7)
			{
				userName = userName.Remove(7) + "...";
			}

			// The name is wrapped in NGUI color codes, yellow then back to white, inside the
			// alert_394 text.
			lab_name.text = TextLib.GetText("alert_394", new object[] { "[ffff00]" + userName + "[ffffff]" });
			PlayUIOpenVClose(UIOpenClose.eOpen);
		}
	}

}
