using System;
using System.Collections.Generic;
using Happy_BuYu.BaseLogic;
using Happy_BuYu.GlobalDefine;
using Happy_BuYu.GlobalVO;
using PokerCommon.Model.Msg;
using PokerCommon.MsgIntercept.Interface;
using PokerCommon.Util;
using PokerUtil;
using UnityEngine;
using Utilities;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 大厅主逻辑. Once the lobby scene has loaded it authenticates the player on the lobby web API
    /// (or takes the data back from the fish scene), keeps the player node in step with the web
    /// replies that change it before the mediators show them, and starts the room-list and
    /// message (chat) sockets.
    /// </summary>
    public class BY_LbMainCommand : IGameLogicCommand
    {
        private const string TAG = "BY_LbMainCommand ";

        public BY_LbMainCommand()
        {
        }

        public void HandleInsideMsg(string strMsgType, object msgContent)
        {
            switch (strMsgType)
            {
                case "LobbyLoadSucc":
                    EnterLobby();
                    break;
            }
        }

        public void HandleNetMsg(int iMsgType, byte[] pMsg, int iLen, string strSocketDispatcherKey)
        {
            // Only the lobby web API; the room-list replies belong to BY_LbRoomCommand.
            if (strSocketDispatcherKey != GDUtil.globalParams.m_strKey)
            {
                return;
            }

            // The reply has arrived, so this type may be sent again at once.
            BY_LbHttpMsgReq.GetMsgRes(iMsgType);

            switch (iMsgType)
            {
                case (int)PokerEProtocol.LOGIN_LOADDATE:
                    HandleUserAuthenRes(pMsg);
                    break;
                case (int)PokerEProtocol.GET_PROPSANDEQUIPMENT:
                    HandleGetPropAndEquipmentRes(pMsg);
                    break;
                case (int)PokerEProtocol.DAILY_GET:
                    HandleDailyGetRes(pMsg);
                    break;
                case (int)PokerEProtocol.FISH_GUN_FORGE_GM:
                    HandleForgeGunInfoRes(pMsg);
                    break;
                case (int)PokerEProtocol.FISH_GUN_FORGE_GD:
                    HandleForgeGunRes(pMsg);
                    break;
                // Pay replies keep the ids the fish scene's interface server uses (CMDDef); in
                // the lobby they come back on the lobby web API.
                case CMDDef.UDP_SUBMIT_RECEIPT_RESP:
                    PayWay_Appstore.NetResultDo_SubmitReceipt(pMsg);
                    break;
                case CMDDef.UDP_WEIXIN_SUBMIT_ORDER_RESP:
                    PayWay_LineAndroid.NetResultDo_SubmitReceipt(pMsg);
                    break;
                case CMDDef.UDP_CHECK_TO_ACCOUNT_RESULT:
                    UI_PayWait.Self.NetResultDo_CheckToAccount(pMsg);
                    break;
                case CMDDef.UDP_COUPON_EXCHANGE_RESP:
                    UI_Pay.NetResultDo_CouponExchange(pMsg);
                    break;
                case (int)PokerEProtocol.FISH_PROP_OPEN_BOX:
                case (int)PokerEProtocol.PRESENT_GIFT:
                case (int)PokerEProtocol.FISH_EXCHANGE_CODE:
                case (int)PokerEProtocol.FISH_DECOMPOSE_MATERIAL:
                case 12:    // SendBuyGoodsReq
                    // These change the props in ways their replies do not spell out; the prop
                    // list is fetched again when they succeed.
                    if (pMsg != null && pMsg.Length >= 4 && BitConverter.ToInt32(pMsg, 0) == 0)
                    {
                        BY_LbHttpMsgReq.SendGetPropAndEquipmentReq(0);
                    }
                    break;
            }
        }

        public void UpdateFiftyMs()
        {
        }

        #region 进入大厅
        /// <summary>
        /// After a login the player is authenticated (27); back from the fish scene the node takes
        /// the game's values and the lobby is entered at once.
        /// </summary>
        private void EnterLobby()
        {
            BY_LbPlayerNode myPlay = GDUtil.myPlay as BY_LbPlayerNode;
            if (BY_GlobalData.g_bAuthenSuccess && BY_GlobalData.isBackLobbyFromFishScene)
            {
                CPrint.printString(TAG + "EnterLobby() 从渔场返回大厅");
                BY_GlobalData.g_bReturnFromGame = true;
                int iLastGunUUID = myPlay.m_iCurrentEquipUUID;
                BY_GlobalData.LBGetGlobalDate(myPlay);
                // 游戏结束: the lobby server learns the cannon the game ended with.
                Happy_BuYu.Game.UserWeapon gun = BY_GlobalData.m_equipmentWeapons.Count > 0 ? BY_GlobalData.m_equipmentWeapons[0] : null;
                BY_LbHttpMsgReq.SendGameEndReq(iLastGunUUID, myPlay.m_iCurrentEquipUUID, gun != null ? gun.sPropID : 0, gun != null ? gun.cLevelNum : 0);
                BY_LbMainMediator.Instance.CallAuthenRes();
                return;
            }

            BY_GlobalData.g_bReturnFromGame = false;
            BY_LbHttpMsgReq.SendUserAuthenReq();
        }

        /// <summary>
        /// 用户在线验证返回: fills the player node and hands over to the mediator, which enters
        /// the lobby or shows the failure.
        /// </summary>
        private void HandleUserAuthenRes(byte[] pMsg)
        {
            int offset = 0;
            UserAuthenInsideResDef res = XConvert.ToObject<UserAuthenInsideResDef>(pMsg, ref offset);
            CPrint.printString(TAG + "HandleUserAuthenRes() iResult=" + res.iResult);

            BY_GlobalData.g_bAuthenSuccess = (res.iResult == 0);
            if (BY_GlobalData.g_bAuthenSuccess)
            {
                BY_LbPlayerNode myPlay = GDUtil.myPlay as BY_LbPlayerNode;
                myPlay.m_iUserID = BY_GlobalData.m_iUserId;
                myPlay.m_szNickName = StringUtils.EraseZeroTail(res.szNickName);
                myPlay.m_szUserName = StringUtils.EraseZeroTail(res.szUserName);
                myPlay.m_iGender = res.iGender;
                myPlay.m_iMoney = res.iMoney;
                myPlay.m_iIntegral = res.iIntegral;
                myPlay.coupon = res.coupon;
                myPlay.m_iPokerMoney = res.iPokerMoney;
                myPlay.m_iBuYuLevel = res.iBuYuLevel;
                myPlay.m_iBuYuExperience = res.iBuYuExperience;
                myPlay.m_iGunBetValue = res.iGunBetValue;
                myPlay.m_iBlood = res.iBlood;
                myPlay.m_iMaxBlood = res.iMaxBlood;
                myPlay.m_iTotalInfullNum = res.iTotalInfullNum;
                myPlay.m_iMonthCardRemainDays = res.iMonthCardRemainDays;
                myPlay.m_iCenterServerID = res.iCenterServerID;
                myPlay.m_iEquipGunSeatId = res.iEquipGunSeatId;
                myPlay.m_iTodayFirstLogin = res.iTodayFirstLogin;
                myPlay.m_iContinousLoginDays = res.iContinousLoginDays;
                myPlay.loginDay = res.iLoginDay;
                BY_GlobalData.g_iRegisterDays = res.iRegisterDays;
                myPlay.m_iReceiveContinousLogin = res.iReceiveContinousLogin;
                myPlay.everydayLoginDNumArr = TakeDays(res.cEverydayLoginDNumArr, res.iEverydayLoginDNum);
                myPlay.everydayLoginCNumArr = TakeDays(res.cEverydayLoginCNumArr, res.iEverydayLoginCNum);
                myPlay.everydayLoginGainTopAward = res.iEverydayLoginGainTopAward;
                myPlay.everydayLoginTopDownLoadTexName = StringUtils.EraseZeroTail(res.szEverydayLoginTopTexName);
                myPlay.m_iRemainReceiveTimes = res.iRemainReceiveTimes;
                myPlay.havePresentCount = res.iHavePresentCount;
                myPlay.havePresentCount_max = res.iHavePresentCountMax;

                ReadPropAndEquipment(myPlay, pMsg, offset, res.iPropNum, res.iEquipmentNum);
                myPlay.SetEquipFishSceneBgNum(res.iEquipFishSceneBg);

                // The back key may show the exit dialog from now on.
                myPlay.m_bCanCloseWindow = true;
                BY_GlobalData.g_iTotalInfullNum = myPlay.m_iTotalInfullNum;
            }

            BY_LbMainMediator.Instance.CallAuthenRes();
        }

        private static byte[] TakeDays(byte[] arr, int iNum)
        {
            if (arr == null || iNum <= 0)
            {
                return new byte[0];
            }
            byte[] days = new byte[Math.Min(iNum, arr.Length)];
            Array.Copy(arr, days, days.Length);
            return days;
        }

        /// <summary>
        /// Replaces the node's props and equipment with the records that follow a reply header.
        /// </summary>
        private static void ReadPropAndEquipment(BY_LbPlayerNode myPlay, byte[] pMsg, int offset, int iPropNum, int iEquipmentNum)
        {
            List<PropInfoDef> lisProp = new List<PropInfoDef>();
            for (int i = 0; i < iPropNum; i++)
            {
                lisProp.Add(XConvert.ToObject<PropInfoDef>(pMsg, ref offset));
            }
            myPlay.LoadUserProp(lisProp);

            myPlay.ClearEquipmentInfo();
            for (int i = 0; i < iEquipmentNum; i++)
            {
                EquipmentInfoDef equipInfo = XConvert.ToObject<EquipmentInfoDef>(pMsg, ref offset);
                myPlay.AddEquipmentInfo(equipInfo);
                if (equipInfo.iIsEquiped == 1 && equipInfo.iPropID <= 2000)
                {
                    myPlay.m_iCurrentEquipUUID = equipInfo.iUUID;
                }
            }
        }
        #endregion

        #region 玩家数据
        /// <summary>
        /// 道具装备返回: the mediator then shows the new money on the top bar; an open bag is
        /// rebuilt here.
        /// </summary>
        private void HandleGetPropAndEquipmentRes(byte[] pMsg)
        {
            int offset = 0;
            GetPropAndEquipmentResDef res = XConvert.ToObject<GetPropAndEquipmentResDef>(pMsg, ref offset);
            if (res.iResult != 0)
            {
                CPrint.printWarning(TAG + "HandleGetPropAndEquipmentRes() iResult=" + res.iResult);
                return;
            }

            BY_LbPlayerNode myPlay = GDUtil.myPlay as BY_LbPlayerNode;
            int iEquipFishSceneBg = myPlay.GetEquipFishSceneBgNum();
            myPlay.m_iMoney = res.iMoney;
            myPlay.m_iIntegral = res.iIntegral;
            myPlay.coupon = res.coupon;
            ReadPropAndEquipment(myPlay, pMsg, offset, res.iPropNum, res.iEquipmentNum);
            if (myPlay.GetEquipFishSceneBgNum() == 0)
            {
                myPlay.SetEquipFishSceneBgNum(iEquipFishSceneBg);
            }

            UI_Bag.RefrushItemInfo();
        }

        /// <summary>
        /// 救济金返回: the gold is credited and one relief use is spent.
        /// </summary>
        private void HandleDailyGetRes(byte[] pMsg)
        {
            DailyGetResDef res = XConvert.ToObject<DailyGetResDef>(pMsg);
            if (res.iResult != 0)
            {
                return;
            }
            BY_LbPlayerNode myPlay = GDUtil.myPlay as BY_LbPlayerNode;
            myPlay.AddMoneyOrPropEtc(0, res.iReceiveGoldMoney);
            if (myPlay.m_iRemainReceiveTimes > 0)
            {
                myPlay.m_iRemainReceiveTimes--;
            }
            myPlay.m_bCanReceiveRelief = false;
        }

        /// <summary>
        /// 锻造信息返回: what the next forge level needs, read by UI_Forge.
        /// </summary>
        private void HandleForgeGunInfoRes(byte[] pMsg)
        {
            ForgeGunInfoResDef res = XConvert.ToObject<ForgeGunInfoResDef>(pMsg);
            if (res.iResult != 0)
            {
                return;
            }
            BY_LbPlayerNode myPlay = GDUtil.myPlay as BY_LbPlayerNode;
            myPlay.m_iNextWeaponLevel = res.iNextWeaponLevel;
            myPlay.m_iNeedMaterial0 = res.iNeedMaterial0;
            myPlay.m_iNeedMaterial1 = res.iNeedMaterial1;
            myPlay.m_iNeedMaterial2 = res.iNeedMaterial2;
            myPlay.m_iNeedMaterial3 = res.iNeedMaterial3;
            myPlay.m_iSucNeedEssence = res.iSucNeedEssence;
        }

        /// <summary>
        /// 锻造返回: 0 success raises the bet to the forged level, 2 failure pays back essence;
        /// both use up the materials (350..353) and the essence (354) sent. After a success the
        /// next level's needs are asked for again.
        /// </summary>
        private void HandleForgeGunRes(byte[] pMsg)
        {
            ForgeGunResDef res = XConvert.ToObject<ForgeGunResDef>(pMsg);
            if (res.iResult != 0 && res.iResult != 2)
            {
                return;
            }
            BY_LbPlayerNode myPlay = GDUtil.myPlay as BY_LbPlayerNode;
            myPlay.UseProp(350, myPlay.m_iNeedMaterial0);
            myPlay.UseProp(351, myPlay.m_iNeedMaterial1);
            myPlay.UseProp(352, myPlay.m_iNeedMaterial2);
            myPlay.UseProp(353, myPlay.m_iNeedMaterial3);
            myPlay.UseProp(354, myPlay.m_iUseEssence);
            if (res.iResult == 0)
            {
                myPlay.m_iGunBetValue = myPlay.m_iNextWeaponLevel;
                myPlay.m_iNextWeaponLevel = -1;
            }
            else
            {
                myPlay.AddProp(354, res.iSucNeedEssence);
            }
        }
        #endregion

        #region 连接房间列表与消息服务器
        /// <summary>
        /// Connects the room-list socket for the chosen server: the room-list server listens one
        /// port below the game port (UI_ChooseRoomPanel reconnects the same way). BY_LbRoomCommand
        /// authenticates when the link is up; its reply reaches BY_LbMainMediator, which opens the
        /// room chooser.
        /// </summary>
        public static void ConnectRoomServer()
        {
            if (DispatcherUtil.GetDispatcher(BY_LBGlobalParam.m_strRoomListKey) != null)
            {
                return;
            }
            CPrint.printString(TAG + "ConnectRoomServer() " + BY_GlobalData.m_szIp + ":" + (BY_GlobalData.m_iPort - 1));

            DispatcherInitInfo dispatcherInitInfo = new DispatcherInitInfo();
            dispatcherInitInfo.m_dispatcherKey = BY_LBGlobalParam.m_strRoomListKey;
            dispatcherInitInfo.m_strIp = BY_GlobalData.m_szIp;
            dispatcherInitInfo.m_iPort = BY_GlobalData.m_iPort - 1;
            dispatcherInitInfo.m_strIntranetIp = BY_GlobalData.g_szIntranetIp;
            dispatcherInitInfo.m_iIntranetPort = (uint)(BY_GlobalData.g_iIntranetPort - 1);
            dispatcherInitInfo.ipArr_Proxp = BY_GlobalData.ipArr_Proxp;
            dispatcherInitInfo.portArr_Proxy = BY_GlobalData.portArr_Proxy;

            // It lives on the lobby scene's object; BY_LobbyMain.Destory drops the socket.
            BY_SimpleMsgDispatchCenter msgDispatchCenter = BY_LbMainMediator.Instance.GetLobbyMain().gameObject.AddComponent<BY_SimpleMsgDispatchCenter>();
            msgDispatchCenter.Init(dispatcherInitInfo);
            msgDispatchCenter.AddCommand(new BY_LbRoomCommand());
            msgDispatchCenter.AddMediator(BY_LbMainMediator.Instance);
            msgDispatchCenter.StartAction(false);
        }

        /// <summary>
        /// Connects the message (chat) socket once, on the persistent root, so marquee and chat
        /// keep arriving in every scene; later calls only reconnect a dropped link.
        /// </summary>
        public static void ConnectMessageServer()
        {
            if (DispatcherUtil.GetDispatcher(BY_LBGlobalParam.m_strMessageListKey) != null)
            {
                BY_LbMessageCommand.CheckMessageServer();
                return;
            }
            CPrint.printString(TAG + "ConnectMessageServer() " + BY_CenterServerManage.m_szMessageServerIP + ":" + BY_CenterServerManage.m_iMessageServerPort);

            DispatcherInitInfo dispatcherInitInfo = new DispatcherInitInfo();
            dispatcherInitInfo.m_dispatcherKey = BY_LBGlobalParam.m_strMessageListKey;
            dispatcherInitInfo.m_strIp = BY_CenterServerManage.m_szMessageServerIP;
            dispatcherInitInfo.m_iPort = (uint)BY_CenterServerManage.m_iMessageServerPort;
            dispatcherInitInfo.m_strIntranetIp = BY_CenterServerManage.m_szMessageServerIP;
            dispatcherInitInfo.m_iIntranetPort = (uint)BY_CenterServerManage.m_iMessageServerPort;
            dispatcherInitInfo.ipArr_Proxp = BY_GlobalData.ipArr_Proxp;
            dispatcherInitInfo.portArr_Proxy = BY_GlobalData.portArr_Proxy;

            BY_SimpleMsgDispatchCenter msgDispatchCenter = MyRoot.self.gameObject.AddComponent<BY_SimpleMsgDispatchCenter>();
            msgDispatchCenter.Init(dispatcherInitInfo);
            msgDispatchCenter.AddCommand(new BY_LbMessageCommand());
            msgDispatchCenter.StartAction(false);
        }
        #endregion
    }
}
