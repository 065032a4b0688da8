/*
 * Drives the lobby's top settings drop-down. Clicks open the pay view, show a service alert,
 * toggle music and its icon, return to login, or toggle the drop-down through UI_Lb_Top. A static
 * self is set on wake and cleared on destroy, so other code can reach the live panel. ShowUI
 * re-syncs the sound icon with the current music setting each time the panel appears.
 */
using UnityEngine;
using System.Diagnostics;
using PokerCommon;
using PokerCommon.Music;
using PokerUtil;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;

//顶部

namespace Happy_BuYu.Lobby
{
    public class UI_Lb_Top3 : BY_BasePanel
    {
        private const string TAG = "UI_Lb_Top3 ";
        public static UI_Lb_Top3 self;

        public UIButton btn_Setting;//设置
        public UIButton btn_Exchange;//兑换
        public UIButton btn_Service;//客服
        public UIButton btn_Sound;//音效
        public UISprite spr_Sound; 
        public UIButton btn_BackLogin;//返回登陆
        public UIButton btn_Logout;//退出登陆

        public UISprite spr_Setting;//设置背景
        public UISprite spr_Box;

        public UI_Lb_Top3()
        {
        }

        /// <summary>
        /// Hides the logout button and gives the settings background a fixed size of 68 by 352 once
        /// the base panel is set up.
        /// </summary>
        override public void Awake()
        {
            self = this;

            base.Awake();

            btn_Logout.gameObject.SetActive(false);
            spr_Setting.SetDimensions(68, 352);
        }

        override protected void OnClick(GameObject go)
        {
            UnityEngine.Debug.Log(TAG + "OnClick() go = " + go.name);
            // A click is ignored when the island panel disallows clicks or when
            // UIManager.isAllowClickOpenUI is true, so the flag blocks clicks while it is set.
            if (!BY_LbIslandPanel.isAllowOnClick() || GlobalVO.UIManager.isAllowClickOpenUI)
            {
                return;
            }

            if (go == btn_Exchange.gameObject)
            {
                UI_Pay.OpenUI("104", null);
                // After the pay view opens, the drop-down is toggled through UI_Lb_Top.
                UI_Lb_Top.self.OpenOrCloseLb_Top3UI();
            }
            else if (go == btn_Service.gameObject)
            {
                BY_AlertPanel.m_instance.Display("Customer Service\nE-mail: service@mail.example", TextLib.GetText("alert_001"), null, false, null, 0, null, 0);
            }
            else if (go == btn_Sound.gameObject)
            {
                // Flips the music setting; sprite 09 stands for on and 08 for off, the same
                // pairing ShowUI uses.
                if (!MusicManage.GetMusicOnOff())
                {
                    MusicManage.SetMusicOnOff(true);
                    GameTools.SetPicUISprite(spr_Sound, "by_lobby_stbg09");
                }
                else
                {
                    MusicManage.SetMusicOnOff(false);
                    GameTools.SetPicUISprite(spr_Sound, "by_lobby_stbg08");
                }
                MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
            }
            else if (go == btn_BackLogin.gameObject)
            {
                // For a non-guest player, the hide-guest-login flag is set before returning to
                // login.
                if (!BY_GlobalData.IsGuest())
                {
                    BY_GlobalData.m_bHideGuestLogin = true;
                }
                UI_LoginBase.BackLogin();
            }
            else if (go == btn_Logout.gameObject)
            {
                // Logout first asks for confirmation; UnRegister is the confirm callback and
                // returns to login without touching the guest flag.
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_692"), TextLib.GetText("alert_035"), UnRegister, true, null, 0, null, true);
            }
            else if (go == btn_Setting.gameObject || go == spr_Box.gameObject)
            {
                UI_Lb_Top.self.OpenOrCloseLb_Top3UI();
            }
        }

        private void UnRegister()
        {
            UI_LoginBase.BackLogin();
        }

        override public void HideUI()
        {
            base.HideUI();
        }

        override public void DestroyUI()
        {
            // Clearing self after the base teardown lets callers find that the panel is gone.
            base.DestroyUI();
            self = null;
        }

        override public void ShowUI(object objEx)
        {
            base.ShowUI(objEx);
            if (!MusicManage.GetMusicOnOff())
            {
                GameTools.SetPicUISprite(spr_Sound, "by_lobby_stbg08");
            }
            else
            {
                GameTools.SetPicUISprite(spr_Sound, "by_lobby_stbg09");
            }
        }
    }
}
