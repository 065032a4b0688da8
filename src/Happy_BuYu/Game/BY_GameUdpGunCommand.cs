/*
 * Keeps the client's copy of a fish-shooting table in step with its own actions and with server
 * notices. HandleInsideMsg takes in-process messages from the local shooting flow, charges the
 * local player at once and records bookkeeping. HandleNetMsg decodes binary UDP notices with
 * PokerUtil.XConvert and applies them to the player nodes in the table's m_ArrSPlayers, the global
 * params and the local player, all read from GDUtil. Results are broadcast as internal messages,
 * named by the constants below, on the fish child key. UpdateFiftyMs is a periodic tick that
 * counts down prop cooldowns and gun-status frames and drops statuses that have expired.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Util;
using PokerCommon.Util;

namespace Happy_BuYu.Game
{
	/// <summary>
	/// Implements the IGameLogicCommand handler interface. It holds little state of its own: a few
	/// reused scratch collections and cached references to the shared GDUtil objects.
	/// </summary>
	public class BY_GameUdpGunCommand : PokerCommon.MsgIntercept.Interface.IGameLogicCommand
	{
        private const string TAG = "BY_GameUdpGunCommand ";

        //Logical Gun Command
        public const string APPEAR_GUN_STATUS = "appearGunStatus";//出现某个技能
        /// <summary>
        /// Payload is int[]{server seat, status id}. It is sent when a status is replaced, when a
        /// disappear notice arrives, and when UpdateFiftyMs finds a status whose frames have run
        /// out.
        /// </summary>
        public const string REMOVE_GUN_STATUS = "removeGunStatus";//移除某个技能

        /// <summary>
        /// Payload is the boxed int server seat. It is sent when another player first counts as
        /// seated, either from an equipment notice or from a seat-select response.
        /// </summary>
        public const string ADD_AIRCRAFT = "addAircraft";//加入飞机
        /// <summary>
        /// Sent with the unchanged content of an incoming "escapeNoticeMsg" internal message.
        /// </summary>
        public const string REMOVE_AIRCRAFT = "removeAircraft";//移除飞机
        /// <summary>
        /// Payload is object[]{server seat, previous display position, cost}. It is sent only for a
        /// player who was already seated when a new seat is confirmed.
        /// </summary>
        public const string CHANGE_SEAT = "changeSeat";//换座位
        /// <summary>
        /// Handled in HandleInsideMsg, where msgContent is a UdpShotReqDef describing a shot the
        /// local player has just fired.
        /// </summary>
        public const string ADVANCE_MYSELF_SHOT = "advanceMyselfShot";//提前自己出现子弹
        /// <summary>
        /// Handled in HandleInsideMsg, where msgContent is a VirtualNet whose coordinates are in
        /// hundredths of a unit.
        /// </summary>
        public const string ADVANCE_MYSELF_VIRTUAL_NET = "advanceMyselfVirtualNet";//提前自己出现虚拟子弹

        /// <summary>
        /// Sent with a null payload after the local player's award fish count or award pool grows
        /// from a shot response.
        /// </summary>
        public const string AWARD_FISH = "awardFish";//大奖鱼

        public const string SET_PAUSE_FIRE = "setPauseFire";//设置暂停开炮

        /// <summary>
        /// Handled in HandleInsideMsg, where msgContent is a boxed int holding the new bet value.
        /// </summary>
        public const string CHANGE_BET_SELF = "changeBetSelf"; //自己换注

        /// <summary>
        /// Sent with a null payload when a local shot fails with type 2, before gold is reset to
        /// the server's figure.
        /// </summary>
        public const string CLEAR_SELF_SHOT = "clearSelfShot"; // 清除自己子弹与鱼的状态

        /// <summary>
        /// Payload is int[]{current match point, match shot count, display position}. It is used in
        /// match rooms.
        /// </summary>
        public const string MATCH_SHOT = "matchPoint";//比赛积分
        /// <summary>
        /// Same payload as MATCH_SHOT, but it is sent in fast-match rooms, after the point and the
        /// shots left are stored on the node.
        /// </summary>
        public const string FAST_MATCH_SHOT = "fastMatchPoint";//比赛积分

        public const string MATCH_ChangeSelfGunSeat = "ChangeSelfGunSeat";


        /// <summary>
        /// Scratch map reused by UpdateFiftyMs. New cooldown values are collected here while
        /// m_dicPropCDTime is enumerated, and are written back once the enumeration ends.
        /// </summary>
        private Dictionary<int, int> temp = new Dictionary<int, int>();
        /// <summary>
        /// Scratch list of gun-status keys whose frames reached zero. The keys are removed only
        /// after the foreach over m_dicLogicGunStatus finishes.
        /// </summary>
        List<int> lisReadyRemoveStatus = new List<int>();

        /// <summary>
        /// These three fields are read from GDUtil when the object is constructed and can still be
        /// null at that point. UpdateFiftyMs fills them in lazily. The two message handlers ignore
        /// them and read fresh locals on each call.
        /// </summary>
        private BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
        private BY_GameGlobalParam globalParam = GDUtil.globalParams as BY_GameGlobalParam;
        private BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;

        private static Dictionary<string, int> du;
        public BY_GameUdpGunCommand()
        {

        }

        /// <summary>
        /// Checks that a server seat is a valid index into m_ArrSPlayers. It takes a long so that
        /// byte, sbyte and int positions all widen into it. With four seats, pos 3 passes and pos 4
        /// or -1 fail. It does not check whether that slot holds a player.
        /// </summary>
        private static bool IsSeatInRange(BY_GameTableItem table, long pos)
        {
            return pos >= 0 && pos < table.m_ArrSPlayers.Length;
        }
        /// <summary>
        /// Dispatches on the message name and casts msgContent to the type that name implies.
        /// Unknown names are ignored.
        /// </summary>
        public void HandleInsideMsg(string strMsgType, object msgContent)
        {
            BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
            BY_GameGlobalParam globalParams = GDUtil.globalParams as BY_GameGlobalParam;
            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
            switch (strMsgType)
            {
                // An escape notice is only forwarded, as REMOVE_AIRCRAFT with the same content.
                case "escapeNoticeMsg":
                    InsideMsgUtil.SendInsideMsg(REMOVE_AIRCRAFT, msgContent, globalParams.m_strFishChildKey);
                    break;

                case BY_GameUdpGunCommand.ADVANCE_MYSELF_SHOT:
                    {
                        // The local shot is recorded into m_lastBaseShot and charged here, before
                        // the server echoes it as SHOT_REQ. That is why the SHOT_REQ handler does
                        // not charge the local seat a second time.
                        UdpShotReqDef udpShotReqDef = msgContent as UdpShotReqDef;
                        tableItem.m_lastBaseShot.iShotID = udpShotReqDef.cShotID;
                        tableItem.m_lastBaseShot.fAngleValue = udpShotReqDef.sAngleValue;
                        tableItem.m_lastBaseShot.iShotLevel = udpShotReqDef.cShotLevel;
                        tableItem.m_lastBaseShot.iShotType = BY_GameGlobalParam.ShotClassType.SHOT_NORMAL;
                        tableItem.m_lastBaseShot.iPenetrateNum = udpShotReqDef.cPenetrateNum;
                        tableItem.m_lastBaseShot.iBetValue = udpShotReqDef.usBetValue;
                        tableItem.m_lastBaseShot.iShotBodyType = udpShotReqDef.usShotBodyType;

                        // If the player currently holds gun status 5, the shot is recorded as
                        // penetrating instead of normal. The message's cPenetrateNum is copied
                        // either way.
                        if (myPlay.m_dicLogicGunStatus.ContainsKey(5))
                        {
                            tableItem.m_lastBaseShot.iShotType = BY_GameGlobalParam.ShotClassType.SHOT_PENETRATE;
                        }

                        tableItem.m_lastBaseShot.iPos = udpShotReqDef.cPos;
                        tableItem.m_lastBaseShot.iVirtual = udpShotReqDef.cVirtualPos;

                        // Cost is level × bet × penetrate count, computed in float and truncated
                        // to int where it is used. Example: level 2, bet 10, penetrate 1 gives 20
                        // gold.
                        float reduceMoney = tableItem.m_lastBaseShot.iShotLevel * tableItem.m_lastBaseShot.iBetValue * tableItem.m_lastBaseShot.iPenetrateNum;

                        // Fast-match rooms spend one shot from the player's allowance. Match and
                        // ordinary rooms both deduct the computed cost in gold.
                        if (globalParams.m_bIsFastMatchRoom)
                        {
                            myPlay.ReduceFastMatchShot(1);
                        }
                        else if (globalParams.m_bIsMatchRoom)
                        {
                            myPlay.ReduceGold((int)reduceMoney);
                        }
                        else
                        {
                            myPlay.ReduceGold((int)reduceMoney);
                        }

                        myPlay.SetAlreadyShotReq(false, udpShotReqDef.cVirtualPos);

                        // Counts local shots still in flight. A SHOT_RESP for the local seat
                        // decrements it, as does a SHOT_FAIL_NOTICE.
                        myPlay.m_iCurExistsShot++;
                        BY_GamePlayerNode heroPlayerNode = tableItem.m_ArrSPlayers [tableItem.m_lastBaseShot.iPos] as BY_GamePlayerNode;
                        // Activity time is DateTime ticks converted to milliseconds. The same unit
                        // is used for every m_activeTime write in this class.
                        heroPlayerNode.m_activeTime = DateTime.UtcNow.Ticks/TimeSpan.TicksPerMillisecond;
                        // The cost and level are stored per shot id so that a later
                        // SHOT_FAIL_NOTICE can refund exactly what this shot cost. An entry for a
                        // reused id is overwritten.
                        myPlay.m_dicShotMoneyHistroy [tableItem.m_lastBaseShot.iShotID] = (int)reduceMoney;
                        myPlay.m_dicShotLevelHistroy [tableItem.m_lastBaseShot.iShotID] = (int)udpShotReqDef.cShotLevel;
                        // A reused shot id is taken off the failed list so that it is not treated
                        // as failed again.
                        myPlay.m_lisFailShot.Remove ((int)udpShotReqDef.cShotID);


                        // Counts requests the server has not yet confirmed. It is decremented by
                        // the local SHOT_REQ echo or by a failure notice. UpdateFiftyMs shows a
                        // tip while it is above 15.
                        myPlay.m_iShotReqConfirCount++;

                        // Nested counter of shots keyed by bet, then by level, with inner maps
                        // created on first use. Example: two shots at bet 10 and level 1 leave
                        // [10][1] = 2.
                        if(!myPlay.m_reduceMoneyLog.ContainsKey(udpShotReqDef.usBetValue)){
                            myPlay.m_reduceMoneyLog[udpShotReqDef.usBetValue] = new Dictionary<int, int>();
                        }
                        if (!myPlay.m_reduceMoneyLog[udpShotReqDef.usBetValue].ContainsKey(udpShotReqDef.cShotLevel))
                        {
                            myPlay.m_reduceMoneyLog[udpShotReqDef.usBetValue][udpShotReqDef.cShotLevel] = 0;
                        }
                        myPlay.m_reduceMoneyLog[udpShotReqDef.usBetValue][udpShotReqDef.cShotLevel]+=1;
                        
                        // Running total of gold charged for local shots. A failed shot's refund is
                        // tracked separately in m_iAddMoneyTotal's sibling totals.
                        myPlay.m_iReduceMoneyTotal += (int)reduceMoney;
                        break;
                    }

                case BY_GameUdpGunCommand.ADVANCE_MYSELF_VIRTUAL_NET:
                    {
                        VirtualNet vn = msgContent as VirtualNet;
                        // An idle net record is taken from BY_GameContain, filled in, and handed
                        // back through AddNetGeneral. Net id -1 marks it as virtual, with no
                        // server net behind it.
                        NetGeneralInfo netGeneralInfo = BY_GameContain.Instance().GetIdleNetGeneral();
                        netGeneralInfo.iNetID = -1;
                        netGeneralInfo.iPos = myPlay.m_iTableNumExtra;
                        netGeneralInfo.netType = BY_GameGlobalParam.NetClassType.NET_VIRTUAL;
                        // Message coordinates are hundredths. Example: usNetX 250 becomes x 2.5.
                        netGeneralInfo.position = new Vector3(vn.usNetX / 100.0f, vn.usNetY / 100.0f, vn.usNetZ / 100.0f);
                        netGeneralInfo.iBetValue = (uint)myPlay.m_iCurBetValue;

                        BY_GameContain.Instance().AddNetGeneral(netGeneralInfo);
                    }
                    break;
                case BY_GameUdpGunCommand.CHANGE_BET_SELF:
                    // Unboxes the new bet and clears the pending change-bet flag so that another
                    // request can be sent.
                    int changeBetNum = (int)msgContent;
                    myPlay.m_iCurBetValue = changeBetNum;
                    myPlay.m_bAlreadyChangeBetReq = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Dispatches on the numeric UDP type. Single-struct messages are parsed from the start of
        /// pMsg. Variable-length ones advance a ref offset through the buffer.
        /// </summary>
        public void HandleNetMsg(int iMsgType, byte[] pMsg, int iLen, string strSocketDispatcherKey)
        {
            BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
            BY_GameGlobalParam globalParams = GDUtil.globalParams as BY_GameGlobalParam;
            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
            switch (iMsgType)
            {
                case (int)UdpMsgDef.UdpMsgNoteDef.CONFIRM_MSG_NOTICE:
                    // Sends record code 160 for the current user, then refreshes the local
                    // player's activity time.
                    Happy_BuYus.Util.BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, 160);
                    {
                        BY_GamePlayerNode selfNode = myPlay;
                        selfNode.m_activeTime = DateTime.UtcNow.Ticks/TimeSpan.TicksPerMillisecond;
                    }
                    break;
                case (int)UdpMsgDef.UdpMsgNoteDef.SHOT_REQ:

                    // The server echoes every player's shot through this branch. The seat decides
                    // whether the shot is only being confirmed (the local seat) or must also be
                    // charged (another seat).
                    UdpShotReqDef udpShotReqDef = PokerUtil.XConvert.ToObject<UdpShotReqDef>(pMsg);
                    if (!IsSeatInRange(tableItem, udpShotReqDef.cPos))
                    {
                        break;
                    }
                    BY_GamePlayerNode pnode1 = tableItem.m_ArrSPlayers [(int)(udpShotReqDef.cPos)] as BY_GamePlayerNode;
                    pnode1.m_activeTime = DateTime.UtcNow.Ticks/TimeSpan.TicksPerMillisecond;
                    tableItem.m_lastBaseShot.iShotID = udpShotReqDef.cShotID;
                    tableItem.m_lastBaseShot.fAngleValue = udpShotReqDef.sAngleValue;
                    tableItem.m_lastBaseShot.iShotLevel = udpShotReqDef.cShotLevel;
                    tableItem.m_lastBaseShot.iShotType = BY_GameGlobalParam.ShotClassType.SHOT_NORMAL;
                    tableItem.m_lastBaseShot.iPos = udpShotReqDef.cPos;
                    tableItem.m_lastBaseShot.iVirtual = udpShotReqDef.cVirtualPos;
                    tableItem.m_lastBaseShot.iBetValue = udpShotReqDef.usBetValue;
                    tableItem.m_lastBaseShot.iPenetrateNum = udpShotReqDef.cPenetrateNum;
                    tableItem.m_lastBaseShot.iShotBodyType = udpShotReqDef.usShotBodyType;

                    // The local shot was already charged in ADVANCE_MYSELF_SHOT, so only the
                    // confirmation counters move here: one fewer unconfirmed request and one more
                    // response.
                    if (udpShotReqDef.cPos == myPlay.m_iTableNumExtra)
                    {
                        myPlay.m_iShotReqConfirCount--;
                        myPlay.m_iResponseShotNum++;
                        Happy_BuYus.Util.BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, 180);
                    }
                    else
                    {
                        BY_GamePlayerNode heroPlayerNode = tableItem.m_ArrSPlayers [tableItem.m_lastBaseShot.iPos] as BY_GamePlayerNode;
                        // Another player's shot is charged here with the same level × bet ×
                        // penetrate formula. Fast-match rooms take one shot instead of gold.
                        float reduceMoney = tableItem.m_lastBaseShot.iShotLevel * tableItem.m_lastBaseShot.iBetValue * tableItem.m_lastBaseShot.iPenetrateNum;
                        if (globalParams.m_bIsFastMatchRoom)
                        {
                            heroPlayerNode.ReduceFastMatchShot(1);
                        }
                        else
                        {
                            heroPlayerNode.ReduceGold((int)reduceMoney);
                        }

                        // Calls SetAlreadyShotReq with true and then false for the shot's virtual
                        // position.
                        heroPlayerNode.SetAlreadyShotReq(true, udpShotReqDef.cVirtualPos);
                        heroPlayerNode.SetAlreadyShotReq(false, udpShotReqDef.cVirtualPos);
                    }

                    break;

                // A freeze shot is stored as a special shot. Angle, sign flag and level are set to
                // zero, and the server's extra info is kept in iExtraData.
                case (int)UdpMsgDef.UdpMsgNoteDef.FREEZE_REQ:
                    {
                        UdpFreezeReqDef udpFreezeReqDef = PokerUtil.XConvert.ToObject<UdpFreezeReqDef>(pMsg);
                        if (!IsSeatInRange(tableItem, udpFreezeReqDef.cPos))
                        {
                            break;
                        }

                        tableItem.m_lastBaseShot.iShotID = udpFreezeReqDef.cShotID;
                        tableItem.m_lastBaseShot.fAngleValue = 0;
                        tableItem.m_lastBaseShot.iSignFlag = 0;
                        tableItem.m_lastBaseShot.iShotLevel = 0;
                        tableItem.m_lastBaseShot.iShotType = BY_GameGlobalParam.ShotClassType.SHOT_FREEZE;
                        tableItem.m_lastBaseShot.iPos = udpFreezeReqDef.cPos;
                        tableItem.m_lastBaseShot.iExtraData = udpFreezeReqDef.uiSpeShotExtraInfo;

                        // For the local seat, the freeze shot counts as a shot in flight, and
                        // SetAlreadyShotReq is called with false and 1.
                        if (tableItem.m_lastBaseShot.iPos == GDUtil.myPlay.m_iTableNumExtra)
                        {
                            myPlay.SetAlreadyShotReq(false, 1);
                            myPlay.m_iCurExistsShot++;
                        }

                        BY_GamePlayerNode heroPlayerNode = tableItem.m_ArrSPlayers [tableItem.m_lastBaseShot.iPos] as BY_GamePlayerNode;
                        heroPlayerNode.m_activeTime = DateTime.UtcNow.Ticks/TimeSpan.TicksPerMillisecond;
                    }
                    break;

                // These three response types share one layout. A UdpShotNetReqDef header is
                // followed by cFishNum dead-fish records, then by one extra record for each fish
                // that has one. They differ only in the checks below that compare iMsgType.
                case (int)UdpMsgDef.UdpMsgNoteDef.SHOT_RESP:
                case (int)UdpMsgDef.UdpMsgNoteDef.SHOT_NET_ALL_RESP:
                case (int)UdpMsgDef.UdpMsgNoteDef.MULTI_SHOT_NET_RESP:
                    int iMboPosIndex = 0;
                    // iMboPosIndex starts at 0 and is moved past the header, so the loop below
                    // reads the fish records one after another.
                    UdpShotNetReqDef udpShotNetReqDef = PokerUtil.XConvert.ToObject<UdpShotNetReqDef>(pMsg, ref iMboPosIndex);
                    if (!IsSeatInRange(tableItem, udpShotNetReqDef.cPos))
                    {
                        break;
                    }
                    // The m_iLast* fields name the shot this response belongs to.
                    // AddNetExplosionGold later uses m_iLastShotId.
                    tableItem.m_iLastShotId = udpShotNetReqDef.cShotID;
                    tableItem.m_iLastPos = udpShotNetReqDef.cPos;
                    tableItem.m_iLastBetValue = udpShotNetReqDef.usBetValue;

                    // A zero cIsMatchShot sets m_bLastMatchShot to true, and any other value sets
                    // it to false. The match-point update below depends on this flag.
                    if (udpShotNetReqDef.cIsMatchShot == 0)
                    {
                        tableItem.m_bLastMatchShot = true;
                    }
                    else
                    {
                        tableItem.m_bLastMatchShot = false;
                    }
                    if (tableItem.m_iLastPos == myPlay.m_iTableNumExtra)
                    {
                        // Only plain SHOT_RESP releases a local in-flight shot. SHOT_NET_ALL_RESP
                        // and MULTI_SHOT_NET_RESP leave m_iCurExistsShot unchanged.
                        if (iMsgType == (int)UdpMsgDef.UdpMsgNoteDef.SHOT_RESP)
                        {
                            --myPlay.m_iCurExistsShot;
                        }
                    }

                    bool bResult = true;

                    // The list is cleared before parsing so that it holds only this response's
                    // fish. When cFishNum is zero, the list stays empty.
                    tableItem.m_lisLastDeadFishInfo.Clear();

                    BY_GamePlayerNode heroPlayerNodetemp = (BY_GamePlayerNode)tableItem.m_ArrSPlayers [tableItem.m_iLastPos];

                    // Match results are copied onto the shooter's node and broadcast. Match rooms
                    // store only the point, while fast-match rooms also store the shots left.
                    if (tableItem.m_bLastMatchShot)
                    {
                        int[] ptMsgContent = { (int)udpShotNetReqDef.usCurMatchPoint, udpShotNetReqDef.usCurMatchShotNum, heroPlayerNodetemp.m_iDisplayPos };
                        if (globalParams.m_bIsMatchRoom)
                        {
                            heroPlayerNodetemp.m_iMatchCurPoint = ptMsgContent[0];
                            InsideMsgUtil.SendInsideMsg(MATCH_SHOT, ptMsgContent, globalParams.m_strFishChildKey);
                        }
                        else if (globalParams.m_bIsFastMatchRoom)
                        {
                            heroPlayerNodetemp.m_iFastMatchPoint = ptMsgContent[0];
                            heroPlayerNodetemp.m_iFastMatchLeftShotNum = ptMsgContent[1];
                            InsideMsgUtil.SendInsideMsg(FAST_MATCH_SHOT, ptMsgContent, globalParams.m_strFishChildKey);
                        }
                    }
                    if (!bResult)
                    {
                        break;
                    }
                    // With no dead fish the branch ends here. No gold is added and
                    // m_bIsLastFreeTax keeps its earlier value.
                    if (udpShotNetReqDef.cFishNum <= 0)
                    {
                        break;
                    }
                    // Any award-pool addition marks the shot as taxed. Zero marks it tax-free,
                    // which makes the total below use the GetFishGoldNumWithoutTax table.
                    if (udpShotNetReqDef.uiPhoneAwardPoolAdd > 0)
                    {
                        tableItem.m_bIsLastFreeTax = false;
                    }
                    else
                    {
                        tableItem.m_bIsLastFreeTax = true;
                    }


                    // Struct sizes used to find the extra records, which sit after the header and
                    // all cFishNum fish records. Example: with 3 fish, the second extra record
                    // starts at header + 3 × fish + 1 × extra.
                    int iShotNetReqDef = PokerUtil.XConvert.GetObjectSize<UdpShotNetReqDef>();
                    int iShootDeadFishInfoDef = PokerUtil.XConvert.GetObjectSize<UdpShotDeadFishInfoDef>();
                    int iExtraInfoDef = PokerUtil.XConvert.GetObjectSize<UdpDeadFishExtraInfoDef>();
                    int iExtraFishTotalNum = 0;
                    int iDeadFishTotalMoney = 0;
                    int iElectricFishMoney = 0;
                    int iTempDeadFishTotalMoney = 0;
                    int iTempDeadFishTotalMoneyWithOutTax = 0;
                    bool bIsRelatedFish = false;
                    // Fish records are read in order through iMboPosIndex. Extra records are read
                    // through a separate tempMboPosIndex so that the main offset is not disturbed.
                    for (int i = 0; i < udpShotNetReqDef.cFishNum; ++i)
                    {
                        UdpShotDeadFishInfoDef deadFishInfo = PokerUtil.XConvert.ToObject<UdpShotDeadFishInfoDef>(pMsg, ref iMboPosIndex);
                        LogicFishDeadInfo logicInfo = new LogicFishDeadInfo();
                        logicInfo.iMainID = (int)deadFishInfo.iFishMainID;
                        logicInfo.iSubID = deadFishInfo.cFishSubID;
                        logicInfo.iFishType = deadFishInfo.sFishType;
                        // Both gold sums are kept per fish type, still in per-bet units. Which one
                        // applies is chosen after the loop, and the chosen sum is then multiplied
                        // by the bet.
                        iTempDeadFishTotalMoney += BY_FishProfiles.GetFishGoldNum(logicInfo.iFishType);
                        iTempDeadFishTotalMoneyWithOutTax += BY_FishProfiles.GetFishGoldNumWithoutTax(logicInfo.iFishType);
                        // A cExtraInfo of 1 or 3 means this fish owns an extra record.
                        // iExtraFishTotalNum counts how many extra records were consumed before
                        // it, which locates the current one.
                        int iExtraInfo = deadFishInfo.cExtraInfo;
                        //掉落道具
                        if (iExtraInfo == 1 || iExtraInfo == 3)
                        {
                            int tempMboPosIndex = iShotNetReqDef + udpShotNetReqDef.cFishNum * iShootDeadFishInfoDef + iExtraFishTotalNum * iExtraInfoDef;
                            UdpDeadFishExtraInfoDef fishExtraInfo = PokerUtil.XConvert.ToObject<UdpDeadFishExtraInfoDef>(pMsg, ref tempMboPosIndex);
                            logicInfo.iPropOneId = fishExtraInfo.sPropID1;
                            logicInfo.iPropOneNum = fishExtraInfo.cPropOneNum;
                            logicInfo.iPropTwoId = fishExtraInfo.sPropID2;
                            logicInfo.iPropTwoNum = fishExtraInfo.cPropTwoNum;
                            logicInfo.iPropOneClickId = fishExtraInfo.cPropClickID1;
                            logicInfo.iPropTwoClickId = fishExtraInfo.cPropClickID2;
                            logicInfo.iEquipmentID = fishExtraInfo.sEquipmentID;
                            logicInfo.iEquipClickID = fishExtraInfo.cEquipClickID;
                            logicInfo.iExtraGoldNum = fishExtraInfo.sExtraGoldNum;
                            logicInfo.sPropID1Extra = fishExtraInfo.sPropID1Extra;
                            logicInfo.sPropID2Extra = 0;
                            // Extra gold is summed separately and multiplied by the bet after the
                            // loop, just like base fish gold.
                            iElectricFishMoney += logicInfo.iExtraGoldNum;
                            iExtraFishTotalNum++;
                            // Prop fields with no description in BY_PropManage are zeroed. Prop
                            // two is checked only when prop one has a description.
                            if (BY_PropManage.GetPropDes(logicInfo.iPropOneId) == null)
                            {
                                logicInfo.iPropOneId = logicInfo.iPropOneNum = logicInfo.iPropOneClickId = 0;
                            }
                            else if (BY_PropManage.GetPropDes(logicInfo.iPropTwoId) == null)
                            {
                                logicInfo.iPropTwoId = logicInfo.iPropTwoNum = logicInfo.iPropTwoClickId = 0;
                            }
                        }

                        // One related fish type in the batch is enough to allow the reward wheel
                        // below for the local seat.
                        if (BY_GameGlobalParam.IsRelatedFish(logicInfo.iFishType))
                            bIsRelatedFish = true;
                        tableItem.m_lisLastDeadFishInfo.Add(logicInfo);
                        // Every special status on a dead fish is dropped, looked up by its main
                        // and sub id.
                        tableItem.m_fishSpeStatusData.RemoveFishAllSpeStatus(logicInfo.iMainID, logicInfo.iSubID);
                    }
                    // Example: fish worth 20 and 30 give 50 per bet. At bet 10 that is 500, and
                    // extra gold of 5 adds 5 × 10 = 50, for a total of 550. iDeadFishTotalMoney
                    // keeps the pre-bet 50 for the threshold check below.
                    if (tableItem.m_bIsLastFreeTax)
                    {
                        iTempDeadFishTotalMoney = iTempDeadFishTotalMoneyWithOutTax;
                    }
                    iDeadFishTotalMoney = iTempDeadFishTotalMoney;
                    iTempDeadFishTotalMoney = iTempDeadFishTotalMoney * tableItem.m_iLastBetValue;
                    iElectricFishMoney = iElectricFishMoney * tableItem.m_iLastBetValue;

                    int iTotalAddNum = iTempDeadFishTotalMoney + iElectricFishMoney;
                    // Fast-match rooms credit points instead of gold. Only a positive total is
                    // queued in m_queShotAddMoney.
                    if (globalParams.m_bIsFastMatchRoom)
                    {
                        heroPlayerNodetemp.AddFastMatchPoint(iTotalAddNum);
                    }
                    else
                    {
                        heroPlayerNodetemp.AddGold(iTotalAddNum);
                    }

                    if (iTotalAddNum > 0)
                    {
                        heroPlayerNodetemp.m_queShotAddMoney.Enqueue(iTotalAddNum);
                    }


                    // For the local seat, the gold is also credited to this shot's net explosion.
                    // Any award fish or award pool growth is added to the player's counters and
                    // announced.
                    if (tableItem.m_iLastPos == myPlay.m_iTableNumExtra)
                    {
                        tableItem.AddNetExplosionGold(tableItem.m_iLastShotId, iTotalAddNum);
                        if (udpShotNetReqDef.cPhoneAwardFishNumAdd > 0 || udpShotNetReqDef.uiPhoneAwardPoolAdd > 0)
                        {
                            myPlay.m_iCurAwardFishNum += udpShotNetReqDef.cPhoneAwardFishNumAdd;
                            myPlay.m_iCurAwardPoolGoldNum += (int)udpShotNetReqDef.uiPhoneAwardPoolAdd;
                            InsideMsgUtil.SendInsideMsg(AWARD_FISH, null, globalParams.m_strFishChildKey);

                        }
					
                        // The wheel opens for all-net or multi-net responses, or for any related
                        // fish, when the pre-bet total is at least 60. UI "5005" also opens when
                        // the post-bet total reaches 60000, for example 60 per bet at bet 1000.
                        if ((iMsgType == (int)UdpMsgDef.UdpMsgNoteDef.SHOT_NET_ALL_RESP || iMsgType == (int)UdpMsgDef.UdpMsgNoteDef.MULTI_SHOT_NET_RESP || bIsRelatedFish) && iDeadFishTotalMoney >= 60)
                        {
                            InsideMsgUtil.SendInsideMsg("ShowZhuanPan", new object[] {iTotalAddNum,1,true,myPlay.m_iTableNumExtra,myPlay.m_iBombFishType}, globalParams.m_strFishChildKey);
                            if (iTotalAddNum >= 60000)
                            {
                                UIManager.OpenUI("5005", iTotalAddNum);
                            }
                        }
                    }


                    // Local statistics. The total gold gained goes into m_iAddMoneyTotal.
                    // m_addMoneyFishDeadLog counts kills keyed by fish type, then per-fish gold,
                    // then bet, with each level created on first use.
                    if (tableItem.m_iLastPos == myPlay.m_iTableNumExtra)
                    {
                        myPlay.m_iAddMoneyTotal += iTempDeadFishTotalMoney;
                        myPlay.m_iAddMoneyTotal += iElectricFishMoney;
                        List<LogicFishDeadInfo> list = tableItem.m_lisLastDeadFishInfo;
                        for (int i = 0; i < list.Count; i++)
                        {
                            int fishType = list [i].iFishType;
                            int betValue = udpShotNetReqDef.usBetValue;
                            int fishGold = BY_FishProfiles.GetFishGoldNum (fishType)+list [i].iExtraGoldNum;
                            if (!tableItem.m_bIsLastFreeTax) {
                                fishGold = BY_FishProfiles.GetFishGoldNumWithoutTax (fishType)+list [i].iExtraGoldNum;
                            }

                            if (!myPlay.m_addMoneyFishDeadLog.ContainsKey (fishType)) {
                                myPlay.m_addMoneyFishDeadLog [fishType] = new Dictionary<int, Dictionary<int, int>>();
                            }
                            if (!myPlay.m_addMoneyFishDeadLog [fishType].ContainsKey (fishGold)) {
                                myPlay.m_addMoneyFishDeadLog [fishType][fishGold] = new Dictionary<int, int> ();
                            }
                            if (!myPlay.m_addMoneyFishDeadLog [fishType][fishGold].ContainsKey (betValue)) {
                                myPlay.m_addMoneyFishDeadLog [fishType][fishGold][betValue] = 0;
                            }
                            myPlay.m_addMoneyFishDeadLog [fishType][fishGold][betValue]+=1;
							
                            // For each dead fish, task progress is advanced and the special UI
                            // "184" is asked to open for that fish type.
                            NewTask.AddProgress(list[i].iFishType, 0);
                            FishSceneOpenSpecialUI.OpenUI("184", fishType);
                        }
                    }

                    break;
                case (int)UdpMsgDef.UdpMsgNoteDef.SKILL_NOTICE:
                    // Clears the local pending-skill flag when the notice names the local seat.
                    // The seat is then charged the skill's gem price only when the high nibble of
                    // cMsgInfo is 1. Example: 0x12 >> 4 = 1 charges, while 0x22 >> 4 = 2 does not.
                    UseSkillNoticeDef skillNotice = PokerUtil.XConvert.ToObject<UseSkillNoticeDef> (pMsg);
                    if (!IsSeatInRange(tableItem, skillNotice.cPos)) {
                        break;
                    }

                    if (skillNotice.cPos == myPlay.m_iTableNumExtra) {
                        myPlay.m_bAlreadyUseSkillReq = false;
                    }


                    if (skillNotice.cMsgInfo >> 4 == 1) {
                        BY_GamePlayerNode heroPlayerNode = (BY_GamePlayerNode)PokerCommon.Util.GDUtil.tableItem.m_ArrSPlayers [skillNotice.cPos];
                        heroPlayerNode.ReduceGem (BY_SkillProfiles.GetActiveSkillAttri (skillNotice.SkillId).m_iPrice); 
                    }

                    break;
                case (int)UdpMsgDef.UdpMsgNoteDef.GUN_STATUS_APPEAR_NOTICE:
                    {
                        // iExtraData is a packed word. Bits from 30 up hold the seat, bits 23–29
                        // the status id, 17–22 the interval frame, bit 16 a sign, 10–15 a
                        // blood-change magnitude, bits 6–9 four ability flags, and bits 0–5 the
                        // gun level × 10.
                        GunStatusAppearNoticeDef gunStatusAppearNotice = PokerUtil.XConvert.ToObject<GunStatusAppearNoticeDef>(pMsg);
                        int iTableNum = (int)(gunStatusAppearNotice.iExtraData >> 30);
                        if (!IsSeatInRange(tableItem, iTableNum))
                        {
                            break;
                        }
                        BY_GamePlayerNode curNode = tableItem.m_ArrSPlayers[iTableNum] as BY_GamePlayerNode;
                        if (curNode == null)
                        {
                            break;
                        }

                        LogicGunStatus logicGunStatus = new LogicGunStatus();
                        logicGunStatus.iGunStatus = (int)(gunStatusAppearNotice.iExtraData >> 23 & 0x7f);
                        logicGunStatus.iInteralFrame = (int)(gunStatusAppearNotice.iExtraData >> 17 & 0x3f);
                        if ((gunStatusAppearNotice.iExtraData >> 16 & 1) == 0)
                        {
                            // A clear sign bit makes the blood change negative. Example: magnitude
                            // 5 with bit 16 at 0 gives -5, and with bit 16 at 1 gives +5.
                            logicGunStatus.iContinueBloodChange = 0 - (int)((gunStatusAppearNotice.iExtraData >> 10 & 0x3f));
                        } else
                        {
                            logicGunStatus.iContinueBloodChange = (int)(gunStatusAppearNotice.iExtraData >> 10 & 0x3f);
                        }
                        logicGunStatus.bAbleSkill = System.Convert.ToBoolean(gunStatusAppearNotice.iExtraData >> 9 & 1);
                        logicGunStatus.bAbleCard = System.Convert.ToBoolean(gunStatusAppearNotice.iExtraData >> 8 & 1);
                        logicGunStatus.bAbleShot = System.Convert.ToBoolean(gunStatusAppearNotice.iExtraData >> 7 & 1);
                        logicGunStatus.bAbleChangeGun = System.Convert.ToBoolean(gunStatusAppearNotice.iExtraData >> 6 & 1);
                        // The low six bits are tenths. Example: 15 becomes a multiplier of 1.5.
                        logicGunStatus.iGunLevelMuch = (float)(gunStatusAppearNotice.iExtraData & 0x3f) / 10.0f;
                        // The fire-frequency change is sExtraDataB with its sign flipped.
                        logicGunStatus.iChangeFireFreq = (int)(0 - gunStatusAppearNotice.sExtraDataB);

                        // Bit 7 of cContinuedTime selects which mask reads the duration. When the
                        // bit is clear, the low seven bits are used.
                        bool bIsCostFrame = System.Convert.ToBoolean(gunStatusAppearNotice.cContinuedTime >> 7);
                        int iTimeFrame = 0;
                        if (bIsCostFrame)
                        {
                            iTimeFrame = gunStatusAppearNotice.cContinuedTime & 7620;
                        } else
                        {
                            iTimeFrame = gunStatusAppearNotice.cContinuedTime & 0x7f;
                        }
                        // The duration becomes a count of UpdateFiftyMs calls, since that method
                        // takes one from iCurRemainFrame per call. Example: 10 gives 10 × 1000 /
                        // 50 = 200 calls.
                        logicGunStatus.iCurRemainFrame = iTimeFrame * 1000 / 50;
                        // An existing status with the same id is first announced as removed, so
                        // listeners can tear it down before the new one is announced.
                        if (curNode.m_dicLogicGunStatus.ContainsKey(logicGunStatus.iGunStatus))
                        {
                            InsideMsgUtil.SendInsideMsg(BY_GameUdpGunCommand.REMOVE_GUN_STATUS, new int[]{iTableNum, logicGunStatus.iGunStatus }, globalParams.m_strFishChildKey);
                            curNode.m_dicLogicGunStatus.Remove(logicGunStatus.iGunStatus);
                        }
                        curNode.m_dicLogicGunStatus[logicGunStatus.iGunStatus] = logicGunStatus;
                        InsideMsgUtil.SendInsideMsg(BY_GameUdpGunCommand.APPEAR_GUN_STATUS, new int[] { iTableNum, logicGunStatus.iGunStatus, logicGunStatus.iCurRemainFrame }, globalParams.m_strFishChildKey);
                    }
                    break;
                case (int)UdpMsgDef.UdpMsgNoteDef.GUN_STATUS_DISAPPEAR_NOTICE:
                    {
                        // The removal is announced only if the status is actually present. A
                        // repeated notice for the same status therefore has no effect.
                        GunStatusDisappearNoticeDef gunStatusDisappearNotice = PokerUtil.XConvert.ToObject<GunStatusDisappearNoticeDef>(pMsg);
                        if (!IsSeatInRange(tableItem, gunStatusDisappearNotice.cPos))
                        {
                            break;
                        }
                        BY_GamePlayerNode curNode = tableItem.m_ArrSPlayers [gunStatusDisappearNotice.cPos] as BY_GamePlayerNode;
                        if (curNode.m_dicLogicGunStatus.ContainsKey(gunStatusDisappearNotice.cRemoveGunStatus))
                        {
                            curNode.m_dicLogicGunStatus.Remove(gunStatusDisappearNotice.cRemoveGunStatus);
                            InsideMsgUtil.SendInsideMsg(BY_GameUdpGunCommand.REMOVE_GUN_STATUS, new int[] {gunStatusDisappearNotice.cPos, gunStatusDisappearNotice.cRemoveGunStatus }, globalParams.m_strFishChildKey);
                        }
                    }
                    break;
                case (int)UdpMsgDef.UdpMsgNoteDef.PLAYER_EXTRA_INFO_NOTICE:
                    PlayerExtraInfoNoticeDef extraInfo = PokerUtil.XConvert.ToObject<PlayerExtraInfoNoticeDef>(pMsg);
                    // The position is read as a signed byte, and only seats 0–3 are accepted. A
                    // missing node is created and registered under both the server index and the
                    // client index that SChangeC gives for it.
                    int serverPos = (sbyte)extraInfo.cPos;

                    if (serverPos < 0 || serverPos > 3) {
                        if (CPrint.isPrint) Debug.Log( string.Format("HandlePlayerExtraInfoServer Error pos cPos = {0}",serverPos));
                        break;
                    }
                    if (tableItem.m_ArrSPlayers[serverPos] == null) {
                        BY_GamePlayerNode basePlayer = new BY_GamePlayerNode();
                        basePlayer.m_iUserID = (int)extraInfo.iUserID;
                        basePlayer.m_iTableNumExtra = serverPos;
                        tableItem.m_ArrSPlayers[serverPos] = basePlayer;
                        tableItem.m_ArrCPlayers[DealPlayerDataUtil.SChangeC(serverPos)] = basePlayer;
                    }
                    // A node whose user id matches and whose exp level is already above zero has
                    // entered. It is left untouched, so a repeated notice cannot overwrite live
                    // state.
                    BY_GamePlayerNode pnode = tableItem.m_ArrSPlayers [serverPos] as BY_GamePlayerNode;
                    //如果UserID一样，且已经进入，那么就
                    if (pnode.m_iUserID == extraInfo.iUserID && pnode.m_iCurExpLevel > 0) {
                        break;
                    }
                    pnode.m_iOnlineGiftValue = extraInfo.cOnlineGiftValue;
                    pnode.m_iCurGlodNum = (int)extraInfo.iGoldNum;
                    pnode.m_iCurExpLevel = extraInfo.cCurExpLevel;
                    pnode.m_iCurExpValue = (int)extraInfo.iCurExpValue;
                    pnode.m_iCurBetValue = (int)extraInfo.cBetValue;
                    pnode.m_iDisplayPos = extraInfo.cDisplayPos;
                    pnode.m_iGunBasePropId = extraInfo.sGunSeatPropId;
                    pnode.m_iVipLev = (int)extraInfo.cVipType;
                    pnode.CalculateHitFrameAddSpeed();
                    // The top three bits give the blue-diamond type and the low five bits its
                    // level. Example: 67 gives type 67 >> 5 = 2 and level 67 & 31 = 3.
                    pnode.m_iBlueDiamondType = extraInfo.cBlueDiamondLevel >> 5;
                    pnode.m_iBlueDiamondLev = extraInfo.cBlueDiamondLevel & 31;
                    pnode.m_iMatchCurPoint = extraInfo.usMatchPoint;
                    pnode.m_iCurMaxBetValue = extraInfo.m_iCurMaxBetValue;
                    pnode.headIconUrl = extraInfo.headIconUrl;
                    // m_starMoney captures the player's gold at the moment this info is applied.
                    pnode.m_starMoney = pnode.m_iCurGlodNum;
                    
                    // The node's existing nickname is rebuilt without spaces or NUL characters.
                    // Example: "Ab c\0\0" becomes "Abc".
                    char[] chars = pnode.m_strNickName.ToCharArray ();
                    List<char> listNickNameChar = new List<char> ();
                    for (int i = 0; i < chars.Length; i++) {
                        if (chars [i] == ' ' || chars [i] == '\0') {
                            continue;
                        }
                        listNickNameChar.Add (chars [i]);
                    }
                    
                    pnode.m_strNickName = new string (listNickNameChar.ToArray ());
                    
                    break;
                case (int)UdpMsgDef.UdpMsgNoteDef.USE_EQUIPMENT_NOTICE:
                    int iEquipIndex = 0;
                    // The notice is a header followed by usEquipmentNum UserWeapon records, which
                    // iEquipIndex reads in order. A notice about the local player's own seat and
                    // user id is skipped.
                    UseEquipmentNotice UseEquipmentNotice = PokerUtil.XConvert.ToObject<UseEquipmentNotice>(pMsg, ref iEquipIndex);
                    if (UseEquipmentNotice.cPos == myPlay.m_iTableNumExtra && UseEquipmentNotice.iUserID == myPlay.m_iUserID) {
                        break;
                    }


                    if (!IsSeatInRange(tableItem, UseEquipmentNotice.cPos)) {
                        break;
                    }
                    int equipNum = (int)UseEquipmentNotice.usEquipmentNum;
                    BY_GamePlayerNode btPlayerNode = tableItem.m_ArrSPlayers [UseEquipmentNotice.cPos] as BY_GamePlayerNode;
                    for (int i = 0; i < equipNum; ++i) {
                        UserWeapon eTemp = PokerUtil.XConvert.ToObject<UserWeapon>(pMsg, ref iEquipIndex);
                        btPlayerNode.m_equipmentWeapons.Add(eTemp);
                    }
                    // New weapons are appended to the node's list, and the whole list is then
                    // re-sorted with CompareUserWeapon.
                    btPlayerNode.m_equipmentWeapons.Sort(BY_GamePlayerNode.CompareUserWeapon);

                    // A player counts as entered once exp level is above zero. Another entered
                    // player whose display position is at most 5 is marked seated, gets an enter
                    // time in seconds, and is announced with ADD_AIRCRAFT.
                    bool bGunOpen = false;
                    if (btPlayerNode.m_iCurExpLevel > 0) {
                        bGunOpen = true;
                    }
                    if (bGunOpen == true
                        && btPlayerNode.m_iDisplayPos <= 5) {
                        if (UseEquipmentNotice.cPos != myPlay.m_iTableNumExtra) {
                            btPlayerNode.m_bAlreadySitedown = true;
                            btPlayerNode.m_iEnterTime = DateTime.UtcNow.Ticks/TimeSpan.TicksPerMillisecond/1000;
                            InsideMsgUtil.SendInsideMsg(ADD_AIRCRAFT, (int)UseEquipmentNotice.cPos, globalParams.m_strFishChildKey);
                        }
                    }
                    btPlayerNode.CalculateHitFrameAddSpeed();
                    break;
                case (int)UdpMsgDef.UdpMsgNoteDef.CHANGE_BET_RES:
                    ChangeBetReq changeBetResp = PokerUtil.XConvert.ToObject<ChangeBetReq>(pMsg);
                    if (!IsSeatInRange(tableItem, changeBetResp.cPos)) {
                        break;
                    }
                    // A zero bet value leaves the seat's bet and pending flag as they were.
                    // m_lastChangeBetPos is recorded in both cases.
                    if (changeBetResp.cBetValue != 0) {
                        ((BY_GamePlayerNode)tableItem.m_ArrSPlayers [changeBetResp.cPos]).m_iCurBetValue = (int)changeBetResp.cBetValue;
                        ((BY_GamePlayerNode)tableItem.m_ArrSPlayers [changeBetResp.cPos]).m_bAlreadyChangeBetReq = false;
                    }
                    tableItem.m_lastChangeBetPos = changeBetResp.cPos;
                    break;
                case (int)UdpMsgDef.UdpMsgNoteDef.CHANGE_EQUIPMENT_RES:
                    UseEquipmentReq changeGunResp = PokerUtil.XConvert.ToObject<UseEquipmentReq>(pMsg);
                    if (!IsSeatInRange(tableItem, changeGunResp.cPos)) {
                        break;
                    }
                    // Only a zero error type applies the gun change. The local pending-equipment
                    // flag is cleared for any outcome once the response names the local seat.
                    if (changeGunResp.cErrorType == 0) {
                        ((BY_GamePlayerNode)tableItem.m_ArrSPlayers [changeGunResp.cPos]).
                            changeGunSuccess(changeGunResp.iUnUseEquipUWID, changeGunResp.iWillUseEquipUWID,
						                 changeGunResp.iWillUseEquipmentID);
                        tableItem.m_lastChangeGunPos = changeGunResp.cPos;
                    }
                    if (changeGunResp.cPos == myPlay.m_iTableNumExtra) {
                        myPlay.m_bAlreadyUseEquipmentReq = false;
                    }
                    break;
                case (int)UdpMsgDef.UdpMsgNoteDef.SELECT_SEAT_RES:
                    SelectSeatReq selectSeat = PokerUtil.XConvert.ToObject<SelectSeatReq>(pMsg);
                    if (!IsSeatInRange(tableItem, selectSeat.cPos)) {
                        break;
                    }
                    BY_GamePlayerNode curPlayerNode = tableItem.m_ArrSPlayers [selectSeat.cPos] as BY_GamePlayerNode;
                    // A cost of -1 for the local seat only shows tip alert_169 and leaves all seat
                    // state unchanged.
                    if (selectSeat.cCostMoney == -1 && curPlayerNode.m_iTableNumExtra == myPlay.m_iTableNumExtra) {
                        InsideMsgUtil.SendInsideMsg("tipsShow", TextLib.GetText("alert_169"), globalParams.m_strFishChildKey); 
                    } else {
                        int iOldPos = curPlayerNode.m_iDisplayPos;
                        curPlayerNode.m_iDisplayPos = selectSeat.cSelectSeat;
                        // A player's first seat marks them seated and announces ADD_AIRCRAFT. For
                        // the local seat, it then requests bet 30 after a no-money exit, or the
                        // player's maximum bet otherwise. A later seat change is announced with
                        // CHANGE_SEAT instead.
                        if (!curPlayerNode.m_bAlreadySitedown) {
                            curPlayerNode.m_bAlreadySitedown = true;
                            curPlayerNode.m_iEnterTime = DateTime.UtcNow.Ticks/TimeSpan.TicksPerMillisecond/1000;
                            InsideMsgUtil.SendInsideMsg(ADD_AIRCRAFT, (int)selectSeat.cPos, globalParams.m_strFishChildKey);
                            if (selectSeat.cPos == myPlay.m_iTableNumExtra) {
                                if (BY_AwardPoolPanel.isExitFishGameFromNoMoney)
                                {
                                    BY_AwardPoolPanel.isExitFishGameFromNoMoney = false;
                                    myPlay.ChangeBetReq(30);
                                } else
                                {
                                    myPlay.ChangeBetReq((uint)myPlay.m_iCurMaxBetValue);
                                }
                            }
                        } else {
                            InsideMsgUtil.SendInsideMsg(CHANGE_SEAT, new object[] { (int)selectSeat.cPos, iOldPos, (int)selectSeat.cCostMoney }, globalParams.m_strFishChildKey);
                            BY_GamePlayerNode heroPlayerNode = tableItem.m_ArrSPlayers [selectSeat.cPos] as BY_GamePlayerNode;
                            heroPlayerNode.m_lastChangeSeatTime = DateTime.UtcNow.Ticks/TimeSpan.TicksPerMillisecond/1000;
                        }
                        // m_arrPlayerSIndex maps display position to server seat and is rebuilt
                        // from scratch, with -1 for empty. Example: the player in server seat 2
                        // with display position 0 gives m_arrPlayerSIndex[0] = 2.
                        for (int i = 0; i < 4; i++) {
                            tableItem.m_arrPlayerSIndex [i] = -1;
                        }
                        for (int i = 0; i < 4; i++) {
                            if (tableItem.m_ArrSPlayers [i] != null) {
                                BY_GamePlayerNode tmp = (BY_GamePlayerNode)tableItem.m_ArrSPlayers [i];
                                if (tmp.m_iDisplayPos >= 0 && tmp.m_iDisplayPos <= 3) {
                                    tableItem.m_arrPlayerSIndex [tmp.m_iDisplayPos] = i;
                                }
                            }
                        }
                        // This break leaves the switch. The outer break is reached only through
                        // the tip branch.
                        break;
                    }
                    break;
                case (int)UdpMsgDef.UdpMsgNoteDef.BUY_PROP_RES:
                    BuyPropReq buyPropResp = PokerUtil.XConvert.ToObject<BuyPropReq>(pMsg);
                    if (!IsSeatInRange(tableItem, buyPropResp.cPos)) {
                        break;
                    }
                    BY_GamePlayerNode heroPlayerNodeDF = tableItem.m_ArrSPlayers [buyPropResp.cPos] as BY_GamePlayerNode;

                    // The red-gem spending flag is cleared before the error check, so a failed
                    // purchase also releases it. On success, the gem cost is deducted and the
                    // props are added.
                    heroPlayerNodeDF.m_bSpendingRedGem = false;

                    if (buyPropResp.cErrorType != 0) {
                        break;
                    }

                    heroPlayerNodeDF.ReduceGem (buyPropResp.usCostMoney);

                    heroPlayerNodeDF.AddProp (buyPropResp.usBuyPropID, buyPropResp.usBuyPropNum, 0, 0);
                    break;
                case (int)UdpMsgDef.UdpMsgNoteDef.USE_PROP_RES:
                    RealseFishReq useProp = PokerUtil.XConvert.ToObject<RealseFishReq>(pMsg);
                    // Only a successful use of type 0 by the local seat consumes one prop and
                    // starts its cooldown. UpdateFiftyMs then counts that cooldown down by 50 per
                    // call.
                    if ((useProp.cErrorType == 0) && (useProp.cUseType == 0) && (useProp.cPos == myPlay.m_iTableNumExtra)) {
                        myPlay.m_activeTime = DateTime.UtcNow.Ticks/TimeSpan.TicksPerMillisecond;
                        myPlay.UseProp (useProp.usUseID, 1);
                        myPlay.m_dicPropCDTime [(int)useProp.usUseID] = BY_PropManage.GetPropUseCDTime (useProp.usUseID);
                    }

                    // The local pending-prop flag is cleared for any result once the response
                    // names the local seat.
                    if (useProp.cPos == myPlay.m_iTableNumExtra) {
                        myPlay.m_bAlreadyUsePropReq = false;
                    }
                    break;
                case (int)UdpMsgDef.UdpMsgNoteDef.SHOT_FAIL_NOTICE:

                    UdpShotFailNoticeDef udpShotFailNoticeDef = PokerUtil.XConvert.ToObject<UdpShotFailNoticeDef>(pMsg);

                    // A local shot failure undoes the in-flight and unconfirmed counts and marks
                    // the shot id as failed. The response is counted whatever the failure type.
                    if (udpShotFailNoticeDef.cPos == myPlay.m_iTableNumExtra)
                    {
                        myPlay.iTotalErrorNum ++;
                        myPlay.m_iCurExistsShot--;
                        myPlay.m_iShotReqConfirCount--;
                        myPlay.m_lisFailShot.Add((int)udpShotFailNoticeDef.cShotID);

                        // Type 2 drops the local shots and replaces gold with the server's
                        // iRealMoney. The no-money and bet statuses are cleared too, and no refund
                        // is recorded.
                        if (udpShotFailNoticeDef.cFailType == 2)
                        {

                            InsideMsgUtil.SendInsideMsg(CLEAR_SELF_SHOT, null, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
                            myPlay.ResetGold((int)udpShotFailNoticeDef.iRealMoney);
                            myPlay.ClearNoMoneyStatus();
                            myPlay.ClearBetStatus();
                        } else
                        {
                            // Other failure types refund the shot. Fast-match rooms return one
                            // shot, while other rooms return the cost stored under this shot id.
                            // Type 1 also calls ChangeMinBet.
                            if (globalParams.m_bIsFastMatchRoom)
                            {
                                myPlay.AddFastMatchShot(1);
                                if (CPrint.isPrint) Debug.Log("fastmatchroom Shot Fail for reason 1");
                            }
                            else
                            {
                                myPlay.AddGold(myPlay.m_dicShotMoneyHistroy[udpShotFailNoticeDef.cShotID]);
                                if (udpShotFailNoticeDef.cFailType == 1)
                                {
                                    myPlay.ChangeMinBet();
                                    if (CPrint.isPrint) Debug.Log("Shot Fail for reason 1");
                                }

                            }
                            // The refund statistics read the stored cost in fast-match rooms as
                            // well. m_addMoneyFailShotLog counts refunds keyed by amount.
                            int addMoneyShotFail = myPlay.m_dicShotMoneyHistroy[udpShotFailNoticeDef.cShotID];
                            myPlay.m_iAddMoneyShotFailTotal += addMoneyShotFail;
                            if (!myPlay.m_addMoneyFailShotLog.ContainsKey(addMoneyShotFail)) {
                                myPlay.m_addMoneyFailShotLog[addMoneyShotFail] = 0;
                            }
                            myPlay.m_addMoneyFailShotLog[addMoneyShotFail]+=1;
                        }
                        myPlay.m_iResponseShotNum++;
                    }

                    break;
                    
                case (int)UdpMsgDef.UdpMsgNoteDef.NEXT_BET_SCORE_RES:
                    NextUnlockBetRes nextUnlockBetRes = PokerUtil.XConvert.ToObject<NextUnlockBetRes>(pMsg);
                    if (!IsSeatInRange(tableItem, nextUnlockBetRes.cPos)) {
                        break;
                    }

                    BY_GamePlayerNode heroPlayerNodeNext = tableItem.m_ArrSPlayers [nextUnlockBetRes.cPos] as BY_GamePlayerNode;


                    // The red-gem spending flag is released before the result check. A nonzero
                    // result stops here with no charge.
                    heroPlayerNodeNext.m_bSpendingRedGem = false;

                    if (nextUnlockBetRes.cResult != 0) {
                        break;
                    }
                    // On success, the seat pays gems for the unlocked bet and receives its gold
                    // award. The seat's bet ladder then moves to the new current, next and reward
                    // values.
                    heroPlayerNodeNext.ReduceGem (nextUnlockBetRes.usCurBetRedGemNum);
                    heroPlayerNodeNext.AddGold ((int)nextUnlockBetRes.uiCurBetAwardGold);

                    if((int)nextUnlockBetRes.uiCurBetAwardGold>0)
                        heroPlayerNodeNext.m_queExtraAddMoney.Enqueue((int)nextUnlockBetRes.uiCurBetAwardGold);

                    heroPlayerNodeNext.m_iCurMaxBetValue = nextUnlockBetRes.usCurBetValue;
                    heroPlayerNodeNext.m_iNextBetValue = nextUnlockBetRes.usNextBetValue;
                    heroPlayerNodeNext.m_iNextBetRedGemValue = nextUnlockBetRes.uiNextBetRedGemNum;
                    heroPlayerNodeNext.m_iNextBetAwardGold = nextUnlockBetRes.uiNextBetAwardGold;


                    if (nextUnlockBetRes.cPos == myPlay.m_iTableNumExtra) {
                        heroPlayerNodeNext.m_activeTime = DateTime.UtcNow.Ticks/TimeSpan.TicksPerMillisecond;
                        myPlay.m_iAddMoneyLockBetTotal += (int)nextUnlockBetRes.uiCurBetAwardGold;
                    }
                    // When JudgeChangeFenZhi says so for the local seat, the new maximum bet is
                    // requested and shown in an alert.
                    if (nextUnlockBetRes.cPos == myPlay.m_iTableNumExtra && myPlay.JudgeChangeFenZhi ()) {
                        myPlay.ChangeBetReq ((uint)myPlay.m_iCurMaxBetValue);
                        UI_Lb_Top.self.IsAlertQuestion (2, myPlay.m_iCurMaxBetValue);
                    }
                    // Runs for every successful response, whichever seat it names, and passes the
                    // local player's maximum bet.
                    NewTask.AddProgress (myPlay.m_iCurMaxBetValue, 1);
                    break;

                case (int)UdpMsgDef.UdpMsgNoteDef.EXTRA_INFO_RES:
                    // This response carries only the local player's figures and table-wide speeds
                    // and limits, so it needs no seat lookup.
                    MyselfExtraRes myselfExtraRes = PokerUtil.XConvert.ToObject<MyselfExtraRes>(pMsg);
                    globalParams.m_iFireSpeed = myselfExtraRes.usFireSpeed;
                    globalParams.m_fMoveSpeed = myselfExtraRes.cMoveSpeed;
                    globalParams.m_iShotMaxNum = myselfExtraRes.cShotMaxNum;
                    globalParams.m_fShotMoveMaxSpeed = myselfExtraRes.cShotMoveMaxSpeed;
                    globalParams.m_iPowerMaxNum = (int)myselfExtraRes.uiPowerMax;
                    globalParams.m_iBuyFrenzySecondMoney = myselfExtraRes.cBuyFrenzySecondMoney;
                    globalParams.m_iBuyShoutSecondMoney = myselfExtraRes.cBuyShoutSecondMoney;
                    myPlay.m_iCurPower = myselfExtraRes.uiCurPower;
                    myPlay.m_iCurMaxBetValue = myselfExtraRes.usCurMaxBetValue;
                    myPlay.m_iNextBetValue = myselfExtraRes.usNextBetValue;
                    myPlay.m_iNextBetRedGemValue = myselfExtraRes.uiNextBetRedGem;
                    myPlay.m_iNextBetAwardGold = myselfExtraRes.uiNextBetAwardGold;
                    myPlay.m_iCanReliefCount = myselfExtraRes.cCanReliefCount;
                    // Relief counts above 127 are stored as 0.
                    if (myPlay.m_iCanReliefCount > 127) {
                        myPlay.m_iCanReliefCount = 0;
                    }
                    // Award-fish progress, award pool and match counters are replaced outright,
                    // not added to.
                    myPlay.m_iCurAwardFishNum = myselfExtraRes.cPhoneAwardStepCatched;
                    myPlay.m_iNeedAwardFishNum = myselfExtraRes.cPhoneAwardStepNeedCatch;
                    myPlay.m_iCurAwardPoolGoldNum = (int)myselfExtraRes.uiPhoneAwardPool;
                    myPlay.m_iInfullCount = (int)myselfExtraRes.uiTotalInfullNum;
                    myPlay.m_iInfullCountWithPoint = (int)myselfExtraRes.uiTotalInfullNum;
                    myPlay.m_iMatchLeftShotNum = (int)myselfExtraRes.uiMatchLeftShotNum;
                    myPlay.m_iMatchCurPoint = (int)myselfExtraRes.uiMatchCurPoint;
                    myPlay.m_iMatchSignUpCount = (int)myselfExtraRes.uiMatchSignupCount;
                    myPlay.m_iMatchHighestPoint = (int)myselfExtraRes.uiMaxMatchPoint;
                    // A maximum bet below the room's minimum gun bet opens an exit dialog showing
                    // that minimum.
                    if (myPlay.m_iCurMaxBetValue < BY_RoomProfiles.GetMinGunBet((int)globalParams.m_iRoomType)) {
                        BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_023", BY_RoomProfiles.GetMinGunBet((int)globalParams.m_iRoomType)), null,true);
                    }

                    break;
                case (int)UdpMsgDef.UdpMsgNoteDef.VIRTUAL_NET_NOTICE:
                    VirtualNet vn = PokerUtil.XConvert.ToObject<VirtualNet>(pMsg);
                    // The local seat's nets were already added through ADVANCE_MYSELF_VIRTUAL_NET,
                    // so only other seats' notices are turned into virtual nets here. Each net
                    // takes the current bet of the seat it comes from.
                    if (vn.cPos == myPlay.m_iTableNumExtra) {
                        break;
                    }
                    if (!IsSeatInRange(tableItem, vn.cPos)) {
                        break;
                    }
                    BY_GamePlayerNode btPlayerNode1 = PokerCommon.Util.GDUtil.tableItem.m_ArrSPlayers [vn.cPos] as BY_GamePlayerNode;
                    NetGeneralInfo netGeneralInfo = BY_GameContain.Instance().GetIdleNetGeneral();
                    netGeneralInfo.iNetID = -1;
                    netGeneralInfo.iPos = vn.cPos;
                    netGeneralInfo.netType = BY_GameGlobalParam.NetClassType.NET_VIRTUAL;
                    netGeneralInfo.position = new Vector3(vn.usNetX / 100.0f, vn.usNetY / 100.0f, vn.usNetZ / 100.0f);
                    netGeneralInfo.iBetValue = (uint)btPlayerNode1.m_iCurBetValue;
                    BY_GameContain.Instance().AddNetGeneral(netGeneralInfo);
                    break;
                case (int)UdpMsgDef.UdpMsgNoteDef.RELIEF_RES:
                    ReliefRes reliefRes = PokerUtil.XConvert.ToObject<ReliefRes>(pMsg);
                    // Only relief type 2 is applied. The seat gets the gold, and its relief count
                    // drops by one.
                    if (reliefRes.cReliefType != 2) {
                        break;
                    }

                    if (!IsSeatInRange(tableItem, reliefRes.cPos)) {
                        break;
                    }
                    BY_GamePlayerNode heroPlayerNodeRE = tableItem.m_ArrSPlayers [reliefRes.cPos] as BY_GamePlayerNode;
                    heroPlayerNodeRE.AddGold ((int)reliefRes.uiAddMoney);
                    if((int)reliefRes.uiAddMoney>0)
                        heroPlayerNodeRE.m_queExtraAddMoney.Enqueue((int)reliefRes.uiAddMoney);

                    heroPlayerNodeRE.m_iCanReliefCount--;
                    // For the local seat, the stored relief timestamp is cleared and the relief
                    // gold is added to the statistics.
                    if (reliefRes.cPos == myPlay.m_iTableNumExtra) {
                        GlobalVO.BY_GlobalData.ClearReliefTimestamp (myPlay.m_iUserID);
                        myPlay.m_activeTime = DateTime.UtcNow.Ticks/TimeSpan.TicksPerMillisecond;
                        myPlay.m_iAddMoneyReliefTotal += (int)reliefRes.uiAddMoney;
                    }

                    break;
                case (int)UdpMsgDef.UdpMsgNoteDef.LOTTERY_CHOOSE_REQ:
                    LotteryChooseReq lotteryChooseReq = PokerUtil.XConvert.ToObject<LotteryChooseReq>(pMsg);
                    // cPosResult packs the seat into its top two bits and a stairs value into its
                    // low six. Example: 128 gives seat 2 and stairs 0. Only stairs 0 for the local
                    // seat resets award-fish progress.
                    int iPos = (byte)(lotteryChooseReq.cPosResult >> 6);
                    int iStairs = (byte)(lotteryChooseReq.cPosResult & 63);
                    if (iPos != myPlay.m_iTableNumExtra || iStairs != 0) {
                        break;
                    }
                    myPlay.m_iCurAwardFishNum = 0;
                    myPlay.m_iNeedAwardFishNum = lotteryChooseReq.cNeedFish;
                    myPlay.m_iCurAwardPoolGoldNum = (int)lotteryChooseReq.uiCurPoolAwardNum;
                    break;
                case (int)UdpMsgDef.UdpMsgNoteDef.MATCH_SIGN_UP_RESP:
                    MatchSignUp matchSignUpReq = PokerUtil.XConvert.ToObject<MatchSignUp>(pMsg);
                    if (!IsSeatInRange(tableItem, matchSignUpReq.cPos)) {
                        break;
                    }
                    // An empty seat or a result of 1 ends the method without charging, and the
                    // result-1 case shows alert_024. Cost type 0 is paid in gold and type 1 in
                    // gems.
                    BY_GamePlayerNode heroPlayerNodeM = tableItem.m_ArrSPlayers [matchSignUpReq.cPos] as BY_GamePlayerNode;
                    if (heroPlayerNodeM == null) {
                        return;
                    }
                    if (matchSignUpReq.cResult == 1) {

                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_024"), null, null, false, null, MessageOkNum.One, null, MessageIconType.OK);
                        return;
                    }
                    if (matchSignUpReq.cCostType == 0) {
                        heroPlayerNodeM.ReduceGold((int)matchSignUpReq.uiCostNum);
                    }
                    else if (matchSignUpReq.cCostType == 1) {
                        heroPlayerNodeM.ReduceGem((int)matchSignUpReq.uiCostNum);
                    }

                    // A local sign-up adds to the sign-up count, refills the match shots from the
                    // match config, and zeroes the current point.
                    if (myPlay.m_iTableNumExtra == matchSignUpReq.cPos) {
                        myPlay.m_iMatchSignUpCount++;
                        myPlay.m_iMatchLeftShotNum = BY_MatchProfiles.GetMatchConf().m_iMaxShotNum;
                        myPlay.m_iMatchCurPoint = 0;
                    }

                    break;
                case (int)UdpMsgDef.UdpMsgNoteDef.QUICK_MATCH_EXTRA_INFO_NOTICE:
                    QuickMatchExtraInfoNotice quickMatchExtraInfoNotice = PokerUtil.XConvert.ToObject<QuickMatchExtraInfoNotice>(pMsg);
                    if (!IsSeatInRange(tableItem, quickMatchExtraInfoNotice.cPos)) {
                        break;
                    }
                    // Fast-match shots left and points are replaced with the server's values for
                    // that seat.
                    BY_GamePlayerNode heroPlayerNodeQU = tableItem.m_ArrSPlayers [quickMatchExtraInfoNotice.cPos] as BY_GamePlayerNode;
                    heroPlayerNodeQU.m_iFastMatchLeftShotNum = quickMatchExtraInfoNotice.usQuickMatchShotNum;
                    heroPlayerNodeQU.m_iFastMatchPoint = (int)quickMatchExtraInfoNotice.uiQuickMatchPoint;
                    break;
            }
        }


        /// <summary>
        /// Runs once per tick for every seat that holds a player with a nonzero user id. Each such
        /// player has their frame count advanced, their cooldowns and gun statuses counted down,
        /// and their violent-status timer advanced.
        /// </summary>
        public void UpdateFiftyMs()
        {
            // Each cached reference is re-read from GDUtil while it is null, so the tick still
            // works when the object was built before the table existed.
            if (tableItem == null)
                tableItem = GDUtil.tableItem as BY_GameTableItem;
            if (globalParam == null)
                globalParam = GDUtil.globalParams as BY_GameGlobalParam;
            if (myPlay == null)
                myPlay = GDUtil.myPlay as BY_GamePlayerNode;

    
            for (int i = 0; i < tableItem.m_ArrSPlayers.Length; ++i)
            {
                if (tableItem.m_ArrSPlayers[i] == null)
                    continue;
                if (tableItem.m_ArrSPlayers[i].m_iUserID == 0)
                    continue;
                lisReadyRemoveStatus.Clear();
                BY_GamePlayerNode playerNode = tableItem.m_ArrSPlayers[i] as BY_GamePlayerNode;
                playerNode.m_iTotalFrame++;

                temp.Clear();
                // Each positive cooldown drops by 50. Prop 310 is skipped while the plane panel
                // reports its cooldown paused. Example: 120 → 70 → 20 → -30, after which the value
                // is no longer positive and stays unchanged.
                foreach (var ite in playerNode.m_dicPropCDTime)
                {
                    if (ite.Value > 0)
                    {
                        int key = ite.Key;
                        bool bIsNotCanDes = false;
                        if(key == 310 && BY_PlaneInfoPanel.instance.IsPausePropCdTime(0, playerNode))
                        {
                            bIsNotCanDes = true;
                        }
                        if(!bIsNotCanDes)
                            temp[ite.Key] = ite.Value - 50;
                    }
                    
                }
                // Writing into the dictionary during its own foreach would throw
                // InvalidOperationException, so the values are applied after the enumeration.
                foreach (var ite in temp)
                {
                    playerNode.m_dicPropCDTime[ite.Key] = ite.Value;
                }
                temp.Clear();
                foreach (var ite in playerNode.m_dicLogicGunStatus)
                {
                    int key = ite.Key;
                    bool bIsNotCanDes = false;
                    if(key == 6 && BY_PlaneInfoPanel.instance.IsPausePropCdTime(0, playerNode))
                    {
                        bIsNotCanDes = true;
                    }
                    // LogicGunStatus must be a reference type for this in-place decrement to
                    // compile, and changing a field does not alter the dictionary's structure.
                    // Status 6 is not decremented while paused.
                    if(!bIsNotCanDes)
                        ite.Value.iCurRemainFrame--;

                    // A paused status is still queued for removal if its frames are already at or
                    // below zero.
                    if (ite.Value.iCurRemainFrame <= 0)
                    {
                        lisReadyRemoveStatus.Add(key);
                    }
                }
                // Expired statuses are removed after the enumeration and each one is announced.
                // Removing status 6 also resets isFirstLockFish.
                for (int j = 0; j < lisReadyRemoveStatus.Count; ++j)
                {
                    playerNode.m_dicLogicGunStatus.Remove(lisReadyRemoveStatus[j]);
                    InsideMsgUtil.SendInsideMsg (BY_GameUdpGunCommand.REMOVE_GUN_STATUS, new int[]{ playerNode.m_iTableNumExtra, lisReadyRemoveStatus [j] }, globalParam.m_strFishChildKey);
                    if (lisReadyRemoveStatus [j] == 6) {
                        playerNode.isFirstLockFish = false;
                    } 
                }
                // The violent-status timer drops by one per call, and the flag clears when the
                // timer reaches exactly 0.
                if (playerNode.m_bViolentStatus)
                {
                    playerNode.m_iViolentStatusTime--;
                    if (playerNode.m_iViolentStatusTime == 0)
                        playerNode.m_bViolentStatus = false;
                }
            }

            // The tip is sent on every tick for as long as more than 15 shot requests remain
            // unconfirmed.
            if (myPlay.m_iShotReqConfirCount > 15)
            {
                InsideMsgUtil.SendInsideMsg("tipsShow", TextLib.GetText("alert_170"), globalParam.m_strFishChildKey); 
            }
        }
    }
}
