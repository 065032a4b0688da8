/*
 * Shows a panel with a text input for an exchange code and sends the entered code to the lobby
 * server when confirm is clicked; close plays the closing animation and then calls HideUI.
 */
using UnityEngine;
using System;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;

namespace Happy_BuYu.Lobby
{
	public class UI_ExchangeCode : BY_BasePanel
	{
		
		private const string TAG = "UI_ExchangeCode ";
		public static UI_ExchangeCode self;

		public UIButton close_btn;
		public UIButton confirm_btn;
		public UIInput exchange_code_input;

		public UILabel lab_confirm;

		public override void Awake()
		{
			self = this;
			
			base.Awake();
		}
		
		public override void HideUI()
		{
			
			base.HideUI();
			gameObject.SetActive(false);
		}
		
		public override void DestroyUI()
		{
			base.DestroyUI();
			self = null;
		}
		
		public override void ShowUI(object objEx)
		{
			base.ShowUI(objEx);

			Sdk.Tools.SetUICloseBtnBoxCollider (close_btn);
			PlayUIOpenVClose (0);

			// The input starts filled with the hint text, so OnClick treats that text the same as
			// an empty input.
			exchange_code_input.value = TextLib.GetText ("alert_080");

			LabReadMoreFormLib ();

			gameObject.SetActive(true);
		}
		
		protected override void OnClick( GameObject go )
		{
			if ( go == confirm_btn.gameObject)
			{
				// Both an empty input and the unchanged hint text show the alert instead of
				// sending a request.
				if (exchange_code_input.value == string.Empty || exchange_code_input.value.Equals ( TextLib.GetText ("alert_080"))) {
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_079"), null, null);
				} else {
					BY_LbHttpMsgReq.SendExchangeCodeReq (exchange_code_input.value);
				}
			}else if (go == close_btn.gameObject) {
				PlayUIOpenVClose (1, "HideUI");
			}
		}

		void LabReadMoreFormLib()
		{
			if (!isReadFromLib)
				return;

			lab_confirm.text = TextLib.GetText("alert_001");
		}
	}
}
