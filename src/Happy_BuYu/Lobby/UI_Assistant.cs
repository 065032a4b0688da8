/*
 * Runs a step-by-step tutorial overlay inside the fishing game. ShowUI resets the overlay, loads
 * one guide string per step, pauses the level and starts step GUIDE1 once loading ends. Each step
 * runs NewerGuide, then BeginNewerGuide, then EndNewerGuide. NewerGuide sets the step and plays
 * its voice clip, BeginNewerGuide reveals the text one character at a time, and EndNewerGuide does
 * the step's own setup. A step then moves on through ReadyNextNewerGuide and NextNewerGuide,
 * either when Update sees a game condition or when the player clicks. m_eGuideSchedule,
 * m_bPlayNewerGuide and m_bMouseDown are shared by every handler, and the timers are scheduled
 * with Invoke by method-name strings, so renaming those methods silently breaks the flow.
 */
using Happy_BuYu.Game;
using Happy_BuYu.UITool;
using Happy_BuYu.Lobby;
using UnityEngine;
using PokerCommon.Util;
using PokerCommon.Music;
using System.Collections.Generic;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Only one instance is expected at a time; the static self is set in Awake and cleared in
    /// DestroyUI.
    /// </summary>
    public class UI_Assistant : BY_BasePanel
    {
        /// <summary>
        /// 组件引用
        /// </summary>
        public UITexture collision;
        public UISprite skip_spr;
        public UIButton skip_btn;
        //新手引导文本
        public UISprite guide_spr;
        public  UILabel guide_lab;
        /// <summary>
        /// The lock marker and the mouse marker always move together, and most steps treat
        /// "aim_lock_spr is active" as "a target is currently pointed at".
        /// </summary>
        public UISprite aim_lock_spr;
        public UISprite aim_mouse_spr;

        /// <summary>
        /// Prop buttons start at alpha 0 in ShowUI; their clicks only act during GUIDE7.
        /// </summary>
        public UISprite prop_1_spr;
        public UISprite prop_2_spr;
        private const string TAG = "UI_Assistant ";
        //暂停关卡帧索引
        private const int m_iPauseTollGateFrameIndex = 175;

        //引导文本序号
        private int m_iGuideTextIndex = 0;
        //引导文本
        private string m_szGuideText = string.Empty;
        //引导表现火炮位置
        private Vector3 m_vGunPos = Vector3.zero;
        /// <summary>
        /// Indexed by (int)GUIDE_SCHEDULE, so entry i holds the text for GUIDEi; ShowUI fills it
        /// with eleven entries.
        /// </summary>
        private List<string> m_arrGuideNote = new List<string>();
        //引导记录考炮准心值
        private int m_iGuideMaxGunBet = 0;
        //记录玩家是否按住鼠标左键
        private bool m_bMouseDown = false;
        //是否正在播放新手引导
        private bool m_bPlayNewerGuide = false;

        /// <summary>
        /// Total seconds each step's text should stay before EndNewerGuide runs, indexed by step.
        /// For example, GUIDE2 has 5s; if its text has 30 characters, revealing them takes 3s, so
        /// EndNewerGuide is scheduled 2s later.
        /// </summary>
        private float[] m_fEndTime = { 0f, 8f, 5f, 8f, 9f, 8f, 6f, 3f, 5f, 6f, 8f };
        /// <summary>
        /// Read once when the component is created; later steps read this node's integral, bet and
        /// award-fish counters.
        /// </summary>
        Happy_BuYu.Game.BY_GamePlayerNode m_pPlayerNode = GDUtil.myPlay as BY_GamePlayerNode;
        Happy_BuYu.Game.BY_GameTableItem m_pTableItem = GDUtil.tableItem as BY_GameTableItem;
        //保存锁定的鱼
        private BY_FishBase m_pLockFishBase = null;

        /// <summary>
        /// Values double as indices into m_arrGuideNote and m_fEndTime, which both hold eleven
        /// entries, so a new step needs an entry in each.
        /// </summary>
        public enum GUIDE_SCHEDULE
        {
            GUIDE0,
            GUIDE1,
            GUIDE2,
            GUIDE3,
            GUIDE4,
            GUIDE5,
            GUIDE6,
            GUIDE7,
            GUIDE8,
            GUIDE9,
            GUIDE10,
        };
        /// <summary>
        /// Starts at GUIDE0, which no branch in Update or OnClick handles, so nothing reacts until
        /// StartNewerGuide moves it to GUIDE1.
        /// </summary>
        private GUIDE_SCHEDULE m_eGuideSchedule = GUIDE_SCHEDULE.GUIDE0;

        /// <summary>
        /// Set to true only in ExitFishGameFromAssistant, just before returning to the lobby;
        /// nothing in this class resets it.
        /// </summary>
        public static bool m_bExitFishGameFromAssistant = false;


        public static UI_Assistant self = null;
        public override void Awake()
        {
            self = this;



            base.Awake();
        }



        public override void HideUI()
        {
            base.HideUI();
            // Deactivating the object also stops Update from running its per-step checks.
            this.gameObject.SetActive(false);

        }



        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }

        /// <summary>
        /// objEx, when given, must be an object[] whose first two items are Vector3 positions for
        /// the two prop buttons; any other shape throws an invalid cast here.
        /// </summary>
        public override void ShowUI(System.Object objEx)
        {
            base.ShowUI(objEx);
            //设置道具UI自定义位置
            if(objEx!=null)
            {
                object[] arr = (object[])objEx;
                prop_1_spr.gameObject.transform.localPosition = (Vector3)arr[0];
                prop_2_spr.gameObject.transform.localPosition = (Vector3)arr[1];
            }


            aim_lock_spr.gameObject.SetActive(false);
            aim_mouse_spr.gameObject.SetActive(false);
            prop_1_spr.alpha = 0;
            prop_2_spr.alpha = 0;

            guide_lab.text = string.Empty;

            // Gun position in the same 1200x720 UI space that NewerGuideSelectFish converts fish
            // positions into, so the two can be compared by distance.
            m_vGunPos = BY_PlaneInfoPanel.instance.GetMyPlayGunPos();
            m_arrGuideNote.Add(TextLib.GetText("guide_note_000"));
            m_arrGuideNote.Add(TextLib.GetText("guide_note_001"));
            m_arrGuideNote.Add(TextLib.GetText("guide_note_002"));
            m_arrGuideNote.Add(TextLib.GetText("guide_note_003"));
            m_arrGuideNote.Add(TextLib.GetText("guide_note_004"));
            m_arrGuideNote.Add(TextLib.GetText("guide_note_005"));
            m_arrGuideNote.Add(TextLib.GetText("guide_note_006"));
            m_arrGuideNote.Add(TextLib.GetText("guide_note_007"));
            m_arrGuideNote.Add(TextLib.GetText("guide_note_008"));
            m_arrGuideNote.Add(TextLib.GetText("guide_note_009"));
            m_arrGuideNote.Add(TextLib.GetText("guide_note_010"));

            // Registers these objects with the base panel's input handling; OnClick and OnPress
            // below branch on which of them was hit.
            AddClick(collision.gameObject);
            AddClick(aim_lock_spr.gameObject);
            AddClick(prop_1_spr.gameObject);
            AddClick(prop_2_spr.gameObject);
            // Passing 1 pauses the level; it stays paused until EndNewerGuide resumes it in GUIDE1
            // or GUIDE7.
            OpenOrPauseTollGate(1);

            StartNewerGuide();
            LabReadMoreFormLib();
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Polls every 0.1s while the loading screen is up, so the first text and voice do not play
        /// behind it.
        /// </summary>
        private void StartNewerGuide()
        {
            if (UI_Loading.IsLoading())
            {
                Invoke("StartNewerGuide", 0.1f);
            }
            else
            {
                NewerGuide(GUIDE_SCHEDULE.GUIDE1);
            }
        }
        //进入个阶段新手引导
        public void NewerGuide(GUIDE_SCHEDULE eStep)
        {
            m_eGuideSchedule = eStep;
            m_szGuideText = m_arrGuideNote[(int)eStep];
            m_iGuideTextIndex = 0;
            m_bPlayNewerGuide = true;
            OpenOrPauseTollGate(1);

            //播放音乐
            PlayNewerGuideMusic();
            CancelInvoke("BeginNewerGuide");
            BeginNewerGuide();
        }

        //播放新手引导底号
        private void PlayNewerGuideMusic()
        {
            if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE1)
            {
                MusicManage.PlayMusicByNum("guide_1", -1);
            }
            else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE2)
            {
                MusicManage.PlayMusicByNum("guide_2", -1);
            }
            else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE3)
            {
                MusicManage.PlayMusicByNum("guide_3", -1);
            }
            else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE4)
            {
                MusicManage.PlayMusicByNum("guide_4", -1);
            }
            else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE5)
            {
                MusicManage.PlayMusicByNum("guide_5", -1);
            }
            else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE6)
            {
                MusicManage.PlayMusicByNum("guide_6", -1);
            }
            else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE7)
            {
                MusicManage.PlayMusicByNum("guide_7", -1);
            }
            else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE8)
            {
                MusicManage.PlayMusicByNum("guide_8", -1);
            }
            else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE9)
            {
                MusicManage.PlayMusicByNum("guide_9", -1);
            }
            else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE10)
            {
                MusicManage.PlayMusicByNum("guide_10", -1);
            }
        }

        //展示文本
        private void BeginNewerGuide()
        {
            guide_lab.text = m_szGuideText.Substring(0, m_iGuideTextIndex);
            if (m_iGuideTextIndex < m_szGuideText.Length)
            {
                ++m_iGuideTextIndex;
                Invoke("BeginNewerGuide", 0.1f);
            }
            else
            {
                // When the reveal time already exceeds the step's target (for example 90
                // characters at 9s against GUIDE1's 8s), the step ends at once; otherwise it waits
                // out the difference.
                if (m_fEndTime[(int)m_eGuideSchedule] < m_szGuideText.Length * 0.1f)
                {
                    EndNewerGuide();
                }
                else
                {
                    CancelInvoke("EndNewerGuide");
                    Invoke("EndNewerGuide", m_fEndTime[(int)m_eGuideSchedule] - m_szGuideText.Length * 0.1f);
                }
            }
        }

        //结束当前新手引导
        private void EndNewerGuide()
        {
            if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE1)
            {
                m_bPlayNewerGuide = false;
                guide_spr.gameObject.SetActive(false);
                collision.alpha = 0f;
                OpenOrPauseTollGate(0);
                // Waits for the resumed level to reach frame m_iPauseTollGateFrameIndex before
                // moving to GUIDE2.
                CancelInvoke("CheckNowTollGateFrame");
                Invoke("CheckNowTollGateFrame", 1f);
            }
            else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE2)
            {
                guide_spr.gameObject.SetActive(false);
                collision.alpha = 0f;
                NewerGuideSelectFish(8);
            }
            else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE3)
            {
                guide_spr.gameObject.SetActive(false);
                collision.alpha = 0f;
                NewerGuideSelectFish(72);
            }
            else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE4)
            {
                guide_spr.gameObject.SetActive(false);
                collision.alpha = 0f;
                // The y offset keeps the marker in place when the parent is scaled. For example,
                // with scale.y 0.8, 720/0.8 is 900, (900-720)/2 is 90, so y is 150; at scale 1 the
                // offset is 0.
                aim_lock_spr.transform.localPosition = new Vector3(-420f, 60f + (720f / this.transform.parent.localScale.y - 720f) / 2f, 0f);
                aim_mouse_spr.transform.localPosition = aim_lock_spr.transform.localPosition;
                aim_lock_spr.gameObject.SetActive(true);
                aim_mouse_spr.gameObject.SetActive(true);
            }
            else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE5)
            {
                m_bPlayNewerGuide = false;
                CancelInvoke("ReadyNextNewerGuide");
                // m_bPlayNewerGuide is cleared first so a tap on the collision layer can also
                // advance; NextNewerGuide cancels the pending timer, so a tap and the timer do not
                // both advance.
                Invoke("ReadyNextNewerGuide", 2f);
            }
            else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE6)
            {
                guide_spr.gameObject.SetActive(false);
                collision.alpha = 0f;
                aim_lock_spr.transform.localPosition = new Vector3(-420f, -60f + (720f / this.transform.parent.localScale.y - 720f) / 2f, 0f);
                aim_mouse_spr.transform.localPosition = aim_lock_spr.transform.localPosition;
                aim_lock_spr.gameObject.SetActive(true);
                aim_mouse_spr.gameObject.SetActive(true);
                // Sends true here; clicking the marker in GUIDE6 or GUIDE8 later sends false with
                // the same message.
                InsideMsgUtil.SendInsideMsg("newerGuideAwardFishExtend", true, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
            }
            else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE7)
            {
                m_bPlayNewerGuide = false;
                guide_spr.gameObject.SetActive(false);
                collision.alpha = 0f;
                OpenOrPauseTollGate(0);
            }
            else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE8)
            {
                guide_spr.gameObject.SetActive(false);
                collision.alpha = 0f;
                aim_lock_spr.transform.localPosition = new Vector3(-420f, -60f + (720f / this.transform.parent.localScale.y - 720f) / 2f, 0f);
                aim_mouse_spr.transform.localPosition = aim_lock_spr.transform.localPosition;
                aim_lock_spr.gameObject.SetActive(true);
                aim_mouse_spr.gameObject.SetActive(true);
                InsideMsgUtil.SendInsideMsg("newerGuideAwardFishExtend", true, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
            }
            else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE10)
            {
                m_bPlayNewerGuide = false;
                CancelInvoke("ReadyNextNewerGuide");
                Invoke("ReadyNextNewerGuide", 2f);
            }
        }

        //显示碰撞器准备下一步引导
        private void ReadyNextNewerGuide()
        {
            collision.alpha = 1f;
            collision.gameObject.SetActive(true);
            guide_spr.gameObject.SetActive(true);
            NextNewerGuide();
        }

        //进入下一步新手引导
        private void NextNewerGuide()
        {
            CancelInvoke("ReadyNextNewerGuide");
            CancelInvoke("BeginNewerGuide");
            CancelInvoke("EndNewerGuide");
            if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE1)
            {
                NewerGuide(GUIDE_SCHEDULE.GUIDE2);
                return;
            }
            if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE2)
            {
                NewerGuide(GUIDE_SCHEDULE.GUIDE3);
                return;
            }
            if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE3)
            {
                // GUIDE4 is only worth showing when the player can afford the next bet. Otherwise
                // the step is set to GUIDE4 without playing it, and the GUIDE4 check below jumps
                // straight to GUIDE5.
                if (m_pPlayerNode.m_iIntegral >= m_pPlayerNode.m_iNextBetRedGemValue)
                {
                    NewerGuide(GUIDE_SCHEDULE.GUIDE4);
                    return;
                }
                m_eGuideSchedule = GUIDE_SCHEDULE.GUIDE4;
            }
            if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE4)
            {
                NewerGuide(GUIDE_SCHEDULE.GUIDE5);
                return;
            }
            if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE5)
            {
                NewerGuide(GUIDE_SCHEDULE.GUIDE6);
                return;
            }
            if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE6)
            {
                NewerGuide(GUIDE_SCHEDULE.GUIDE7);
                return;
            }
            if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE7)
            {
                // If not enough award fish have been caught, the step stays at GUIDE7 and a
                // type-72 fish is pointed at again. No later branch matches GUIDE7, so nothing
                // else runs.
                if (m_pPlayerNode.m_iCurAwardFishNum >= m_pPlayerNode.m_iNeedAwardFishNum)
                {
                    NewerGuide(GUIDE_SCHEDULE.GUIDE8);
                    return;
                }
                guide_spr.gameObject.SetActive(false);
                collision.alpha = 0f;
                NewerGuideSelectFish(72);
            }
            if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE8)
            {
                // GUIDE9 is only shown during activity time; otherwise GUIDE8 goes straight to
                // GUIDE10.
                if (BY_ActivityProfiles.IsActivityTime())
                {
                    collision.alpha = 0f;
                    guide_spr.gameObject.SetActive(false);
                    NewerGuide(GUIDE_SCHEDULE.GUIDE9);
                }
                else
                {
                    NewerGuide(GUIDE_SCHEDULE.GUIDE10);
                }
                return;
            }
            if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE9)
            {
                NewerGuide(GUIDE_SCHEDULE.GUIDE10);
                return;
            }
            // The last step leaves the game; m_bPlayNewerGuide is set to true so further overlay
            // clicks are ignored.
            if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE10)
            {
                m_bPlayNewerGuide = true;
                ExitFishGameFromAssistant();
            }
        }

        //暂停或开启关卡
        private void OpenOrPauseTollGate(int iPause)
        {
            SuspendTollGateDef pSuspend = new SuspendTollGateDef();
            pSuspend.cPause = (byte)iPause;
            DispatcherUtil.SendMsg(71, pSuspend, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
            if (iPause == 1)
            {
                BY_GameContain.Instance().m_bNowTollGatePause = true;
            }
            else
            {
                BY_GameContain.Instance().m_bNowTollGatePause = false;
            }

        }

        /// <summary>
        /// 新手引导下选中指定类型的鱼
        /// </summary>

        private void NewerGuideSelectFish(int iFishType)
        {
            bool bHaveFish = false;
            List<BY_FishBase> m_lisFish = BY_FishContain.m_instance.m_lisFishs;
            for(int i=0;i<m_lisFish.Count;i++)
            {
                if(m_lisFish[i].m_iFishType== iFishType)
                {
                    Vector3 fishPos = Camera.main.WorldToScreenPoint(m_lisFish[i].m_pAutoFirePos.transform.position);
                    // Converts a screen pixel into the 1200x720 centred UI space. For example, on
                    // a 1920x1080 screen the pixel (960,540) becomes (0,0) and (1920,1080) becomes
                    // (600,360).
                    fishPos = new Vector3(fishPos.x * 1200f / BY_GlobalData.w_Screen - 600f, fishPos.y * 720f / BY_GlobalData.h_Screen - 360f, 0f);
                    if (!aim_lock_spr.gameObject.activeSelf || !aim_mouse_spr.gameObject.activeSelf || Vector3.Distance(fishPos, m_vGunPos) < Vector3.Distance(aim_lock_spr.transform.localPosition, m_vGunPos))
                    {
                        bHaveFish = true;
                        m_pLockFishBase = m_lisFish[i];
                        aim_lock_spr.transform.localPosition = fishPos;
                        aim_mouse_spr.transform.localPosition = fishPos;
                        aim_lock_spr.gameObject.SetActive(true);
                        aim_mouse_spr.gameObject.SetActive(true);
                    }
                }
            }

            if (!bHaveFish)
            {
                //跳过选择鱼步骤
                ReadyNextNewerGuide();
            }
        }

        /// <summary>
        /// Polls once per second; when the level's frame index reaches 175 or beyond, the guide
        /// moves from GUIDE1 to GUIDE2.
        /// </summary>
        private void CheckNowTollGateFrame()
        {
            if (BY_FishTollGate.m_instance.GetNowTollGateFrameIndex() >= m_iPauseTollGateFrameIndex)
            {
                ReadyNextNewerGuide();
            }
            else
            {
                Invoke("CheckNowTollGateFrame", 1f);
            }
        }

        /// <summary>
        /// 更新每一帧
        /// </summary>

        private void Update()
        {
            if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE2 || m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE3)
            {
                //选中鱼时发炮
                if (aim_lock_spr.gameObject.activeSelf && BY_ShotContain.m_instance.m_lisShots.Count == 0 && m_bMouseDown)
                {
                    InsideMsgUtil.SendInsideMsg("newerGuideFire", Input.mousePosition, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
                }

                if (null == m_pLockFishBase)
                {
                    return;
                }
                // Waits while the locked fish is normal or being hit; any other status means it is
                // no longer a target, so the markers clear and the guide moves on after 2s.
                // Clearing m_pLockFishBase makes the check above return on later frames, so this
                // runs once.
                if (BY_FishBase.FishStatus.NORMAL_STATUS == m_pLockFishBase.m_fishStatus
                    || BY_FishBase.FishStatus.HIT_FISH_STATUS == m_pLockFishBase.m_fishStatus)
                {
                    return;
                }
                m_bMouseDown = false;
                aim_lock_spr.gameObject.SetActive(false);
                aim_mouse_spr.gameObject.SetActive(false);
                m_pLockFishBase = null;
                CancelInvoke("ReadyNextNewerGuide");
                Invoke("ReadyNextNewerGuide", 2f);
            }

            if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE7)
            {
                if (m_pPlayerNode.bUsingLock() && m_pPlayerNode.isWaitClickLockFishArr[1])
                {

                    m_pPlayerNode.isWaitClickLockFishArr[1] = false;
                }
                else if (m_bMouseDown)
                {
                    InsideMsgUtil.SendInsideMsg("newerGuideFire", Input.mousePosition, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
                }

                //进度达到进入下一步
                if (m_pPlayerNode.m_iCurAwardFishNum >= m_pPlayerNode.m_iNeedAwardFishNum)
                {
                    m_pPlayerNode.ClearNoMoneyStatus();
                    m_bMouseDown = false;
                    ReadyNextNewerGuide();
                }
            }

            //等到玩家炮值提升才进行下一步
            if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE4
                && m_iGuideMaxGunBet > 0
                && m_pPlayerNode.m_iCurMaxBetValue > m_iGuideMaxGunBet)
            {
                ReadyNextNewerGuide();
            }

            if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE6)
            {
                //打开转盘界面锁定转盘按钮
                if(null!= UI_AwardFishPanel.self && UI_AwardFishPanel.self.gameObject.activeSelf && !aim_lock_spr.gameObject.activeSelf)
                {
                    aim_lock_spr.transform.localPosition = new Vector3(445f, 285f, 0f);
                    aim_mouse_spr.transform.localPosition = aim_lock_spr.transform.localPosition;
                    aim_lock_spr.alpha = 0f;
                    aim_lock_spr.gameObject.SetActive(true);
                    aim_mouse_spr.alpha = 0f;
                    aim_mouse_spr.gameObject.SetActive(true);
                    CancelInvoke("RestoreGuideScheduleAimAlpha");
                    Invoke("RestoreGuideScheduleAimAlpha",2f);
                }
                else if (null != UI_Lottery.self && UI_Lottery.self.gameObject.activeSelf && !aim_lock_spr.gameObject.activeSelf)
                {
                    aim_lock_spr.transform.localPosition = new Vector3(305f, -138f, 0f);
                    aim_mouse_spr.transform.localPosition = aim_lock_spr.transform.localPosition;
                    aim_lock_spr.alpha = 0f;
                    aim_lock_spr.gameObject.SetActive(true);
                    aim_mouse_spr.alpha = 0f;
                    aim_mouse_spr.gameObject.SetActive(true);
                    CancelInvoke("RestoreGuideScheduleAimAlpha");
                    Invoke("RestoreGuideScheduleAimAlpha", 0.5f);
                }
            }

            if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE8)
            {
                // The collision layer is active on entry, so this first waits for the
                // choose-lottery panel to open, then hides the layer. Once that panel closes with
                // the layer hidden, the step advances.
                if ((null == UI_ChooseLotteryPanel.self || !UI_ChooseLotteryPanel.self.gameObject.activeSelf) 
                    && !collision.gameObject.activeSelf)
                {
                    ReadyNextNewerGuide();
                }
                else
                {
                    if (null != UI_ChooseLotteryPanel.self && UI_ChooseLotteryPanel.self.gameObject.activeSelf && collision.gameObject.activeSelf)
                    {
                        guide_spr.gameObject.SetActive(false);
                        collision.gameObject.SetActive(false);
                    }
                    else if (null != UI_Lottery.self && UI_Lottery.self.gameObject.activeSelf && !aim_lock_spr.gameObject.activeSelf)
                    {
                        aim_lock_spr.transform.localPosition = new Vector3(305f, -138f, 0f);
                        aim_mouse_spr.transform.localPosition = aim_lock_spr.transform.localPosition;
                        aim_lock_spr.alpha = 0f;
                        aim_lock_spr.gameObject.SetActive(true);
                        aim_mouse_spr.alpha = 0f;
                        aim_mouse_spr.gameObject.SetActive(true);
                        CancelInvoke("RestoreGuideScheduleAimAlpha");
                        Invoke("RestoreGuideScheduleAimAlpha", 0.5f);
                    }
                }
            }

            if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE9)
            {
                // Same pattern as GUIDE8 for the award popup. SetOnClick gets the time left of
                // this step's 6s after its text; with 30 characters shown that is 3s, and text
                // over 60 characters gives a negative value.
                if ((null == UI_ShowAwardUI07.self || !UI_ShowAwardUI07.self.gameObject.activeSelf) 
                    && !collision.gameObject.activeSelf)
                {
                    ReadyNextNewerGuide();
                }
                else
                {
                    if(null != UI_ShowAwardUI07.self && UI_ShowAwardUI07.self.gameObject.activeSelf && collision.gameObject.activeSelf)
                    {
                        guide_spr.gameObject.SetActive(false);
                        collision.gameObject.SetActive(false);
                        UI_ShowAwardUI07.self.SetOnClick(m_fEndTime[(int)m_eGuideSchedule] - guide_lab.text.Length * 0.1f);
                    }
                }
            }
            }

        /// <summary>
        /// Makes the markers visible again after the delays set in Update.
        /// </summary>
        private void RestoreGuideScheduleAimAlpha()
        {
            aim_lock_spr.alpha = 1f;
            aim_mouse_spr.alpha = 1f;
        }

        //退出同步引导
        private void ExitFishGameFromAssistant()
        {
            UIManager.DestroyUI("206");
            m_bExitFishGameFromAssistant = true;
            BY_GameMain.self.ReturnLobby();
        }

        //点击侦听
        protected override void OnClick(GameObject go)
        {
            CPrint.printString("click" + go.name);
            if (go == skip_btn.gameObject)
            {
                // Both callbacks passed to the alert exit the tutorial, so either answer leaves
                // the game.
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_660"), TextLib.GetText("alert_035"),
                    () => { ExitFishGameFromAssistant(); }, true, null, 0, () => { ExitFishGameFromAssistant(); }, 0);
            }
            else if (go == aim_lock_spr.gameObject)
            {
                // In these steps a click on the marker does nothing; the firing is driven by the
                // press state set in OnPress and read in Update.
                if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE2 || m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE3 || m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE7)
                {
                }
                else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE4)
                {
                    aim_lock_spr.gameObject.SetActive(false);
                    aim_mouse_spr.gameObject.SetActive(false);
                    // Records the current max bet so that Update advances only after the unlock
                    // raises it.
                    m_iGuideMaxGunBet = m_pPlayerNode.m_iCurMaxBetValue;
                    InsideMsgUtil.SendInsideMsg("newerGuideUnLockGunBet", null, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
                }
                else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE6)
                {
                    // Each click moves one stage. With nothing open, UI 134 opens; once UI_Lottery
                    // is showing, UI 135 opens and 134 hides; once UI_AwardFishPanel is showing,
                    // 135 hides and the guide advances.
                    if (null != UI_AwardFishPanel.self && UI_AwardFishPanel.self.gameObject.activeSelf)
                    {
                        UIManager.HideUI("135");
                        aim_lock_spr.gameObject.SetActive(false);
                        aim_mouse_spr.gameObject.SetActive(false);
                        ReadyNextNewerGuide();
                    }
                    else if (null != UI_Lottery.self && UI_Lottery.self.gameObject.activeSelf)
                    {
                        UIManager.OpenUI("135", null, 0f, 0f);
                        UIManager.HideUI("134");
                        aim_lock_spr.gameObject.SetActive(false);
                        aim_mouse_spr.gameObject.SetActive(false);
                    }
                    else
                    {
                        aim_lock_spr.gameObject.SetActive(false);
                        aim_mouse_spr.gameObject.SetActive(false);
                        UIManager.OpenUI("134", null, 0f, 0f);
                        InsideMsgUtil.SendInsideMsg("newerGuideAwardFishExtend", false, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
                    }
                }
                else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE8)
                {
                    // When UI_Lottery is open the click goes on to choose a lottery, and Update
                    // then waits for that choice panel to close.
                    if (null != UI_Lottery.self && UI_Lottery.self.gameObject.activeSelf)
                    {
                        UI_Lottery.self.GoToChooseLottery();
                        aim_lock_spr.gameObject.SetActive(false);
                        aim_mouse_spr.gameObject.SetActive(false);
                    }
                    else
                    {
                        aim_lock_spr.gameObject.SetActive(false);
                        aim_mouse_spr.gameObject.SetActive(false);
                        UIManager.OpenUI("134", null, 0f, 0f);
                        InsideMsgUtil.SendInsideMsg("newerGuideAwardFishExtend", false, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
                    }
                }
            }
            else if (go == collision.gameObject)
            {
                // Ignored until the step's text has finished.
                if (m_bPlayNewerGuide)
                {
                    return;
                }
                if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE1)
                {
                    InsideMsgUtil.SendInsideMsg("tipsShow", TextLib.GetText("alert_661"), ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
                }
                else if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE5 || m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE10)
                {
                    ReadyNextNewerGuide();
                }
            }
            else if (go == prop_1_spr.gameObject)
            {
                if (m_bPlayNewerGuide)
                {
                    return;
                }
                // Props are only usable in GUIDE7 once its text is done; each button sends its own
                // prop number.
                if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE7)
                {
                    InsideMsgUtil.SendInsideMsg("newerGuideUseProp", 310, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
                }
            }
            else if (go == prop_2_spr.gameObject)
            {
                if (m_bPlayNewerGuide)
                {
                    return;
                }
                if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE7)
                {
                    InsideMsgUtil.SendInsideMsg("newerGuideUseProp", 309, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
                }
            }
        }

        //按下侦听
        protected override void OnPress(GameObject go, bool bState)
        {
            CPrint.printString("press" + go.name + "," + bState);
            if (go == aim_lock_spr.gameObject)
            {
                // Holding the marker in GUIDE2 or GUIDE3 makes Update fire toward the mouse until
                // the button is released.
                if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE2 || m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE3)
                {
                    m_bMouseDown = bState;
                }
            }
            else if (go == this.collision.gameObject)
            {
                if (m_bPlayNewerGuide)
                {
                    return;
                }
                // In GUIDE7, holding anywhere on the collision layer fires, after the text has
                // finished.
                if (m_eGuideSchedule == GUIDE_SCHEDULE.GUIDE7)
                {
                    m_bMouseDown = bState;
                }
            }
        }

        //处理 lib中的数据与底图不一致的问题
        private void LabReadMoreFormLib()
        {
            // Only changes the skip button's sprite when the base panel's isReadFromLib flag is
            // set.
            if (!isReadFromLib)
            {
                return;
            }
            GameTools.SetPicUISprite(this.skip_spr, "by_xsyd_btn_tgyd", true);
        }
    }
}
