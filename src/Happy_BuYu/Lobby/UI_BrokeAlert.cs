/*
 * Shows an alert panel whose single live instance is kept in the static self: Awake sets it and
 * DestroyUI clears it, and the static entry points work through it. ShowUI_Obj opens the panel
 * through UIManager when no instance exists, or raises an existing one. If the local player's
 * m_iCanReliefCount is above zero, it hands control to HandleJiuJi; otherwise it fills the message
 * and plays the open animation. ShowUI_Obj02 first stores an added-money amount, which UpdateInfo
 * uses to choose the text. Either button plays the close animation, which then hides the panel.
 */
using Sdk;
using UnityEngine;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Game;

namespace Happy_BuYu.Lobby
{
    public class UI_BrokeAlert : BY_BasePanel
    {
        /// <summary>
        /// Static handle to the open panel; while it is null, HideUI_Obj and ShowUI_Obj02 do
        /// nothing.
        /// </summary>
        public static UI_BrokeAlert self;
        public UIButton close_btn;
        public UIButton ok_btn;
        public UILabel messageContent;
        
        public UISprite spr_font_title;
        public UILabel lab_ok_libpub;
        
        /// <summary>
        /// Amount passed to ShowUI_Obj02; it stays on the instance, so later UpdateInfo calls still
        /// see it.
        /// </summary>
        private int uiAddMoney;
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
        
        public static void HideUI_Obj()
        {
            // Hides only a panel that exists and is active, so calling this while it is hidden
            // does nothing.
            if (self != null && self.gameObject.activeSelf)
            {
                self.HideUI();
            }
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }

        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx); 
            Sdk.Tools.SetUICloseBtnBoxCollider(close_btn);
            if (objEx != null)
            {
                // A bool objEx sets visibility; ShowUI_Obj passes false, so the panel stays hidden
                // until its own SetActive(true).
                gameObject.SetActive((bool)objEx);
            }

            LabReadMoreFormLib();
        }
        
        public static void ShowUI_Obj()
        {
            if (self == null)
            {
                UIManager.OpenUI("142", false, 0, 0);
            }
            else
            {
                UIManager.SetUIPanelDepth(self);
                if (!self.gameObject.activeSelf)
                {
                    self.ShowUI(false);
                }
            }
            
            var myPlayer = PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode;
            // A positive count sends control to HandleJiuJi and returns before any alert text or
            // animation.
            if (myPlayer.m_iCanReliefCount > 0)
            {
                BY_PlaneInfoPanel.instance.HandleJiuJi();
                return ;
            }

                // remainTime is 0 here, so the text is alert_125 unless uiAddMoney is still
                // positive from an earlier ShowUI_Obj02 call.
                UpdateInfo(null, 0);
                self.gameObject.SetActive(true);
                self.PlayUIOpenVClose(0, null);


        }

        public static void ShowUI_Obj02(int uiAddMoney)
        {
            if( self != null)
            {
                UIManager.SetUIPanelDepth(self);
                self.uiAddMoney = uiAddMoney;
                self.gameObject.SetActive(true);
                self.PlayUIOpenVClose(0, null);
                var myPlayer = PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode;
                UpdateInfo(null, myPlayer.m_iCanReliefCount);
            }
        }
        
        
        public static void UpdateInfo(string timeStr, int remainTime)
        {
            if( self != null)
            {   
                // Picks one of three texts: alert_125 when both values are at most zero, alert_126
                // with amount and count when timeStr is null, otherwise alert_127 with 3 minus the
                // count, so remainTime 1 gives 2.
                if(remainTime <= 0 && self.uiAddMoney <= 0)
                {
                    self.messageContent.text = TextLib.GetText("alert_125");
                }
                else
                {
                    if (timeStr == null)
                    {
                        self.messageContent.text =
                            TextLib.GetText("alert_126", new object[]
                                {
                                   self.uiAddMoney,
                                    remainTime,
                                });
                    }
                    else
                    {
                        self.messageContent.text =
                            TextLib.GetText("alert_127", new object[]
                                {
                                    (3 - remainTime),
                                    timeStr
                                });
                    }
                }
            }
        }
        protected override void OnClick( GameObject go )
        {
			if (go == close_btn.gameObject || go == ok_btn.gameObject)
            {
                // Mode 1 is the close animation, which calls HideUI by name when it ends.
                PlayUIOpenVClose(1, "HideUI");
            }
        }

        private void LabReadMoreFormLib()
        {
            // Library text replaces the prefab's title and button text only when isReadFromLib is
            // set.
            if(!isReadFromLib)
            {
                return;
            }
            GameTools.SetPicUISprite(spr_font_title, "by_tk_title", true);
            lab_ok_libpub.text = TextLib.GetText("alert_001");
        }
    }
}
