/*
 * A lobby popup with a code input that is prefilled with one of two prompt texts, chosen by
 * whether g_pid is "1". Confirming with an empty field or an unchanged prompt only shows that
 * prompt as an alert. Non-numeric input shows an error. A numeric code is sent with the device's
 * free memory as message 83, then the panel closes and LoginGameOpenUI.OpenSortUI is called. The
 * static self is set in Awake and cleared in DestroyUI.
 */
using System;
using System.Runtime.InteropServices;
using Happy_BuYu.Data;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYu.UITool;
using PokerCommon.Model.Msg;
using PokerUtil;
using Sdk;
using UnityEngine;

namespace Happy_BuYu.Lobby
{
    public class UI_EnterGameSpecialAlert : BY_BasePanel
    {
        private const string TAG = "UI_EnterGameSpecialAlert ";
        public static UI_EnterGameSpecialAlert self = null;

        public UIButton close_btn;
        public UIButton confirm_btn;
        public UIInput exchange_code_input;
        public UILabel lab_libtext;
        public UILabel lab_title_libtext;
        public UILabel lab_confirm;
        private string[] alertInfoArr;

        public override void Awake()
        {
            self = this;
            base.Awake();
        }

        public override void HideUI()
        {
            base.HideUI();
            gameObject.SetActive (false);
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }

        public override void ShowUI (object objEx)
        {
            base.ShowUI (objEx);
			Tools.SetUICloseBtnBoxCollider(close_btn);
            PlayUIOpenVClose(0, null);
            // The prompts are rebuilt on every show, and OnClick compares against them, so ShowUI
            // must run before a confirm click.
            alertInfoArr = new string[]{TextLib.GetText ("alert_077"), TextLib.GetText ("alert_078")};
            CPrint.printString(TAG + "ShowUI() pid=" + BY_GlobalData.g_pid);
            // g_pid is compared as the string "1".
            if (BY_GlobalData.g_pid==(1 + "")) {
                exchange_code_input.value = alertInfoArr[0];
            } else {
                exchange_code_input.value = alertInfoArr[1];
            }
            LabReadMoreFormLib();
			gameObject.SetActive(true);
        }

        /// <summary>
        /// Gets the click.
        /// </summary>
        protected override void OnClick(GameObject go)
        {
            if (go == confirm_btn.gameObject)
            {
                //点击确认按钮
                if (string.IsNullOrEmpty(exchange_code_input.value) || exchange_code_input.value.Equals(alertInfoArr[0]) || exchange_code_input.value.Equals(alertInfoArr[1]))
                {
                    // The same g_pid test picks which prompt to show, matching the prefill chosen
                    // in ShowUI.
                    if (BY_GlobalData.g_pid == (1 + ""))
                    {
                        BY_AlertPanel.m_instance.Display(alertInfoArr[0]);
                    } else
                    {
                        BY_AlertPanel.m_instance.Display(alertInfoArr[1]);
                    }

                }
                else
                {
                    // On non-numeric input the error is shown and the panel stays open for another
                    // try.
                    if(!Tools.IsNum(exchange_code_input.value))
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText ("alert_076"));
                        return;
                    }
                    // Plays the closing animation, which then calls HideUI by name.
                    PlayUIOpenVClose(1, "HideUI");
                    SendMsg(exchange_code_input.value);
                    LoginGameOpenUI.OpenSortUI();
                }
                return;
            }
            if (go == close_btn.gameObject) {
                //点击关闭按钮
                PlayUIOpenVClose(1, "HideUI");
                LoginGameOpenUI.OpenSortUI();
            }
        }

        private void LabReadMoreFormLib()
        {
            if (isReadFromLib)
            {
                lab_libtext.text = TextLib.GetText("alert_276");
                lab_title_libtext.text = TextLib.GetText("alert_275");
                lab_confirm.text = TextLib.GetText("alert_001");
            }
        }
        /// <summary>
        /// Sequential layout keeps the fields in the declared order: the header, then freeMomery,
        /// then content.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class sendMsg
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int freeMomery;
            [My(72)]
            public string content;
        }
        public static void SendMsg(string content)
        {
            CPrint.printString(TAG + "SendMsg");
            sendMsg req = new sendMsg();
            // The free-memory figure travels in the same request as the entered code.
            req.freeMomery = PlatformAPI.GetFreeMemory();
            req.content = content;

            BY_LbHttpMsgReq.HttpSendMsg(83, req);
        }
    }
}
