/*
 * Drives cannon, bullet, net and prop effects on the fishing table from internal and network
 * messages. It also holds delayed support effects until a tick releases them. The constructor
 * finds or attaches a BY_GameContain on the main camera and hands it the four containers it
 * creates, so a main camera must exist before construction. Both handlers read the table, the
 * local player and the global params from GDUtil and turn each message into calls on the gun, shot
 * or prop containers. Nuclear prop uses are queued in two parallel lists with a tick count, and
 * UpdateFiftyMs counts them down and passes each due entry to BY_GameContain.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Happy_BuYu.Lobby;
using PokerCommon.Util;
using PokerUtil;
using Happy_BuYu.GlobalVO;
using PokerCommon.MsgIntercept.Interface;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// 炮台的协调者
    /// </summary>
    public class BY_GunMediator : IGameLogicMediator
    {
        private const string TAG = "BY_GunMediator ";

        /// <summary>
        /// Throw positions used by message 99, indexed by cThrowPoint minus one, so valid
        /// cThrowPoint values are 1 to 5.
        /// </summary>
        private readonly Vector3[] m_throwPoints = new Vector3[] { new Vector3(0f, -100f, -1.8f), new Vector3(-3.5f, -101f, 0f), new Vector3(4f, -100f, -0.5f), new Vector3(3f, -102f, 0f), new Vector3(-2f, -100.5f, 1f) };
        /// <summary>
        /// Number of UpdateFiftyMs ticks a queued support waits; with 1 it is shown on the next
        /// tick.
        /// </summary>
        public const int DELAY_GENERAL_SUPPORT_TIME = 1;

        /// <summary>
        /// These keys are the inside-message names matched by the case labels in HandleInsideMsg;
        /// ATUO_FIRE keeps its spelling as it stands.
        /// </summary>
        public const string ATUO_FIRE = "autoFire";
        public const string NEWER_FIRE = "newerFire";
        public const string NEWER_GUIDE_FIRE = "newerGuideFire";

        /// <summary>
        /// Set by the autoFire message; while true, each UpdateFiftyMs call fires once through
        /// AttackDirectly.
        /// </summary>
        public bool m_bAutoFire = false;//是否自动射击

        /// <summary>
        /// The component on the main camera that receives the containers and the support effects.
        /// </summary>
        private BY_GameContain m_gameContain;
        BY_GunContain m_gunContain = new BY_GunContain();
        BY_ShotContain m_shotContain = new BY_ShotContain();
        BY_NetContain m_netContain = new BY_NetContain();
        BY_PropContain m_propContain = new BY_PropContain();



        /// <summary>
        /// Parallel to m_delaySupportTime: index i in both lists refers to the same entry, so they
        /// must always be added to and removed from together.
        /// </summary>
        List<SupportGeneralInfo> m_delaySupport = new List<SupportGeneralInfo>();//延迟显示道具的时间 当未及时收到鱼的位置信息的时候出现 防止中间的显示闪烁
        List<int> m_delaySupportTime = new List<int>();//延迟显示道具的时间 当未及时收到鱼的位置信息的时候出现 防止中间的显示闪烁

        public BY_GunMediator()
        {

            // Only the first construction adds the component and registers it through SetInstance;
            // later ones reuse the existing component without calling SetInstance.
            if (Camera.main.gameObject.GetComponent<BY_GameContain>() == null)
            {
                m_gameContain = Camera.main.gameObject.AddComponent<BY_GameContain>();
                BY_GameContain.SetInstance(m_gameContain);
            }
            // Re-fetched here so both branches end with the component found on the camera.
            m_gameContain = Camera.main.gameObject.GetComponent<BY_GameContain>();
            // Runs on each construction, so every new mediator hands its own fresh containers to
            // the same component.
            m_gameContain.InitGunSystem(m_gunContain, m_shotContain, m_netContain, m_propContain);

        }

        public void HandleInsideMsg(string strMsgType, System.Object msgContent)
        {
            // Looked up once per message; the cases below assume these casts succeed.
            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
            BY_GamePlayerNode myPlayer = GDUtil.myPlay as BY_GamePlayerNode;
            BY_GameGlobalParam globalParams = GDUtil.globalParams as BY_GameGlobalParam;
            switch (strMsgType)
            {
                case "addAircraft"://添加炮台
                    {
                        // msgContent is unboxed directly as int, while removeAircraft parses its
                        // text, which accepts any object whose ToString is an integer.
                        int intPos = (int)msgContent;
                        BY_GamePlayerNode player = tableItem.m_ArrSPlayers[intPos] as BY_GamePlayerNode;
                        int intDisplayPos = player.m_iDisplayPos;
                        // The local flag is true only when this seat equals the local player's
                        // m_iTableNumExtra.
                        m_gunContain.AddGun(player.m_iCurBetValue, (intPos == GDUtil.myPlay.m_iTableNumExtra), intPos, intDisplayPos);
                        break;
                    }
                case "removeAircraft"://移除炮台
                    {

                        int intPos = int.Parse(msgContent.ToString());
                        // The seat's gun and its live bullets are removed together.
                        m_gunContain.RemoveGun(intPos);
                        m_shotContain.RemoveShot(intPos);
                        break;
                    }

                case "appearGunStatus":
                    {
                        // Expects an int array with at least two elements, passed on unchanged.
                        int[] statusInfo = msgContent as int[];
                        m_gunContain.AddGunStatus(statusInfo[0], statusInfo[1]);
                        break;
                    }

                case "removeGunStatus":
                    {
                        int[] statusInfo = msgContent as int[];
                        m_gunContain.RemoveGunStatus(statusInfo[0], statusInfo[1]);
                        break;
                    }


                case "changeSeat":
                    {
                        // Expects an object array whose first element is the boxed seat index; the
                        // other elements are not read here.
                        object[] msgInfo = msgContent as object[];
                        int intPos = (int)msgInfo[0];
                        BY_GamePlayerNode player = tableItem.m_ArrSPlayers[intPos] as BY_GamePlayerNode;
                        int intDisplayPos = player.m_iDisplayPos;
                        m_gunContain.ChangeSeat(intPos, intDisplayPos);
                        break;
                    }

                case "advanceMyselfShot":
                    {
                        // Fires from the shot stored in tableItem.m_lastBaseShot, which must hold
                        // the shot to replay when this message arrives.
                        m_gunContain.GunShot(tableItem.m_lastBaseShot.iPos, false, tableItem.m_lastBaseShot.iVirtual);
                        break;
                    }

                case "setPauseFire":
                    {
                        m_gunContain.SetPauseFire((bool)msgContent);
                        break;
                    }

                case "changeBetSelf"://炮变倍率
                    {
                        // The bet change is applied before the gun is re-rotated for the local
                        // seat.
                        m_gunContain.ChangeBet(myPlayer.m_iTableNumExtra);
                        m_gunContain.ReRotation(myPlayer.m_iTableNumExtra);
                        break;
                    }
                case "clearSelfShot":
                    {
                        m_shotContain.ClearSelfShot();
                        break;
                    }

                case ATUO_FIRE:
                    {
                        m_bAutoFire = (bool)msgContent;
                        break;
                    }

                case NEWER_FIRE:
                    {
                        m_gunContain.AttackDirectly();
                        break;
                    }

                case NEWER_GUIDE_FIRE:
                    {
                        m_gunContain.AttackDirectly((Vector3)msgContent);
                        break;
                    }

                case "ChangeSelfGunSeat":
                    m_gunContain.ChangeSelfGunSeat();
                    break;

                default:
                    break;
            }
        }

        public void HandleNetMsg(int iMsgType, byte[] pMsg, int iLen, string strSocketDispatcherKey)
        {
            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
            BY_GamePlayerNode myPlayer = GDUtil.myPlay as BY_GamePlayerNode;
            BY_GameGlobalParam globalParams = GDUtil.globalParams as BY_GameGlobalParam; ;

            switch (iMsgType)
            {

                case 5:  //射击
                    {
                        UdpShotReqDef msg_5 = XConvert.ToObject<UdpShotReqDef>(pMsg);
                        // Shot messages for the local seat are dropped here; for other seats the
                        // gun fires from tableItem.m_lastBaseShot, not from the fields of msg_5.
                        if (msg_5.cPos == myPlayer.m_iTableNumExtra)
                        {
                            break;
                        }

                        m_gunContain.GunShot(tableItem.m_lastBaseShot.iPos, false, tableItem.m_lastBaseShot.iVirtual);
                        break;
                    }
                case 84: //冰冻发射的子弹
                    {
                        // Message 84 is the same type this class sends in case 24; here it fires
                        // with the second flag true and virtual 1.
                        m_gunContain.GunShot(tableItem.m_lastBaseShot.iPos, true, 1);
                        break;
                    }
                case 6:
                    {
                        // Only the first dead-fish entry is checked for a related fish.
                        if (tableItem.m_lisLastDeadFishInfo.Count > 0 && BY_GameGlobalParam.IsRelatedFish(tableItem.m_lisLastDeadFishInfo[0].iFishType))
                        {
                            m_shotContain.OnRelateFishDead();
                        }

                        // Explosions are shown here only for other seats' shots.
                        if (tableItem.m_iLastPos != GDUtil.myPlay.m_iTableNumExtra)
                        {
                            m_shotContain.Explosion(tableItem.m_iLastShotId, tableItem.m_iLastPos);

                        }

                        break;
                    }
                case 24: //使用道具
                    {
                        UsePropReq msg_24 = XConvert.ToObject<UsePropReq>(pMsg);
                        // cPosResult packs the result in its low four bits and the seat above
                        // them: 0x30 gives seat 3 with result 0 and goes on, while 0x31 gives
                        // result 1 and the case stops.
                        int iResult = msg_24.cPosResult & 0xF; //低位是成功与否
                        int iPos = msg_24.cPosResult >> 4;  //高位是对象


                        if (iResult > 0)
                        {
                            break;
                        }

                        // When the local seat uses prop 309 successfully, a UdpFreezeReqDef
                        // carrying the current main shot id is sent as message 84.
                        if (iPos == myPlayer.m_iTableNumExtra && msg_24.iPropID == 309)
                        {
                            UdpFreezeReqDef freezMsg = new UdpFreezeReqDef();
                            freezMsg.cShotID = (byte)myPlayer.GetShotMainID();
                            freezMsg.cPos = (byte)myPlayer.m_iTableNumExtra;
                            freezMsg.cMsgType = 84;
                            DispatcherUtil.SendMsg(84, freezMsg, globalParams.m_strFishChildKey);
                        }

                        if (msg_24.iPropID == 368)
                        { //核弹
                            SupportGeneralInfo supportInfo = new SupportGeneralInfo();
                            supportInfo.iPropId = msg_24.iPropID;
                            supportInfo.iPos = iPos;
                            // The extra data is in hundredths: sExtraDataA 250 and sExtraDataB
                            // -120 give x 2.5 and z -1.2, with y fixed at -97.5.
                            supportInfo.position = new Vector3(msg_24.sExtraDataA / 100.0f, -97.5f, msg_24.sExtraDataB / 100.0f);
                            supportInfo.iPower = msg_24.iExtraDataC;
                            supportInfo.supportType = BY_GameGlobalParam.SupportClassType.SUPPORT_NUCLEAR;
                            // Queued instead of shown at once; both lists get one entry so their
                            // indexes stay aligned.
                            m_delaySupport.Add(supportInfo);
                            m_delaySupportTime.Add(DELAY_GENERAL_SUPPORT_TIME);
                        }
                        break;
                    }
                case 26:
                    {
                        if (CPrint.isPrint)
                        {
                            Debug.Log(TAG + "0x1a 踢除玩家消息");
                        }
                        KickOutFishServerDef msg_26 = XConvert.ToObject<KickOutFishServerDef>(pMsg);
                        // Only kicks aimed at the local seat are handled; if g_bPlayerDead is set,
                        // the return leaves the whole handler, not just the switch.
                        if (msg_26.cPos == GDUtil.myPlay.m_iTableNumExtra)
                        {
                            if (BY_GlobalData.g_bPlayerDead)
                            {
                                return;
                            }
                            // cType 1 to 6 each pick an alert text, and type 2 also persists the
                            // BY_playerKicked flag. Any other value shows no alert, but props are
                            // still destroyed below.
                            switch (msg_26.cType)
                            {
                                case 1:
                                    BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_041"));
                                    break;

                                case 2:
                                    BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_042"));
                                    PlayerPrefs.SetInt("BY_playerKicked", 1);
                                    PlayerPrefs.Save();
                                    break;
                                case 3:
                                    BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_043"));
                                    break;
                                case 4:
                                    BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_044"));
                                    break;
                                case 5:
                                    BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_045"));
                                    break;
                                case 6:
                                    BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_046"));
                                    break;
                            }
                            m_propContain.AllDestroy();
                        }
                        break;
                    }
                case 96:
                    {
                        // The seat comes from tableItem.m_lastChangeBetPos, not from the payload.
                        m_gunContain.ChangeBet(tableItem.m_lastChangeBetPos);
                        break;
                    }
                case 99:
                    {
                        RealseFishReq msg_99 = XConvert.ToObject<RealseFishReq>(pMsg);
                        // Local-seat results are handled whether they succeeded or failed; other
                        // seats' results are handled only on success, when cErrorType is 0.
                        if (msg_99.cPos == myPlayer.m_iTableNumExtra || msg_99.cErrorType == 0)
                        {//自己使用葫芦扔道具即时反馈, 非自己结果则由服务器分发
                            if (msg_99.cErrorType != 0)
                            {
                                switch (msg_99.cErrorType)
                                {
                                    case 1:
                                        InsideMsgUtil.SendInsideMsg("tipsShow", TextLib.GetText("alert_178"), globalParams.m_strFishChildKey);
                                        break;
                                    case 2:
                                        InsideMsgUtil.SendInsideMsg("tipsShow", TextLib.GetText("alert_179"), globalParams.m_strFishChildKey);
                                        break;
                                    case 3:
                                        InsideMsgUtil.SendInsideMsg("tipsShow", TextLib.GetText("alert_180"), globalParams.m_strFishChildKey);
                                        break;
                                    case 4:
                                        InsideMsgUtil.SendInsideMsg("tipsShow", TextLib.GetText("alert_181"), globalParams.m_strFishChildKey);
                                        //服务器为了省事 C-S有病态的对应= =(要按服务器发的协议处理就麻烦得加VIP配表，暂时直接本地处理得了 2014-9-19)
                                        myPlayer.m_iLastUseGourdTime = DateTime.UtcNow.Ticks / 10000;
                                        // DateTime ticks are 100 ns, so dividing by 10000 stores
                                        // milliseconds; the lock flag is paired with that stamp.
                                        myPlayer.m_bLockUseGourd = true;//客户端老老实实的靠时间戳锁着
                                        break;
                                }
                            }
                            else
                            {
                                SupportGeneralInfo supportInfo = new SupportGeneralInfo();
                                supportInfo.iPropId = msg_99.usUseID;
                                supportInfo.iPos = msg_99.cPos;
                                // cThrowPoint is one-based, so 1 picks the first entry of
                                // m_throwPoints.
                                supportInfo.position = m_throwPoints[msg_99.cThrowPoint - 1];
                                // Only ID 364 sets a supportType; any other ID keeps the default
                                // value of SupportGeneralInfo.
                                switch (msg_99.usUseID)
                                {
                                    case 364: //护盾
                                        supportInfo.supportType = BY_GameGlobalParam.SupportClassType.SUPPORT_GUARD;
                                        break;
                                    default:
                                        break;
                                }

                                // Unlike the nuclear prop, this support is shown at once without
                                // the tick delay.
                                m_gameContain.AddSupportGeneralInfo(supportInfo);
                            }

                        }
                        break;
                    }
                case 8: //过关
                    {
                        UdpTollGateNoticeDef msg_8 = XConvert.ToObject<UdpTollGateNoticeDef>(pMsg);
                        // Only the low two bits of cShowEffect count: 0x04 gives 0 and all items
                        // are picked up, while 0x05 gives 1 and nothing happens.
                        byte cHasAward = (byte)(msg_8.cShowEffect & 0x03);
                        if (cHasAward == 0)
                        {
                            m_propContain.AutoPickUpAllItem();
                        }
                        break;
                    }
                case 97: //使用装备
                    {
                        UseEquipmentReq msg_97 = XConvert.ToObject<UseEquipmentReq>(pMsg);
                        if (msg_97.cErrorType == 0)
                        {
                            // The gun changes only when cErrorType is 0.
                            m_gunContain.ChangeGun(msg_97.cPos);
                        }
                        break;
                    }
                default:
                    break;
            }


        }

        public void UpdateFiftyMs()
        {
            // Each tick lowers every entry's count. An entry queued with 1 reaches 0 on the first
            // tick and is handed to BY_GameContain; the mine type also triggers ThrowMine for its
            // seat.
            for (int i = 0; i < m_delaySupportTime.Count; i++)
            {
                m_delaySupportTime[i]--;
                if (m_delaySupportTime[i] <= 0)
                {
                    m_gameContain.AddSupportGeneralInfo(m_delaySupport[i]);
                    switch (m_delaySupport[i].supportType)
                    {
                        case BY_GameGlobalParam.SupportClassType.SUPPORT_NUCLEAR:
                            break;
                        case BY_GameGlobalParam.SupportClassType.SUPPORT_MINE:
                            m_gunContain.ThrowMine(m_delaySupport[i].iPos);
                            break;
                        default:
                            break;
                    }
                    m_delaySupport.RemoveAt(i);
                    m_delaySupportTime.RemoveAt(i);
                    // Both lists shifted left after RemoveAt, so the index steps back to check the
                    // entry that moved into slot i.
                    i--;
                }
            }
            //自动射击
            if (m_bAutoFire)
            {
                // Auto-fire shoots once per tick, after the queued supports are handled.
                m_gunContain.AttackDirectly();
            }
            if (BY_UIMediator.Instance.m_speakPanel.GetIsInPut() || (UI_Chat.self != null && UI_Chat.self.GetIsInPut()))
            {
                return;
            }


        }
    }
}
