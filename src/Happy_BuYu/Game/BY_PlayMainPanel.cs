/*
 * Drives the fishing game's top HUD layer, which holds four seat widgets wrapped in
 * PlayMainSubContain objects and indexed by client display position. Callers route gold, gem and
 * speed-match point or shot updates by display position. Most methods read the local player node,
 * and some read the global room params, from GDUtil on first use and cache them in fields. Start
 * must run first, because it builds the seat array and finds the bullet progress sprites; Init
 * then makes the panel visible. Each frame, Update checks the local player's shot request and
 * either counts toward a network-delay warning or toward the long-idle warning. Both paths can end
 * in an exit dialog.
 */
using System;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using PokerCommon.Music;
using PokerCommon.Util;
using PokerUtil;
using UnityEngine;

namespace Happy_BuYu.Game
{
    /*捕鱼主界面顶层UI元件 管理类*/
    public class BY_PlayMainPanel : BY_BasePanel
    {
        public const string TAG = "BY_PlayMainPanel ";

        // 右上角大厅版本号
        public UILabel version_num_lab;

        /// <summary>
        /// Seat widgets in display-position order: widge1 becomes contains[0], and so on up to
        /// widge4 as contains[3].
        /// </summary>
        public UISprite widge1;
        public UISprite widge2;
        public UISprite widge3;
        public UISprite widge4;

        /// <summary>
        /// Indexed by display position 0–3. It is only created in Start, so any call that reaches
        /// it before Start throws a NullReferenceException.
        /// </summary>
        private PlayMainSubContain[] contains;

        private BY_GamePlayerNode playerNode;
        private BY_GameGlobalParam globalParams;
        /// <summary>
        /// Set once the idle exit dialog has been shown. Nothing in this class clears it, so
        /// JudgeNotFire returns at once from then on.
        /// </summary>
        private bool isHaveAlertLongTimeNotFire;

        public UISprite spr_Bullet;
        public UILabel lab_Bullet;
        /// <summary>
        /// Nine segments of the local player's speed-match bullet bar, looked up by child name in
        /// Start.
        /// </summary>
        UISprite[] sprArr_BulletProgress;
        /// <summary>
        /// Makes the first gem add for the local seat skip the lock-bet panel refresh. Every later
        /// add for that seat refreshes it.
        /// </summary>
        private bool m_bFirstAddRedGem = true;
        /// <summary>
        /// Keys are idle seconds at which a warning has already been sent. Update runs many frames
        /// within the same second, so without this each warning would be sent again every frame.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, System.Boolean> m_dicNotFireTips = new System.Collections.Generic.Dictionary<Int32, System.Boolean>();
        /// <summary>
        /// Same per-second guard for the network-delay warnings, keyed by seconds since the shot
        /// request.
        /// </summary>
        System.Collections.Generic.Dictionary<Int32, System.Boolean> m_dicNetDelayTips = new System.Collections.Generic.Dictionary<Int32, System.Boolean>(); 


        public override void Start()
        {
            base.Start();
            // The panel stays hidden until Init is called.
            gameObject.SetActive(false);
            
            // 初始化角度炮台对象
            contains = new PlayMainSubContain[4];
            contains[0] = new PlayMainSubContain(widge1);
            contains[1] = new PlayMainSubContain(widge2);
            contains[2] = new PlayMainSubContain(widge3);
            contains[3] = new PlayMainSubContain(widge4);

            // 隐藏所有炮台
            for (int index = 0; index < contains.Length; index++)
            {
                // Every seat starts hidden. AddPlay shows a seat when a player is placed there.
                contains[index].widget.gameObject.SetActive(false);
            }

            // 子弹Label
            spr_Bullet.gameObject.SetActive(false);
            sprArr_BulletProgress = new UISprite[9];
            for (int i = 0; i < sprArr_BulletProgress.Length; i++)
            {
                // Names are 1-based, so slot i holds child "spr_Progress_" + (i + 1) under
                // spr_Bullet.
                sprArr_BulletProgress[i] = PokerUtil.TransforUtil.GetBone(("spr_Progress_" + (i + 1)), spr_Bullet.transform).GetComponent<UISprite>();
            }
        }

        // 初始化面版显示 大厅版本号
        public void Init()
        {
            gameObject.SetActive(true);
            version_num_lab.text = BY_CenterServerManage.m_szLobbyVersion;
        }

        // 调整 捕鱼主界图片预设
        public void AdjustPlayMain()
        {
            if (playerNode == null)
            {
                // Cached after the first lookup. The cast assumes GDUtil.myPlay is a
                // BY_GamePlayerNode.
                playerNode = (BY_GamePlayerNode)PokerCommon.Util.GDUtil.myPlay;
            }
            BY_GamePlayerNode tempPlayNode = playerNode;
            // Display positions 2 and 3 need the layout turned over. Widgets 1 and 3 swap
            // positions, as do 2 and 4, and each is rotated 180° and mirrored on x. Rotation and
            // scale are set to fixed values, but a second call would swap the positions back.
            if (tempPlayNode.m_iDisplayPos == 2 || tempPlayNode.m_iDisplayPos == 3)
            {
                // 叠加层
                Vector3 pos1 = widge1.transform.localPosition;
                Vector3 pos2 = widge2.transform.localPosition;
                Vector3 pos3 = widge3.transform.localPosition;
                Vector3 pos4 = widge4.transform.localPosition;

                widge1.transform.localPosition = pos3;
                widge2.transform.localPosition = pos4;
                widge3.transform.localPosition = pos1;
                widge4.transform.localPosition = pos2;

                // 10 号 调转
                widge1.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                widge2.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                widge3.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                widge4.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));

                // 横轴 旋转
                widge1.transform.localScale = new Vector3(-1, 1, 1);
                widge2.transform.localScale = new Vector3(-1, 1, 1);
                widge3.transform.localScale = new Vector3(-1, 1, 1);
                widge4.transform.localScale = new Vector3(-1, 1, 1);

                // Each seat adjusts its own child rotations after its widget has been turned.
                contains[0].AdjustRotation();
                contains[1].AdjustRotation();
                contains[2].AdjustRotation();
                contains[3].AdjustRotation();
            }
        }

        /// <summary>
        /// Calls UnShowAddGoldLab on every seat except the local player's. The loop bound of 4
        /// matches the size of contains.
        /// </summary>
        public void MatchAdjust()
        {
            if (playerNode == null)
            {
                playerNode = (BY_GamePlayerNode)PokerCommon.Util.GDUtil.myPlay;
            }
            int pos = playerNode.m_iDisplayPos;
            for (int i = 0; i < 4; i++)
            {
                if (i == pos)
                {
                    continue;
                }
                contains[i].UnShowAddGoldLab();
            }
        }

        /// <summary>
        /// Tells each seat whether it is the local player's: true only at the local display
        /// position.
        /// </summary>
        public void FastMatchAdjust()
        {
            if (playerNode == null)
            {
                playerNode = (BY_GamePlayerNode)PokerCommon.Util.GDUtil.myPlay;
            }
            int pos = playerNode.m_iDisplayPos;
            for (int i = 0; i < 4; i++)
            {
                if (i == pos)
                {
                    contains[i].FastMatchAdjust(true);
                }
                else
                {
                    contains[i].FastMatchAdjust(false);
                }
            }
        }

        // 设置 牌桌上的玩家头像 根据位置部署游戏画面中 
        // 发送玩家 登陆成功 位置索引，与客户端显示位置索引
        public void AddPlay(int iPos, int iDisplayPos)
        {
            // iPos is the server seat and iDisplayPos the client slot. RemovePlay later finds the
            // seat by comparing m_iPos with a server seat, so Init must record it.
            contains[iDisplayPos].widget.gameObject.SetActive(true);
            contains[iDisplayPos].Init(iPos, iDisplayPos);
        }

        /// <summary>
        /// Hides only the first seat whose m_iPos matches. If no seat matches, nothing changes.
        /// </summary>
        public void RemovePlay(int iPos)
        {
            for (int i = 0; i < contains.Length; i++)
            {
                if (contains[i].m_iPos == iPos)
                {
                    contains[i].widget.gameObject.SetActive(false);
                    break;
                }
            }
        }

        // 金币金额提醒不足
        public void RemindNoMoney()
        {
            if (playerNode == null)
            {
                playerNode = (BY_GamePlayerNode)PokerCommon.Util.GDUtil.myPlay;
            }
            BY_GamePlayerNode tempPlayNode = playerNode;
            contains[tempPlayNode.m_iDisplayPos].RemindNoGold();
        }

        // 金币 添淮加 传入值 
        public void AddMoney(int moneyNum, int iDisplayPos)
        {
            if (playerNode == null)
            {
                playerNode = (BY_GamePlayerNode)PokerCommon.Util.GDUtil.myPlay;
            }

            if (globalParams == null)
            {
                globalParams = (BY_GameGlobalParam)PokerCommon.Util.GDUtil.globalParams;
            }

            // In fast-match rooms seat gold labels are not updated here. The point and gem paths
            // are used instead.
            if (!globalParams.m_bIsFastMatchRoom)
            {
                contains[iDisplayPos].AddGold(moneyNum);
            }

            // For the local seat, hides the PoCan prompt. In match rooms it also requests the
            // maximum bet whenever the current bet differs from it, then returns without the
            // other-seat handling below.
            if (iDisplayPos == playerNode.m_iDisplayPos)
            {
                BY_UIMediator.Instance.m_planeInfoPanel.HidePoCan();

                if (globalParams.m_iRoomType == BY_GlobalData.SERVER_ROOM_TYPE.ROOM_MATCH)
                {
                    if (playerNode.m_iCurBetValue != playerNode.m_iCurMaxBetValue)
                    {
                        playerNode.ChangeBetReq((uint)playerNode.m_iCurMaxBetValue);
                    }
                }

                return;
            }

            //条件两个：1、进入退出时候接收到这里的时候弹框显示应该关闭。2、钱为增加值的时候播放
            if (moneyNum > 0)
            {
                // For other seats, a positive amount such as 500 hides that seat's PoCan prompt.
                // An amount of 0 or less leaves the prompt as it is.
                BY_UIMediator.Instance.m_planeInfoPanel.HidePoCan(iDisplayPos);
            }
        }

        public void ClearMoney(int iDisplayPos)
        {
            if (playerNode == null)
            {
                playerNode = (BY_GamePlayerNode)PokerCommon.Util.GDUtil.myPlay;
            }

            // Never clears the local player's own seat.
            if (iDisplayPos == playerNode.m_iDisplayPos)
            {
                return;
            }
            contains[iDisplayPos].ClearGold();
        }

        // 金币 减 传入值
        public void ReductionMoney(int moneyNum, int iDisplayPos)
        {
            // Reads the params into a local variable and does not touch the cached field.
            BY_GameGlobalParam globalParams = (BY_GameGlobalParam)PokerCommon.Util.GDUtil.globalParams;
            if (!globalParams.m_bIsFastMatchRoom)
            {
                contains[iDisplayPos].ReductionGold(moneyNum);
            }
        }

        public void ResetMoney(int iMoney)
        {
            if (playerNode == null)
            {
                playerNode = (BY_GamePlayerNode)PokerCommon.Util.GDUtil.myPlay;
            }

            // Sets the local player's seat gold to the given amount.
            contains[playerNode.m_iDisplayPos].ResetGold(iMoney);
        }

        // 钻石数量提醒不足
        public void RemindNoGem()
        {
            if (playerNode == null)
            {
                playerNode = (BY_GamePlayerNode)PokerCommon.Util.GDUtil.myPlay;
            }

            BY_GamePlayerNode tempPlayNode = playerNode;
            contains[tempPlayNode.m_iDisplayPos].RemindNoGem();
        }

        // 钻石 添加 
        public void AddGem(int gemNum, int iDisplayPos)
        {
            if (playerNode == null)
            {
                playerNode = (BY_GamePlayerNode)PokerCommon.Util.GDUtil.myPlay;
            }

            BY_GameGlobalParam globalParams = (BY_GameGlobalParam)PokerCommon.Util.GDUtil.globalParams;

            // In fast-match rooms only the local seat's gems change, through AddSelfGem. For other
            // seats the method returns before the red-gem handling.
            if (globalParams.m_bIsFastMatchRoom)
            {
                if (iDisplayPos == playerNode.m_iDisplayPos)
                {
                    contains[iDisplayPos].AddSelfGem(gemNum);
                }
                else
                {
                    return;
                }
            }
            else
            {
                contains[iDisplayPos].AddGem(gemNum);
            }

            if (iDisplayPos == playerNode.m_iDisplayPos)
            {
                // The first add for the local seat only clears the flag. Each later add refreshes
                // the red gem on the lock-bet panel.
                if (m_bFirstAddRedGem)
                {
                    m_bFirstAddRedGem = false;
                }
                else
                {
                    BY_UIMediator.Instance.m_lockBetPanel.UpdateRedGem();
                }
            }
        }

        public void ReductionGem(int gemNum, int iDisplayPos)
        {
            if (playerNode == null)
            {
                playerNode = (BY_GamePlayerNode)PokerCommon.Util.GDUtil.myPlay;
            }

            BY_GameGlobalParam globalParams = (BY_GameGlobalParam)PokerCommon.Util.GDUtil.globalParams;

            if (globalParams.m_bIsFastMatchRoom)
            {
                if (iDisplayPos == playerNode.m_iDisplayPos)
                {
                    contains[iDisplayPos].ReduceSelfGem(gemNum);
                }
                else
                {
                    return;
                }
            }
            else
            {
                contains[iDisplayPos].ReductionGem(gemNum);
            }

            if (iDisplayPos == playerNode.m_iDisplayPos)
            {
                // The red gem count is refreshed only while the lock-bet panel is extended.
                if (BY_UIMediator.Instance.m_lockBetPanel.GetIsExtend())
                {
                    BY_UIMediator.Instance.m_lockBetPanel.UpdateRedGem();
                }
            }
        }

        private void Update()
        {
            if (playerNode == null)
            {
                playerNode = (BY_GamePlayerNode)PokerCommon.Util.GDUtil.myPlay;
            }
            // A pending shot request with id 1 switches from idle tracking to delay tracking.
            if (playerNode.GetAlreadyShotReq(1))
            {
                JudgeNetDelay();
            }
            else
            {
                JudgeNotFire();
            }
        }

        protected override void OnClick(GameObject go)
        {

        }


        private void JudgeNotFire()
        {
            if (isHaveAlertLongTimeNotFire)
            {
                return;
            }

            if (playerNode == null)
            {
                playerNode = (BY_GamePlayerNode)PokerCommon.Util.GDUtil.myPlay;
            }

            // Idle limit of 1800 seconds (30 minutes).
            int totalTime = 30 * 60;
            // Milliseconds measured from DateTime's zero point. m_activeTime is subtracted
            // directly, so it must use the same scale.
            long now = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
            int differTime = (int)(now - playerNode.m_activeTime);

            // Despite the name, this value is in whole seconds.
            int differTimeMilesec = differTime / 1000;

            // Dropping below 1750 s of idle time (after activity) clears the record, so the
            // countdown warnings can fire again next time.
            if (differTimeMilesec < totalTime - 50)
            {
                m_dicNotFireTips.Clear();
            }

            // Warnings fire at 1785, 1790, 1795, 1797, 1798 and 1799 s. The message gets the
            // seconds left; for example, at 1790 s the text shows 10. The guard skips any other
            // second, and the dictionary allows one message per threshold.
            for (int i = totalTime-15; i < totalTime; i++)
            {
                if (differTimeMilesec != totalTime - 15 && differTimeMilesec != totalTime - 10 &&
                    differTimeMilesec != totalTime - 5 && differTimeMilesec != totalTime - 3 &&
                    differTimeMilesec != totalTime - 2 && differTimeMilesec != totalTime - 1)
                    continue;

                if (differTimeMilesec == i)
                {
                    if (!m_dicNotFireTips.ContainsKey(i) || m_dicNotFireTips[i] == false)
                    {
                        PokerCommon.Util.InsideMsgUtil.SendInsideMsg("tipsShow",
                            TextLib.GetText("alert_239", totalTime - differTimeMilesec),
                            ((BY_GameGlobalParam)PokerCommon.Util.GDUtil.globalParams).m_strFishChildKey);

                        m_dicNotFireTips[i] = true;
                        break;
                    }
                }
            }

            // Past 1800 s, shows the exit dialog once and locks out further checks.
            if (differTimeMilesec > totalTime)
            {
                BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_111") , null, true);
                isHaveAlertLongTimeNotFire = true;
            }
        }


        private void JudgeNetDelay()
        {
            if (playerNode == null)
            {
                playerNode = (BY_GamePlayerNode)PokerCommon.Util.GDUtil.myPlay;
            }
            // Returns when no shot request with id 1 is pending.
            if (!playerNode.GetAlreadyShotReq(1))
            {
                return;
            }

            if (globalParams == null)
            {
                globalParams = (BY_GameGlobalParam)PokerCommon.Util.GDUtil.globalParams;
            }
            long now = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
            // Time since shot request 1 was sent, in milliseconds.
            int differTime = (int)(now - playerNode.GetShotReqTime(1));

            int differTimeMilesec = differTime / 1000;

            // A response within 1 s clears the record, so a later slow request can warn again.
            if (differTimeMilesec <= 1)
            {
                m_dicNetDelayTips.Clear();
            }

            // Only seconds 3 and 5 produce a warning, each once per cleared record.
            for (int i=2; i <=6; i++)
            {
                if (differTimeMilesec != 3 && differTimeMilesec != 5)
                    continue;

                if (differTimeMilesec == i)
                {
                    if (!m_dicNetDelayTips.ContainsKey(i) || m_dicNetDelayTips[i] == false)
                    {
                        PokerCommon.Util.InsideMsgUtil.SendInsideMsg("tipsShow",
                            TextLib.GetText("alert_240"), globalParams.m_strFishChildKey);

                        m_dicNetDelayTips[i] = true;
                        break;
                    }
                }
            }
            // At 8 s or more without a reply, shows the exit dialog.
            if (differTimeMilesec >= 8)
            {
                BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_112") , null, true);
            }
        }

        /// <summary>
        /// Restarts each tweener from its start state and enables it so it plays again.
        /// </summary>
        private void RestTween(System.Collections.Generic.List<UITweener> tweeners)
        {
            for (int index = 0; index < tweeners.Count; index++)
            {
                tweeners[index].ResetToBeginning();
                tweeners[index].enabled = true;
            }
        }

        #region 血条设置 预留

        public void SetBloodProgressBar(uint now,uint max)
        {

        }

        public void AddBloodChangeTips(int iValue)
        {

        }

        #endregion

        #region 竞速赛相关

        public void SetFastMatchPoint(int iPoint, int iDisplayPos)
        {
            // Ignored outside fast-match rooms.
            if (!((BY_GameGlobalParam)PokerCommon.Util.GDUtil.globalParams).m_bIsFastMatchRoom)
            {
                return;
            }

            contains[iDisplayPos].SetFastMatchPoint(iPoint);
        }

        public void SetFastMatchShotNum(int iShotNum, int iDisplayPos)
        {
            if (!((BY_GameGlobalParam)PokerCommon.Util.GDUtil.globalParams).m_bIsFastMatchRoom)
            {
                return;
            }
            if (playerNode == null)
            {
                playerNode = (BY_GamePlayerNode)PokerCommon.Util.GDUtil.myPlay;
            }

            // The local player's count goes to the central bullet sprite and its progress bar.
            // Other seats get the count converted to a gold value by BulletNumTo.
            if (iDisplayPos == playerNode.m_iDisplayPos)
            {
                spr_Bullet.gameObject.SetActive(true);
                SetFastMatchSelfBulletNum(iShotNum);
            }
            else
            {
                int bulletNum = BulletNumTo(iShotNum);
                contains[iDisplayPos].SetFastMatchShotNum(bulletNum);
            }
        }

        void SetFastMatchSelfBulletNum(int bulletNum)
        {
            int jinbi = BulletNumTo(bulletNum);
            lab_Bullet.text = jinbi.ToString();

            // Integer share of the 9 segments, using m_iTurnLeftShotNum[0] as the full amount. For
            // example, with a full amount of 300, 100 bullets give 900 / 300 = 3 segments.
            int value = (bulletNum * sprArr_BulletProgress.Length) / BY_SpeedMatchProfile.m_iTurnLeftShotNum[0];
            // Any bullets left at all keep at least one segment visible, even when the integer
            // share rounds down to 0.
            if (value < 1 && bulletNum > 0)
            {
                value = 1;
            }
            for (int i = 0; i < sprArr_BulletProgress.Length; i++)
            {
                bool bShow = (i + 1) <= value;
                sprArr_BulletProgress[i].gameObject.SetActive(bShow);
                if (bShow)
                {
                    // All visible segments share one sprite chosen by the segment count: more than
                    // 6 uses yxb_1, 4–6 uses yxb_2 and 1–3 uses yxb_3.
                    if (value > 6)
                    {
                        GameTools.SetPicUISprite(sprArr_BulletProgress[i], "by_kss_fight_yxb_1", false);
                    }
                    else if (value > 3)
                    {
                        GameTools.SetPicUISprite(sprArr_BulletProgress[i], "by_kss_fight_yxb_2", false);
                    }
                    else
                    {
                        GameTools.SetPicUISprite(sprArr_BulletProgress[i], "by_kss_fight_yxb_3", false);
                    }
                }
            }
        }

        /// <summary>
        /// Prices the remaining shots in tiers. m_iTurnLeftShotNum[1] and [2] are descending
        /// thresholds. Shots above [1] cost m_iTurnBet[0], shots between [2] and [1] cost
        /// m_iTurnBet[1], and the lowest [2] shots cost m_iTurnBet[2]. For example, with thresholds
        /// 200/100 and bets 10/5/1, 250 shots give 50×10 + 100×5 + 100×1 = 1100.
        /// </summary>
        public int BulletNumTo(int bulletNum)
        {
            int jinbi = 0;
            if (bulletNum >= BY_SpeedMatchProfile.m_iTurnLeftShotNum[1])
            {
                jinbi = jinbi + (BY_SpeedMatchProfile.m_iTurnBet[0] * (bulletNum - BY_SpeedMatchProfile.m_iTurnLeftShotNum[1]));
                jinbi = jinbi + (BY_SpeedMatchProfile.m_iTurnBet[1] * (BY_SpeedMatchProfile.m_iTurnLeftShotNum[1] - BY_SpeedMatchProfile.m_iTurnLeftShotNum[2]));
                jinbi = jinbi + (BY_SpeedMatchProfile.m_iTurnBet[2] * BY_SpeedMatchProfile.m_iTurnLeftShotNum[2]);
            }
            else if (bulletNum >= BY_SpeedMatchProfile.m_iTurnLeftShotNum[2])
            {
                jinbi = jinbi + (BY_SpeedMatchProfile.m_iTurnBet[1] * (bulletNum - BY_SpeedMatchProfile.m_iTurnLeftShotNum[2]));
                jinbi = jinbi + (BY_SpeedMatchProfile.m_iTurnBet[2] * BY_SpeedMatchProfile.m_iTurnLeftShotNum[2]);
            }
            else
            {
                jinbi = jinbi + (BY_SpeedMatchProfile.m_iTurnBet[2] * bulletNum);
            }
            return jinbi;
        }
        #endregion
    }
}
