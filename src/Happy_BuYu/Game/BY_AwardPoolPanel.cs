/*
 * Drives the in-game award pool panel: a collapsible container showing fish-catch progress toward
 * a lottery and a rolling gold count, a match/fast-match button, and a low-gold prompt that
 * suggests another fish game. Start caches the tweens and the local player node, decides whether
 * to begin the once-per-second low-gold check, and then deactivates the panel. Init later
 * reactivates it, so Init depends on the state Start prepared. Extending through HandleExtend
 * refreshes progress, starts a timed gold roll and schedules an automatic collapse after four
 * seconds. Two choices are remembered per user in PlayerPrefs: a week-long mute of the low-gold
 * prompt and a once-per-day fast-match alert.
 */
using System;
using System.Text;
using PokerCommon.Util;
using PokerCommon.Music;
using UnityEngine;
using Happy_BuYu.Lobby;
using Happy_BuYu.Game;
using Happy_BuYu.UITool;

namespace Happy_BuYu.Game
{
    public class BY_AwardPoolPanel : BY_BasePanel
    {
        public UISprite control;   //控制
        /// <summary>
        /// Animation on the control button. It plays as a bounce when the lottery is ready;
        /// otherwise it is stopped and its position is reset to zero.
        /// </summary>
        private Animation ani_LotteryBtn;

        public UISprite contain;    //容器

        public UISprite needFishContain; //需要捕获鱼
        public UISprite awardFishBar; //捕获进度

        public UILabel award_fish_lab; //捕获大鱼

        public UILabel click_lottery_lab; //点击抽奖

        /// <summary>
        /// Shows m_iCurGoldNumInLab, which UpdateGoldNum caps at 9,999,999.
        /// </summary>
        public UILabel gold_num_lab;
        public UILabel awardFishNum_lab; //捕获进度值

        /// <summary>
        /// Found by name under this transform in Start. It is active only while the catch target is
        /// reached and the container is being extended.
        /// </summary>
        GameObject eff_Award;

        //容器动画
        private TweenScale m_containTweenScale;
        private TweenAlpha m_containTweenAlpha;
        //当前是否伸展开
        private bool m_bCurExtend;

        //在文本框中当前金币数目
        private int m_iCurGoldNumInLab;
        //每次增加数目
        private int m_iShowGoldNum;
        /// <summary>
        /// Per-tick step toward m_iShowGoldNum, the target copied from the player node; never less
        /// than 1.
        /// </summary>
        private int m_iAddGoldOnce;
        
        //玩家对象
        private BY_GamePlayerNode m_myPlayerNode;

        public UISprite match_spr;
        public UISprite spr_StateInfo;
        private TweenPosition m_tweenPosMatch;

        public UISprite spr_noMoney;

        public UIButton btn_noMoney;
        public UIButton btn_noMoney_select;
        public UISprite spr_noMoney_tick;
        /// <summary>
        /// Set just before returning to the lobby from the low-gold button; nothing in this class
        /// clears it.
        /// </summary>
        public static bool isExitFishGameFromNoMoney; // 是否是去换新捕鱼界面
        /// <summary>
        /// Start only schedules the low-gold check when this equals 6 or 7; the default of -1
        /// matches neither.
        /// </summary>
        public static int noMoney_roomType = -1; //是否是去换新捕鱼界面
        public UIButton btn_noMoney_close;

        public UILabel lab_noMoney_alert, lab_noMoney_noshowalert;

        //Lib项目汉化使用
        public UILabel award_tank_lab_libtext; //坦克的需求 使用捕获鱼 抽奖计划UI的变量 记为******_libtext
        public UISprite spr_control2_libpic; //武器 刚用于辅助 加载图片
        public UISprite spr_font_noMoney_libtext; //资金不足急速挑战赛 加载图片
        /// <summary>
        /// PlayerPrefs key prefix, joined with the user id. The stored value is either "-1" or the
        /// server time of the last dismissal made with the tick set.
        /// </summary>
        public const string noMoney_changeNewFishGame = "noMoney_changeNewFishGame1";
        
        /// <summary>
        /// Set to true whenever AlertEnterFastMatch shows the exit alert; this class only writes
        /// it.
        /// </summary>
        public static bool isCommonFishSceneEnterFastMatch; //为了解决房间内，普通/高级场 在切换到急速赛时，会有两次提示问题，故使用isCommonFishSceneEnterFastMatch变量
        /// <summary>
        /// Latches the first periodic fast-match alert, so InvokeAlertFastMatchSignUpBtn tries it
        /// at most once while this static stays true, across panel instances.
        /// </summary>
        public static bool isHaveAlertEnterFastMatchByUpdate; 

        public override void Start()
        {
            base.Start();

            LabReadMoreFormLib();

            m_containTweenScale = contain.GetComponent<TweenScale>();           
            m_containTweenAlpha = contain.GetComponent<TweenAlpha>();
            // Playing forward and then reverse leaves both tweens running in reverse. The
            // container therefore starts in its non-extended state, matching m_bCurExtend's
            // default of false.
            m_containTweenScale.PlayForward();
            m_containTweenAlpha.PlayForward();
            m_containTweenScale.PlayReverse();
            m_containTweenAlpha.PlayReverse();


            eff_Award = PokerUtil.TransforUtil.GetBone("eff_Award",transform).gameObject;
            eff_Award.SetActive(false);


            SetMatch_spr(false);
            spr_noMoney.gameObject.SetActive(false);
            spr_noMoney_tick.gameObject.SetActive(false);

            m_tweenPosMatch = match_spr.GetComponent<TweenPosition>();
            AddClick(match_spr.gameObject);
            m_tweenPosMatch.enabled = false;

            ani_LotteryBtn = control.GetComponent<Animation>();    
            m_myPlayerNode = GDUtil.myPlay as BY_GamePlayerNode;
            // An empty or "-1" value means the prompt was never muted. Otherwise it holds the
            // server time of the last ticked dismissal, and the prompt is scheduled again once
            // 7*24*3600000 ms (604,800,000, one week) have passed. In both cases it starts only
            // for room type 6 or 7, one second after Start.
            string nomoney_lastclick = PlayerPrefs.GetString(noMoney_changeNewFishGame + GlobalVO.BY_GlobalData.m_iUserId, string.Empty);
            if (string.IsNullOrEmpty(nomoney_lastclick) || nomoney_lastclick.Equals("-1"))
            {
                if (noMoney_roomType == 6 || noMoney_roomType == 7)
                {
                    Invoke("UpdateNoMoney", 1.0f);
                }
            }
            else
            {
                long lastClickTime = long.Parse(nomoney_lastclick);
                long oneWeek = GlobalVO.BY_GlobalData.GetServerTime() - lastClickTime;
                if (oneWeek >= 7 * 24 * 3600000)
                {
                    if (noMoney_roomType == 6 || noMoney_roomType == 7)
                    {
                        Invoke("UpdateNoMoney", 1.0f);
                    }
                }
            }

            lab_noMoney_alert.text = TextLib.GetText("alert_480");
            lab_noMoney_noshowalert.text = TextLib.GetText("alert_481");

            // The panel stays hidden until Init is called.
            gameObject.SetActive(false);
        }


        #region 启用
        public void Init()
        {
            gameObject.SetActive(true);
            // The label starts at the pool's current value, so an immediate refresh below only
            // rolls changes made after this point.
            m_iCurGoldNumInLab = m_myPlayerNode.m_iCurAwardPoolGoldNum;
            if (m_myPlayerNode.m_iCurAwardFishNum >= m_myPlayerNode.m_iNeedAwardFishNum)
            {
                HandleExtend(true);
            }
            else
            {
                ani_LotteryBtn.Stop();
                ani_LotteryBtn.transform.localPosition = Vector3.zero;
            }
            // A bet value of 30 or more starts a fast-match button check every 5 seconds, the
            // first one immediately. Lower bets just hide the match button.
            if (m_myPlayerNode.m_iCurBetValue >= 30)
            {
                InvokeRepeating("InvokeAlertFastMatchSignUpBtn", 0, 5f);
            }
            else
            {
                SetMatch_spr(false);
            }
        }
        #endregion

        #region 点击事件处理
        /// <summary>
        /// Routes clicks from every registered control by comparing the clicked object.
        /// ClickMatchButton re-enters here with match_spr.
        /// </summary>
        protected override void OnClick(GameObject go)
        {
            BY_GamePlayerNode player = GDUtil.myPlay as BY_GamePlayerNode;
            //点击按钮
            if (control.gameObject == go)
            {
                HandleExtend(!m_bCurExtend);
                MusicManage.PlayMusicByNum("by_lobby_btn_1");
            }
            //点击奖池显示
            else if (contain.gameObject == go)
            {
                HandleExtend(!m_bCurExtend);
                // Besides toggling the container, a click on the pool opens UI "134".
                GlobalVO.UIManager.OpenUI("134");
            }
            else if (match_spr.gameObject == go)
            {
                // When the match button doubles as the fast-match alert, it shows the exit alert
                // without the daily limit (isOnce false) and skips the match panel.
                if (UI_FastMatchSignUp.isFishSceneBigAwardMatchBtnAsFastMatchAlertBtn)
                {
                    AlertEnterFastMatch();
                    return;
                }
                if (BY_UIMediator.Instance.m_matchPanel.ShowPanel())
                {
                    MusicManage.PlayMusicByNum("by_lobby_btn_1");
                }
                BY_UIMediator.Instance.m_operationPanel.HideTip(1);
                StopMatchTween();                               
            }
            else if (btn_noMoney.gameObject == go)
            {              
                // With no gold, UI "101" opens and nothing is saved, so the prompt stays enabled.
                if (m_myPlayerNode.m_iCurGlodNum <= 0)
                { 
                    GlobalVO.UIManager.OpenUI("101");
                    return;
                }

                // The static flag is set before leaving for the lobby, and then the choice is
                // saved. A set tick stores the current server time, which mutes the prompt for a
                // week as Start checks it. An unset tick stores "-1", which keeps the prompt
                // enabled.
                isExitFishGameFromNoMoney = true; 
                BY_GameMain.self.ReturnLobby();
                if (spr_noMoney_tick.gameObject.activeSelf)
                {
                    PlayerPrefs.SetString(noMoney_changeNewFishGame + GlobalVO.BY_GlobalData.m_iUserId, GlobalVO.BY_GlobalData.GetServerTime().ToString());                      
                }
                else
                {
                    PlayerPrefs.SetString(noMoney_changeNewFishGame + GlobalVO.BY_GlobalData.m_iUserId, "-1");       
                }
                PlayerPrefs.Save();
            }
            else if (btn_noMoney_select.gameObject == go)
            {
                // The checkbox only toggles the tick's visibility. Its state is read when the
                // prompt is used or closed.
                spr_noMoney_tick.gameObject.SetActive(!spr_noMoney_tick.gameObject.activeSelf);
            }
            else if (btn_noMoney_close.gameObject == go)
            {
                // Closing without the tick saves nothing, so the prompt returns the next time
                // Start runs with a qualifying room type. Cancelling UpdateNoMoney ends its
                // self-rescheduling loop.
                if (spr_noMoney_tick.gameObject.activeSelf)
                {
                   
                    PlayerPrefs.SetString(noMoney_changeNewFishGame + GlobalVO.BY_GlobalData.m_iUserId, GlobalVO.BY_GlobalData.GetServerTime().ToString());
                    PlayerPrefs.Save();
                }
                CancelInvoke("UpdateNoMoney");                
                spr_noMoney.gameObject.SetActive(false);
            }
        }
        #endregion

        #region 控制
        /// <summary>
        /// Sets the extension state and plays the tweens directly, unlike HandleExtend. There is no
        /// pool refresh, no effect toggle and no automatic collapse, and extending cancels any
        /// pending collapse.
        /// </summary>
        public void NewerGuideExtend(bool bIsExtend)
        {
            m_bCurExtend = bIsExtend;

            if (m_bCurExtend)
            {
                CancelInvoke("HideAwardPool");  //取消自动闭合                
                m_containTweenAlpha.PlayForward();
                m_containTweenScale.PlayForward();
            }
            else
            { 
                m_containTweenAlpha.PlayReverse();
                m_containTweenScale.PlayReverse();
            }
        }


        /// <summary>
        /// 伸展处理
        /// </summary>
        /// <param name="bIsExtend">是否伸展</param>
        public void HandleExtend(bool bIsExtend)
        {
            //处理动画
            if (bIsExtend)
            {
                // The refresh runs on every extend request, even when the panel is already
                // extended, so new catches update the numbers. Only the tween and timer work below
                // depends on an actual change of state.
                UpdateAwardPool();

                UI_Lottery.OnCatchAwardFish();//红点
            }
            else
            {
                eff_Award.SetActive(false);
            }
            
            //有变化时，才做处理
            if (m_bCurExtend == bIsExtend)
            {
                return;
            }

            m_bCurExtend = bIsExtend;
            if (m_bCurExtend) 
            {
                m_containTweenAlpha.PlayForward();
                m_containTweenScale.PlayForward();  
                CancelInvoke("HideAwardPool");  //取消自动闭合               
                // Each extend restarts a 4-second countdown to HideAwardPool; cancelling first
                // keeps a single collapse pending.
                Invoke("HideAwardPool", 4.0f);    //开始自动闭合
            }
            else
            {
                m_containTweenAlpha.PlayReverse();
                m_containTweenScale.PlayReverse();
            }
        }

        //更新奖金池
        private void UpdateAwardPool()
        {
            //游戏是否是统一房间
            BY_GameGlobalParam gameGlobalParam = GDUtil.globalParams as BY_GameGlobalParam;
            // In a match room, the progress display and the gold count are left unchanged.
            if (gameGlobalParam.m_bIsMatchRoom)
            {
                return;
            }

            //刷新捕获进度 --->如果达到目标，设置动画
            if (m_myPlayerNode.m_iCurAwardFishNum >= m_myPlayerNode.m_iNeedAwardFishNum)
            {
                // Target reached: the button bounces and the click-to-draw label replaces the
                // progress display.
                ani_LotteryBtn.Stop();
                ani_LotteryBtn.Play("eff_game_btn_tiaodong");
                click_lottery_lab.gameObject.SetActive(true);
                needFishContain.gameObject.SetActive(false);
                award_fish_lab.gameObject.SetActive(false);
                eff_Award.SetActive(true);
            }
            else
            {
                ani_LotteryBtn.Stop();
                ani_LotteryBtn.transform.localPosition = Vector3.zero; 
                click_lottery_lab.gameObject.SetActive(false);
                needFishContain.gameObject.SetActive(true);
                award_fish_lab.gameObject.SetActive(true);
                eff_Award.SetActive(false);
                // For example, 3 of 10 caught shows "3/10" and fills the bar to 0.3.
                awardFishNum_lab.text = m_myPlayerNode.m_iCurAwardFishNum + "/" + m_myPlayerNode.m_iNeedAwardFishNum;
                float fBarValue = (float)m_myPlayerNode.m_iCurAwardFishNum / (float)m_myPlayerNode.m_iNeedAwardFishNum;
                awardFishBar.fillAmount = fBarValue;
            }

            //刷新奖金池金币
            m_iShowGoldNum = m_myPlayerNode.m_iCurAwardPoolGoldNum;
            // The gap is covered in about 200 steps of at least 1 gold each. Rolling from 1,000 to
            // 21,000 adds 100 per tick. A gap under 200 gives a step of 1, and so does a drop,
            // which UpdateGoldNum then snaps to on its first tick.
            m_iAddGoldOnce = (m_iShowGoldNum - m_iCurGoldNumInLab) / 200;
            if (m_iAddGoldOnce < 1)
            { 
                m_iAddGoldOnce = 1;
            }
            CancelInvoke("UpdateGoldNum");
            // Restarted on each refresh so that only one roll runs at a time; ticks are requested
            // every 0.01 s.
            InvokeRepeating("UpdateGoldNum", 0.0f, 0.01f);
        }
        //滚动奖池
        private void UpdateGoldNum()
        {            
            //如果超出总大小
            if (m_iCurGoldNumInLab > 9999999)
            {
                // The cap is checked before stepping, so a count that passes 9,999,999 is clamped
                // on the following tick and the roll ends.
                m_iCurGoldNumInLab = 9999999;
                CancelInvoke("UpdateGoldNum");
            }
            else if (m_iCurGoldNumInLab >= m_iShowGoldNum)
            {
                // Being at or above the target, including after the pool shrank, snaps the count
                // to the target and stops the roll.
                m_iCurGoldNumInLab = m_iShowGoldNum;
                CancelInvoke("UpdateGoldNum");
            }
            else
            {
                m_iCurGoldNumInLab += m_iAddGoldOnce;
                // The last step is clamped so the label never overshoots the target.
                if (m_iCurGoldNumInLab > m_iShowGoldNum)
                {
                    m_iCurGoldNumInLab = m_iShowGoldNum;
                }
            }
            gold_num_lab.text = m_iCurGoldNumInLab.ToString();           
        }
        #endregion

        #region 隐藏
        /// <summary>
        /// Target of the 4-second Invoke. It does nothing if a click has already collapsed the
        /// panel.
        /// </summary>
        private void HideAwardPool()
        {
            CancelInvoke("HideAwardPool");  //取消自动闭合
            if (!m_bCurExtend)
            {
                return;
            }
            HandleExtend(false);            
        }
        #endregion

        #region 比赛

        /// <summary>
        /// 设置当前匹配状态
        /// </summary>
        /// <param name="iStatus">0:匹配中(不可匹配)   1:可以匹配   2:匹配模式开启(锁定)</param>
        public void SetCurMatchStatus(int iStatus)
        {
            // Nothing changes while modeLockState[1] is true or the player is flagged as new.
            // Otherwise the match button is made visible before its sprite is set.
            if ((UI_ModeSelect.self != null && UI_ModeSelect.self.modeLockState[1]) || GlobalVO.BY_GlobalData.g_bIsNewer)
            {
                return;
            }

            BY_GamePlayerNode playerNode = GDUtil.myPlay as BY_GamePlayerNode;
            int signupCount = playerNode.m_iMatchSignUpCount;

            if (!match_spr.gameObject.activeSelf)
            {
                SetMatch_spr(true);
            }

            // Values outside 0–4 leave the sprite and the tween as they were.
            switch (iStatus)
            {
                case 0: //当前匹配中
                    GameTools.SetPicUISprite(spr_StateInfo, "by_fight_freedom_btn_match4", false);
                    m_tweenPosMatch.enabled = false;                                      
                    break;
                case 1: //可以匹配
                    GameTools.SetPicUISprite(spr_StateInfo, "by_fight_freedom_btn_match1", false);
                    // Only status 1 swings the button. It restarts the tween from the beginning
                    // and stops it after 30 s through StopMatchTween.
                    m_tweenPosMatch.enabled = true;
                    m_tweenPosMatch.ResetToBeginning();
                    m_tweenPosMatch.PlayForward();
                    Invoke("StopMatchTween", 30.0f);                                        
                    break;
                case 2: //未开启
                    GameTools.SetPicUISprite(spr_StateInfo, "by_fight_freedom_btn_match3", false);
                    m_tweenPosMatch.enabled = false;                 
                    break;
                case 3: //匹配报名中
                    // Status 3 shows sprite match4 once the player's sign-up count has reached the
                    // configured maximum, and match2 otherwise; the tween stays off in both cases.
                    if (signupCount >= GlobalVO.BY_MatchProfiles.GetMatchConf().m_iMaxSignUpCount)
                    {
                        GameTools.SetPicUISprite(spr_StateInfo, "by_fight_freedom_btn_match4", false);
                        m_tweenPosMatch.enabled = false;
                    }
                    else
                    {
                        GameTools.SetPicUISprite(spr_StateInfo, "by_fight_freedom_btn_match2", false);
                        m_tweenPosMatch.enabled = false;
                    }                    
                    break;
                case 4://炫富的开启方式
                    GameTools.SetPicUISprite(spr_StateInfo, "by_fight_freedom_btn_match4", false);
                    m_tweenPosMatch.enabled = false;    
                    break;
            }
        }

        //停止匹配摇摆
        private void StopMatchTween()
        {
            // Also cancels the pending 30-second stop, so a stop from the match click leaves no
            // Invoke behind.
            m_tweenPosMatch.enabled = false;
            CancelInvoke("StopMatchTween");
        }

        public void ClickMatchButton()
        {
            OnClick(match_spr.gameObject);
        }

        #endregion
        /// <summary>
        /// Hides the container, the toggle button and the award effect, leaving the match button as
        /// it is.
        /// </summary>
        public void MatchAdjust()
        {
            contain.gameObject.SetActive(false);
            control.gameObject.SetActive(false);
            eff_Award.gameObject.SetActive(false);
        }
        /// <summary>
        /// Also hides the match button and the whole panel.
        /// </summary>
        public void FastMatchAdjust()
        {
            MatchAdjust();
            SetMatch_spr(false);
            gameObject.SetActive(false);
        }
        
        /// <summary>
        /// Runs every 5 s from Init. It acts only when the match button serves as the fast-match
        /// alert and the room is not itself a fast match. The button is shown only during
        /// speed-match time. The first time that holds, the alert is tried once for players of
        /// level 5 and up, with the daily limit applied in AlertEnterFastMatch.
        /// </summary>
        private void InvokeAlertFastMatchSignUpBtn()
        {

            if (!UI_FastMatchSignUp.isFishSceneBigAwardMatchBtnAsFastMatchAlertBtn)
            {
                return;
            }
            if ((GDUtil.globalParams as BY_GameGlobalParam).m_bIsFastMatchRoom)
            {
                return;
            }
            SetMatch_spr(GlobalVO.BY_SpeedMatchProfile.IsSpeedMatchTime());
            if (GlobalVO.BY_SpeedMatchProfile.IsSpeedMatchTime())
            {
                if (!isHaveAlertEnterFastMatchByUpdate)
                {
                    isHaveAlertEnterFastMatchByUpdate = true;
                    // 5级才会提示
                    if (m_myPlayerNode.m_iCurExpLevel >= 5)
                    {
                        AlertEnterFastMatch(true);
                    }
                }
                GameTools.SetPicUISprite(spr_StateInfo, "by_fight_freedom_btn_match1", false);
            }
        }

        /// <summary>
        /// With isOnce false (a click), the exit alert shows right away. With isOnce true, it shows
        /// at most once per local day, and the tag key plus the user id holds the local time of the
        /// last showing.
        /// </summary>
        private void AlertEnterFastMatch(bool isOnce = false)
        {
            BY_GamePlayerNode player = (GDUtil.myPlay as BY_GamePlayerNode);
            string tag = "AlertEnterFastMatch" + player.m_iUserID;
            if (!isOnce)
            {
                player.CheckNewerLeaveDirct();
                BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_095"));
                isCommonFishSceneEnterFastMatch = true;
                return;
            }

            // isShowAlert ends false exactly when the alert should appear: when there is no
            // record, when the record is later than now, or when the record comes from an earlier
            // day.
            bool isShowAlert = true;
            string roomTypeLastClick = PlayerPrefs.GetString(tag);
            if (string.IsNullOrEmpty(roomTypeLastClick))
            {
                isShowAlert = false;
            }
            if (isShowAlert)//保证本次上线游戏只判定一次
            {
                long lastClickTime = long.Parse(roomTypeLastClick);//上一次点击时间
                if (Sdk.Tools.GetTime_Local() - lastClickTime < 0)//时间不对
                {
                    isShowAlert = false;
                }
                if (isShowAlert)
                {
                    //按天判定范围
                    lastClickTime = Sdk.Tools.GetTime_TodaySomeTime(new DateTime(lastClickTime * 10000), 0, 0, 0);//上一次点击的 日的 起始时间戳
                    long nowClickTime = Sdk.Tools.GetTime_TodaySomeTime(DateTime.Now, 0, 0, 0);//今天起始时间戳
                    if (nowClickTime > lastClickTime)//昨天点击      
                    {
                        isShowAlert = false;
                    }
                }
            }

            if (!isShowAlert)
            {
                // The time is recorded before the alert shows, so later periodic checks on the
                // same day are suppressed.
                PlayerPrefs.SetString(tag, Sdk.Tools.GetTime_Local().ToString());
                PlayerPrefs.Save();
                player.CheckNewerLeaveDirct();
                BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_095"));
                isCommonFishSceneEnterFastMatch = true;
            }

        }


        /// <summary>
        /// Moves the low-gold prompt to x 250 when the match button is shown and to x 100 when it
        /// is hidden, keeping y and z.
        /// </summary>
        private void SetMatch_spr(bool isShow)
        {
            if (isShow)
            {
                match_spr.gameObject.SetActive(true);
                Vector3 vec;
                vec.x = 250;
                vec.y = spr_noMoney.transform.localPosition.y;
                vec.z = spr_noMoney.transform.localPosition.z;
                spr_noMoney.transform.localPosition = vec;
            }
            else
            {
                match_spr.gameObject.SetActive(false);
                Vector3 vec;
                vec.x = 100;
                vec.y = spr_noMoney.transform.localPosition.y;
                vec.z = spr_noMoney.transform.localPosition.z;
                spr_noMoney.transform.localPosition = vec;
            }
        }

        //捕鱼金币不足 提示切换新捕鱼
        public void UpdateNoMoney()
        {
            // Shows the prompt while gold is above 0 and below 30,000, and hides it otherwise. It
            // re-invokes itself every second until the close button cancels it.
            if (m_myPlayerNode.m_iCurGlodNum > 0 && m_myPlayerNode.m_iCurGlodNum < 30000)
            {
                if (!spr_noMoney.gameObject.activeSelf)
                {
                    spr_noMoney.gameObject.SetActive(true);
                }

            }
            else if (spr_noMoney.gameObject.activeSelf)
            {
                spr_noMoney.gameObject.SetActive(false);
            }
            Invoke("UpdateNoMoney", 1.0f);
        }

        /// <summary>
        /// Acts only when isReadFromLib is set, replacing label texts and sprite images with
        /// library resources.
        /// </summary>
        private void LabReadMoreFormLib()
        {
            if (!BY_BasePanel.isReadFromLib)
            {
                return;
            }
            award_fish_lab.text = TextLib.GetText("alert_409");
            award_tank_lab_libtext.text = TextLib.GetText("alert_410");
            click_lottery_lab.text = TextLib.GetText("alert_411");

            GameTools.SetPicUISprite(control, "prop_51", false);
            GameTools.SetPicUISprite(spr_control2_libpic, "by_fight_freedom_btn_reward", true);
            GameTools.SetPicUISprite(spr_font_noMoney_libtext, "by_fight_dbf_btn", true);
        }
    }
}
