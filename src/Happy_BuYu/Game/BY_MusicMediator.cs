/*
 * Chooses background music and sound effects for the fishing table from internal and network
 * messages and plays them all through MusicManage. It keeps a count of giant fish on screen and a
 * flag that is set when message 15 arrives. The attack-fish track starts when the first qualifying
 * giant fish appears, and normal background music resumes when the count falls back to zero. In
 * fast-match rooms the normal music is a fixed track from m_iCurBackMusic; in other rooms it is a
 * random pick from m_lisBackMusic. The fish-death sound follows the highest-valued fish in the
 * last dead-fish list.
 */
using UnityEngine;
using System.Collections.Generic;
using Happy_BuYu.Lobby;
using Happy_BuYu.GlobalVO;
using PokerCommon.Util;
using PokerCommon.Music;
using PokerCommon.MsgIntercept.Interface;
using PokerUtil;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// 游戏背景音乐的播放策略
    /// </summary>
    public class BY_MusicMediator : IGameLogicMediator
    {
        private const string TAG = "BY_MusicMediator ";


        public int m_iCurGoldFishNum = 0; //当前金币大于200倍鱼的个数
        /// <summary>
        /// Raised on addGaintFish and lowered on removeGaintFish, clamped at zero.
        /// </summary>
        public int m_iCurAttackFishNum = 0; //当前炮弹鱼个数
        /// <summary>
        /// Set from the room type by message 2, with 10 mapped to 6; read only in fast-match rooms
        /// to build "bgm_" plus this number.
        /// </summary>
        public int m_iCurBackMusic = 0;

        /// <summary>
        /// Set true by message 15 and never reset in this class; once set, giant fish no longer
        /// start the attack track.
        /// </summary>
        bool m_bIsFastMatchEnd = false;

        /// <summary>
        /// Each number is appended to "bgm_", so 5 plays "bgm_5".
        /// </summary>
        public int[] m_lisBackMusic = new int[] { 4, 5, 6 };

        public BY_MusicMediator()
        {
        }

        public void HandleInsideMsg(string strMsgType, System.Object msgContent)
        {
            BY_GameGlobalParam globalParams = GDUtil.globalParams as BY_GameGlobalParam;
            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
            BY_GamePlayerNode myPlayer = GDUtil.myPlay as BY_GamePlayerNode;
            switch (strMsgType)
            {


                case "goldReachTarget":
                    break;

                case "advanceMyselfShot":
                    {
                        HandleShotMusic();
                        break;
                    }

                case "addGaintFish":
                    {//炮出现音乐和鱼追击
                        // Counted whatever the fish's gold value, so the matching remove keeps the
                        // count balanced even for fish below the threshold.
                        m_iCurAttackFishNum += 1;

                        // msgContent must be the boxed int fish type; only fish worth at least 300
                        // gold without tax can start the attack track.
                        if (Happy_BuYu.GlobalVO.BY_FishProfiles.GetFishGoldNumWithoutTax((int)msgContent) >= 300 && !m_bIsFastMatchEnd)//小于300的炮鱼不影响背景音乐、快速赛不播炮鱼背景音
                        {//追击背景音乐 当金币大于等于200或者屏幕上有炮弹鱼时播放 且无视鱼出现时所处的金币档次

                            // The track starts only on the step from zero to one giant fish; a
                            // second giant fish does not restart it.
                            if ((m_iCurAttackFishNum == 1 && m_iCurGoldFishNum == 0))
                            {
                                MusicManage.PlayMusicByNum("by_bg_attackfish", -1);
                            }

                        }

                        break;
                    }
                case "removeGaintFish":
                    {
                        m_iCurAttackFishNum -= 1;
                        // Normal music resumes only when the count reaches zero: going from 2 to 1
                        // changes nothing, going from 1 to 0 switches back.
                        if (m_iCurAttackFishNum <= 0)
                        {
                            m_iCurAttackFishNum = 0;
                            HandleNormalBgMusic();
                        }

                        break;
                    }

                case "ChangeBackGround":
                    {
                        HandleNormalBgMusic(); break;
                    }

                default:
                    break;
            }
        }

        public void HandleNetMsg(int iMsgType, byte[] pMsg, int iLen, string strSocketDispatcherKey)
        {
            BY_GameGlobalParam globalParams = GDUtil.globalParams as BY_GameGlobalParam;
            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
            BY_GamePlayerNode myPlayer = GDUtil.myPlay as BY_GamePlayerNode;
            switch (iMsgType)
            {
                case 2://重置背景音乐
                    {
                        // Re-applies the current on/off setting before picking a track.
                        MusicManage.SetMusicOnOff(MusicManage.GetMusicOnOff());
                        // Room type 10 becomes track 6, which plays "bgm_6" in a fast-match room.
                        m_iCurBackMusic = (int)globalParams.m_iRoomType;
                        if (m_iCurBackMusic == 10)
                        {
                            m_iCurBackMusic = 6;
                        }
                        HandleNormalBgMusic();
                        break;
                    }
                case 8: //过关
                    {
                        // The rest track plays only when the screen status is ALL_FISH_LEAVE.
                        if (tableItem.m_screenStatus == BY_GameTableItem.ScreenStatus.ALL_FISH_LEAVE)
                        {
                            MusicManage.PlayMusicByNum("by_rest", -1);
                        }
                        break;
                    }
                // All three message types lead to the same death-sound choice from the table's
                // last dead-fish list.
                case 6: //鱼死亡鱼死亡
                case 39://某鱼死亡
                case 41://某鱼死亡
                    {
                        HandleFishDeadMusic();
                        break;
                    }
                case 96://终于下定决心给变倍改一下 搞到磨磨唧唧，播炮弹声音的请无视
                    {
                        MusicManage.PlayMusicByNum("gunchange", -1);
                        break;
                    }
                case 24: //使用道具成功 播放相应的道具的开始声音
                    {
                        UsePropReq msg_24 = XConvert.ToObject<UsePropReq>(pMsg);
                        // Same packing as in the gun mediator: the seat is in the high bits and
                        // the result in the low four bits.
                        if (((msg_24.cPosResult) >> 4) == myPlayer.m_iTableNumExtra && (msg_24.cPosResult & 0xf) == 0)// 使用者是自己并且操作成功
                        {
                            MusicManage.PlayMusicByNum("ice_ready", -1);	//播放使用者的炮弹声
                        }
                        break;
                    }
                case 15://快速赛开始
                    MusicManage.PlayMusicByNum("by_com_fastmatch", -1);
                    m_bIsFastMatchEnd = true;
                    break;
                case 34:  //有炮台显示特定的状态
                    {
                        GunStatusAppearNoticeDef statusInfo = XConvert.ToObject<GunStatusAppearNoticeDef>(pMsg);
                        // Takes seven bits starting at bit 23. For example, an iExtraData of 2
                        // shifted left by 23 gives status 2 and plays "gun_status_0_bak"; an
                        // unlisted status 7 plays "gun_status_7".
                        int iStatus = (int)((statusInfo.iExtraData >> 23) & 0x7F);

                        switch (iStatus)
                        {
                            case 1://无限炮
                            case 3://铁炮
                                MusicManage.PlayMusicByNum("gun_status_" + 3);
                                break;
                            case 2://暴风炮 
                            case 4://炙热炮
                                MusicManage.PlayMusicByNum("gun_status_0_bak");
                                break;
                            case 9://超级炮
                            case 10://神速炮
                                MusicManage.PlayMusicByNum("gun_status_2_bak");
                                break;
                            default:
                                MusicManage.PlayMusicByNum("gun_status_" + iStatus);
                                break;
                        }
                        break;
                    }
                case 21://鱼生成
                    // The fish type comes from tableItem.m_lastSpeFishCreate, not from pMsg.
                    switch (tableItem.m_lastSpeFishCreate.iFishType)
                    {
                        case 1000://九尾鱼
                        case 1001://狮子
                        case 1002://鹰
                            MusicManage.PlayMusicByNum("by_fishappear_spe");
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 处理普通背景音乐
        /// </summary>
        private void HandleNormalBgMusic()
        {
            // Fast-match rooms keep the track chosen from the room type; other rooms pick one at
            // random.
            if ((GDUtil.globalParams as BY_GameGlobalParam).m_bIsFastMatchRoom)
            {
                MusicManage.PlayMusicByNum("bgm_" + m_iCurBackMusic);
            }
            else
            {
                // Random.Range with int arguments excludes the upper bound, so the index is 0, 1
                // or 2.
                MusicManage.PlayMusicByNum("bgm_" + m_lisBackMusic[Random.Range(0, m_lisBackMusic.Length)]);
            }
        }

        /// <summary>
        /// 处理我自己的射击音乐
        /// </summary>
        private void HandleShotMusic()
        {
            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
            BY_GamePlayerNode myPlayer = GDUtil.myPlay as BY_GamePlayerNode;

            // The sound plays only when iVirtual is 1.
            if (tableItem.m_lastBaseShot.iVirtual == 1) //枪的射击音乐
            {
                MusicManage.PlayMusicByNum("gunShot", -1);
            }
        }

        /// <summary>
        /// 处理鱼死亡音乐
        /// </summary>
        private void HandleFishDeadMusic()
        {
            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
            BY_GameGlobalParam globalParams = GDUtil.globalParams as BY_GameGlobalParam;
            bool bIsRelatedFishDead = false;
            bool bIsBossFish = false;

            List<LogicFishDeadInfo> deadFishInfo = tableItem.m_lisLastDeadFishInfo;
            // An empty dead-fish list plays nothing.
            if (deadFishInfo.Count <= 0)
            {
                return;
            }

            //如果集齐两个人鱼死亡的话不播放声音  如果是自己打死的话播放  如果最大死亡赔率为大于200的鱼、九尾鱼、老鹰、狮子死亡，则只播放大鱼的死亡音乐而音乐鱼死亡不播
            int iTempAimFishPos = 0; //选择目标
            int iTempAimFishTurn = 0; //选择目标作为眼子

            //找到本次击中目标中赔率最大的目标
            //条件依次为 鱼类型为电鳗 否则寻找鱼倍数 最大的倍数

            //循环查找鱼中存在的电鳗
            int iTempFishGoldNum = 0;
            int iTempFishType = 0;

            //寻求金币数最多的那条鱼，用于播放死亡音效
            for (int i = 0; i < deadFishInfo.Count; i++)
            {
                if (deadFishInfo[i].iFishType == (int)BY_FishTypeOfGame.LIGHTNING)
                {
                    bIsRelatedFishDead = true;
                }

                // The profile gold value is overridden for some types: FISH_PROP_4 counts as 150,
                // the two dragons as 1000, and the packet fish and CHAIJIAO_FISH as 1.
                iTempFishGoldNum = BY_FishProfiles.GetFishGoldNum(deadFishInfo[i].iFishType);
                if (deadFishInfo[i].iFishType == (int)BY_FishTypeOfGame.FISH_PROP_4)
                {
                    iTempFishGoldNum = 150; //水果王
                }
                if (deadFishInfo[i].iFishType == (int)BY_FishTypeOfGame.SMALL_JUMP_DRAGON || deadFishInfo[i].iFishType == (int)BY_FishTypeOfGame.GOLD_DRAGON)
                {
                    iTempFishGoldNum = 1000; //过关大龙，金龙
                }
                if (deadFishInfo[i].iFishType == (int)BY_FishTypeOfGame.FISH_PACKET_LEVEL1 ||
                    deadFishInfo[i].iFishType == (int)BY_FishTypeOfGame.FISH_PACKET_LEVEL2 ||
                    deadFishInfo[i].iFishType == (int)BY_FishTypeOfGame.CHAIJIAO_FISH)
                {
                    iTempFishGoldNum = 1; //红包鱼 柴教
                }

                // The strict comparison keeps the first fish on ties: values 50, 1000, 1000 select
                // index 1. A list whose values are all 0 selects nothing and leaves the fish type
                // at 0.
                if (iTempFishGoldNum > iTempAimFishPos)//寻找到比当前鱼倍数更高的鱼
                {
                    iTempAimFishPos = iTempFishGoldNum;
                    iTempAimFishTurn = i;
                    iTempFishType = deadFishInfo[i].iFishType;
                }

            }

            // Only the chosen highest-valued fish decides the boss check.
            if (BY_GameGlobalParam.IsBossFish(iTempFishType))
            {
                bIsBossFish = true;
            }

            //针对两条鱼的同时死亡问题 以最大倍率的那条鱼为准
            //如果最大死亡鱼是Boss鱼 则播放Boss死亡音乐
            //iTempAimFishPos 包含的死亡鱼里最大的倍数


            //改为只依据最大倍数死亡判断音效
            //非boss鱼死亡时 为自己死亡时 且没有闪电
            if (!bIsBossFish)
            {
                // A non-boss death plays only when the local seat made the kill and no lightning
                // fish is anywhere in the list; a boss death always plays.
                if (tableItem.m_iLastPos != GDUtil.myPlay.m_iTableNumExtra || bIsRelatedFishDead)
                {
                    return;
                }
            }

            // The sound name comes from the profile of the chosen fish type.
            MusicManage.PlayMusicByNum(BY_FishProfiles.GetFishMusicDead(iTempFishType));
        }
        /// <summary>
        /// 处理出的道具声音
        /// </summary>
        private void HandlePropAppearMusic()
        {
            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
            BY_GameGlobalParam globalParams = GDUtil.globalParams as BY_GameGlobalParam;
            List<LogicFishDeadInfo> deadFishInfo = tableItem.m_lisLastDeadFishInfo;
            for (int i = 0; i < deadFishInfo.Count; i++)
            {
                if (deadFishInfo[i].iPropOneId != 0 || deadFishInfo[i].iPropTwoId != 0 || deadFishInfo[i].iEquipmentID != 0)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Does nothing; music in this class reacts only to messages.
        /// </summary>
        public void UpdateFiftyMs()
        {

        }
    }
}
