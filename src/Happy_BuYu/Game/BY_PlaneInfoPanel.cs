/*
 * Drives the four-seat overlay of the fish-shooting table: seat markers, bet score plates, chat
 * bubbles, bankruptcy and relief UI, lottery and skill effects, player info popups and the
 * own-seat operate buttons. Start caches and hides every widget and clones the info popup four
 * times. Init must then run to place everything at screen positions taken from the gun camera, and
 * AdjustWeizhi runs after it to mirror the layout when the local player sits on the far side.
 * Table events such as AddPlayer, RemovePlayer, ShowChat, SetLotteryStatus and OnChangeBet then
 * update widgets by display position, and Update ages chat bubbles, hides finished effects and
 * closes popups on outside clicks. Arrays indexed 0 to 3 are keyed by display position unless a
 * parameter says table index; m_playerDisPos maps table index to display position.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PokerCommon.Util;
using PokerCommon.Music;
using Happy_BuYu.UITool;
using Happy_BuYu.Game;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;

namespace Happy_BuYu.Game
{
    public class BY_PlaneInfoPanel : BY_BasePanel
    {
        /// <summary>
        /// Prefix for the debug log written in OnClick.
        /// </summary>
        private const string TAG = "BY_PlaneInfoPanel ";

        public static BY_PlaneInfoPanel instance;

        /// <summary>
        /// Seat marker sprites; they are also the click targets for the guns, and Init moves them
        /// onto the on-screen gun positions.
        /// </summary>
        public UISprite weizhi1_spr, weizhi2_spr, weizhi3_spr, weizhi4_spr;
        public UISprite bg1_spr, bg2_spr, bg3_spr, bg4_spr;
        /// <summary>
        /// The four seat markers in display-position order, filled in Start; most other per-seat
        /// widgets are positioned relative to these.
        /// </summary>
        public List<UISprite> m_weizhi = new List<UISprite>();
        private List<UISprite> m_bg = new List<UISprite>();
        /// <summary>
        /// Alpha tweens on the seat markers, restarted in Init.
        /// </summary>
        private List<TweenAlpha> m_tweenAlpha = new List<TweenAlpha>();

        /// <summary>
        /// Indexed by table seat and holds that player's display position, or -1 while the seat is
        /// empty; RemovePlayer resets it to -1.
        /// </summary>
        private int[] m_playerDisPos = new int[] { -1, -1, -1, -1 };                        //存储桌子上的玩家的相对位置

        public UISprite eff_skill_spr_0, eff_skill_spr_1, eff_skill_spr_2, eff_skill_spr_3; //技能UI
        public UISprite pochan_spr_0, pochan_spr_1, pochan_spr_2, pochan_spr_3;             //破产UI
        public UISprite lottery_spr_0, lottery_spr_1, lottery_spr_2, lottery_spr_3;         //抽奖UI
        public UISprite chat_spr_0, chat_spr_1, chat_spr_2, chat_spr_3;                     //聊天框
        public UILabel chat_lab_0, chat_lab_1, chat_lab_2, chat_lab_3;
        public UIButton add_btn, minus_btn;                                   //加减注按钮
        public GameObject arrow_spr;                                          //提示图标
        public UISprite lock_spr;                                             //锁定炮台图标


        /// <summary>
        /// Seats 0 and 1 use +1 and seats 2 and 3 use -1, so Init flips the vertical offset of each
        /// seat's widgets between the two sides of the table.
        /// </summary>
        private int[] m_offset = new int[] { 1, 1, -1, -1 };                //偏移，用于调整UI位置
        /// <summary>
        /// Display position whose info popup is open, -1 when none; CloseDetailSprite returns at
        /// once while it is -1.
        /// </summary>
        private int m_iCurDisPlayInfoPos = -1;                              //当前显示的玩家信息位置
        /// <summary>
        /// Active reward wheels; Update advances each one and drops it once it reports it has
        /// ended.
        /// </summary>
        private List<PlayZhangPan> m_lisZhangPan = new List<PlayZhangPan>(); //展示奖励的帐盘
        public UIPanel PlayerInfoPanel;                                        //玩家信息面板，作为预设
        /// <summary>
        /// Four clones of PlayerInfoPanel made in Start; ShowPlayerInfo indexes them by table seat.
        /// </summary>
        public GameObject[] PlayerInfoPanelArr;
        private GameObject zhuangPan, zhuangPanSelf;                    //帐盘


        private UISprite[] m_effSkill = new UISprite[4];    //显示技能激活的UI
        private UISprite[] m_pochan = new UISprite[4];      //显示破产状态的UI
        private TweenScale[] m_pochanScale = new TweenScale[4];
        /// <summary>
        /// Lock icon positions for the left and right seat columns; Init overwrites both defaults
        /// from seat markers 0 and 1.
        /// </summary>
        private Vector3[] m_vLockSpr = new Vector3[] { new Vector3(-298, -298, 0), new Vector3(302, -298, 0) };    //锁UI问题

        private GameObject m_eff_gold;          //破产界面 获取龙币按钮特效
        private TweenPosition m_gold_tweenPos;  //破产界面 获取龙币按钮下方图片tween
        private TweenAlpha m_glow_tweenAlpha;   //破产界面 获取龙币界面感叹号闪烁tween
        /// <summary>
        /// Set only by OnPoCan, one second after the local player's first bankruptcy display, and
        /// cleared by HidePoCan; gates relief readiness.
        /// </summary>
        private bool m_bIsInStatusPoCan = false; //是否处于破产状态

        public UISprite shootAuto_spr;
        public UIPanel PlayerInfo_panel;

        private GameObject operate_button_obj;          //操作按钮
        public UIButton changeGun_btn,chat_btn,shootAuto_btn;
        /// <summary>
        /// Pop-in scale tween on the operate button group, restarted each time HandleClickGun opens
        /// it.
        /// </summary>
        private TweenScale m_buttonShowTween;       //按钮弹出动画

        private GameObject[] m_eff_lottery = new GameObject[4];    //抽奖状态特效
        /// <summary>
        /// True while the seat's player is in lottery; while it is false, Update hides that seat's
        /// lottery effect once its animation has stopped.
        /// </summary>
        private bool[] m_bIsInLottery = new bool[4];

        private UISprite[] m_chatSpr = new UISprite[4];   //聊天框
        private UILabel[] m_chatLab = new UILabel[4];       //聊天内容
        /// <summary>
        /// Incremented once per frame by Update, so a bubble's visible time depends on the frame
        /// rate; ShowChat resets it to 0.
        /// </summary>
        private int[] m_iChatShowTime = new int[4];       //聊天框开始显示的时间(帧) 

        /// <summary>
        /// Static copy of the seat marker positions taken at the end of AdjustWeizhi, after any
        /// mirroring.
        /// </summary>
        public static Vector3[] m_arrChangeGunPos = new Vector3[4];     //存储更换炮台后，座位的位置

        /// <summary>
        /// Labels showing each seat's current bet, written by SetGunScore.
        /// </summary>
        private UILabel[] m_gunScoreLab = new UILabel[4];   //炮塔分数，参考余额不足UI
        private UISprite[] m_gunScoreBgSpr = new UISprite[4];

        /// <summary>
        /// Set by MatchAdjust; HandleChangeBet refuses bet changes while it is true.
        /// </summary>
        private bool m_bIsInMatchRoom = false;

        public UILabel jiuJiLab;            //破产界面龙币倒计时label
        public UIButton jiuJiBtn;           //破产界面按钮
        public UILabel lab_jiuJiOnclick;    //破产界面左下角提示
        /// <summary>
        /// Seconds left before relief can be claimed; set in ShowPoCan and decremented once per
        /// second by ReliefTimeCountdown.
        /// </summary>
        private int m_reliefTimeCountDown;  //救济时间倒计时

        /// <summary>
        /// Reset in Init and set by ShowArrowTip, so the seat arrow shows at most once per Init;
        /// AdjustWeizhi sets it for newcomers.
        /// </summary>
        private bool m_bAlreadyShowArrowTip;    //是否已经显示过新手提示，只显示一次
        public UIButton horn_btn;
        public UISprite horn_mask_spr;      //喇叭的倒计时遮罩
        private BoxCollider horn_btn_collider;      //喇叭按钮的碰撞器，为了pad版适配显示
        /// <summary>
        /// Counts 0.05 s ticks since RestCDTime; the horn unlocks at 400 ticks.
        /// </summary>
        private int m_iHornCD;  //喇叭倒计时

        /// <summary>
        /// Static flag raised by OpenPayGoldUI when the relief limit is used up and the pay screen
        /// opens from here.
        /// </summary>
        public static bool isBackToLobbyFormJiujijing = false;      //是否通过救济界面退出此界面

        //---------------发炮提示
        private GameObject tm_AlertGun;

        /// <summary>
        /// Cached local player, looked up again lazily by the lock-fish helpers when it is still
        /// null.
        /// </summary>
        private BY_GamePlayerNode player;

        public UISprite spr_hp_operate_libpic;
        public UISprite spr_lt_operate_libpic;
        public UISprite spr_horn_operate_libpic;
        public UISprite spr_zdkp_operate_libpic;
        public UILabel lab_alertGun_libtext;
        public UISprite choujiangzhong_zi_0_libpic;
        public UISprite choujiangzhong_zi_1_libpic;
        public UISprite choujiangzhong_zi_2_libpic;
        public UISprite choujiangzhong_zi_3_libpic;
        public UITexture arrow_spr_zi;
        /// <summary>
        /// Runs once before Init: caches widgets into the per-seat arrays, hides them and leaves
        /// the whole panel inactive until Init turns it on.
        /// </summary>
        public override void Start()
        {
            base.Start();
            this.gameObject.SetActive(false);
            this.player = GDUtil.myPlay as BY_GamePlayerNode;

            arrow_spr = this.transform.FindChild("arrow_spr").gameObject;

            GameTools.SetPicUISprite(this.weizhi1_spr, "by_fight_wait");
            GameTools.SetPicUISprite(this.weizhi2_spr, "by_fight_wait");
            GameTools.SetPicUISprite(this.weizhi3_spr, "by_fight_wait");
            GameTools.SetPicUISprite(this.weizhi4_spr, "by_fight_wait");

            m_weizhi.Add(this.weizhi1_spr);
            m_weizhi.Add(this.weizhi2_spr);
            m_weizhi.Add(this.weizhi3_spr);
            m_weizhi.Add(this.weizhi4_spr);

            m_effSkill[0] = this.eff_skill_spr_0;
            m_effSkill[1] = this.eff_skill_spr_1;
            m_effSkill[2] = this.eff_skill_spr_2;
            m_effSkill[3] = this.eff_skill_spr_3;

            m_pochan[0] = this.pochan_spr_0;
            m_pochan[1] = this.pochan_spr_1;
            m_pochan[2] = this.pochan_spr_2;
            m_pochan[3] = this.pochan_spr_3;

            m_chatSpr[0] = this.chat_spr_0;
            m_chatSpr[1] = this.chat_spr_1;
            m_chatSpr[2] = this.chat_spr_2;
            m_chatSpr[3] = this.chat_spr_3;

            // Each chat bubble's height is set to 50 here, since the bubble's anchors change on
            // the prefab.
            for (int i = 0; i < m_chatSpr.Length; i++)  //聊天框锚点会变，故在GamHelperParent的BY_PlaneInfoPanel预设上，记下聊天框的大小，在这里进行赋值
            {
                this.m_chatSpr[i].height = 50;
            }

            m_chatLab[0] = this.chat_lab_0;
            m_chatLab[1] = this.chat_lab_1;
            m_chatLab[2] = this.chat_lab_2;
            m_chatLab[3] = this.chat_lab_3;

            HideArrowSpr();

            PlayerInfoPanelArr = new GameObject[4];
            m_playerInfoAlphaArr = new TweenAlpha[4];
            // Each clone takes the template's parent, position and scale, and its TweenAlpha
            // drives the fade in ShowPlayerInfo and the fade out in CloseDetailSprite; the
            // template itself is hidden afterwards.
            for (int i = 0; i < PlayerInfoPanelArr.Length; ++i)
            {
                PlayerInfoPanelArr[i] = UnityEngine.Object.Instantiate(PlayerInfoPanel.gameObject);
                PlayerInfoPanelArr[i].transform.parent = PlayerInfoPanel.transform.parent;
                PlayerInfoPanelArr[i].transform.localPosition = PlayerInfoPanel.transform.localPosition;
                PlayerInfoPanelArr[i].transform.localScale = PlayerInfoPanel.transform.localScale;

                m_playerInfoAlphaArr[i] = PlayerInfoPanelArr[i].GetComponent<TweenAlpha>();

                PlayerInfoPanelArr[i].gameObject.SetActive(false);
            }
            PlayerInfoPanel.gameObject.SetActive(false);

            zhuangPan = PokerUtil.TransforUtil.GetBone("eff_BJ_zhuanpan", this.transform).gameObject;

            zhuangPanSelf = PokerUtil.TransforUtil.GetBone("eff_BJ_zhuanpanSelf", this.transform).gameObject;
            Delay delayZhuang = zhuangPan.GetComponent<Delay>();
            Delay delayZhuangSelf = zhuangPan.GetComponent<Delay>();
            // A Delay of 0.3 s is added only when the wheel object has none.
            if (delayZhuang == null)
            {
                delayZhuang = zhuangPan.AddComponent<Delay>();
                delayZhuang.delayTime = 0.3f;
            }
            if (delayZhuangSelf == null)
            {
                delayZhuangSelf = zhuangPanSelf.AddComponent<Delay>();
                delayZhuangSelf.delayTime = 0.3f;
            }

            zhuangPan.SetActive(false);
            zhuangPanSelf.SetActive(false);

            m_eff_gold = PokerUtil.TransforUtil.GetBone("eff_gold", jiuJiBtn.transform).gameObject;

            m_gold_tweenPos = PokerUtil.TransforUtil.GetBone("jiuJi_Gold_spr", jiuJiBtn.transform).gameObject.GetComponent<TweenPosition>();
            m_glow_tweenAlpha = PokerUtil.TransforUtil.GetBone("jiuJi_glow_tex", jiuJiBtn.transform).gameObject.GetComponent<TweenAlpha>();
            m_glow_tweenAlpha.gameObject.SetActive(false);

            m_bg.Add(this.bg1_spr);
            m_bg.Add(this.bg2_spr);
            m_bg.Add(this.bg3_spr);
            m_bg.Add(this.bg4_spr);

            operate_button_obj = PokerUtil.TransforUtil.GetBone("operate_button_obj", this.transform).gameObject;
            operate_button_obj.SetActive(false);
            m_buttonShowTween = operate_button_obj.GetComponent<TweenScale>();

            // For every seat: show its empty marker, cache its tweens, hide skill, bankruptcy,
            // lottery and chat widgets, and find its score plate by the numbered child names.
            for (int i = 0; i < 4; i++)
            {
                m_weizhi[i].gameObject.SetActive(true);
                ShowWeiZhi(i, true);

                m_tweenAlpha.Add(m_weizhi[i].gameObject.GetComponent<TweenAlpha>());

                m_effSkill[i].gameObject.SetActive(false);

                m_pochanScale[i] = m_pochan[i].gameObject.GetComponent<TweenScale>();
                m_pochan[i].gameObject.SetActive(false);

                m_eff_lottery[i] = PokerUtil.TransforUtil.GetBone("eff_cjz_" + i, this.transform).gameObject;
                m_eff_lottery[i].SetActive(false);

                m_chatSpr[i].gameObject.SetActive(false);

                // Score plates are found by name suffix 0 to 3, so the prefab must provide
                // gun_score_bg_spr_N holding gun_score_lab_N.
                m_gunScoreBgSpr[i] = this.transform.Find("gun_score_bg_spr_" + i).gameObject.GetComponent<UISprite>();
                m_gunScoreLab[i] = this.m_gunScoreBgSpr[i].transform.Find("gun_score_lab_" + i).gameObject.GetComponent<UILabel>();
                this.m_gunScoreBgSpr[i].gameObject.SetActive(false);
            }

            add_btn.gameObject.SetActive(false);
            minus_btn.gameObject.SetActive(false);
            lock_spr.gameObject.SetActive(false);

            jiuJiBtn.gameObject.SetActive(false);

            UI_BrokeAlert.HideUI_Obj();
            this.horn_btn_collider = horn_btn.gameObject.GetComponent<BoxCollider>();

            tm_AlertGun = this.transform.Find("tm_AlertGun").gameObject;
            tm_AlertGun.SetActive(false);

            LabReadMoreFormLib();
        }

        /// <summary>
        /// Turns the panel on and lays out every per-seat widget; call it before AdjustWeizhi,
        /// which mirrors the positions computed here.
        /// </summary>
        public void Init()
        {
            horn_mask_spr.gameObject.SetActive(false);

            this.gameObject.SetActive(true);
            m_bAlreadyShowArrowTip = false;

            m_bIsInStatusPoCan = false;

            for (int i = 0; i < 4; i++)
            {
                // Each gun's world position is projected to the screen by the gun camera, then
                // back into world space by the UI camera, so the marker sits over the 3D gun; z is
                // forced to 0.
                Vector3 cameraPos = BY_GameContain.Instance().m_gunCamera.GetComponent<Camera>().WorldToScreenPoint(BY_GunContain.m_arrGunPos[i]);
                Vector3 worldPos = UICamera.mainCamera.ScreenToWorldPoint(cameraPos);

                m_weizhi[i].gameObject.transform.position = new Vector3(worldPos.x, worldPos.y, 0);

                // Vertical offsets are multiplied by m_offset; for seat 2 (offset -1) the chat
                // bubble lands 124 units below the marker, for seat 0 124 above.
                m_chatSpr[i].gameObject.transform.localPosition = m_weizhi[i].gameObject.transform.localPosition + new Vector3(0, 124 * m_offset[i], 0);
                m_pochan[i].gameObject.transform.localPosition = m_weizhi[i].gameObject.transform.localPosition + new Vector3(0, 19 * m_offset[i], 0);

                m_gunScoreBgSpr[i].gameObject.transform.localPosition = m_weizhi[i].gameObject.transform.localPosition + new Vector3(0, -15 * m_offset[i], 0);
                m_effSkill[i].gameObject.transform.localPosition = m_weizhi[i].gameObject.transform.localPosition + new Vector3(0, 144 * m_offset[i], 0);
                m_eff_lottery[i].gameObject.transform.localPosition = m_weizhi[i].gameObject.transform.localPosition + new Vector3(0, 144 * m_offset[i], 0);
            }
            // Own-seat widgets are first placed relative to seat 0; AdjustWeizhi later moves their
            // x onto the local player's actual seat.
            shootAuto_spr.transform.localPosition = m_weizhi[0].gameObject.transform.localPosition + new Vector3(9, 114, 0);
            operate_button_obj.gameObject.transform.localPosition = m_weizhi[0].gameObject.transform.localPosition + new Vector3(0, 104);

            jiuJiBtn.gameObject.transform.localPosition = m_weizhi[0].gameObject.transform.localPosition + new Vector3(0, 144);

            // Lock icon anchors: index 0 for display positions 0 and 2, index 1 for 1 and 3, as
            // OnChangeBet chooses.
            m_vLockSpr[0] = m_weizhi[0].gameObject.transform.localPosition + new Vector3(80, 26);
            m_vLockSpr[1] = m_weizhi[1].gameObject.transform.localPosition + new Vector3(80, 26);

            for (int i = 0; i < 4; i++)
            {
                // Playing forward, resetting, then playing forward again restarts the tween from
                // its first frame even if it had already run.
                m_tweenAlpha[i].PlayForward();
                m_tweenAlpha[i].ResetToBeginning();
                m_tweenAlpha[i].PlayForward();
            }
            // Cancelling first keeps repeated Init calls from stacking several 15 s CheckWeiZhi
            // timers.
            this.CancelInvoke("CheckWeiZhi");
            this.InvokeRepeating("CheckWeiZhi", 0.0f, 15.0f);
        }

        public void MatchAdjust()
        {
            m_bIsInMatchRoom = true;
        }

        /// <summary>
        /// Local position of the local player's seat marker; needs m_iDisplayPos to be 0 to 3.
        /// </summary>
        public Vector3 GetMyPlayGunPos()
        {
            return m_weizhi[player.m_iDisplayPos].gameObject.transform.localPosition;
        }

        /// <summary>
        /// Runs after Init once the local seat is known; when that seat is 2 or 3 it mirrors the
        /// table so the local player's side is drawn where seats 0 and 1 were, then places the
        /// wheels and own-seat buttons and opens the initial popups.
        /// </summary>
        public void AdjustWeizhi()
        {
            BY_GamePlayerNode tmpPlay = GDUtil.myPlay as BY_GamePlayerNode;
            // Markers, bankruptcy icons, lottery effects and score plates are mirrored by swapping
            // positions (0 with 2, 1 with 3), while skill and chat widgets are mirrored by
            // swapping array entries; the m_pochan array itself keeps its order.
            if (tmpPlay.m_iDisplayPos == 2 || tmpPlay.m_iDisplayPos == 3)
            {
                Vector3 tmpVec1 = weizhi1_spr.transform.localPosition;
                Vector3 tmpVec2 = weizhi2_spr.transform.localPosition;
                Vector3 tmpVec3 = weizhi3_spr.transform.localPosition;
                Vector3 tmpVec4 = weizhi4_spr.transform.localPosition;
                weizhi1_spr.transform.localPosition = tmpVec3;
                weizhi2_spr.transform.localPosition = tmpVec4;
                weizhi3_spr.transform.localPosition = tmpVec1;
                weizhi4_spr.transform.localPosition = tmpVec2;

                m_effSkill[0] = eff_skill_spr_2;
                m_effSkill[1] = eff_skill_spr_3;
                m_effSkill[2] = eff_skill_spr_0;
                m_effSkill[3] = eff_skill_spr_1;

                tmpVec1 = pochan_spr_0.transform.localPosition;
                tmpVec2 = pochan_spr_1.transform.localPosition;
                tmpVec3 = pochan_spr_2.transform.localPosition;
                tmpVec4 = pochan_spr_3.transform.localPosition;
                pochan_spr_0.transform.localPosition = tmpVec3;
                pochan_spr_1.transform.localPosition = tmpVec4;
                pochan_spr_2.transform.localPosition = tmpVec1;
                pochan_spr_3.transform.localPosition = tmpVec2;

                tmpVec1 = m_eff_lottery[0].transform.localPosition;
                tmpVec2 = m_eff_lottery[1].transform.localPosition;
                tmpVec3 = m_eff_lottery[2].transform.localPosition;
                tmpVec4 = m_eff_lottery[3].transform.localPosition;
                m_eff_lottery[0].transform.localPosition = tmpVec3;
                m_eff_lottery[1].transform.localPosition = tmpVec4;
                m_eff_lottery[2].transform.localPosition = tmpVec1;
                m_eff_lottery[3].transform.localPosition = tmpVec2;

                m_chatSpr[0] = chat_spr_2;
                m_chatSpr[1] = chat_spr_3;
                m_chatSpr[2] = chat_spr_0;
                m_chatSpr[3] = chat_spr_1;
                m_chatLab[0] = chat_lab_2;
                m_chatLab[1] = chat_lab_3;
                m_chatLab[2] = chat_lab_0;
                m_chatLab[3] = chat_lab_1;

                tmpVec1 = m_gunScoreBgSpr[0].transform.localPosition;
                tmpVec2 = m_gunScoreBgSpr[1].transform.localPosition;
                tmpVec3 = m_gunScoreBgSpr[2].transform.localPosition;
                tmpVec4 = m_gunScoreBgSpr[3].transform.localPosition;
                m_gunScoreBgSpr[0].transform.localPosition = tmpVec3;
                m_gunScoreBgSpr[1].transform.localPosition = tmpVec4;
                m_gunScoreBgSpr[2].transform.localPosition = tmpVec1;
                m_gunScoreBgSpr[3].transform.localPosition = tmpVec2;
            }

            // Each reward wheel sits 146 units toward the screen centre from its seat: up for a
            // marker below y = 0, down otherwise; e.g. a marker at y = -300 gives a wheel at y =
            // -154.
            Vector3[] zhuangPanPos = new Vector3[4];
            for (int i = 0; i < 4; i++)
            {
                Vector3 tmpPos = m_weizhi[i].gameObject.transform.localPosition;
                if (tmpPos.y < 0)
                {
                    tmpPos += new Vector3(0, 146f);
                }
                else
                {
                    tmpPos -= new Vector3(0, 146f);
                }
                zhuangPanPos[i] = tmpPos;
            }
            // PlayZhangPan receives the two wheel objects and these positions once; ShowZhuanPan
            // later creates wheels by display position.
            PlayZhangPan.Init(zhuangPan, zhuangPanSelf, zhuangPanPos);

            //设置炮台特效的位置
            for (int i = 0; i < m_weizhi.Count; i++)
            {
                m_arrChangeGunPos[i] = m_weizhi[i].transform.localPosition;
            }

            // The relief button, operate buttons and auto-fire icon keep their y and take the x of
            // the local player's seat marker.
            if (tmpPlay.m_iDisplayPos >= 0 && tmpPlay.m_iDisplayPos <= 3)
            {
                Vector3 tmpVec;
                tmpVec = jiuJiBtn.transform.localPosition;
                jiuJiBtn.transform.localPosition = new Vector3(m_weizhi[tmpPlay.m_iDisplayPos].gameObject.transform.localPosition.x, tmpVec.y, tmpVec.z);

                tmpVec = operate_button_obj.transform.localPosition;
                operate_button_obj.transform.localPosition = new Vector3(m_weizhi[tmpPlay.m_iDisplayPos].gameObject.transform.localPosition.x, tmpVec.y, tmpVec.z);
                tmpVec = shootAuto_spr.transform.localPosition;
                shootAuto_spr.transform.localPosition = new Vector3(m_weizhi[tmpPlay.m_iDisplayPos].gameObject.transform.localPosition.x, tmpVec.y, tmpVec.z);
            }

            // The lock-fish alert sits 55 units above the operate button group.
            tm_AlertGun.transform.localPosition = operate_button_obj.transform.localPosition + new Vector3(-0, 55);

            // Newcomers get no arrow tip and auto-fire is switched off; other players start with
            // the operate buttons open and the info popup of every other occupied seat shown.
            if (BY_GlobalData.g_bIsNewer)
            {
                this.m_bAlreadyShowArrowTip = true;
                StopAutoFire();
            }
            else
            {
                this.HandleClickGun();

                for (int i = 0; i < 4; ++i)
                {
                    if (i != tmpPlay.m_iDisplayPos)
                    {
                        HandleSelectPlayer(i);
                    }
                }
            }
        }

        //更新指定位置信息，如果指定位置有人，形象就显示，没有人，形象就不显示
        public void AddPlayer(int iPos)
        {
            // iPos is a table index; its display position is recorded first because every widget
            // below is addressed by display position.
            BY_GamePlayerNode tmpPlay = GDUtil.tableItem.m_ArrSPlayers[iPos] as BY_GamePlayerNode;
            m_playerDisPos[iPos] = tmpPlay.m_iDisplayPos;

            ShowWeiZhi(this.m_playerDisPos[iPos], false);

            // Called after m_playerDisPos is set, so SetLotteryStatus resolves the new seat and
            // stops any lottery effect left there.
            SetLotteryStatus(iPos, false);

            this.m_chatSpr[this.m_playerDisPos[iPos]].gameObject.SetActive(false);

            this.m_gunScoreBgSpr[this.m_playerDisPos[iPos]].gameObject.SetActive(true);
            SetGunScore(this.m_playerDisPos[iPos], tmpPlay.m_iCurBetValue);

            // Only the local player gets the bet buttons and a cleared relief timestamp; when
            // relief has been received the bet drops to the minimum.
            if (iPos == GDUtil.myPlay.m_iTableNumExtra)
            {
                add_btn.gameObject.SetActive(true);
                minus_btn.gameObject.SetActive(true);
                AdjustBtn(tmpPlay.m_iDisplayPos);

                //清除申请救济金时，当时的时间戳
                BY_GlobalData.ClearReliefTimestamp(tmpPlay.m_iUserID);
                if (BY_GlobalData.g_bReceiveRelief)
                {
                    (GDUtil.myPlay as BY_GamePlayerNode).ChangeMinBet();
                }
            }
            else
            {
                //玩家进入房间，如果破产，就显示破产状态；
                if (tmpPlay.m_iCurGlodNum == 0)
                {
                    ShowPoCan(tmpPlay.m_iDisplayPos, false);
                }
            }
        }

        //根据玩家的显示位置，调整add_btn与minus_btn这两个按钮的位置 2014.11.3
        private void AdjustBtn(int iDisPos)
        {
            // Display positions 0 and 2 share the left score plate column, 1 and 3 the right; the
            // buttons sit 62 units either side of plate 0 or 1 and 2.4 units up.
            if (iDisPos == 0 || iDisPos == 2)
            {
                add_btn.transform.localPosition = m_gunScoreBgSpr[0].transform.localPosition + new Vector3(62f, 2.4f);
                minus_btn.transform.localPosition = m_gunScoreBgSpr[0].transform.localPosition + new Vector3(-62f, 2.4f);
            }
            else
            {
                add_btn.transform.localPosition = m_gunScoreBgSpr[1].transform.localPosition + new Vector3(62f, 2.4f);
                minus_btn.transform.localPosition = m_gunScoreBgSpr[1].transform.localPosition + new Vector3(-62f, 2.4f);
            }
        }

        //玩家离开房间后，释放玩家离开房间时所占用的显示位置,同时清除聊天和技能信息，2014.11.3
        public void RemovePlayer(int iPos)
        {
            // Order matters: the display position is read for the seat widgets and
            // SetLotteryStatus before it is reset to -1, since SetLotteryStatus returns early for
            // a negative position.
            ShowWeiZhi(m_playerDisPos[iPos], true);

            HidePoCan(m_playerDisPos[iPos]);
            if (m_playerDisPos[iPos] >= 0 && m_playerDisPos[iPos] < 4)
            {
                this.m_chatSpr[this.m_playerDisPos[iPos]].gameObject.SetActive(false);
                this.m_gunScoreBgSpr[this.m_playerDisPos[iPos]].gameObject.SetActive(false);
            }

            SetLotteryStatus(iPos, false);

            m_playerDisPos[iPos] = -1;

            if (iPos == GDUtil.myPlay.m_iTableNumExtra)
            {
                add_btn.gameObject.SetActive(false);
                minus_btn.gameObject.SetActive(false);
            }
        }

        //显示帐盘
        public void ShowZhuanPan(int iGoldVal, int iBetValue, bool bMain, int iPos,int iGunBaseID)
        {
            // Small wins (gold value under 60 or no bet) are dropped only when a gun base ID is
            // given; with iGunBaseID of 0 or less they still show.
            if (iGoldVal < 60 || iBetValue <= 0)
            {
                if (iGunBaseID > 0)
                {
                    return;
                }
            }

            BY_GamePlayerNode tmpPlay = GDUtil.myPlay as BY_GamePlayerNode;
            bool isSelf = iPos == tmpPlay.m_iTableNumExtra;
            //如果已经有展示帐盘了，在已有的基础上添加奖励值
            foreach (PlayZhangPan pz in m_lisZhangPan)
            {
                if (pz.bSelf() == isSelf)
                {
                    if (pz.bMain())
                    {
                        return;
                    }
                    else
                    {
                        pz.DelayDestroy();
                    }
                }
            }

            BY_GameTableItem gameTable = GDUtil.tableItem as BY_GameTableItem;
            // The wheel shows the product of gold value and bet, e.g. 80 gold at bet 10 shows 800,
            // on the display position of the table seat iPos.
            m_lisZhangPan.Add(new PlayZhangPan((gameTable.m_ArrSPlayers[iPos] as BY_GamePlayerNode).m_iDisplayPos, bMain, isSelf, iGoldVal * iBetValue, iGunBaseID));
        }

        /// <summary>
        /// Opens the special UI after a 0.5 s delay through GunBaseTip.
        /// </summary>
        public void ShowGunBaseTip()
        {
            Invoke("GunBaseTip", 0.5f);
        }
        private void GunBaseTip()
        {
            FishSceneOpenSpecialUI.OpenUI("147", null);
        }

        //-------------------破产提示UI
        //获取第一次破产状态UI，若为第N-M次破产状态则调用ShowPoCan()方法
        public void ShowPoCan()
        {
            BY_GamePlayerNode tmpPlay = GDUtil.myPlay as BY_GamePlayerNode;
            // Leaves when the icon is already shown or the player has gold, so one bankruptcy
            // never restarts the countdown.
            if (this.m_pochan[tmpPlay.m_iDisplayPos].gameObject.activeSelf || tmpPlay.m_iCurGlodNum > 0)    //加上currgolodnum>0，为了修复重复领取救济金bug
            {
                return;
            }
            ShowPoCan(tmpPlay.m_iDisplayPos, true);

            // The button starts without its ready effects; ReliefTimeCountdown turns the gold
            // effect and tween on when the wait ends.
            jiuJiBtn.gameObject.SetActive(true);
            m_eff_gold.gameObject.SetActive(false);
            m_gold_tweenPos.enabled = false;
            m_glow_tweenAlpha.enabled = false;
            m_glow_tweenAlpha.gameObject.SetActive(false);

            BY_PropContain.m_shake.shakeData = AssetUtil.GetAsset(0, "Game/cameraShake/shake") as ShakeData;
            BY_PropContain.m_shake.ImportShakeData();
            BY_PropContain.m_shake.DoShake();

            if (tmpPlay.m_iCanReliefCount <= 0)
            {
                jiuJiLab.text = TextLib.GetText("alert_576");
                lab_jiuJiOnclick.gameObject.SetActive(false);
            }
            else
            {
                lab_jiuJiOnclick.text = TextLib.GetText("alert_646");
                lab_jiuJiOnclick.gameObject.SetActive(true);
                //获取救济等待时间
                m_reliefTimeCountDown = BY_OperationProfiles.GetReliefTimeIndex(3 - tmpPlay.m_iCanReliefCount + 1);

                //有等待救济的时间戳
                long timestamp = BY_GlobalData.GetReliefTimestamp(tmpPlay.m_iUserID);
                //timestamp等于0，说明是首次收到救济，设置救济时间戳
                if (timestamp == 0)
                {
                    BY_GlobalData.SetReliefTimestamp(tmpPlay.m_iUserID);
                }
                else
                {
                    // DateTime ticks are 100 ns, so dividing by 10000 and then 1000 gives whole
                    // seconds.
                    long currtime = System.DateTime.UtcNow.Ticks / 10000 / 1000;
                    m_reliefTimeCountDown -= (int)(currtime - timestamp);
                }
                this.CancelInvoke("ReliefTimeCountdown");
                // The first tick runs almost at once and already takes one second off, then one
                // per second.
                this.InvokeRepeating("ReliefTimeCountdown", 0.001f, 1.0f);
            }

            Invoke("OnPoCan", 1.0f);
        }

        //依据bIsShowAni显示第N-M次破产状态
        public void ShowPoCan(int iDisplayPos, bool bIsShowAni)
        {
            // Idempotent: an icon already active is left alone and its animation is not replayed.
            if (m_pochan[iDisplayPos].gameObject.activeSelf)
            {
                return;
            }

            m_pochan[iDisplayPos].gameObject.SetActive(true);

            //新手时不进行动画显示   2014.12.1
            if (bIsShowAni)
            {
                m_pochanScale[iDisplayPos].PlayForward();
                m_pochanScale[iDisplayPos].ResetToBeginning();
                m_pochanScale[iDisplayPos].PlayForward();
            }
        }

        //显示破产界面获取龙币按钮的发光
        public void ShowJiujiGlowEff()
        {
            m_glow_tweenAlpha.gameObject.SetActive(true);
            m_glow_tweenAlpha.enabled = true;
            m_glow_tweenAlpha.PlayForward();
            m_glow_tweenAlpha.ResetToBeginning();
            m_glow_tweenAlpha.PlayForward();

            MusicManage.PlayMusicByNum("by_com_error");
        }

        //隐藏指定位置的第N-M次破产状态
        public void HidePoCan(int iDisplayPos)
        {
            if (iDisplayPos < 0 || iDisplayPos > 3)
            {
                return;
            }
            m_pochan[iDisplayPos].gameObject.SetActive(false);
        }

        //PoCan状态，只在自己第一次破产的时候，调用
        private void OnPoCan()
        {
            BY_GamePlayerNode tmpPlay = GDUtil.myPlay as BY_GamePlayerNode;

            // If the icon was hidden during the one-second delay, for example because gold came
            // back, the bankrupt state is never entered.
            if (this.m_bIsInStatusPoCan || !this.m_pochan[tmpPlay.m_iDisplayPos].gameObject.activeSelf)
            {
                return;
            }

            this.m_bIsInStatusPoCan = true;
        }

        public bool GetIsInPoCan()
        {
            return m_bIsInStatusPoCan;
        }

        //救济领取状态：先在破产状态下，并且破产次数没有达到已经救济3次，并且离领取救济还剩0秒
        public bool GetIsReadyGetRelief()
        {
            BY_GamePlayerNode tmpPlay = GDUtil.myPlay as BY_GamePlayerNode;
            if (GetIsInPoCan() && tmpPlay.m_iCanReliefCount > 0 && m_reliefTimeCountDown <= 0)
            {
                return true;
            }
            return false;
        }

        //调用领取救济函数
        public void GetRelief()
        {
            // Goes through OnClick as if the relief button were pressed, so the same checks run
            // and the info popup closes afterwards.
            OnClick(jiuJiBtn.gameObject);
        }

        public void RestoreToUnlockBetValue()
        {
            // Simulates a minus-button press, which lowers the bet one step through
            // HandleChangeBet.
            OnClick(minus_btn.gameObject);
        }

        //隐藏自己的破产状态
        public void HidePoCan()
        {
            // The flag is cleared first, even when the icon is already hidden and the rest is
            // skipped.
            m_bIsInStatusPoCan = false;
            BY_GamePlayerNode tmpPlay = GDUtil.myPlay as BY_GamePlayerNode;
            if (!m_pochan[tmpPlay.m_iDisplayPos].gameObject.activeSelf)
            {
                return;
            }
            HidePoCan(tmpPlay.m_iDisplayPos);
            jiuJiBtn.gameObject.SetActive(false);
            UI_BrokeAlert.HideUI_Obj();
            // Clearing the stamp makes the next bankruptcy start a fresh wait in ShowPoCan.
            BY_GlobalData.ClearReliefTimestamp(tmpPlay.m_iUserID);
        }

        //救济倒计时，每秒调用一次
        private void ReliefTimeCountdown()
        {
            // When the count reaches 0 the button switches to its ready text and effect and the
            // timer stops itself.
            m_reliefTimeCountDown--;
            if (m_reliefTimeCountDown <= 0)
            {
                jiuJiLab.text = TextLib.GetText("alert_577");
                m_eff_gold.gameObject.SetActive(true);
                m_gold_tweenPos.enabled = true;
                this.CancelInvoke("ReliefTimeCountdown");
                return;
            }

            // Only the seconds part goes into the text, zero-padded: 125 seconds left gives 5,
            // shown as "05".
            int iSecond = m_reliefTimeCountDown % 60;
            string strSecond = iSecond < 10 ? "0" + iSecond : iSecond.ToString();
            jiuJiLab.text = TextLib.GetText("alert_578", strSecond);

            // Gold arriving from elsewhere ends the bankrupt display while the timer still runs.
            if ((GDUtil.myPlay as BY_GamePlayerNode).m_iCurGlodNum > 0)
            {
                HidePoCan();
            }
        }

        /// <summary>
        /// Routes button presses and seat clicks; branches that do not return close any open info
        /// popup at the end.
        /// </summary>
        protected override void OnClick(GameObject go)
        {
            Debug.Log(TAG + "OnClick() go=" + go.name);
            BY_GamePlayerNode tmpPlay = GDUtil.myPlay as BY_GamePlayerNode;
            BY_GameGlobalParam tmpGdGloabl = GDUtil.globalParams as BY_GameGlobalParam;
            bool bCloseDetail = true;

            if (go == jiuJiBtn.gameObject)
            {
                HandleJiuJi();
            }
            else if (go == add_btn.gameObject)
            {
                HandleChangeBet(true);
            }
            else if (go == minus_btn.gameObject)
            {
                HandleChangeBet(false);
            }
            else if (go == changeGun_btn.gameObject)
            {
                ChangeGun();
                HideOperateButton();
            }
            else if (go == chat_btn.gameObject)
            {
                // Players who may not chat get an alert whose callback opens the VIP screen, and
                // the popup stays open.
                if (!tmpPlay.CanChat())
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_644"), null, new MessageCallBack(ShowVipPanel), true, null, 10, null, 0);
                    return;
                }
                UIManager.OpenUI("5007", true, 0.0f, 0.0f);
                HideOperateButton();
            }
            else if (go == shootAuto_btn.gameObject)
            {
                HideOperateButton();
                // Auto-fire is refused without remaining month-card days, without gold, or in a
                // match room with no shots left; otherwise it is turned on by an internal message
                // and its icon shown.
                if (BY_GlobalData.g_iMonthCardRemainDays <= 0)
                {
                    UIManager.OpenUI("130", null, 0.0f, 0.0f);
                }
                else if (tmpPlay.m_iCurGlodNum <= 0)
                {
                    UI_PayWait.ShowMoneyCharge(null);
                }
                else if (tmpGdGloabl.m_iRoomType == BY_GlobalData.SERVER_ROOM_TYPE.ROOM_MATCH && tmpPlay.m_iMatchLeftShotNum <= 0)
                {
                    InsideMsgUtil.SendInsideMsg("tipsShow", TextLib.GetText("alert_235"), tmpGdGloabl.m_strFishChildKey);
                }
                else
                {
                    //发送自动射击的消息
                    InsideMsgUtil.SendInsideMsg("autoFire", true, tmpGdGloabl.m_strFishChildKey);
                    if (!shootAuto_spr.gameObject.activeSelf)
                    {
                        shootAuto_spr.gameObject.SetActive(true);
                    }
                }
            }
            else if (go == horn_btn.gameObject)
            {
                // While the speak panel is already taking input the click only plays the sound;
                // otherwise a max bet below 1 blocks speaking with a tip.
                if (!BY_UIMediator.Instance.m_speakPanel.GetIsInPut())
                {
                    if (tmpPlay.m_iCurMaxBetValue < 1)
                    {
                        InsideMsgUtil.SendInsideMsg("tipsShow", TextLib.GetText("alert_234"), tmpGdGloabl.m_strFishChildKey);
                        return;
                    }
                    BY_UIMediator.Instance.m_speakPanel.HandleSpeak();
                }
                MusicManage.PlayMusicByNum("by_lobby_btn_1");
            }
            else
            {
                //点击炮台
                for (int i = 0; i < 4; i++)
                {
                    if (go == m_weizhi[i].gameObject)
                    {
                        if (i == tmpPlay.m_iDisplayPos)
                        {
                            ClickSelf();
                        }
                        else
                        {
                            HandleSelectPlayer(i);
                        }
                        return;
                    }
                }
            }

            if (bCloseDetail)
            {
                CloseDetailSprite();
            }
        }

        public void ShowVipPanel()
        {
            UIManager.OpenUI("132", UI_Vip.openByUIButtom, 0.0f, 0.0f);
        }

        //点击自己的炮台
        private void ClickSelf()
        {
            // With the lock icon shown, a click buys the next bet level when integral covers its
            // price, else offers gem charging; without it the operate buttons toggle.
            BY_GamePlayerNode tmpPlay = GDUtil.myPlay as BY_GamePlayerNode;
            if (lock_spr.gameObject.activeSelf)
            {
                if (tmpPlay.m_iIntegral >= tmpPlay.m_iNextBetRedGemValue)
                {
                    tmpPlay.BuyUnlockBet();
                }
                else
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_018"), null, new MessageCallBack(ShowChargeGemPanel), true, null, 10, null, 0);
                }
            }
            else
            {
                HandleClickGun();
            }
        }

        //----------
        private TweenAlpha[] m_playerInfoAlphaArr;

        /// <summary>
        /// Hides the auto-fire icon and tells the game side to stop auto-fire through the internal
        /// message channel.
        /// </summary>
        public void StopAutoFire()
        {
            shootAuto_spr.gameObject.SetActive(false);       //隐藏自动射击的UI图标
            //发送隐藏自动射击的消息
            InsideMsgUtil.SendInsideMsg("autoFire", false, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);
        }

        /// <summary>
        /// Toggles the operate buttons; opening is refused while the local player's chat bubble or
        /// bankruptcy icon is visible, and stops auto-fire first.
        /// </summary>
        public void HandleClickGun()
        {
            if (operate_button_obj.activeSelf)  //第二次点击炮台，隐藏操作按钮
            {
                HideOperateButton();
            }
            else    //点击炮台，显示操作按钮
            {

                BY_GamePlayerNode tmpPlay = GDUtil.myPlay as BY_GamePlayerNode;
                // m_iTableNumExtra is the local table seat, so it is mapped through m_playerDisPos
                // to reach the display-position widgets.
                if (m_chatSpr[m_playerDisPos[tmpPlay.m_iTableNumExtra]].gameObject.activeSelf
                    || m_pochan[m_playerDisPos[tmpPlay.m_iTableNumExtra]].gameObject.activeSelf)
                {
                    return;
                }
                StopAutoFire();

                operate_button_obj.SetActive(true);
                m_buttonShowTween.PlayForward();
                m_buttonShowTween.ResetToBeginning();
                m_buttonShowTween.PlayForward();
            }
        }

        public void JudgeCollider(int iPos, bool bDisplay)
        {

        }

        private void HideOperateButton()
        {
            // Closing the operate buttons also triggers the one-time seat arrow tip.
            if (!operate_button_obj.activeSelf)
            {
                return;
            }
            operate_button_obj.SetActive(false);

            ShowArrowTip();
        }

        /// <summary>
        /// The charge screen's callback refreshes the local player's bet display afterwards.
        /// </summary>
        public void ShowChargeGemPanel()
        {
            UI_PayWait.ShowRedGemCharge(new MessageCallBack((GDUtil.myPlay as BY_GamePlayerNode).ChangeSelfBetShow));
        }

        /// <summary>
        /// Fades out every visible info popup in reverse; the tween callback HidePlayerInfo
        /// deactivates them when the fade ends.
        /// </summary>
        public void CloseDetailSprite()
        {
            if (m_iCurDisPlayInfoPos == -1)
            {
                return;
            }
            // Drops any pending scheduled call of this method so it cannot close a popup shown
            // afterwards.
            this.CancelInvoke("CloseDetailSprite");
            for (int i = 0; i < PlayerInfoPanelArr.Length; i++)
            {
                if (PlayerInfoPanelArr[i].activeSelf)
                {
                    m_iCurDisPlayInfoPos = -1;
                    m_playerInfoAlphaArr[i].PlayReverse();
                    m_playerInfoAlphaArr[i].ResetToBeginning();
                    m_playerInfoAlphaArr[i].PlayReverse();
                    // The receiver is set here and cleared in ShowPlayerInfo, so the hide callback
                    // only fires for a fade-out.
                    m_playerInfoAlphaArr[i].eventReceiver = this.gameObject;
                    m_playerInfoAlphaArr[i].callWhenFinished = "HidePlayerInfo";
                }
            }
        }

        public void HidePlayerInfo()
        {
            for (int i = 0; i < PlayerInfoPanelArr.Length; i++)
            {
                PlayerInfoPanelArr[i].SetActive(false);
            }
        }

        /// <summary>
        /// Points the arrow at the local seat, 174 units above its marker, once per Init, and hides
        /// it after 5 s; an invalid seat falls back to (-220, -150) before the lift.
        /// </summary>
        private void ShowArrowTip()
        {
            if (this.m_bAlreadyShowArrowTip)
            {
                return;
            }
            this.m_bAlreadyShowArrowTip = true;
            Vector3 tmpPos = new Vector3(-220, -150, 0);
            BY_GamePlayerNode tmpPlay = GDUtil.myPlay as BY_GamePlayerNode;
            if (tmpPlay.m_iDisplayPos >= 0 && tmpPlay.m_iDisplayPos <= 3)
            {
                tmpPos = m_weizhi[tmpPlay.m_iDisplayPos].gameObject.transform.localPosition;
            }
            tmpPos.y += 174;

            arrow_spr.transform.localPosition = tmpPos;
            arrow_spr.SetActive(true);
            Invoke("HideArrowSpr", 5.0f);
        }
        private void HideArrowSpr()
        {
            this.CancelInvoke("HideArrowSpr");
            arrow_spr.SetActive(false);
        }

        /// <summary>
        /// Per-frame upkeep: reward wheels, chat bubble timeouts, finished skill and lottery
        /// effects, and closing popups on outside clicks.
        /// </summary>
        private void Update()
        {
            //--显示帐盘
            for (int i = 0; i < m_lisZhangPan.Count; i++)
            {
                m_lisZhangPan[i].Update();
                if (m_lisZhangPan[i].bEnd())
                {
                    // Stepping the index back after a removal keeps the next wheel from being
                    // skipped.
                    m_lisZhangPan.RemoveAt(i);
                    i--;
                }
            }

            //--显示聊天内容
            for (int i = 0; i < 4; i++)
            {
                if (m_chatSpr[i].gameObject.activeSelf)
                {
                    m_iChatShowTime[i]++;
                    // A bubble stays for just over 200 frames after ShowChat reset its counter.
                    if (m_iChatShowTime[i] > 200)
                    {
                        m_chatSpr[i].gameObject.SetActive(false);
                    }
                }
            }

            //--隐藏技能效果 和 抽奖状态
            for (int i = 0; i < 4; i++)
            {
                if (m_effSkill[i].gameObject.activeSelf)
                {
                    if (!m_effSkill[i].GetComponent<Animation>().isPlaying)
                    {
                        m_effSkill[i].gameObject.SetActive(false);
                    }
                }
                // A lottery effect is hidden only after leaving lottery and once its exit
                // animation has stopped playing.
                if (!m_bIsInLottery[i])
                {
                    if (!m_eff_lottery[i].GetComponent<Animation>().isPlaying)
                    {
                        m_eff_lottery[i].SetActive(false);
                    }
                }
            }

            //设置玩家信息界面隐藏开关
            bool bIsAnyPlayerInfoPanelShowing = false; //任一玩家信息界面的开关
            for (int i = 0; i < PlayerInfoPanelArr.Length; i++)
            {
                if (PlayerInfoPanelArr[i].activeSelf)
                {
                    bIsAnyPlayerInfoPanelShowing = true;
                    break;
                }
            }
            //--判断玩家信息是否隐藏
            if (bIsAnyPlayerInfoPanelShowing || operate_button_obj.activeSelf)
            {
                if (Input.GetMouseButton(0))
                {
                    //避免点击玩家信息界面引起的玩家信息界面自动隐藏
                    if (BY_GameContain.Instance().m_uiCamera != null)
                    {
                        RaycastHit hit; //鼠标点击的碰撞对象
                        Ray uiRay = BY_GameContain.Instance().m_uiCamera.ScreenPointToRay(Input.mousePosition);
                        if (Physics.Raycast(uiRay, out hit))
                        {
                            //判断是否点击炮塔
                            for (int i = 0; i < 4; ++i)
                            {
                                if (hit.collider.gameObject == m_weizhi[i].gameObject)
                                {
                                    return;
                                }
                            }
                            //判断是否点击技能按钮
                            if (hit.collider.gameObject == changeGun_btn.gameObject ||
                                        hit.collider.gameObject == chat_btn.gameObject ||
                                        hit.collider.gameObject == shootAuto_btn.gameObject ||
                                        hit.collider.gameObject == horn_btn.gameObject)
                            {
                                return;
                            }
                            //判断是否点击炮塔信息界面
                            for (int i = 0; i < PlayerInfoPanelArr.Length; i++)
                            {
                                UISprite infoSpr = PlayerInfoPanelArr[i].transform.FindChild("playerInfo_spr").GetComponent<UISprite>();
                                if (hit.collider.gameObject == infoSpr.gameObject)
                                {
                                    return;
                                }
                            }
                        }
                    }

                    // Any other click, or no UI camera, closes the popups and toggles the operate
                    // buttons shut.
                    CloseDetailSprite();
                    if (operate_button_obj.activeSelf)
                    {
                        HandleClickGun();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the info popup of whichever seated player occupies the given display position;
        /// nothing happens until the local player has sat down with a valid seat.
        /// </summary>
        private void HandleSelectPlayer(int iDisplayPos)
        {
            BY_GameTableItem tmpGameTable = GDUtil.tableItem as BY_GameTableItem;
            BY_GamePlayerNode tmpPlay = GDUtil.myPlay as BY_GamePlayerNode;

            if (!tmpPlay.m_bAlreadySitedown || tmpPlay.m_iDisplayPos < 0)
            {
                return;
            }

            for (int i = 0; i < tmpGameTable.m_ArrSPlayers.Length; ++i)
            {
                BY_GamePlayerNode tmpDisplayPlay = tmpGameTable.m_ArrSPlayers[i] as BY_GamePlayerNode;

                // Empty entries and entries with user ID 0 are skipped; the matching player's
                // table index is passed on.
                if (tmpDisplayPlay == null || tmpDisplayPlay.m_iUserID == 0 || tmpDisplayPlay.m_iDisplayPos != iDisplayPos)
                {
                    continue;
                }

                ShowPlayerInfo(i);

                break;
            }
        }
        private void ChangeGun()
        {
            BY_GamePlayerNode tmpMy = GDUtil.myPlay as BY_GamePlayerNode;

            // Gun changes are blocked with a tip while any of these gun status keys is present.
            if (tmpMy.m_dicLogicGunStatus.ContainsKey(2) ||
                tmpMy.m_dicLogicGunStatus.ContainsKey(4) ||
                tmpMy.m_dicLogicGunStatus.ContainsKey((int)BY_ShotProp.PropType.Type_Turret_Missile) ||
                tmpMy.m_dicLogicGunStatus.ContainsKey((int)BY_ShotProp.PropType.Type_Turret_Missile_Speedy))
            {
                BY_UIMediator.Instance.m_tipsPanel.DisplayMainTips(TextLib.GetText("alert_245"));
            }
            else
            {
                UIManager.OpenUI("5006", true, 0.0f);
            }
        }

        //-------------------加减注
        private void HandleChangeBet(bool bIsAddBet)
        {
            BY_GamePlayerNode tmpPlay = GDUtil.myPlay as BY_GamePlayerNode;
            BY_GameGlobalParam tmpgGdGloabl = GDUtil.globalParams as BY_GameGlobalParam;
            BY_GameTableItem gametable = (GDUtil.tableItem as BY_GameTableItem);

            // Milliseconds (ticks divided by 10000); clicks within 300 ms of the last accepted
            // one, or while a bet request is pending, are ignored.
            long currTime = System.DateTime.UtcNow.Ticks / 10000;
            //控制疯狂点击
            if (currTime - tmpPlay.m_lastChangeBetTime < 300
                || tmpPlay.m_bAlreadyChangeBetReq)
            {            
                return;
            }
            if (tmpgGdGloabl.m_bIsFastMatchRoom)
            {
                InsideMsgUtil.SendInsideMsg("tipsShow", TextLib.GetText("alert_236"), tmpgGdGloabl.m_strFishChildKey);
                return;
            }
            if (m_bIsInMatchRoom)
            {
                InsideMsgUtil.SendInsideMsg("tipsShow", TextLib.GetText("alert_237"), tmpgGdGloabl.m_strFishChildKey);
                return;
            }
            // Only clicks that pass the room checks reset the throttle time.
            tmpPlay.m_lastChangeBetTime = currTime;

            uint iNewBetGold;
            if (bIsAddBet)
            {
                iNewBetGold = tmpPlay.GetNextMultiplyPower(tmpPlay.m_iCurBetValue);
            }
            else
            {
                iNewBetGold = tmpPlay.GetBeforeMultiplyPower(tmpPlay.m_iCurBetValue);
            }
            // A step above the unlocked maximum is never requested: with lock in use a tip shows;
            // if the bet already exceeds the maximum it drops to the minimum; otherwise the higher
            // bet is only shown locally, which OnChangeBet marks with the lock icon.
            if (tmpPlay.m_iCurMaxBetValue < (int)iNewBetGold)
            {
                if (tmpPlay.bUsingLock())
                {
                    InsideMsgUtil.SendInsideMsg("tipsShow", TextLib.GetText("alert_238"), tmpgGdGloabl.m_strFishChildKey);
                }
                else
                {
                    if (tmpPlay.m_iCurBetValue > tmpPlay.m_iCurMaxBetValue)
                    {
                        tmpPlay.ChangeMinBet();
                    }
                    else
                    {
                        tmpPlay.ChangeSelfBetShow((int)iNewBetGold);
                    }
                }
            }
            else
            {
                // Within the maximum the new bet goes to the server and the display follows on
                // OnChangeBet.
                tmpPlay.ChangeBetReq(iNewBetGold);
            }
        }

        //-------------------破产救济
        public void HandleJiuJi()
        {
            BY_GamePlayerNode tmpPlay = GDUtil.myPlay as BY_GamePlayerNode;
            BY_GameGlobalParam tmpGdGloabl = GDUtil.globalParams as BY_GameGlobalParam;
            //已经领取币数已达到上限
            if (tmpPlay.m_iCanReliefCount <= 0)
            {
                OpenPayGoldUI();
                return;
            }
            // Presses during the countdown, or after gold has returned, send nothing.
            if (m_reliefTimeCountDown > 0 || tmpPlay.m_iCurGlodNum > 0)
            {
                return;
            }

            ReliefReq tmpReq = new ReliefReq();
            // The request carries the local table seat as a byte.
            tmpReq.cPos = (byte)tmpPlay.m_iTableNumExtra;

            DispatcherUtil.SendMsg(ActionCode.ReliefReq, tmpReq, tmpGdGloabl.m_strFishChildKey);
        }

        private void OpenPayGoldUI()
        {
            isBackToLobbyFormJiujijing = true;

            UIManager.OpenUI("101", null);
        }

        //设置指定位置座位显示与否
        private void ShowWeiZhi(int iPos, bool bIsShow)
        {
            if (iPos < 0 || iPos > 4)
            {
                return;
            }

            //试玩房间不显示座位
            if ((GDUtil.globalParams as BY_GameGlobalParam).m_iRoomType == BY_GlobalData.SERVER_ROOM_TYPE.ROOM_TIYAN)
            {
                bIsShow = false;
            }

            m_weizhi[iPos].enabled = bIsShow;
            m_bg[iPos].enabled = bIsShow;

            //强制更新
            m_weizhi[iPos].depth += 1;
            m_weizhi[iPos].depth -= 1;

            // A seat shown as empty also hides the info popup clone at the same index.
            if (bIsShow)
            {
                this.PlayerInfoPanelArr[iPos].SetActive(false);
            }
        }
        //检查座位显示状态
        private void CheckWeiZhi()
        {
            BY_GamePlayerNode tmpPlay = null;
            for (int i = 0; i < 4; i++)
            {
                ShowWeiZhi(i, true);
            }
            for (int i = 0; i < 4; i++)
            {
                tmpPlay = GDUtil.tableItem.m_ArrSPlayers[i] as BY_GamePlayerNode;
                if (tmpPlay != null)
                {
                    ShowWeiZhi(tmpPlay.m_iDisplayPos, false);
                }
            }
        }

        /// <summary>
        /// Plays the relief reward through an idle pooled prop record, flying from the relief
        /// button with bet 1 and tagged as bankruptcy relief, then drops the bet to the minimum.
        /// </summary>
        public void OnGetJiuJi(int iAddGoldNum, int iDisplayPos)
        {
            PropGeneralInfo info = null;
            info = BY_GameContain.Instance().GetIdlePropGeneral();
            info.iPos = GDUtil.myPlay.m_iTableNumExtra;
            info.position = jiuJiBtn.transform.localPosition;
            info.iPropId = 0;
            info.iPropNum = iAddGoldNum;
            info.iShotId = 500;
            info.iClickId = -1;
            info.m_bDisplayGoldNum = false;
            info.m_bFountain = false;
            info.iBetValue = 1;
            info.m_iExtraData = BY_GlobalData.ADD_GOLD_TYPE.BANKRUPT_RELIEF;
            BY_GameContain.Instance().AddPropGeneralInfo(info);

            (GDUtil.myPlay as BY_GamePlayerNode).ChangeMinBet();
        }

        //----------点击玩家信息界面和技能按钮

        private void ShowPlayerInfo(int iPos)
        {
            GameObject currShowGO = PlayerInfoPanelArr[iPos];

            UISprite spr = currShowGO.transform.FindChild("playerInfo_spr").GetComponent<UISprite>();
            UILabel lab_vipLv = currShowGO.transform.FindChild("tf_info/spr_vip_bg/lab_vip").GetComponent<UILabel>();
            UITexture tex_head = currShowGO.transform.FindChild("tf_info/head_sprBg/head_tex").GetComponent<UITexture>();
            UILabel lab_name = currShowGO.transform.FindChild("tf_info/lab_name").GetComponent<UILabel>();
            UILabel lab_exp = currShowGO.transform.FindChild("tf_info/lab_rolelv").GetComponent<UILabel>();
            UILabel lab_maxbet = currShowGO.transform.FindChild("tf_info/lab_paolv").GetComponent<UILabel>();

            BY_GamePlayerNode tmpPlay = GDUtil.tableItem.m_ArrSPlayers[iPos] as BY_GamePlayerNode;

            // Re-clicking the seat whose popup is already showing does nothing.
            if (tmpPlay == null || currShowGO.activeSelf && m_iCurDisPlayInfoPos == tmpPlay.m_iDisplayPos)
                return;
                                    
            m_iCurDisPlayInfoPos = tmpPlay.m_iDisplayPos;

            BY_GamePlayerNode tmpMyPlay = GDUtil.myPlay as BY_GamePlayerNode;


            if (tmpMyPlay.m_iDisplayPos != tmpPlay.m_iDisplayPos)
            {
                //操作完任意玩家信息界面后，隐藏新手提示
                ShowArrowTip();
            }


            // A second nickname is shown as is, and the local player's own name is shown in full;
            // other names are masked.
            string currNickName = string.Empty;
            if (tmpPlay.m_strNickName2.Length > 0)     //优先显示网站上的昵称，则不加密
            {
                currNickName = tmpPlay.m_strNickName2;
            }
            else if (tmpMyPlay.m_iDisplayPos == tmpPlay.m_iDisplayPos)
            {
                currNickName = tmpPlay.m_strNickName;
            }
            else
            {
                //去除昵称里面可能存在的转义字符 "\0"
                char[] nickArr = tmpPlay.m_strNickName.ToCharArray();
                List<char> newNickArr = new List<char>();
                for (int i = 0; i < nickArr.Length; i++)
                {
                    if (nickArr[i] == ' ' || nickArr[i] == '\0')
                    {
                        continue;
                    }
                    else
                    {
                        newNickArr.Add(nickArr[i]);
                    }
                }

                tmpPlay.m_strNickName = new string(newNickArr.ToArray());
                int iNickNameLength = tmpPlay.m_strNickName.Length;
                if (iNickNameLength >= 2)
                {
                    currNickName = tmpPlay.m_strNickName.Substring(0, 2) + "**" + tmpPlay.m_strNickName.Substring(iNickNameLength - 2, 2);
                }
                else
                {
                    currNickName = tmpPlay.m_strNickName + "**";
                }
            }
            lab_name.text = currNickName;
            GameTools.SetLabText_LimitW(lab_name, 154f, 138f);



            lab_exp.text = TextLib.GetText("alert_467", tmpPlay.m_iCurExpLevel);
            lab_maxbet.text = TextLib.GetText("alert_468", tmpPlay.m_iCurMaxBetValue);

            FriendManage.DownloadFriendHead(tmpPlay.headIconUrl, null, tex_head);

            if (tmpPlay.m_iVipLev > 0)
            {
                lab_vipLv.transform.parent.gameObject.SetActive(true);
                lab_vipLv.text = tmpPlay.m_iVipLev.ToString();
            }
            else
            {
                lab_vipLv.transform.parent.gameObject.SetActive(false);
            }

            Vector3 tmpPos = m_weizhi[tmpPlay.m_iDisplayPos].transform.localPosition;
            // Seats below the centre get the popup 160 up and 10 left; seats above get it 160 down
            // and 10 left, with the background flipped vertically and the text block moved to y =
            // -20.
            if (tmpPos.y < 0)
            {
                tmpPos += new Vector3(-10f, 160f, 0);
            }
            else
            {
                tmpPos -= new Vector3(10f, 160f, 0);
                lab_name.transform.parent.localPosition = new Vector3(0f, -20f, 0);
                spr.transform.localScale = new Vector3(1, -1, 1);
            }
            currShowGO.transform.localPosition = tmpPos;
            currShowGO.gameObject.SetActive(true);

            // All four tweens restart forward and lose their receiver, so a fade-out callback set
            // by CloseDetailSprite cannot hide the popup just shown.
            for (int i = 0; i < m_playerInfoAlphaArr.Length; i++)
            {
                m_playerInfoAlphaArr[i].eventReceiver = null;   //防止上个效果遗留的eventReceiver
                m_playerInfoAlphaArr[i].PlayForward();
                m_playerInfoAlphaArr[i].ResetToBeginning();
                m_playerInfoAlphaArr[i].PlayForward();
            }
        }

        //显示技能详细说明
        private void ShowSkillDes(int iSkillType, bool bIsShow)
        {
        }

        //--显示玩家技能标签图标
        public void ShowSkillLab(int iSkillType, int iPos)
        {
            BY_GamePlayerNode tmpPlay = GDUtil.tableItem.m_ArrSPlayers[iPos] as BY_GamePlayerNode;
            if (tmpPlay == null)
            {
                return;
            }
            String path = string.Empty;
            switch (iSkillType)
            {
                case 106:
                    path = "qp_effect_skillkb1";
                    break;
                case 107:
                    path = "qp_effect_skillkb2";
                    break;
                case 309:
                    path = "qp_effect_skillbd";
                    break;
                // Type 364 shows the skill effect on the player's display seat and plays its
                // animation; Update hides it once the animation stops.
                case 364:
                    path = "qp_effect_skillbd";
                    int tmpIndex = tmpPlay.m_iDisplayPos;
                    m_effSkill[tmpIndex].gameObject.SetActive(true);
                    GameTools.SetPicUISprite(m_effSkill[tmpIndex], path);
                    m_effSkill[tmpIndex].GetComponent<Animation>().Play();
                    return;
            }
        }

        /// <summary>
        /// Refreshes the score plate of the seat that last changed its bet, then shows the lock
        /// icon when the local bet is above the unlocked maximum.
        /// </summary>
        public void OnChangeBet()
        {
            BY_GameTableItem gameTable = GDUtil.tableItem as BY_GameTableItem;
            BY_GamePlayerNode tmpPlay = gameTable.m_ArrSPlayers[gameTable.m_lastChangeBetPos] as BY_GamePlayerNode;
            SetGunScore(tmpPlay.m_iDisplayPos, tmpPlay.m_iCurBetValue);

            BY_GamePlayerNode tmpPlay2 = GDUtil.myPlay as BY_GamePlayerNode;
            if (tmpPlay2.m_iCurBetValue <= tmpPlay2.m_iCurMaxBetValue)
            {
                lock_spr.gameObject.SetActive(false);
                return;
            }
            // Display positions 0 and 2 use the left lock anchor, 1 and 3 the right, matching
            // AdjustBtn.
            if (tmpPlay2.m_iDisplayPos == 0 || tmpPlay2.m_iDisplayPos == 2)
            {
                lock_spr.transform.localPosition = m_vLockSpr[0];
            }
            else
            {
                lock_spr.transform.localPosition = m_vLockSpr[1];
            }
            lock_spr.gameObject.SetActive(true);
        }

        //设置炮塔上的分数
        private void SetGunScore(int iDisPos, int iBet)
        {
            m_gunScoreLab[iDisPos].text = iBet.ToString();
            Vector3 pos = m_gunScoreLab[iDisPos].transform.localPosition;
            // Scores starting with '1' sit at x = -6 and all others at -4, e.g. 100 uses -6 and
            // 250 uses -4.
            if (m_gunScoreLab[iDisPos].text[0] == '1')
            {
                pos.x = -6;
            }
            else
            {
                pos.x = -4;
            }
            m_gunScoreLab[iDisPos].transform.localPosition = pos;
        }

        //----------抽奖后台

        public void SetLotteryStatus(int cPos, bool bIsInLottery)
        {
            int tmpPos = this.m_playerDisPos[cPos];
            if ((GDUtil.myPlay as BY_GamePlayerNode).m_iTableNumExtra == cPos
                || tmpPos < 0 || m_eff_lottery[tmpPos].activeSelf == bIsInLottery)
            {
                return;
            }
            if (bIsInLottery)
            {
                m_eff_lottery[tmpPos].SetActive(true);
                m_eff_lottery[tmpPos].GetComponent<Animation>().Play("eff_choujiang_birth");
            }
            else
            {
                // Leaving plays the exit animation only; Update deactivates the effect when it
                // stops, and until then a repeated leave call returns early because the effect is
                // still active.
                m_eff_lottery[tmpPos].GetComponent<Animation>().Play("eff_choujiang_exit");
            }
            m_bIsInLottery[tmpPos] = bIsInLottery;
        }

        //----------聊天
        public void ShowChat(int cPos, string szContent)
        {
            if (m_playerDisPos[cPos] < 0 || szContent == null)
            {
                return;
            }

            int tmpPos = m_playerDisPos[cPos];
            // Text after the first '\0' is cut off when that character is not at index 0.
            int index = szContent.IndexOf('\0');
            if (index > 0)
            {
                szContent = szContent.Remove(szContent.IndexOf('\0') + 1);
            }
            m_chatLab[tmpPos].text = szContent;

            // The bubble is 40 units wider than the label's printed text.
            this.m_chatSpr[tmpPos].width = (int)this.m_chatLab[tmpPos].printedSize.x + 40;

            this.m_chatSpr[tmpPos].gameObject.SetActive(true);
            this.m_iChatShowTime[tmpPos] = 0; //重置聊天框已经显示的时间
        }

        //------------------喇叭
        public void RestCDTime()
        {
            m_iHornCD = 0;
            horn_mask_spr.gameObject.SetActive(true);
            horn_mask_spr.fillAmount = 1;
            this.horn_btn_collider.enabled = false;
            this.CancelInvoke("UpdateCD");
            this.InvokeRepeating("UpdateCD", 0.05f, 0.05f);
        }
        private void UpdateCD()
        {
            m_iHornCD += 1;

            // 400 ticks of 0.05 s make 20 s; after 100 ticks the mask fill is 1 - 100/400 = 0.75.
            if (m_iHornCD < 400)
            {
                horn_mask_spr.fillAmount = 1 - m_iHornCD * 1f / 400;
            }
            else
            {
                horn_mask_spr.gameObject.SetActive(false);
                this.horn_btn_collider.enabled = true;
                this.CancelInvoke("UpdateCD");
            }
        }

        /// <summary>
        /// Shows the lock-fish alert while any of the local player's wait-for-target flags is set.
        /// </summary>
        public void AlertGun_AtLockFish()
        {
            bool display = false;
            if (player == null)
            { player = GDUtil.myPlay as BY_GamePlayerNode; }
            for (int i = 0; i < player.isWaitClickLockFishArr.Length; i++)
            {
                if (player.isWaitClickLockFishArr[i])
                { display = true; break; }
            }
            tm_AlertGun.SetActive(display);
        }

        /// <summary>
        /// Tells whether a prop item's cooldown is paused while the player still has to pick lock
        /// targets; always false for players other than the local one.
        /// </summary>
        public bool IsPausePropCdTime(int index_PropOpItem, BY_GamePlayerNode playerNode = null)
        {
            if (player == null)
            {
                player = GDUtil.myPlay as BY_GamePlayerNode;
            }
            if (playerNode != null && playerNode != player)
            {
                return false;
            }

            int isWaitClickLockFishCount = 0;   //等待用户 点击锁定目标 的次数
            for (int i = 0; i < player.isWaitClickLockFishArr.Length; i++)
            {
                if (player.isWaitClickLockFishArr[i])
                { isWaitClickLockFishCount++; }
            }

            // Items 0 and 3 pause with key 2 and two pending picks, key 4 and three, or key 6 or
            // either missile type and one; item 4 only with the first two cases.
            if (index_PropOpItem == 0 || index_PropOpItem == 3) //自瞄
            {
                if (player.m_dicLogicGunStatus.ContainsKey(2) && isWaitClickLockFishCount == 2)
                { return true; }

                if (player.m_dicLogicGunStatus.ContainsKey(4) && isWaitClickLockFishCount == 3)
                { return true; }

                if (player.m_dicLogicGunStatus.ContainsKey(6) ||
                    player.m_dicLogicGunStatus.ContainsKey((int)BY_ShotProp.PropType.Type_Turret_Missile) ||
                    player.m_dicLogicGunStatus.ContainsKey((int)BY_ShotProp.PropType.Type_Turret_Missile_Speedy))
                {
                    if (isWaitClickLockFishCount == 1) //正在等待用户 点击锁定目标
                    { return true; }
                }
            }
            else if (index_PropOpItem == 4) //锁定
            {
                if (player.m_dicLogicGunStatus.ContainsKey(2) && isWaitClickLockFishCount == 2)
                { return true; }
                if (player.m_dicLogicGunStatus.ContainsKey(4) && isWaitClickLockFishCount == 3)
                { return true; }
            }
            return false;
        }
        #region lib
        /// <summary>
        /// When isReadFromLib is false nothing changes; otherwise sprites and the alert text are
        /// replaced with library assets, finding the arrow's text texture by path if it was not
        /// assigned.
        /// </summary>
        void LabReadMoreFormLib()
        {
            if (!isReadFromLib)
            { return; }

            GameTools.SetPicUISprite(shootAuto_spr, "autofire", true);

            GameTools.SetPicUISprite(pochan_spr_0, "qp_fight_bankrupt", true);
            GameTools.SetPicUISprite(pochan_spr_1, "qp_fight_bankrupt", true);
            GameTools.SetPicUISprite(pochan_spr_2, "qp_fight_bankrupt", true);
            GameTools.SetPicUISprite(pochan_spr_3, "qp_fight_bankrupt", true);

            GameTools.SetPicUISprite(spr_hp_operate_libpic, "by_fight_function_change", true);
            GameTools.SetPicUISprite(spr_lt_operate_libpic, "by_fight_function_talk", true);
            GameTools.SetPicUISprite(spr_horn_operate_libpic, "by_fight_function_speak", true);
            GameTools.SetPicUISprite(spr_zdkp_operate_libpic, "by_fight_function_auto", true);

            lab_alertGun_libtext.text = TextLib.GetText("alert_412");

            GameTools.SetPicUISprite(choujiangzhong_zi_0_libpic, "dz_ui_26", true);
            GameTools.SetPicUISprite(choujiangzhong_zi_1_libpic, "dz_ui_26", true);
            GameTools.SetPicUISprite(choujiangzhong_zi_2_libpic, "dz_ui_26", true);
            GameTools.SetPicUISprite(choujiangzhong_zi_3_libpic, "dz_ui_26", true);

            if (arrow_spr_zi == null)
            { arrow_spr_zi = arrow_spr.transform.FindChild("weizhi_myself/zi").GetComponent<UITexture>(); }
            GameTools.SetPicUITexture(arrow_spr_zi, "weizhi_2", true);
        }
        #endregion
    }
}
