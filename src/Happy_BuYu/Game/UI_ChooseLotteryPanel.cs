// 抽奖面板

using UnityEngine;

using Happy_BuYu.GlobalVO;
using PokerCommon.Util;
using PokerCommon.Music;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Runs a six-card free lottery. ShowUI wires up the card nodes and shows the six awards face
    /// up. A confirm press, or the 9-second countdown running out, flips the cards over one by one,
    /// plays a shuffle and lets the player pick a card. The pick goes to the player node through
    /// ChooseLotteryAward, and the panel waits in WAIT_AWARD until ShowChoice gets the award slot,
    /// rearranges refer so the picked card holds that award and turns it face up. Timed Invoke
    /// steps then fade the other cards, grant the award through the player node and prop queue, and
    /// destroy the UI, with m_CurStatus carrying the step across callbacks.
    /// </summary>
    public class UI_ChooseLotteryPanel : Happy_BuYu.UITool.BY_BasePanel
    {
        private const string TAG = "UI_ChooseLotteryPanel ";    // log前缀

        /// <summary>
        /// Static handle to the panel, set in Awake and reset to null in DestroyUI.
        /// </summary>
        public static UI_ChooseLotteryPanel self = null;

        /// <summary>
        /// Steps of one draw in the order they are reached: ShowPanel sets WAIT_BEGAN,
        /// TurnBackCards sets BEGAN_SHUFFLE, StopXiPai sets WAIT_CHOOSE, a card click sets
        /// WAIT_AWARD, TurnFrontCards sets WAIT_OVER and a later click sets OVER.
        /// </summary>
        private enum LotteryStatus
        {
            WAIT_BEGAN,
            BEGAN_SHUFFLE,
            WAIT_CHOOSE,
            WAIT_AWARD,
            WAIT_OVER,
            OVER,
        };

        private LotteryStatus m_CurStatus;                    // 当前状态

        public UIButton confirm_btn;                    // 确定按钮
        public UILabel lab_confirm;                     // 确定按钮文字

        /// <summary>
        /// Per-card widgets filled by Init; the index is the card slot 0-5, not the award slot.
        /// </summary>
        private UISprite[] m_awardSprs = new UISprite[6];
        private UILabel[] m_awardLabs = new UILabel[6];
        private UILabel[] m_awardWenziLabs = new UILabel[6];    // 奖品名字
        public UITexture[] m_gunBaseTexs = new UITexture[6];
		public UISprite time_count_spr;                 // 时间倒计时精灵
		public UISprite[] m_awardMaskSprs = new UISprite[6];
		public UISprite lottery_spr;                    // 免费抽奖标题精灵
		public UITexture mask_spr;                       // 遮罩

        private UnityEngine.Animation m_aniShuffle;
		private GameObject eff_xipai;                   // 洗牌动画
        private GameObject[] m_pai = new GameObject[6];
        private GameObject[] eff_zhipai_xuanze = new GameObject[6];
		private GameObject eff_zhipai_fankai;           // 翻牌后的特效
        private Animation[] m_aniCardTurnAround = new Animation[6];       // 翻牌动画
        /// <summary>
        /// Progress counter for TurnBackCards: 0-5 are cards still to flip, 6 is the pause step,
        /// and 7 starts the shuffle.
        /// </summary>
        private int m_iCurTurnCardNum;

        /// <summary>
        /// Stays -1 until a card is clicked in WAIT_CHOOSE. ShowChoice refuses to run while it is
        /// negative, and later steps use it as an index into the card arrays.
        /// </summary>
        private int m_iChooseCardNum = -1;                    // 选定的牌
        /// <summary>
        /// Award IDs and counts in the order passed to ShowPanel; after ShowChoice they are reached
        /// through refer.
        /// </summary>
        private int[] m_awardID = new int[6];
        private int[] m_awardNum = new int[6];
        /// <summary>
        /// Width and height of each award sprite as laid out, captured in Init and reapplied after
        /// a non-box icon is swapped in.
        /// </summary>
        private Vector2[] m_awardScale = new Vector2[6];
        /// <summary>
        /// Maps card slot to award slot. It starts as the identity and only ShowChoice permutes it,
        /// so a later draw starts from the previous permutation.
        /// </summary>
        private int[] refer = { 0, 1, 2, 3, 4, 5 };
        /// <summary>
        /// Local positions of the pai_N parents, read in Init and restored in ShowPanel.
        /// </summary>
        private Vector3[] m_vOriginalCardPos = new Vector3[6];  // 牌初始位置
        private Vector3 m_vChooseCardPos;
        /// <summary>
        /// Seconds left; BeginCountDown resets it to 9 before each run.
        /// </summary>
        private int m_iTimeCountDown = 10;              // 时间倒计时

        /// <summary>
        /// Counts shuffle sound plays so PlayShuffleMusic can stop itself after 8.
        /// </summary>
        private int m_iPlayShuffleMusicNum;             // 播放洗牌声音的次数
        /// <summary>
        /// Parent of the chosen card. TurnFrontCards stores it and LotteryFinish reactivates it, so
        /// LotteryFinish relies on TurnFrontCards having run.
        /// </summary>
        private GameObject selectObj;
        /// <summary>
        /// Delay component of each card, disabled together by SetWaitFinish.
        /// </summary>
        private Delay[] m_delayArr = new Delay[6];
        public UI_ChooseLotteryPanel()
            :
            base()
        {
        }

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
            // Clears the static handle so it does not keep pointing at a destroyed panel.
            self = null;
        }

        public override void ShowUI(System.Object objEx)
        {
            base.ShowUI(objEx);

            // Init must run before ShowPanel, because ShowPanel writes into the card, sprite and
            // label arrays that Init fills.
            Init();

            if (null != objEx)
            {
                // objEx is read as an object array: a ushort[] of award IDs, then a uint[] of
                // counts, each with at least six entries. If objEx is null or has fewer than two
                // entries, the panel opens without awards being set or the countdown started.
                object[] arrParam = (object[])objEx;

                if(arrParam.Length>1)
                {
                    ushort[] usAwardID = (ushort[])arrParam[0];
                    uint[] uiAwardNum = (uint[])arrParam[1];

                    ShowPanel(usAwardID,uiAwardNum);
                }
            }

            gameObject.SetActive(true);
        }

        public void Init()
        {
            lottery_spr.gameObject.SetActive(true);
            mask_spr.gameObject.SetActive(true);
            GameTools.SetPicUISprite(lottery_spr, "by_fight__mfcj_title", false);




            // Every lookup below is relative to pai_all. Each card is found as pai_1 to pai_6,
            // with a child pai holding the award widgets.
            GameObject goPaiGroup = PokerUtil.TransforUtil.GetBone("pai_all", transform).gameObject;
            if (null == goPaiGroup)
            {
                Debug.LogError("get no pai_group!");
                return;
            }

            // The shuffle clip on pai_all stays disabled and non-automatic until TurnBackCards
            // starts it.
            m_aniShuffle = goPaiGroup.GetComponent<UnityEngine.Animation>();
            m_aniShuffle.enabled = false;
            m_aniShuffle.playAutomatically = false;
            eff_xipai = PokerUtil.TransforUtil.GetBone("eff_xipai", goPaiGroup.transform).gameObject;
            eff_xipai.gameObject.SetActive(false);

            // 特效指派翻开
            eff_zhipai_fankai = PokerUtil.TransforUtil.GetBone("eff_zhipai_fankai", goPaiGroup.transform).gameObject;
            eff_zhipai_fankai.gameObject.SetActive(false);

			time_count_spr.gameObject.SetActive(false);

            for (int i = 0; i < 6; i++)
            {
                // Card i lives under pai_(i+1), so slot 0 is pai_1.
                Transform trans = PokerUtil.TransforUtil.GetBone("pai_" + (i + 1).ToString(), goPaiGroup.transform);

                m_vOriginalCardPos[i] = trans.localPosition;
                // 牌节点
                 GameObject goPai = PokerUtil.TransforUtil.GetBone("pai", trans).gameObject;

                AddClick(goPai);


                // 特效指派选择
                eff_zhipai_xuanze[i] = PokerUtil.TransforUtil.GetBone("eff_zhipai_xuanze", trans).gameObject;
                eff_zhipai_xuanze[i].SetActive(false);

                // 牌

                m_pai[i] = goPai;
                m_aniCardTurnAround[i] = goPai.GetComponent<UnityEngine.Animation>();
                m_aniCardTurnAround[i].enabled = true;
                m_aniCardTurnAround[i].Play("eff_fanpai_chuxian");

                GameObject goAward = PokerUtil.TransforUtil.GetBone("Award", goPai.transform).gameObject;

                m_awardSprs[i] = PokerUtil.TransforUtil.GetBone("1", goAward.transform).gameObject.GetComponent<UISprite>();
                m_awardLabs[i] = PokerUtil.TransforUtil.GetBone("zi", goAward.transform).gameObject.GetComponent<UILabel>();
				m_awardMaskSprs[i] = PokerUtil.TransforUtil.GetBone("mask", goAward.transform).gameObject.GetComponent<UISprite>();
                m_gunBaseTexs[i] = PokerUtil.TransforUtil.GetBone("Texture", goAward.transform).gameObject.GetComponent<UITexture>();
                m_awardWenziLabs[i] = PokerUtil.TransforUtil.GetBone("wenzi", goAward.transform).gameObject.GetComponent<UILabel>();
                // The laid-out sprite size is recorded here so later icon swaps can restore it.
                m_awardScale[i] = new Vector2(m_awardSprs[i].width, m_awardSprs[i].height);
                m_delayArr[i] = goPai.GetComponent<Delay>();
            }
        }

        void SetWaitFinish()
        {
            // Turns off the Delay component on each card; OnClick calls it once the cards start
            // flipping back.
            for (int i = 0; i < m_delayArr.Length; i++)
            {
                m_delayArr[i].enabled = false;
            }
        }
  
        void ShowPanel(ushort[] usAwardID, uint[] uiAwardNum)
        {
            // Resets a draw: confirm is shown with its start text, cards become clickable, and the
            // state returns to WAIT_BEGAN.
            confirm_btn.gameObject.SetActive(true);

            SetPaiColiderEnable(true);

            m_CurStatus = LotteryStatus.WAIT_BEGAN;

            lab_confirm.text = TextLib.GetText("button_text_017");

            for (int i = 0; i < 6; i++)
            {
                // The position is set on the card's parent, the pai_N node, which undoes any
                // earlier move.
                m_pai[i].transform.parent.transform.localPosition = m_vOriginalCardPos[i];

                // Both arrays must hold at least six entries. Card i first shows award i directly,
                // without going through refer.
                m_awardID[i] = usAwardID[i];
                m_awardNum[i] = (int)uiAwardNum[i];

                // Gun bases show a texture loaded by ID. Boxes use the goods icon with the box
                // flag. Other awards use the plain icon, resized back to the recorded size.
                if (bIsGunBase(m_awardID[i]))
                {
                    m_awardSprs[i].gameObject.SetActive(false);
                    m_gunBaseTexs[i].gameObject.SetActive(true);
                    m_gunBaseTexs[i].mainTexture = (Texture)AssetUtil.GetAsset(0, "Common/texture/gunBg_" + m_awardID[i]);
                }
                else if (bIsBox(m_awardID[i]))
                {
                    m_awardSprs[i].gameObject.SetActive(true);

                    GameTools.SetGoodsIconUISprite(m_awardSprs[i], m_awardID[i], true);
                    m_gunBaseTexs[i].gameObject.SetActive(false);
                }
                else
                {
                    m_awardSprs[i].gameObject.SetActive(true);

                    GameTools.SetGoodsIconUISprite(m_awardSprs[i], m_awardID[i], false);
                    m_awardSprs[i].SetDimensions((int)m_awardScale[i].x, (int)m_awardScale[i].y);
                    m_gunBaseTexs[i].gameObject.SetActive(false);
                }

                m_awardLabs[i].text = uiAwardNum[i].ToString();

                // ID 0 has no prop description and uses a fixed text entry; AddLotteryAward treats
                // ID 0 as gold.
                if (0 == m_awardID[i])
                {
                    m_awardWenziLabs[i].text = TextLib.GetText("item_name_0");
                }
                else
                {
                    // 奖品名字
                    PropDescription des = BY_PropManage.GetPropDes(m_awardID[i]);
                    m_awardWenziLabs[i].text = des.GetPropName();
                }
				m_awardMaskSprs[i].gameObject.SetActive (false);

                Animation aniSpr = m_aniCardTurnAround[i];

                aniSpr.clip = aniSpr.GetClip("eff_fanpai_chuxian");

                // 送机制有问题，所以先stop再重新播放
                aniSpr.Stop();
                aniSpr.Play();
            }

            BeginCountDown();
        }

        // 开始倒计时
        void BeginCountDown()
        {
            // Nine shows at once and TimeCount steps down each second: 8 at 1 s, 1 at 8 s, then 0
            // at 9 s calls TimeHandle.
            m_iTimeCountDown = 9;
			GameTools.SetPicUISprite(time_count_spr, "by_fight_bosscoming_bei_num_9", false);
            time_count_spr.gameObject.SetActive(true);

            // TimeCount is invoked by name, so renaming it would stop the countdown without any
            // compile error.
            InvokeRepeating("TimeCount", 1.0f, 1.0f);
        }

        // 停止倒计时
        void StopCountDown()
        {
            time_count_spr.gameObject.SetActive(false);

            CancelInvoke("TimeCount");
        }

        void TimeCount()
        {
            m_iTimeCountDown--;
            if (m_iTimeCountDown <= 0)
            {
                StopCountDown();

                TimeHandle();
            }
            else
            {
				GameTools.SetPicUISprite(time_count_spr, "by_fight_bosscoming_bei_num_" + m_iTimeCountDown, false);
            }
        }

        /// <summary>
        /// When the countdown expires, feeds OnClick the object a press would have sent for the
        /// current state; other states do nothing.
        /// </summary>
        void TimeHandle()
        {
            switch (m_CurStatus)
            {
                case LotteryStatus.WAIT_BEGAN:
                    {
                        OnClick(confirm_btn.gameObject);
                    }
                    break;
                case LotteryStatus.WAIT_CHOOSE:
                    {
                        // Integer Range excludes 7 and gives 0 to 6; % 6 folds 6 onto 0, so the
                        // index stays within the six cards.
                        int iChoose = UnityEngine.Random.Range(0, 7) % 6;

                        OnClick(m_pai[iChoose].gameObject);
                    }
                    break;
                case LotteryStatus.WAIT_OVER:
                    {
                        OnClick(confirm_btn.gameObject);
                    }
                    break;
                default:
                    break;
            }
        }

        void HidePanel()
        {
            gameObject.SetActive(false);
        }

        protected override void OnClick(GameObject go)
        {
            // Any click, even one that matches nothing, stops the countdown first.
            StopCountDown();

            // 找到所选中牌子
            int iChoose = -1;

            for (int i = 0; i < 6; i++)
            {
                if (go == m_pai[i])
                {
                    iChoose = i;
                    break;
                }
            }

            if (go == confirm_btn.gameObject)
            {
                iChoose = 10;
            }

            if (iChoose >= 0)
            {
                switch (m_CurStatus)
                {
                    case LotteryStatus.WAIT_BEGAN:
                        {
                            // Restarts TurnBackCards from the first card. The CancelInvoke ensures
                            // a repeated press leaves only one chain running.
                            m_iCurTurnCardNum = 0;

                            confirm_btn.gameObject.SetActive(false);

                            SetPaiColiderEnable(false);

                            CancelInvoke("TurnBackCards");
                            Invoke("TurnBackCards", 0.1f);
                            SetWaitFinish();
                        }
                        break;
                    case LotteryStatus.WAIT_OVER:
                        {
                            // OVER has no handler here; LotteryFinish, later in the timed chain,
                            // tears the panel down.
                            m_CurStatus = LotteryStatus.OVER;

                            confirm_btn.gameObject.SetActive(false);
                        }
                        break;
                    case LotteryStatus.WAIT_CHOOSE:
                        {
                            for (int i = 0; i < 6; i++)
                            {
                                // Only a card index can match. The confirm value 10 falls through
                                // but still clears the selection effects.
                                if (i == iChoose)
                                {
                                    m_iChooseCardNum = i;

                                    ((BY_GamePlayerNode)GDUtil.myPlay).ChooseLotteryAward(i);

                                    m_CurStatus = LotteryStatus.WAIT_AWARD;
                                }

                                eff_zhipai_xuanze[i].SetActive(false);
                            }

                            SetPaiColiderEnable(false);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        // 设置牌的响应
        void SetPaiColiderEnable(bool enable)
        {
            // Card clicks depend on these colliders, so this gates when cards respond.
            for (int i = 0; i < 6; i++)
            {
                m_pai[i].GetComponent<Collider>().enabled = enable;
            }
        }

        /// <summary>
        /// Grants the award on the chosen card. refer[m_iChooseCardNum] equals the award slot given
        /// to ShowChoice, so the ID and count come from that slot.
        /// </summary>
        void AddLotteryAward()
        {
            // 加钱
            GameObject go = m_pai[m_iChooseCardNum].transform.parent.gameObject;

            BY_GamePlayerNode myPlayNode = (BY_GamePlayerNode)GDUtil.myPlay;
            int iPropID = m_awardID[refer[m_iChooseCardNum]];
            int iPropNum = m_awardNum[refer[m_iChooseCardNum]];
            PropGeneralInfo propInfo = null;
            // ID 0 is gold. The amount is added to the player node, summed into m_iAddMoneyLottery
            // and, when positive, queued in m_queExtraAddMoney before a display prop is queued.
            if (iPropID == 0)
            {
                myPlayNode.AddGold(iPropNum);
                myPlayNode.m_iAddMoneyLottery += iPropNum;
                // UtcNow.Ticks / 10000 converts 100 ns ticks to milliseconds.
                myPlayNode.m_activeTime = System.DateTime.UtcNow.Ticks / 10000;
                // 加奖励金币加入队列
                if (iPropNum > 0)
                {
                    myPlayNode.m_queExtraAddMoney.Enqueue(iPropNum);
                }

                propInfo = BY_GameContain.Instance().GetIdlePropGeneral();
                propInfo.iPos = myPlayNode.m_iTableNumExtra;
                propInfo.position = go.transform.localPosition;
                propInfo.iPropId = 0;
                propInfo.iPropNum = iPropNum;
                propInfo.iBetValue = 1;
                propInfo.iShotId = 600;
                propInfo.m_bDisplayGoldNum = true;
                // Both branches set m_bFountain; only m_iExtraData differs, 0 above 30000 and 3
                // otherwise. So 30000 gives 3 and 30001 gives 0.
                if (iPropNum > 30000)
                {
                    propInfo.m_bFountain = true;
                    propInfo.m_iExtraData = 0;
                }
                else
                {
                    propInfo.m_bFountain = true;
                    propInfo.m_iExtraData = 3;

                }

                propInfo.iFishType = -1;

                BY_GameContain.Instance().AddPropGeneralInfo(propInfo);
            }
            else if (iPropID == 1)
            {
                propInfo = BY_GameContain.Instance().GetIdlePropGeneral();
                propInfo.iPos = myPlayNode.m_iTableNumExtra;
                propInfo.position = go.transform.localPosition;
                propInfo.iPropId = 1;
                propInfo.iPropNum = iPropNum;
                propInfo.iBetValue = 1;
                propInfo.iShotId = 600;
                propInfo.m_bFountain = true;
                propInfo.m_bDisplayGoldNum = true;
                propInfo.m_iExtraData = 0;
                propInfo.m_bIsDelayShow = false;
                propInfo.iFishType = -1;
                BY_GameContain.Instance().AddPropGeneralInfo(propInfo);
            }
            else
            {
                propInfo = BY_GameContain.Instance().GetIdlePropGeneral();
                propInfo.iPos = myPlayNode.m_iTableNumExtra;
                propInfo.position = go.transform.localPosition;
                propInfo.iPropId = iPropID;
                propInfo.iPropNum = iPropNum;
                propInfo.iBetValue = 1;
                propInfo.iShotId = 600;
                propInfo.m_bFountain = true;
                propInfo.m_bDisplayGoldNum = true;
                propInfo.m_iExtraData = 1;
                propInfo.m_bIsDelayShow = false;
                propInfo.iFishType = -1;
                BY_GameContain.Instance().AddPropGeneralInfo(propInfo);
            }

            eff_zhipai_fankai.gameObject.SetActive(false);
            // LotteryFinish runs 0.1 s later as the last step of the chain started by ShowChoice.
            Invoke("LotteryFinish", 0.1f);
        }

        // 抽奖结束
        public void LotteryFinish()
        {
            GameObject go = m_pai[m_iChooseCardNum].transform.parent.gameObject;
            go.transform.localPosition = m_vChooseCardPos;
            go.transform.localScale = new Vector3(1, 1, 1);
            eff_zhipai_fankai.SetActive(false);
            eff_xipai.gameObject.SetActive(false);
            m_aniShuffle.enabled = false;

            selectObj.SetActive(true);
            // Asks UIManager to destroy the UI registered as 139; if that is this panel, DestroyUI
            // clears self.
            Happy_BuYu.GlobalVO.UIManager.DestroyUI("139");
        }

        /// <summary>
        /// Flips the cards back one per call, chaining itself by Invoke. Slots 0-5 flip 0.1 s
        /// apart, the call at count 6 only adds a 0.4 s pause, and the next call starts the
        /// shuffle. From a press at 0 s: cards at 0.1-0.6 s, shuffle at 1.1 s, StopXiPai at 2.4 s.
        /// </summary>
        void TurnBackCards()
        {
            if (m_iCurTurnCardNum < 6)
            {
                Animation aniSpr = m_aniCardTurnAround[m_iCurTurnCardNum];
                aniSpr.clip = aniSpr.GetClip("eff_fanpai_1");

                // 重新播放，否则Animation会屏蔽这次播放
                aniSpr.Stop();
                m_aniCardTurnAround[m_iCurTurnCardNum].Play();

                m_iCurTurnCardNum++;

                CancelInvoke("TurnBackCards");
                Invoke("TurnBackCards", 0.1f);
            }
            else if (m_iCurTurnCardNum == 6)
            {
                m_iCurTurnCardNum++;

                CancelInvoke("TurnBackCards");

                Invoke("TurnBackCards", 0.4f);
            }
            else
            {
                // Stop before Play restarts the shuffle clip from the beginning, even if it ran
                // before.
                m_aniShuffle.enabled = true;
                m_aniShuffle.Stop();
                m_aniShuffle.Play();
                eff_xipai.gameObject.SetActive(true);

                m_CurStatus = LotteryStatus.BEGAN_SHUFFLE;

                m_iPlayShuffleMusicNum = 0;

                // Cancelling first keeps an earlier sound loop from doubling up.
                CancelInvoke("PlayShuffleMusic");

                // 循环播放声音
                InvokeRepeating("PlayShuffleMusic", 0.1f, 0.1f);

                CancelInvoke("StopXiPai");
                Invoke("StopXiPai", 1.3f);
            }
        }

        /// <summary>
        /// Plays the shuffle sound on each 0.1 s tick and cancels its own repeat after 8 plays,
        /// about 0.8 s.
        /// </summary>
        void PlayShuffleMusic()
        {
            m_iPlayShuffleMusicNum++;

            MusicManage.PlayMusicByNum("ls_movec", -1);

            if (m_iPlayShuffleMusicNum >= 8)
            {
                CancelInvoke("PlayShuffleMusic");
            }
        }

        void StopXiPai()
        {
            // Only ends a shuffle in progress; in any other state it logs and changes nothing.
            if (m_CurStatus != LotteryStatus.BEGAN_SHUFFLE)
            {
                Debug.Log("Status error!");
                return;
            }

            m_aniShuffle.Stop();

            for(int i=0;i<6;i++)
            {
                eff_zhipai_xuanze[i].SetActive(true ); 
            }

            // Cards become clickable only now, after the selection effects are on.
            m_CurStatus = LotteryStatus.WAIT_CHOOSE;
            SetPaiColiderEnable(true);
        }

        void TurnFrontCards()
        {
            // The single flip effect is moved under the chosen card and placed at its origin.
            eff_zhipai_fankai.transform.parent = m_pai[m_iChooseCardNum].transform;
            eff_zhipai_fankai.transform.localRotation = new Quaternion(0, 0, 0, 0);
            eff_zhipai_fankai.transform.localPosition = Vector3.zero;

            eff_zhipai_fankai.SetActive(true);


            confirm_btn.gameObject.SetActive(false);
            lab_confirm.text = TextLib.GetText("button_text_018");

            m_CurStatus = LotteryStatus.WAIT_OVER;

            // Colliders are enabled again, so a card click in WAIT_OVER reaches OnClick and sets
            // OVER.
            SetPaiColiderEnable(true);
            selectObj=m_pai[m_iChooseCardNum].transform.parent.gameObject ;
            // From here the chain is timed: Xiaoshi at 1.5 s, Xiaoshi02 at 2.7 s, AddLotteryAward
            // at 3.4 s and LotteryFinish at 3.5 s.
            Invoke("Xiaoshi", 1.5f);
        }

        void Xiaoshi()
        {
            // Masks every card except the chosen one and plays its xiaoshi clip.
            for (int i = 0; i < 6; i++)
            {
                if (i == m_iChooseCardNum)
                {
                    continue;
                }

				m_awardMaskSprs[i].gameObject.SetActive(true);
                Animation aniSpr = m_aniCardTurnAround[i];
                aniSpr.clip = aniSpr.GetClip("eff_fanpai_xiaoshi");

                // 重新播放，否则Animation会屏蔽这次播放
                aniSpr.Stop();
                aniSpr.Play();
            }

            Invoke("Xiaoshi02", 1.2f);
        }

        void Xiaoshi02()
        {
			// Enabling the TweenAlpha components starts the tweens set up on the title and mask
			// objects.
			lottery_spr.GetComponent<TweenAlpha>().enabled = true;
			mask_spr.GetComponent<TweenAlpha>().enabled = true;
            Invoke("AddLotteryAward", 0.7f);
        }


        /// <summary>
        /// Reveals award slot iAwardNum on the chosen card. Runs only in WAIT_AWARD with a card
        /// chosen; otherwise it logs and returns.
        /// </summary>
        public void ShowChoice(int iAwardNum)
        {
            if (m_iChooseCardNum < 0 || m_CurStatus != LotteryStatus.WAIT_AWARD)
            {
                Debug.LogError("Show Award Error,status or choose wrong!");
                return;
            }

            int i;

            // 随机位置，给6张牌的refer重新排序
            for (i = 0; i < 6; i++)
            {
                int iRand = Random.Range(0, 6);
                int temp = refer[i];
                refer[i] = refer[iRand];
                refer[iRand] = temp;
            }
			

            // The position now holding iAwardNum swaps with the chosen slot. Example: refer
            // {3,0,5,1,4,2}, chosen 1, iAwardNum 4: slot 4 takes 0 and slot 1 takes 4, giving
            // {3,4,5,1,0,2}. If iAwardNum is outside 0-5, nothing swaps.
            for (i = 0; i < 6; i++)
            {
                if (refer[i] == iAwardNum)
                {

                    // 和选中的交换次序
                    refer[i] = refer[m_iChooseCardNum];
                    refer[m_iChooseCardNum] = iAwardNum;
                    break;
                }
            }

            // Redraws every card face from its award slot through refer, using the same gun base,
            // box and plain icon rules as ShowPanel; sizes stay tied to the card slot.
            for (i = 0; i < 6; i++)
            {
                int iPropID = m_awardID[refer[i]];

                if (bIsGunBase(iPropID))
                {
                    m_awardSprs[i].gameObject.SetActive(false);
                    m_gunBaseTexs[i].gameObject.SetActive(true);
                    m_gunBaseTexs[i].mainTexture = (Texture)AssetUtil.GetAsset(0, "Common/texture/gunBg_" + iPropID);
                }
                else if (bIsBox(iPropID))
                {
                    m_awardSprs[i].gameObject.SetActive(true);

                    GameTools.SetGoodsIconUISprite(m_awardSprs[i], iPropID, true);

                    m_gunBaseTexs[i].gameObject.SetActive(false);
                }
                else
                {
                    m_awardSprs[i].gameObject.SetActive(true);

                    GameTools.SetGoodsIconUISprite(m_awardSprs[i], iPropID, false);

                    m_awardSprs[i].SetDimensions((int)m_awardScale[i].x, (int)m_awardScale[i].y);
                    m_gunBaseTexs[i].gameObject.SetActive(false);
                }



                m_awardLabs[i].text = m_awardNum[refer[i]].ToString();


                if (0 == iPropID)
                {
                    m_awardWenziLabs[i].text = TextLib.GetText("item_name_0");
                }
                else
                {
                    // 奖品名字
                    PropDescription des = BY_PropManage.GetPropDes(iPropID);
                    m_awardWenziLabs[i].text = des.GetPropName();
                }
            }
            Animation aniSpr = m_aniCardTurnAround[m_iChooseCardNum];
            aniSpr.clip = aniSpr.GetClip("eff_fanpai_2");

            // 重新播放，否则Animation会屏蔽这次播放
            aniSpr.Stop();
            aniSpr.Play();
            // TurnFrontCards follows directly and moves the state to WAIT_OVER.
            TurnFrontCards();
            MusicManage.PlayMusicByNum("congratulate", -1);
        }

        // 奖品为箱子
        bool bIsBox(int iPropID)
        {
            return BY_PropManage.IsBox(iPropID);
        }

        // 奖品为炮座
        bool bIsGunBase(int iPropID)
        {
            return BY_PropManage.CheckPropIfGunBase(iPropID);
        }


    }
}
