/*
 * Lobby panel for choosing a game mode: it shows five mode buttons, blocks locked modes, and each
 * frame shows either a quick-match "in progress" badge or a countdown to the next quick-match
 * window. LoadUI opens the prefab; Awake stores the instance in `self`, gathers the buttons and
 * their tweens, and applies the lock flags. A click flows through OnClick into Logic_ClickModeBtn,
 * which records the mode in static `index_ModeSelected`; HideLobbyAllUI and BackToModeSelect later
 * read it to hide or restore the matching lobby pieces, and BackToModeSelect resets it to
 * Index_No. Opening a web view or store page records an index and a start time, and
 * Call_WebViewClose uses them to send a follow-up request only when the page stayed open at least
 * five seconds.
 */
using System;
using UnityEngine;
using Happy_BuYu;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using Happy_BuYu.CustomActivity;
using PokerCommon.Util;
using Happy_BuYus.Util;

namespace Happy_BuYu.Lobby
{
    public class UI_ModeSelect : BY_BasePanel
    {
        #region ==============内部变量==============
        private const string TAG = "UI_ModeSelect ";
        private const string pfbName = "UI_ModeSelect";
        /// <summary>
        /// Singleton instance, set in Awake and cleared in DestroyUI; the static methods
        /// dereference it without a null check, so they need the panel to be loaded.
        /// </summary>
        public static UI_ModeSelect self;

        /// <summary>
        /// Indexed by the ModeIndex value, so element 0 is the title used when no mode is chosen.
        /// </summary>
        public static string[] modeNameArr = new string[] { "模式选择", "经典模式", "快速赛", "抓抓乐", "水族箱", "内测活动" };  //与enum ModeIndex对应

        /// <summary>
        /// Values 1 to 5 map to button slots 0 to 4 through value - 1 in Logic_ClickModeBtn; the
        /// alias members all equal 0 and are rejected there as "no mode".
        /// </summary>
        public enum ModeIndex
        {
            Index_No = 0,
            Index_Common = 1, //经典玩法
            Index_Match = 2, //快速赛
            Index_CopyMap = 3, //抓抓乐
            Index_Aquarium = 4, //水族箱
            Index_Activity = 5, //老玩家活动
            Index_GameNull = Index_No, //未选模式
            Index_Default = Index_No,
            Index_ModeX = Index_No,
        }

        public static ModeIndex index_ModeSelected = ModeIndex.Index_No;
        /// <summary>
        /// Only BackToModeSelect moves it forward, from 1 to 2, and it shows the finger hint when
        /// it does; Awake resets it to 0.
        /// </summary>
        public static int finger_state = 0;     //快速赛推荐手指状态机  0：未使用   1：待使用    2：使用完成
        #endregion

        #region ==============UI内部变量==============

        public UIButton btn_Mode1; //经典模式
        public UIButton btn_Mode2; //快速赛
        public UIButton btn_Mode3; //抓抓乐
        public UIButton btn_Mode4; //水族箱
        public UIButton btn_Mode5; //内测活动

        /// <summary>
        /// Indexed by ModeIndex - 1; the initial values lock slots 2 and 3, which are the catch
        /// game and the aquarium. Awake applies these flags to the buttons, and Logic_ClickModeBtn
        /// rejects a click on any slot whose flag is true.
        /// </summary>
        public bool[] modeLockState = new bool[] { false, false, true, true, false }; //锁定状态
        /// <summary>
        /// Slot 1 mirrors whether quick match is running and slot 0 holds the opposite; Update
        /// compares slot 1 with the live state to see when to refresh both.
        /// </summary>
        private bool[] recommend_Mode = new bool[] { true, false, false, false, false };  //玩法推荐
        private UIButton[] btnArr_Mode;

        public UISprite spr_Matching;  //匹配中
        public UISprite spr_StartMatchTime; //匹配结束时间
        public UILabel lab_StartMatch;

        private UISprite spr_Matching_r;

        private TweenPosition[] tweenPosArr_Mode;
        private Animation anim_main;
        private AnimationState anim_main_state;

        private UIPanel panel_dragon;
        private Animator anim_dragon;
        private GameObject eff_fire;
        /// <summary>
        /// 0 = just shown, 1 = countdown showing, 2 = quick match running; Update compares it with
        /// the previous frame's value to start or stop the dragon animation.
        /// </summary>
        private int mode_doing_index;

        public UISprite spr_font_1;
        public UISprite spr_font_2;
        public UISprite spr_font_3;
        public UISprite spr_font_4;

        private Animation spr_kss_anim;
        public GameObject tf_finger;

        /// <summary>
        /// 1 = activity page, 2 = store review page, 3 = lottery page, 0 = nothing open; both times
        /// are milliseconds (UtcNow ticks / 10000).
        /// </summary>
        public int open_webview_index;
        public Int64 open_webview_time;
        public Int64 close_webview_time;
        #endregion

        #region ==========UI家族相关方法=========
        /// <summary>
        /// Does nothing if the panel already exists. The final line dereferences `self`, so it
        /// relies on Awake having run during OpenUI; the panel starts hidden until ShowUI.
        /// </summary>
        public static void LoadUI()
        {
            if (self != null) return;

            GlobalVO.UIManager.OpenUI(
               "-201",
                "UIPrefab/ModeSelect/" + pfbName,
                "Happy_BuYu.Lobby.UI_ModeSelect",
                "UI_Root/Camera_UI_Bg/RightAnchor", "UI_Bg",
                null, -591f, 0f, 1f);

            self.gameObject.SetActive(false);
        }

        public override void Awake()
        {
            // Assigned first so static callers can reach this instance as soon as it exists.
            self = this;
            base.Awake();

            // Slot order must match ModeIndex - 1, because lock flags and clicks are looked up by
            // that index.
            btnArr_Mode = new UIButton[5];
            btnArr_Mode[0] = btn_Mode1;
            btnArr_Mode[1] = btn_Mode2;
            btnArr_Mode[2] = btn_Mode3;
            btnArr_Mode[3] = btn_Mode4;
            btnArr_Mode[4] = btn_Mode5;

            // Only one of the last two buttons shows: during activity time the activity button
            // replaces the aquarium button, and outside it the activity button is hidden.
            if (BY_ActivityProfiles.IsActivityTime())
            {
                btnArr_Mode[3].gameObject.SetActive(false);
            }
            else
            {
                btnArr_Mode[4].gameObject.SetActive(false);
            }

            // Every slot gets a tween, including the hidden button, and PlayMoveAnim restarts all
            // of them.
            tweenPosArr_Mode = new TweenPosition[btnArr_Mode.Length];
            for (int i = 0; i < tweenPosArr_Mode.Length; i++)
            {
                tweenPosArr_Mode[i] = btnArr_Mode[i].GetComponent<TweenPosition>();
            }

            // Must come after btnArr_Mode is filled, since it walks that array.
            SetModeLockState();

            anim_main = this.transform.GetComponent<Animation>();
            // Cached state of the slide clip, reused by Play_anim_main and PlayMoveAnim to set
            // time and direction.
            anim_main_state = anim_main["modeSelect_move"];

            panel_dragon = this.transform.FindChild("btn_Mode1/panel_dragon").GetComponent<UIPanel>();
            // One depth above this panel so the dragon draws over the button.
            panel_dragon.depth = this.gameObject.GetComponent<UIPanel>().depth + 1;
            anim_dragon = this.transform.FindChild("btn_Mode1/panel_dragon/bth_model_bjx").GetComponent<Animator>();

            spr_kss_anim = btn_Mode2.transform.FindChild("spr_kss").GetComponent<Animation>();
            // The quick-match badge starts disabled and set to play once; Update switches it to
            // Loop while a match is running.
            spr_kss_anim.enabled = false;
            spr_kss_anim.wrapMode = WrapMode.Once;

            tf_finger = btn_Mode3.transform.FindChild("tf_finger").gameObject;
            tf_finger.SetActive(false);

            // Nested tip sprite that LabReadMoreFormLib may reskin.
            spr_Matching_r = spr_Matching.transform.FindChild("spr_1").FindChild("spr_1").GetComponent<UISprite>();

            finger_state = 0;

        }

        /// <summary>
        /// Cancels the pending dragon callbacks so they do not fire while the panel is hidden.
        /// </summary>
        public override void HideUI()
        {
            base.HideUI();
            CancelInvoke("Play_dragonAnim_atk");
            CancelInvoke("Play_dragonAnim");

        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            UI_ModeSelect.self = null;
        }

        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);

            // The fire effect is looked up on every show and hidden, before Update can call
            // Play_dragonAnim, which uses it.
            eff_fire = panel_dragon.transform.FindChild("eff_dragon_attack").gameObject;
            eff_fire.SetActive(false);

            FastMatchStartEff();
            SetGameObjectEnable();
            LabReadMoreFormLib();
        }

        public void SetGameObjectEnable()  //选择模式
        {
            // Resetting to 0 makes the next Update see a change to 1 or 2, which restarts the
            // dragon idle animation or cancels its callbacks.
            mode_doing_index = 0;

            anim_dragon.enabled = false;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Returns the dragon to its idle clip from time 0 with the fire effect off.
        /// </summary>
        private void Play_dragonAnim()
        {
            eff_fire.SetActive(false);
            anim_dragon.Play("eff_lobby_bjx_ct", 0, 0f);
        }

        private void Play_dragonAnim_atk()
        {

            anim_dragon.Play("eff_lobby_bjx_attack", 0);

            // Turning the effect off and back on restarts it even if it was already active.
            eff_fire.SetActive(false);
            eff_fire.SetActive(true);

            CancelInvoke("Play_dragonAnim");
            // Any earlier return is cancelled first, so only one return to idle is pending, timed
            // to the current state's length.
            Invoke("Play_dragonAnim", anim_dragon.GetCurrentAnimatorStateInfo(0).length);

        }

        /// <summary>
        /// With type 0 the slide clip plays forward from the start; any other value plays it
        /// backward from the end.
        /// </summary>
        public void Play_anim_main(int type)
        {
            anim_main.enabled = true;
            if (type == 0)
            {
                anim_main_state.time = 0;
                anim_main["modeSelect_move"].speed = 1;
                anim_main.Play();
            }
            else
            {
                anim_main_state.time = anim_main["modeSelect_move"].clip.length;
                anim_main["modeSelect_move"].speed = -1;
                anim_main.Play();
            }
        }

        #endregion

        private void Update()
        {
            // Previous frame's state, kept so the transition check below acts only when the state
            // changes.
            int temp_index = mode_doing_index;
            if (lab_StartMatch != null)
            {
                if (BY_SpeedMatchProfile.IsSpeedMatchTime())
                {
                    lab_StartMatch.text = string.Empty;
                    spr_StartMatchTime.gameObject.SetActive(false);
                    spr_Matching.gameObject.SetActive(true);

                    spr_kss_anim.enabled = true;
                    spr_kss_anim.wrapMode = WrapMode.Loop;

                    mode_doing_index = 2;
                }
                else
                {
                    //检测能参与剩余时间
                    Int64 nToday = Sdk.Tools.GetTime_TodaySomeTime(BY_GlobalData.GetServerDateTime(), 0, 0, 0);  //精确到毫秒
                    Int64 timeNow = BY_GlobalData.GetServerTime();

                    Int64 nStartToday = 0;
                    Int64 nEndToday = 0;
                    // Picks one window for the countdown: the one in progress if any, otherwise
                    // the earliest upcoming one, otherwise the earliest one that has already
                    // ended. Example with windows 10:00–11:00 and 20:00–21:00 at 15:00: the first
                    // window has ended and is taken because nothing is chosen yet, then the second
                    // replaces it because 15:00 is later than the chosen start, giving a 5-hour
                    // countdown.
                    for (int i = 0; i < BY_SpeedMatchProfile.m_lisSpeedMatchTime.Count; i++)
                    {
                        //经典赛当天开始时间
                        Int64 nStartTimeTodayMS = nToday + Sdk.Tools.getTimeFromString(BY_SpeedMatchProfile.m_lisSpeedMatchTime[i].szStartTime + ":00") * 1000L;

                        //经典赛当天结束时间
                        Int64 nEndTimeTodayMS = nToday + Sdk.Tools.getTimeFromString(BY_SpeedMatchProfile.m_lisSpeedMatchTime[i].szEndTime + ":00") * 1000L;

                        if (timeNow < nStartTimeTodayMS) // 未开始
                        {
                            // Replaces an earlier choice whose start is already past (an ended
                            // window), or keeps whichever upcoming start is earlier.
                            if (nStartToday == 0 || timeNow > nStartToday)
                            {
                                nStartToday = nStartTimeTodayMS;
                                nEndToday = nEndTimeTodayMS;
                            }
                            else if (nStartTimeTodayMS < nStartToday)
                            {
                                nStartToday = nStartTimeTodayMS;
                                nEndToday = nEndTimeTodayMS;
                            }
                        }
                        else if (timeNow > nEndTimeTodayMS) //已结束
                        {
                            // Never displaces an upcoming choice, because its end is after now.
                            // Among ended windows it keeps the one with the earlier end. At 22:00
                            // with the windows above, it keeps 10:00–11:00, which becomes
                            // tomorrow's 10:00 below.
                            if (nEndToday == 0 || (timeNow > nEndToday && nEndToday > nEndTimeTodayMS))
                            {
                                nStartToday = nStartTimeTodayMS;
                                nEndToday = nEndTimeTodayMS;
                            }

                        }
                        else //进行中
                        {
                            nStartToday = nStartTimeTodayMS;
                            nEndToday = nEndTimeTodayMS;
                            break;
                        }

                    }

                    string szTime = string.Empty;
                    // If now falls inside the chosen window, neither branch runs and the label is
                    // left empty.
                    if (timeNow < nStartToday)
                    {
                        szTime = Sdk.Tools.getTimeStr4(nStartToday - timeNow);
                    }
                    else if (timeNow > nEndToday)
                    {
                        // 86400000 ms is one day, so the countdown targets the same window's start
                        // tomorrow: 22:00 to 10:00 the next day gives 12 hours.
                        nStartToday += 86400000L;
                        szTime = Sdk.Tools.getTimeStr4(nStartToday - timeNow);
                    }

                    lab_StartMatch.text = szTime;

                    spr_StartMatchTime.gameObject.SetActive(true);
                    spr_Matching.gameObject.SetActive(false);

                    spr_kss_anim.wrapMode = WrapMode.Once;

                    mode_doing_index = 1;

                }
            }

            // On a change to 1 it turns the dragon animator on and starts idle; on a change to 2
            // it cancels the pending dragon callbacks.
            if (temp_index != mode_doing_index)
            {
                if (mode_doing_index == 1)
                {
                    anim_dragon.enabled = true;
                    Play_dragonAnim();
                }
                else if (mode_doing_index == 2)
                {

                    CancelInvoke("Play_dragonAnim");
                    CancelInvoke("Play_dragonAnim_atk");
                }
            }

            // Refreshes the recommendation flags only when the quick-match state flips.
            if (recommend_Mode[1] != BY_SpeedMatchProfile.IsSpeedMatchTime())
            {
                FastMatchStartEff();
            }
        }


        protected override void OnClick(GameObject go)
        {
            Debug.Log("UI_ModeSelect OnClick() go = " + go.name + ",isOpenIng=" + GlobalVO.UIManager.isOpenIng + ",isAllowClickOpenUI=" + GlobalVO.UIManager.isAllowClickOpenUI);

            // Clicks are ignored while either UIManager flag is true.
            if (GlobalVO.UIManager.isOpenIng
                || GlobalVO.UIManager.isAllowClickOpenUI) return;

            if (go == btn_Mode1.gameObject)
            {
                //新手引导用户行为打点 点经典模式
                BY_GameRecord.getInstance().SendGameNode(BY_GlobalData.m_iUserId, 131, "UI_ModeSelect 点经典模式");

                Logic_ClickModeBtn(ModeIndex.Index_Common); //经典玩法
                // Picking a mode hides the finger hint; the activity button leaves it as is.
                self.tf_finger.SetActive(false);
            }
            else if (go == btn_Mode2.gameObject)
            {
                Logic_ClickModeBtn(ModeIndex.Index_Match); //快速赛
                self.tf_finger.SetActive(false);
            }
            else if (go == btn_Mode3.gameObject)
            {
                Logic_ClickModeBtn(ModeIndex.Index_CopyMap); //抓抓乐
                self.tf_finger.SetActive(false);
            }
            else if (go == btn_Mode4.gameObject)
            {
                Logic_ClickModeBtn(ModeIndex.Index_Aquarium); //水族箱
                self.tf_finger.SetActive(false);
            }
            else if (go == btn_Mode5.gameObject)
            {
                Logic_ClickModeBtn(ModeIndex.Index_Activity); //活动
            }
        }

        /// <summary>
        /// `from` matters only for quick match: with the default of 1 it opens that mode's UI, and
        /// any other value skips the opening.
        /// </summary>
        public void Logic_ClickModeBtn(ModeIndex modeIndex, int from = 1)
        {
            // Rejects Index_No and its aliases, which all equal 0.
            if ((int)modeIndex <= 0)
                return;

            // Example: Index_CopyMap (3) maps to lock slot 2, which starts true, so the player
            // gets the locked-mode message and nothing else happens.
            int modeLockIndex = (int)modeIndex - 1;
            if (modeLockState[modeLockIndex])
            {
                PokerCommon.Util.InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_161"));
                return;
            }
            // Stored before the side effects so HideLobbyAllUI and BackToModeSelect can later tell
            // which mode to undo.
            index_ModeSelected = modeIndex;

            // Only classic and quick match hide this panel, the ranking and light panels, and show
            // the back button; the other modes leave this panel in place.
            if (modeIndex == ModeIndex.Index_Common || modeIndex == ModeIndex.Index_Match)
            {
                HideUI();
                //关闭排行榜打包跑灯
                if (UI_RankingPanel.self != null)
                {
                    UI_RankingPanel.self.gameObject.SetActive(false);
                }
                if (UI_RunningPackLlight.self != null)
                {
                    UI_RunningPackLlight.self.gameObject.SetActive(false);
                }
                UI_Lb_Top.self.btn_Back.gameObject.SetActive(true);
                PlayMoveAnim();
            }
            if (modeIndex == ModeIndex.Index_Common)
            {
                //发送显示大厅消息
                InsideMsgUtil.SendInsideMsg("msg101", null);
                GlobalVO.UIManager.HideUI("-105");

                UI_FastMatchSignUp.ShowEnterFastMatchSign();

            }
            else if (modeIndex == ModeIndex.Index_Match)
            { //快速赛

                if (from == 1)
                {
                    GlobalVO.UIManager.OpenUI("158", null, 0f, 0f);
                    UI_LbBg.self.ShowUI(null);
                    UI_FastMatchSignUp.HideEnterFastMatchSign();
                }

            }
            else if (modeIndex == ModeIndex.Index_CopyMap)
            {
                GlobalVO.UIManager.OpenUI("144", null, 0f, 0f);
            }
            else if (modeIndex == ModeIndex.Index_Aquarium)
            {
                AQ_GameMain.OpenAQ_Game();
            }
            else if (modeIndex == ModeIndex.Index_Activity)
            { //活动
                OnClick_Activity();
            }
        }

        public void OnClick_Activity()
        {
            open_webview_index = 1;
            // Ticks are 100 ns, so dividing by 10000 gives milliseconds for the duration check in
            // Call_WebViewClose.
            open_webview_time = DateTime.UtcNow.Ticks / 10000;
            PlatformAPI.OpenWebView(BY_ActivityProfiles.GetActivityURL(BY_GlobalData.m_iUserId, BY_GlobalData.m_szUserToken, 0), string.Empty, true, "|1");
        }

        public void OnClick_Comment()
        {
            open_webview_index = 2;
            open_webview_time = DateTime.UtcNow.Ticks / 10000;
            // Any platform other than iPhone is sent to the browser page.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                PlatformAPI.OpenApp("https://itunes.apple.com/us/app/sample-fishing-app/id0000000000?l=zh&ls=1&mt=8");
            }
            else //-AndroidPlayer
            {
                PlatformAPI.OpenBrowser("https://play.google.com/store/apps/details?id=com.example.fishingapp");
            }
        }

        public void OnClick_ActivityLottery(int iActiId)
        {
            open_webview_index = 3;
            open_webview_time = DateTime.UtcNow.Ticks / 10000;
            PlatformAPI.OpenWebView(BY_ActivityProfiles.GetActivityURL(BY_GlobalData.m_iUserId, BY_GlobalData.m_szUserToken, iActiId), string.Empty, true, "|1");
        }

        /// <summary>
        /// Each branch clears the index first, so a second close call does nothing. Example: closed
        /// 7200 ms after opening gives a = 7200 and s = 7, so the request is sent; 4999 ms gives s
        /// = 4 and nothing is sent.
        /// </summary>
        public void Call_WebViewClose()
        {
            if(open_webview_index == 1)
            {//从webView回来
                open_webview_index = 0;
                close_webview_time = DateTime.UtcNow.Ticks / 10000;
                int a = (int)(close_webview_time - open_webview_time);
                int s = a / 1000;
                if (s >= 5)
                {
                    BY_LbHttpMsgReq.SendGetPropAndEquipmentReq(0);
                }
            }
            else if (open_webview_index == 2)
            {
                open_webview_index = 0;
                close_webview_time = DateTime.UtcNow.Ticks / 10000;
                int a = (int)(close_webview_time - open_webview_time);
                int s = a / 1000;
                if (s >= 5)
                {
                    // Needs UI_CustomizeActivity to be loaded, since its singleton is used without
                    // a null check.
                    UI_CustomizeActivity.self.SendComment();
                }
            }
            else if (open_webview_index == 3)
            {
                open_webview_index = 0;
                close_webview_time = DateTime.UtcNow.Ticks / 10000;
                int a = (int)(close_webview_time - open_webview_time);
                int s = a / 1000;
                if (s >= 5)
                {
                    UI_CustomizeActivity.self.SendGetDBActivityInfo();
                }
            }
        }


        /// <summary>
        /// Hides or restores the lobby parts for the mode stored by Logic_ClickModeBtn; with
        /// Index_No or the activity mode nothing happens.
        /// </summary>
        public static void HideLobbyAllUI()
        {
            if (index_ModeSelected == ModeIndex.Index_Common)  //经典玩法
            {
                //隐藏大厅UI
                UI_LbBg.self.ShowUI(null);
                UI_Lb_Top.self.btn_Back.gameObject.SetActive(false);
                GlobalVO.UIManager.HideUI("203");

                //发送隐藏大厅消息
                InsideMsgUtil.SendInsideMsg("msg105", null);
            }
            else if (index_ModeSelected == ModeIndex.Index_Match) //快速赛
            {
                //隐藏大厅UI
                UI_Lb_Top.self.btn_Back.gameObject.SetActive(false);
                GlobalVO.UIManager.HideUI("158");

                UI_FastMatchSignUp.ShowEnterFastMatchSign();
            }
            else if (index_ModeSelected == ModeIndex.Index_CopyMap) //抓抓乐
            {
                GlobalVO.UIManager.BackSelectUISceneHideUI();
                UI_LbBg.self.ShowUI(null);
                UI_Lb_Bottom.self.root_LB.gameObject.SetActive(true);
                UI_Lb_Bottom.self.root_AO.gameObject.SetActive(false);
            }
            else if (index_ModeSelected == ModeIndex.Index_Aquarium) //水族箱
            {
                AQ_GameMain.closeAQ_Game();
            }
        }

        /// <summary>
        /// Undoes what the chosen mode changed and returns to this panel; it requires `self`, and
        /// it runs the slide animation before the mode-specific steps.
        /// </summary>
        public static void BackToModeSelect()
        {

            GlobalVO.UIManager.BackSelectUISceneHideUI();
            self.PlayMoveAnim();


            if (index_ModeSelected == ModeIndex.Index_Common || index_ModeSelected == ModeIndex.Index_Match)
            {
                self.ShowUI(null);
                if (UI_RankingPanel.self != null)
                {
                    UI_RankingPanel.self.gameObject.SetActive(true);
                }
                if (UI_RunningPackLlight.self != null)
                {
                    UI_RunningPackLlight.self.gameObject.SetActive(true);
                }

                UI_Lb_Top.self.btn_Back.gameObject.SetActive(false);

                // The finger hint is shown once, after the state reaches 1, and only if the
                // catch-game slot (lock slot 2) is unlocked.
                if (finger_state == 1)
                {
                    finger_state = 2;
                    if (!self.modeLockState[2])
                    {
                        self.tf_finger.SetActive(true);
                    }
                }
            }

            if (index_ModeSelected == ModeIndex.Index_Common)  //经典玩法
            {
                //显示大厅UI
                UI_LbBg.self.ShowUI(null);
                GlobalVO.UIManager.HideUI("203");
                InsideMsgUtil.SendInsideMsg("msg105", null);

                self.FastMatchStartEff();
            }
            else if (index_ModeSelected == ModeIndex.Index_Match) //快速赛
            {
                //显示快速赛UI
                GlobalVO.UIManager.HideUI("158");
                UI_FastMatchSignUp.ShowEnterFastMatchSign();
            }
            else if (index_ModeSelected == ModeIndex.Index_CopyMap) //抓抓乐
            {
                self.ShowUI(null);
                UI_LbBg.self.ShowUI(null);
                UI_Lb_Bottom.self.root_LB.gameObject.SetActive(true);
                UI_Lb_Bottom.self.root_AO.gameObject.SetActive(false);
                UI_RunningPackLlight.self.gameObject.SetActive(true);
                if (UI_RankingPanel.self != null)
                {
                    UI_RankingPanel.self.gameObject.SetActive(true);
                }
                UI_Lb_Top.self.btn_Back.gameObject.SetActive(false);
                self.PlayMoveAnim();

            }
            else if (index_ModeSelected == ModeIndex.Index_Aquarium) //水族箱
            {
                AQ_GameMain.closeAQ_Game();
                self.PlayMoveAnim();
            }


            // Cleared last so every branch above sees the mode that was active.
            index_ModeSelected = ModeIndex.Index_No;
        }

        /// <summary>
        /// Only locked buttons are passed to ButtonIsDisable, while the lock sprite is shown or
        /// hidden for every button.
        /// </summary>
        private void SetModeLockState()
        {
            for (int i = 0; i < btnArr_Mode.Length; i++)
            {
                UIButton uiButton = btnArr_Mode[i];

                Transform lock_tf = uiButton.transform.FindChild("spr_lock");
                // The first button keeps its lock sprite under the dragon panel, so that path is
                // tried when the direct child is missing.
                if (lock_tf == null) lock_tf = uiButton.transform.FindChild("panel_dragon/spr_lock"); //特殊处理一下
                bool isLocked = modeLockState[i];
                if (isLocked) GameTools.ButtonIsDisable(uiButton, true, "spr_lock");
                if (lock_tf != null) lock_tf.gameObject.SetActive(isLocked);
            }
        }

        public void PlayMoveAnim()
        {
            UI_Lb_Top.self.PlayMoveAnim();
            UI_Lb_Bottom.self.PlayMoveAnim();
            if (UI_RankingPanel.self != null)
            {
                UI_RankingPanel.self.PlayMoveAnim();
            }
            anim_main_state.time = 0;
            anim_main_state.speed = -1;
            anim_main.Play();

            // Each button's tween is enabled and replayed from its start, so the buttons slide in
            // again.
            for (int i = 0; i < tweenPosArr_Mode.Length; i++)
            {
                tweenPosArr_Mode[i].enabled = true;
                tweenPosArr_Mode[i].ResetToBeginning();
                tweenPosArr_Mode[i].PlayForward();
            }
        }

        private void FastMatchStartEff()
        {

            // Slot 1 marks quick match as recommended while it is running; otherwise slot 0 marks
            // classic mode as recommended.
            recommend_Mode[1] = BY_SpeedMatchProfile.IsSpeedMatchTime();
            recommend_Mode[0] = !BY_SpeedMatchProfile.IsSpeedMatchTime();

        }




        private void LabReadMoreFormLib()
        {
            // Runs only when the inherited isReadFromLib flag is set, and then replaces the title
            // and tip sprites by name.
            if (!isReadFromLib) return;

            GameTools.SetPicUISprite(spr_font_1, "by_lobby_mode_title_jdms", true);
            GameTools.SetPicUISprite(spr_font_2, "by_lobby_mode_title_kss", true);
            GameTools.SetPicUISprite(spr_font_3, "by_lobby_mode_title_yzcc", true);
            GameTools.SetPicUISprite(spr_font_4, "by_lobby_mode_title_szx", true);
            GameTools.SetPicUISprite(spr_Matching_r, "by_lobby_kss_tip1", true);
        }

    }
}
