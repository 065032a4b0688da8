/*
 * Runs the fish child connection of the game. It reacts to socket events, decodes server messages
 * by type into the shared table item and player nodes, and drives the login that follows a
 * connection. After the connection succeeds, UpdateFiftyMs counts down 20 ticks and then sends the
 * login request once. The login response (type 2) then fills in the toll gate, sample and lineup
 * IDs, the list of fish already present, and the toll gate start time. Later notices change the
 * toll gate, create special fish, record attacks, apply prop results, levels and chat results, and
 * pass fish status changes to the table item's fish status data. UpdateFiftyMs also ticks that
 * fish status data.
 */
using UnityEngine;
using PokerCommon.MsgIntercept.Interface;
using System;
using PokerUtil;
using PokerCommon.Net.Interface;
using PokerCommon.Util;
using Happy_BuYu.GlobalVO;
using Sdk;

namespace Happy_BuYu.Game
{
    public class BY_GameUdpTollGateCommand:IGameLogicCommand
    {
        private const String TAG = "BY_GameUdpTollGateCommand ";

        public const String ERROR_MSG = "errorMsg";

        public const String DELAY_PASS_TOLL_GATE = "delayPassTollGate";

        //龙之怒中之后特有升级通知，不包含奖励
        public const String PLAY_UPGRADE = "playUpgrade";

        /// <summary>
        /// Number of 50 ms ticks to wait after the connection succeeds before sending the login
        /// request, which is 1 s. Case 21 also uses this value of 20 as its per-unit multiplier for
        /// fish lifetime.
        /// </summary>
        public const int DELAY = 80;

        public const int DELAY_SEND_LOGIN_REQ = 20;

        /// <summary>
        /// Set only by the socketLinkSuccess inside message. While it is false, UpdateFiftyMs does
        /// not start the login countdown.
        /// </summary>
        private bool m_bLinkSuccess = false;

        /// <summary>
        /// Counts down from 20 once the link is up. When it reaches 0, the login request is sent,
        /// and it is never reset in this class, so the request goes out only once.
        /// </summary>
        private int m_iCurDelaySendLoginReq = DELAY_SEND_LOGIN_REQ;

		private long m_iLastTime;

		BY_GameTableItem tableItem;

		BY_GamePlayerNode playerNode;

		BY_GameGlobalParam globalParam;

        public BY_GameUdpTollGateCommand()
        {

        }
        /// <summary>
        /// Handles inside messages by name. Connection failures open an exit dialog with a
        /// localized text, and a fish leaving the board clears all of its statuses.
        /// </summary>
        public void HandleInsideMsg(string strMsgType, System.Object msgContent)
        {

            BY_GamePlayerNode BMyPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode;
            BY_GameGlobalParam BGlobalParam = PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam;
            BY_GameTableItem BTableItem = PokerCommon.Util.GDUtil.tableItem as BY_GameTableItem;
            String strGameLog = String.Empty;
            switch (strMsgType)
            {
                case "socketLinkSuccess":
                    if (CPrint.isPrint) Debug.Log(TAG + "连接子端口成功 ip="+((string)msgContent));
					
                    //关卡记录器：收到进入子端口成功消息
                    //抛含义：收到进入子端口成功的消息时候抛出的消息。 
                    Happy_BuYus.Util.BY_GameRecord.getInstance().SendRecord(Happy_BuYu.GlobalVO.BY_GlobalData.m_iUserId, 140);
                    
                    // Arms the login countdown in UpdateFiftyMs. The login request itself is sent
                    // later from there, not here.
                    m_bLinkSuccess = true;
                    break;
                case "socketNotLink":
                    strGameLog = TAG + "Unable to connect subport," + (msgContent as SocketDetailInfo).errorContent;
                    if (CPrint.isPrint) Debug.LogError(strGameLog);

                    GameLog.Log_Net(strGameLog);

                    BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_025"), null, true);
                    break;
                case "socketError":

                    strGameLog = TAG + (msgContent as SocketDetailInfo).errorContent;
                    if (CPrint.isPrint) Debug.LogError(strGameLog);

                    GameLog.Log_Net(strGameLog);

                    BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_026"), null, true);
                    break;
                case "fishOutBoard":
                    // The content is an int array holding the main ID and then the sub ID of the
                    // fish that left the board.
                    int[] arriFish = (int[])msgContent;
                    BTableItem.m_fishSpeStatusData.RemoveFishAllSpeStatus(arriFish[0], arriFish[1]);
                    break;
            }
        }
        /// <summary>
        /// Decodes one server message, chosen by its numeric type, from pMsg. Most cases overwrite
        /// fields of the shared table item or player nodes, and later game code reads them from
        /// there.
        /// </summary>
        public void HandleNetMsg(int iMsgType, Byte[] pMsg, int iLen, string strSocketDispatcherKey)
        {
            BY_GamePlayerNode BMyPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode;
            BY_GameGlobalParam BGlobalParam = PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam;
            BY_GameTableItem BTableItem = PokerCommon.Util.GDUtil.tableItem as BY_GameTableItem;
            int iIndex;
            switch (iMsgType)
            {
                case 2:

                    if (CPrint.isPrint) Debug.Log(TAG + "0x02 登录子端口回应，time=" + Tools.NowFormatStr());
                    iIndex = 0;
                    UdpLoginResDef udpLoginRes = XConvert.ToObject<UdpLoginResDef>(pMsg, ref iIndex);

                    // The low 2 bits carry the login result, where 0 is failure. The bits above
                    // them carry the toll gate ID. For example, 0x0D gives result 1 and toll gate
                    // 3.
                    int iLoginResult = udpLoginRes.cResutAndTGID & 0x03;
                    if (iLoginResult == 0)
                    {
                        if (CPrint.isPrint) Debug.Log(TAG + "0x02 登录子端口回应结果(0:失败,1:成功)=" + iLoginResult);
                        InsideMsgUtil.SendInsideMsg(ERROR_MSG, TextLib.GetText("alert_171"), BGlobalParam.m_strFishChildKey);
                        return;
                    }

                    //登录子TCP端口成功
                    BMyPlayerNode.m_bUdpLoginSuccess = true;
                    // The login time is kept in milliseconds, since DateTime ticks are 100 ns and
                    // dividing by 10000 gives milliseconds.
                    m_iLastTime = DateTime.UtcNow.Ticks/10000;

                    //处理关卡信息
                    BTableItem.m_iTollGateId = udpLoginRes.cResutAndTGID >> 2;
                    // The low 8 bits give the random sample ID and the bits above give the lineup
                    // ID.
                    BTableItem.m_iRandSwatchId = udpLoginRes.cTGSwatchAndLineup & 0xff;
                    BTableItem.m_iLineupId = (udpLoginRes.cTGSwatchAndLineup >> 8);//不变则保持初始化值为0表示其他样本
                    BTableItem.m_iServerFrameIndex = udpLoginRes.iTGNowFrameIndex;

                    if(CPrint.isPrint) Debug.Log(TAG + "随机样本id m_iRandSwatchId:" + BTableItem.m_iRandSwatchId);
                    if(CPrint.isPrint) Debug.Log(TAG + "固定样本id m_iLineupId:" + BTableItem.m_iLineupId);
                    if(CPrint.isPrint) Debug.Log(TAG + "关卡id m_iTollGateId:" + BTableItem.m_iTollGateId);
                    if(CPrint.isPrint) Debug.Log(TAG + "当进入/或者发心跳的时候服务器帧数值 m_iServerFrameIndex: " + BTableItem.m_iServerFrameIndex);

                    //处理进入时候已经存在的鱼信息
                    int iLineLen = udpLoginRes.cFishNumDataLen & 0x3F;//进入时鱼的总数
                    // cFishNumDataLen packs the fish count in the low 6 bits, so at most 63 fish,
                    // and the expected message length in the next 10 bits. A length that differs
                    // from iLen aborts the login with an error message.
                    int iDataLen = (udpLoginRes.cFishNumDataLen >> 6) & 0x3FF;

                    if (iDataLen != iLen)
                    {
                        InsideMsgUtil.SendInsideMsg(ERROR_MSG, TextLib.GetText("alert_172"), BGlobalParam.m_strFishChildKey);
                        return;
                    }
                    // Fish records follow the response header at a fixed stride. Record i is read
                    // from offset iIndex + i × record size, where iIndex already points past the
                    // header.
                    int iEachLen = XConvert.GetObjectSize<UdpFishInTollGateDef>();
                    int iFishIndex = 0;
                    BTableItem.m_iEnterMainIDs.Clear();
                    BTableItem.m_iEnterSubIDs.Clear();

                    BTableItem.m_lisEnterFishCreateInfo.Clear();
                    if (CPrint.isPrint) Debug.Log(TAG + "进入时鱼的总数= " + iLineLen);
                    for (int i = 0; i < iLineLen; i++)
                    {
                        iFishIndex = iIndex + i * iEachLen;
                        UdpFishInTollGateDef udpFishInTollGate = XConvert.ToObject<UdpFishInTollGateDef>(pMsg, ref iFishIndex);
                        LogicSpeFishCreateInfo pFishCreateTime = new LogicSpeFishCreateInfo();
                        // iMainIDAndFishType holds the main ID in bits 12 and up and the fish type
                        // in the low 11 bits. Bit 11 marks a group or boss fish.
                        pFishCreateTime.iFishMainID = (int)(udpFishInTollGate.iMainIDAndFishType >> 12);
                        pFishCreateTime.iFishType = (int)((udpFishInTollGate.iMainIDAndFishType & 0x7FF));//must be Positive Numbers
                        pFishCreateTime.iMultiFlag = udpFishInTollGate.iMultiFishFlag;
                        // iTrackAndExtra holds a cycle flag in bit 31 and the creation frame in
                        // the low 15 bits. For a plain fish, bits 15–30 hold its track.
                        pFishCreateTime.bCycle = Convert.ToBoolean((udpFishInTollGate.iTrackAndExtra >> 31) & 0x01);
                        pFishCreateTime.iCreateFrame = (int)(udpFishInTollGate.iTrackAndExtra & 0x7FFF);
                        //群鱼或者boss鱼logic上打了标识
                        if (Convert.ToBoolean((udpFishInTollGate.iMainIDAndFishType >> 11) & 0x01))
                        {
                            // Group and boss fish are stored with the fixed type 100 and take
                            // their script ID from the upper 16 bits of iScriptAndExtra. Case 21
                            // uses the same convention.
                            pFishCreateTime.iFishType = 100;
                            pFishCreateTime.iTrackOrScript = (int)(udpFishInTollGate.iScriptAndExtra >> 16);
                        }
                        else
                        {
                            pFishCreateTime.iTrackOrScript = ((int)udpFishInTollGate.iTrackAndExtra >> 15) & 0xFFFF;
                        }

                        BTableItem.m_lisEnterFishCreateInfo.Add(pFishCreateTime);
                    }

                    //当刚进时就发鱼则要组装出时间，而可以将鱼放在屏幕外，则不组装发鱼时间
                    BTableItem.m_iTollGateStartTime = DateTime.UtcNow.Ticks/10000;

                    // Moves the start time back by 50 ms for every frame the server has already
                    // run. For example, at server frame 200 the toll gate is treated as having
                    // started 10 s ago.
                    BTableItem.m_iTollGateStartTime -= udpLoginRes.iTGNowFrameIndex*50;
                    BY_GlobalData.g_bLoginSuccess = true;
                    // Stores the logged-in user ID in PlayerPrefs and saves it at once.
                    PlayerPrefs.SetInt("BY_Test_User_Id",BMyPlayerNode.m_iUserID);
                    PlayerPrefs.Save();
                    break;
                case 3:

                    UdpHeartBeatNoticeDef udpHeartBeatNotice = XConvert.ToObject<UdpHeartBeatNoticeDef>(pMsg);
                    // A heartbeat refreshes the server frame index and then asks for the player's
                    // current level. The reply to that request is handled by case 42 below.
                    BTableItem.m_iServerFrameIndex = udpHeartBeatNotice.iFrameInServer;
                    //请求玩家当前等级数据
                    CurrentPlayerLevel curPlayerLevel = new CurrentPlayerLevel();
                    curPlayerLevel.cMsgType = 42;
                    DispatcherUtil.SendMsg(42, curPlayerLevel, BGlobalParam.m_strFishChildKey);
                    break;
                case 8:

                    UdpTollGateNoticeDef udpTollGateNotice = XConvert.ToObject<UdpTollGateNoticeDef>(pMsg);

                    //取效果值 0：表示关卡转换无特效 1：表示关卡转换有特效
                    byte effect = (byte)(udpTollGateNotice.cShowEffect & 0x3);

                    //清屏通知ShowEffect低两位 00通知有效
                    if (effect == 0)
                    {
                        // Effect 0 sends all fish off the screen. Any other value starts the next
                        // toll gate at once, so the start time is taken from now and the frame
                        // index is reset to 0.
                        BTableItem.m_screenStatus = BY_GameTableItem.ScreenStatus.ALL_FISH_LEAVE;
                    }
                    else
                    {
                        //跳转到下个关卡
                        BTableItem.m_screenStatus = BY_GameTableItem.ScreenStatus.NORMAL;
                        BTableItem.m_iTollGateStartTime = DateTime.UtcNow.Ticks / 10000;
                        BTableItem.m_iServerFrameIndex = 0;
                    }
					// The toll gate ID comes from the bits above the 2 effect bits, in the same
					// layout as the login response.
					BTableItem.m_iTollGateId = udpTollGateNotice.cShowEffect >> 2;//关卡id
					CPrint.printWarning(TAG + "关卡通知 UDP_TOLL_GATE_NOTICE_MSG cEffect:"+effect +"  TollGateID:"+ BTableItem.m_iTollGateId+ " time:" +(DateTime.UtcNow.Ticks/10000/1000));
                    BTableItem.m_iRandSwatchId = udpTollGateNotice.cTGSwatchAndLineup & 0xff;
                    BTableItem.m_iLineupId = (udpTollGateNotice.cTGSwatchAndLineup >> 8);
					CPrint.printWarning(TAG + "关卡通知 UDP_TOLL_GATE_NOTICE_MSG m_iRandSwatchId:"+ BTableItem.m_iRandSwatchId + "  m_iLineupId:"+BTableItem.m_iLineupId);
                    // The lists of fish present at entry are cleared because a new toll gate
                    // starts. The create list filled at login is not cleared here.
                    BTableItem.m_iEnterMainIDs.Clear();
                    BTableItem.m_iEnterSubIDs.Clear();

					// A pending influence delay is cut short when the toll gate changes, and the
					// next influence coefficient takes effect at once.
					if (BTableItem.m_iDelayInfluenceTime > 0)
					{
						BTableItem.m_iDelayInfluenceTime = 0;
						BTableItem.m_iCurInfluenceCoefficient = BTableItem.m_iNextInfluenceCoefficient;
					}
                    break;

                //----------------------------------------
                //2014-12-15 增加Spe鱼信息
                //----------------------------------------
                case 21:

                    CPrint.printError(TAG + "0x15 特殊鱼/鱼群生成通知(boss等单鱼以及变种鱼群)");
                    SpeFishCreateNoticeDef speFishCreateNotice = XConvert.ToObject<SpeFishCreateNoticeDef>(pMsg);
                    // Only the latest special fish creation is kept, so every new notice
                    // overwrites the previous one.
                    BTableItem.m_lastSpeFishCreate.iCreateFrame = speFishCreateNotice.iCreateFrame;
                    BTableItem.m_lastSpeFishCreate.iTrackOrScript = (int)speFishCreateNotice.iTrackOrScript;
                    BTableItem.m_lastSpeFishCreate.iFishType = speFishCreateNotice.sFishType;
                    BTableItem.m_lastSpeFishCreate.iFishMainID = (int)speFishCreateNotice.iMainID;//改为统一为int类型
                    BTableItem.m_lastSpeFishCreate.iMultiFlag = speFishCreateNotice.iMultiFishFlag;
                    //群鱼
                    if (speFishCreateNotice.cIfGroupFish == 1)
                    {
                        // For a group fish, the script ID sits in the upper 16 bits of
                        // iTrackOrScript and the type is set to 100, matching the enter-fish
                        // parsing in case 2.
                        BTableItem.m_lastSpeFishCreate.iTrackOrScript = (int)(speFishCreateNotice.iTrackOrScript >> 16) & 0xFFFF;
                        BTableItem.m_lastSpeFishCreate.iFishType = 100;
                    }
                    Debug.Log("BY_GameUdpTollGateCommand Create spe fish iFishType:" + BTableItem.m_lastSpeFishCreate.iFishType + " script:" + BTableItem.m_lastSpeFishCreate.iTrackOrScript + " mainID:" + BTableItem.m_lastSpeFishCreate.iFishMainID);
                    // Bit 7 of cFishLifeTime marks a limited life, and the low 7 bits hold its
                    // length. The length is multiplied by 20, so 0x83 gives 3 × 20 = 60. The entry
                    // is stored by main ID and replaces any earlier entry with that ID.
                    if (((speFishCreateNotice.cFishLifeTime >> 7) & 1) == 1)
                    {
                        LogicSpeLifeInfo speLifeInfo = new LogicSpeLifeInfo();
                        speLifeInfo.iMainID = speFishCreateNotice.iMainID;
                        speLifeInfo.iFishLeftTime = ((int)speFishCreateNotice.cFishLifeTime & 0x7F) * BY_GameUdpTollGateCommand.DELAY_SEND_LOGIN_REQ;
                        BTableItem.m_dicLogicSpeLife[speLifeInfo.iMainID] = speLifeInfo;
                    }
                    if (speFishCreateNotice.cCycle == 0)
                    {
                        BTableItem.m_lastSpeFishCreate.bCycle = false;
                    }
                    else
                    {
                        BTableItem.m_lastSpeFishCreate.bCycle = true;
                    }
                    break;

                //----------------------------------------
                //2015-01-06 添加local 通知，区分单发或群发，包括连发等
                //----------------------------------------
                case 31:

                    FishAttackNoticeDef fishAttackNotice = XConvert.ToObject<FishAttackNoticeDef>(pMsg);
                    // The low 4 bits of cAttackPos give the position and bit 4 marks a tracking
                    // attack. iFishInfo packs the main ID in bits 13 and up, the fish type in bits
                    // 6–12 and the sub ID in the low 6 bits.
                    BTableItem.m_lastFishShotInfo.cAttackPos = (byte)(fishAttackNotice.cAttackPos & 0x0F);
                    BTableItem.m_lastFishShotInfo.cShotID = fishAttackNotice.cShotID;
                    BTableItem.m_lastFishShotInfo.cShotType = fishAttackNotice.cShotType;
                    BTableItem.m_lastFishShotInfo.iMainID = (int)(fishAttackNotice.iFishInfo >> 13);
                    BTableItem.m_lastFishShotInfo.iFishType = ((int)fishAttackNotice.iFishInfo >> 6) & 0x07F;
                    BTableItem.m_lastFishShotInfo.iSubID = (int)fishAttackNotice.iFishInfo & 0x3F;
                    if ((fishAttackNotice.cAttackPos & 0x10) > 0)
                    {
                        BTableItem.m_lastFishShotInfo.bTrackAttack = true;
                    }
                    else
                    {
                        BTableItem.m_lastFishShotInfo.bTrackAttack = false;
                    }
                    break;

                //----------------------------------------
                //2015-01-19 添加群鱼攻击消息
                //----------------------------------------
                case 36:

                    // A group attack is queued on the player at the seat given in the message, and
                    // is not applied here.
                    UdpMeleeAttackDef meleeAttackReq = XConvert.ToObject<UdpMeleeAttackDef>(pMsg);
                    LogicMeleeFishAttack attackInfo = new LogicMeleeFishAttack();
                    attackInfo.sMainID = meleeAttackReq.sMainID;
                    attackInfo.cIntervalTime = meleeAttackReq.cIntervalTime;
                    attackInfo.cFishType = meleeAttackReq.usFishType;
                    attackInfo.cFishNum = meleeAttackReq.cFishNum;
                    attackInfo.cChangeNum = meleeAttackReq.cChangeNum;
                    (BTableItem.m_ArrSPlayers[meleeAttackReq.cPos] as BY_GamePlayerNode).m_lisMeleeAttack.Add(attackInfo);

                    break;

                //----------------------------------------
                //2015-01-22 添加使用道具通知消息
                //----------------------------------------
                case 24:

                    UsePropReq usePropRes = XConvert.ToObject<UsePropReq>(pMsg);
                    
                    // cPosResult packs the seat in the high 4 bits and the result code in the low
                    // 4 bits. Only the local player's own results are handled.
                    int iPlayerPos = usePropRes.cPosResult >> 4;//自己是几号座位
                    if (iPlayerPos == BMyPlayerNode.m_iTableNumExtra)
                    {
                        BMyPlayerNode.m_activeTime = DateTime.UtcNow.Ticks / 10000;
						BMyPlayerNode.m_bAlreadyUsePropReq = false;
                        // The pending-request flag and the active time are reset for any result.
                        // One unit of the prop is consumed and its cooldown started only when the
                        // result code is 0.
                        if ((usePropRes.cPosResult & 0x0F) == 0)//处理自己使用道具结果
                        {
                            BMyPlayerNode.UseProp(usePropRes.iPropID, 1);
                            BMyPlayerNode.m_dicPropCDTime[(int)usePropRes.iPropID] = BY_PropManage.GetPropUseCDTime(usePropRes.iPropID);
                        }
                    }
                    break;

                //----------------------------------------
                //2015-01-24 添加玩家升级信息
                //----------------------------------------
                case 42:

                    CurrentPlayerLevel level = XConvert.ToObject<CurrentPlayerLevel>(pMsg);
                    // This is the reply to the level request sent from case 3. It is addressed to
                    // the player at cPlayerPos.
                    BY_GamePlayerNode otherPlayer = BTableItem.m_ArrSPlayers[level.cPlayerPos] as BY_GamePlayerNode;

                    //处理升级道具推送
                    for (int i = 0; i < level.sPresentPropID.Length; i++)
                    {
                        // Reward slots with a count of 0 are skipped.
                        ushort propNum = level.sPresentPropNum[i];
                        if (propNum <= 0)
                            continue;

                        //是否为主炮玩家
                        bool bMainPos = otherPlayer.m_iTableNumExtra == BMyPlayerNode.m_iTableNumExtra;
                        // When the message is about the local player, the whole reward loop is
                        // skipped, so in this loop the rewards are applied only to other players.
                        if (bMainPos)
                            continue;

                        //处理金币
                        if (level.sPresentPropID[i] == 0)
                        {
                            //对于自己由于已经自动发射子弹，因此需要看到实际奖励金额，对于主玩家进行延时处理
                            otherPlayer.AddGold(level.sPresentPropNum[i]);
                            // Prop ID 0 is gold and prop ID 1 is diamonds. Any other ID is added
                            // as a prop.
                            if (level.sPresentPropNum[i] > 0)
                            {
                                otherPlayer.m_queExtraAddMoney.Enqueue(level.sPresentPropNum[i]);
                            }
                            if (BMyPlayerNode.m_iTableNumExtra == otherPlayer.m_iTableNumExtra)
                            {
                                BMyPlayerNode.m_iAddMoneyUpgradTotal += level.sPresentPropNum[i];
                            }
                        }
                        else if (level.sPresentPropID[i]==1)//处理钻石
                        {
                            otherPlayer.AddGem(level.sPresentPropNum[i]);
                            Debug.Log("BY_GameUdpTollGateCommand level.sPresentPropNum[tt]:"+level.sPresentPropNum[i]);
                        }
                        else//处理道具
                        {
                            otherPlayer.AddProp(level.sPresentPropID[i],level.sPresentPropNum[i],0,0);
                        }
                    }

                    //处理升级处理
                    int iPreLv = otherPlayer.m_iCurExpLevel;
                    // Level and experience are always overwritten with the server's values.
                    int iCurLv = level.iPlayerLevel;

                    otherPlayer.m_iCurExpLevel = iCurLv;
                    otherPlayer.m_iCurExpValue = level.iPlayerExp;

                    // The upgrade message is sent only when the level goes up, and it carries the
                    // seat and the reward arrays.
                    if (iCurLv > iPreLv)
                    {//升级
							InsideMsgUtil.SendInsideMsg(PLAY_UPGRADE, 
							                            new object[] { (int)level.cPlayerPos, level.sPresentPropID,level.sPresentPropNum },
							                            BGlobalParam.m_strFishChildKey);
                    }
                    break;

                //++鱼状态
                case 55:
                    // Messages 55 and 54 hand status appear and disappear notices to the fish
                    // status data, which tracks their durations and sends the matching add or
                    // remove messages.
                    CPrint.printWarning(TAG + "HandleNetMsg() 收到网络消息 鱼状态新增通知=" + Tools.IntTo0xStr(iMsgType));
                    FishStatusAppearNoticeDef fishStatus = XConvert.ToObject<FishStatusAppearNoticeDef>(pMsg);
                    BTableItem.m_fishSpeStatusData.AddFishSpeStatus(fishStatus);
                    break;
                case 54:
                    CPrint.printWarning(TAG + "HandleNetMsg() 收到网络消息 鱼状态突然消失通知=" + Tools.IntTo0xStr(iMsgType));
                    FishStatusDisappearNoticeDef fishDisappearStatus = XConvert.ToObject<FishStatusDisappearNoticeDef>(pMsg);
                    BTableItem.m_fishSpeStatusData.RemoveFishSpeStatus(fishDisappearStatus);
                    break;
                case 102:
                    // The forbidden fish type list is replaced rather than merged. Entries of 0 or
                    // less in the message are ignored.
                    BTableItem.m_lisForbidRandSwitchFishType.Clear();
                    ForbidRandSwatchCreateFish forbidRandSwatchCreateFish = XConvert.ToObject<ForbidRandSwatchCreateFish>(pMsg);
                    for (int i = 0; i < forbidRandSwatchCreateFish.usFishType.Length; i++)
                    {
                        int iFishType = forbidRandSwatchCreateFish.usFishType[i];
                        if (iFishType <= 0)
                        {
                            continue;
                        }
                        BTableItem.m_lisForbidRandSwitchFishType.Add(iFishType);
                    }
                    break;
                case 103:
                    Debug.Log(TAG + "UDP_CLEAR_FORBID_RANDSWATCH_CREATE_FISH_NOTICE");
                    BTableItem.m_lisForbidRandSwitchFishType.Clear();
                    break;
                case 104:
                    
                    BTableItem.m_lisGlobalPlayerNumFishType.Clear();
                    int iOffset=0;
                    PlayerNumInfluenceFishType playerNumInfluenceFishType = XConvert.ToObject<PlayerNumInfluenceFishType>(pMsg, ref iOffset);
 
                    // A fixed header gives the record count, and that many records follow. They
                    // are read one after another by advancing the shared iOffset, so each record
                    // starts where the last one ended.
                    for (int i = 0; i < playerNumInfluenceFishType.usFishTypeNum; i++)
                    {
                        InfulenceFishDataInfo cFishTypeInfo=XConvert.ToObject<InfulenceFishDataInfo>(pMsg, ref iOffset);
                        BTableItem.m_lisGlobalPlayerNumFishType.Add(cFishTypeInfo.cFishType);
                    }

                    break;

                case 9:
                    ShoutReq shoutReq = XConvert.ToObject<ShoutReq>(pMsg);
                    BY_GamePlayerNode otherPlayer3 = BTableItem.m_ArrSPlayers[shoutReq.cPos] as BY_GamePlayerNode;
                    // The spending flag is cleared for the speaking player whatever the result is.
                    otherPlayer3.m_bSpendingRedGem=false;//chg逻辑返回说话结果后再说话 前端不接收自己的说话请求

                    // A nonzero result means the chat failed, and a tip is shown only when the
                    // local player sent it. Result 1 shows not enough diamonds, and any other code
                    // shows that the player is muted. On success, the configured chat cost is
                    // taken from that player's diamonds.
                    if (shoutReq.cResult != 0)//不等于0 代表出错
                    {
                        if (shoutReq.cPos == BMyPlayerNode.m_iTableNumExtra)
                        {
                            string strTipsMsg=string.Empty;
                            if (shoutReq.cResult == 1)
                            {
                                strTipsMsg ="钻石数量不足";
                            }
                            else
                            {
                                strTipsMsg ="你已被禁言";
                            }
                            InsideMsgUtil.SendInsideMsg("tipsShow", strTipsMsg, BGlobalParam.m_strFishChildKey);
                        }
                        return;
                    }
                    else
                    {
                        otherPlayer3.ReduceGem(BGlobalParam.m_iBuyShoutSecondMoney);
                    }
                    break;
            }
        }

        /// <summary>
        /// Called on each 50 ms tick. It advances the fish status durations on every call and runs
        /// the one-time login countdown once the link has succeeded.
        /// </summary>
        public void UpdateFiftyMs()
        {
            if (tableItem == null)
            {
				tableItem = PokerCommon.Util.GDUtil.tableItem as BY_GameTableItem;		
            }

            // The table item is cached on first use. The fish status countdown runs before the
            // link check, so it ticks even before login.
            tableItem.m_fishSpeStatusData.Update();

            if (m_bLinkSuccess)
            {
                //注意解决的项目逻辑问题： 临界进入子端口时候出现的异常记录计数问题。
                if (m_iCurDelaySendLoginReq > 0)
                {
                    m_iCurDelaySendLoginReq--;
                    // The countdown reaches 0 after 20 ticks, which is about 1 s after
                    // socketLinkSuccess. Then the login request, message 1, is sent with the user
                    // ID, the table number and the user token. Its reply is case 2.
                    if (m_iCurDelaySendLoginReq == 0)
                    {
                        //抛出消息含义： 发送登录子端口消息（子端口连接成功后发送）

                        if (playerNode == null)
                        {
							playerNode = PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode;
                        }
                        if (globalParam == null)
                        {
                            globalParam = PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam;
                        }
                        UdpLoginReqDef udplogin = new UdpLoginReqDef();
                        udplogin.iUserID = playerNode.m_iUserID;
                        // The request carries the table number minus one.
                        udplogin.iTableID = playerNode.m_iTableNum - 1;
                        udplogin.szUserToken = globalParam.m_strUserToken;
                        if (CPrint.isPrint) Debug.Log(TAG + "0x01 子端口连接成功后登录请求，time=" + Tools.NowFormatStr());
                        DispatcherUtil.SendMsg(1, udplogin, globalParam.m_strFishChildKey);
                    }
                }
            }

        }

    }
}
