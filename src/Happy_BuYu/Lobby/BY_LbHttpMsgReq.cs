/*
 * Sends client requests to the server and tracks which message IDs still await a reply. The
 * private table m_dicSendReqMsg maps each pending message ID to the Time.time at which it was
 * sent. HttpSendMsg is the normal path: it refuses a second send of a pending ID unless forced,
 * may open the screen collider panel, dispatches through DispatcherUtil, and then records the ID.
 * GetMsgRes clears an ID when its reply arrives. Update expires IDs after 20 seconds and calls the
 * alert panel's exit callback after 1800 idle seconds. The Send*Req methods build request objects
 * with fixed message IDs.
 */
using System;
using System.Collections.Generic;
using Happy_BuYu.Game;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Login;
using PokerCommon.Util;
using Sdk;
using UnityEngine;
using Utilities;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 客户端主动向服务器发送请求
    /// </summary>
    public class BY_LbHttpMsgReq
    {
        /// <summary>
        /// Prefix used by the log lines in this class.
        /// </summary>
        private const string TAG = "BY_LbHttpMsgReq ";

        /// <summary>
        /// 记录客户端请求服务器消息 
        /// </summary>
        static Dictionary<int, float> m_dicSendReqMsg = new Dictionary<int, float>();


        /// <summary>
        /// These four heartbeat counters are shared static state, and ClearReqMsg resets all of
        /// them to zero.
        /// </summary>
        public static int m_iCSendHeartTestCount = 0;                           //客户端发送心跳请求验证的次数
        public static int m_iCReciveHeartTestCount = 0;                         //客户端接收心跳请求验证的次数  
        public static int m_iSReciveHeartTestCount = 0;                         //服务器接收心跳请求验证的次数
        public static int m_iHeartTestOutTime = 0;                              //心跳请求验证超时的时间次数


        /// <summary>
        /// 清除消息请求
        /// </summary>
        public static void ClearReqMsg()
        {
            // Emptying the table makes every message ID sendable again and makes
            // MsgTypeWhetherSendReq return false for all of them.
            m_dicSendReqMsg.Clear();

            #region 心跳测试计数
            m_iCSendHeartTestCount = 0;
            m_iCReciveHeartTestCount = 0;
            m_iSReciveHeartTestCount = 0;
            m_iHeartTestOutTime = 0;
            #endregion
        }

        /// <summary>
        /// 读取到服务器发送过来的该消息，则清楚上下文 保证一条消息 发送到服务器之后，大于20s内必须接受到服务器回给的消息
        /// 除非 收到服务器断开链接回的消息 标记为断线重连 当消息任务完成之后，请对当前的消息，根据网络消息体的
        /// 类型进行Remove  外部界面会对消息是否进行转圈等待是判断
        /// </summary>
        /// <param name="byMsgType"></param>
        public static void GetMsgRes(int byMsgType)
        {
            // An ID that is not pending is ignored, so a late reply for an ID that Update already
            // expired does nothing.
            if (m_dicSendReqMsg.ContainsKey(byMsgType))
            {
                m_dicSendReqMsg.Remove(byMsgType);
            }
        }

        /// <summary>
        /// Holds whole seconds since 0001-01-01 UTC, taken from DateTime.UtcNow.Ticks divided by
        /// TicksPerSecond. Both HttpSendMsg overloads refresh it on every call, including calls
        /// that are then refused as duplicates. HttpSendOtherMsg and SendCommentRewardReq do not
        /// refresh it.
        /// </summary>
        public static long m_sendMsgTime = 0;  //发送的最后一个消息的时间

        static public void Update()
        {
            // Uses the same whole-second UTC scale as m_sendMsgTime, so the difference is in
            // seconds. Example: a last send at second 1000 gives 1801 at second 2801, which is
            // over 1800 and triggers the exit callback.
            long ctick = DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond;
            // Both the panel instance and its exitGameFun delegate must be non-null before the
            // callback is invoked.
            if (ctick - m_sendMsgTime > 1800
                && BY_AlertPanel.m_instance != null
                && BY_AlertPanel.m_instance.exitGameFun != null)
            {
                BY_AlertPanel.m_instance.exitGameFun();
            }

            if (m_dicSendReqMsg.Count > 0)
            {
                float fCTime = Time.time;
                // Expired keys are collected first and removed afterwards, because removing from a
                // Dictionary while enumerating it throws InvalidOperationException.
                List<int> lisKey = new List<int>();

                foreach (var item in m_dicSendReqMsg)
                {
                    // Uses a strict greater-than. Example: a request recorded at Time.time 10 is
                    // still pending at exactly 30 and expires at 30.01.
                    if (fCTime > item.Value + 20f)
                    {
                        lisKey.Add(item.Key);
                    }
                }

                for (int i = 0; i < lisKey.Count; i++)
                {
                    // Expiry reuses the same removal path as a real reply, so an expired ID can be
                    // sent again by HttpSendMsg.
                    GetMsgRes((byte)lisKey[i]);
                }
            }
        }

        /// <summary>
        /// 获取是否存在超时消息 请求时间 与当前时间 相差3秒认为错误
        /// </summary>
        /// <returns></returns>
        public static bool GetReqMsgLongTime()
        {
            // Uses a much shorter 3-second threshold than Update's 20-second expiry, so an ID can
            // count as slow here for up to 17 seconds before it is dropped.
            float fCTime = Time.time;
            foreach (var item in m_dicSendReqMsg)
            {
                // Inclusive comparison. Example: a request sent at 10 counts as slow from
                // Time.time 13 on.
                if (fCTime - item.Value >= 3f)
                {
                    // Logging happens only for IDs that use the screen collider and only when
                    // CPrint.isPrint is on. The method returns true either way.
                    if (BY_LbScreenColliderPanel.IsShowScreenCollider((byte)item.Key) && CPrint.isPrint)
                    {
                        Debug.Log(TAG + "GetReqMsgLongTime() 请求 " + Tools.IntTo0xStr(item.Key) + " 时间过长");
                    }
                    // Returns on the first stale entry it finds. The enumeration order of the
                    // Dictionary decides which ID gets logged.
                    return true;
                }

            }
            // An empty table gives false.
            return false;
        }

        /// <summary>
        /// 发送http自制协议消息
        /// </summary>
        /// <param name="byMsgType">消息id</param>
        /// <param name="obj">消息内容</param>
        public static void HttpSendMsg(byte byMsgType, object obj)
        {
            // A non-forced send, so a call for an ID that is already pending is dropped silently.
            HttpSendMsg(byMsgType, obj, false);
        }

        /// <summary>
        /// 发送http自制协议消息
        /// </summary>
        /// <param name="byMsgType">消息id</param>
        /// <param name="obj">消息内容</param>
        /// <param name="isForceSend">是否是强制发送，默认为false</param>
        public static void HttpSendMsg(byte byMsgType, object obj, bool isForceSend)
        {
            // The idle clock is refreshed before the duplicate check, so even a refused send
            // postpones the 1800-second exit in Update.
            m_sendMsgTime = DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond;
            if (m_dicSendReqMsg.ContainsKey(byMsgType) && !isForceSend)
            {
                return;
            }
            // Only IDs that BY_LbScreenColliderPanel reports as collider-showing call OpenUI, with
            // 28f and false.
            if (BY_LbScreenColliderPanel.IsShowScreenCollider(byMsgType))
            {
                BY_LbScreenColliderPanel.OpenUI(28f, false);
            }
            DispatcherUtil.SendMsg(byMsgType, obj);
            // The ID is recorded only after DispatcherUtil.SendMsg returns. If that call throws,
            // the ID is not marked pending.
            m_dicSendReqMsg[byMsgType] = Time.time;
        }

        /// <summary>
        /// 发送http自制协议消息
        /// </summary>
        /// <param name="byMsgType">消息id</param>
        /// <param name="objs">消息内容</param>
        private static void HttpSendMsg(byte byMsgType, List<object> objs)
        {
            // Same flow as the public overload, but with no force option, so a pending ID is
            // always refused. The payload is a list of objects rather than a single request
            // object.
            m_sendMsgTime = DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond;
            if (!m_dicSendReqMsg.ContainsKey(byMsgType))
            {
                if (BY_LbScreenColliderPanel.IsShowScreenCollider(byMsgType))
                {
                    BY_LbScreenColliderPanel.OpenUI(28f, false);
                }
                DispatcherUtil.SendMsg(byMsgType, objs);
                m_dicSendReqMsg[byMsgType] = Time.time;
            }

        }

        /// <summary>
        /// 发送http玻璃渣协议消息
        /// </summary>
        /// <param name="byMsgType">消息id</param>
        /// <param name="obj">参数</param>
        /// <param name="extra">自定义参数</param>
        private static void HttpSendOtherMsg(byte byMsgType, object obj, string extra)
        {
            // Skips both the idle-clock refresh and the screen collider. The values 120 and 0 are
            // passed to SendOtherMsg unchanged.
            if (!m_dicSendReqMsg.ContainsKey(byMsgType))
            {
                // GDUtil.globalParams must be a BY_GameGlobalParam. With the as cast, any other
                // type gives null and the member access throws.
                DispatcherUtil.SendOtherMsg(byMsgType, obj, extra, 120, 0, (GDUtil.globalParams as BY_GameGlobalParam).m_strIOSInfullKey);
                m_dicSendReqMsg[byMsgType] = Time.time;
            }
        }

        /// <summary>
        /// 判断消息类型是否在请求中，返回true 在 等待返回消息   false 不在等待返回消息
        /// </summary>
        /// <param name="byMsgType"></param>
        /// <returns></returns>
        public static bool MsgTypeWhetherSendReq(byte byMsgType)
        {
            // An ID leaves the table through GetMsgRes, through Update's 20-second expiry, or
            // through ClearReqMsg.
            if (m_dicSendReqMsg.ContainsKey(byMsgType))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 2-1-1-1-1A 用户登陆请求
        /// </summary>
        /// <param name="iPid"></param>
        public static void SendUserLoginReq(string szQQOpenId, string szQQOpenKey, int iPid, int guestUserId)
        {
            Debug.Log("BY_LbHttpMsgReq SendUserLoginReq");
            UserLoginReqDef cSendObj = new UserLoginReqDef();
            // Both QQ credential strings go through StringUtils.EraseZeroTail before they are
            // copied into the request.
            szQQOpenId = StringUtils.EraseZeroTail(szQQOpenId);
            szQQOpenKey = StringUtils.EraseZeroTail(szQQOpenKey);
            cSendObj.szQQOpenId = szQQOpenId;
            cSendObj.szQQOpenKey = szQQOpenKey;
            cSendObj.iPid = iPid;
            cSendObj.guestUserId = guestUserId;
            cSendObj.phoneInfo = PlatformAPI.GetPhoneInfo();
            // Message ID 3. Like every HttpSendMsg caller here, a second login while ID 3 is
            // pending is dropped.
            HttpSendMsg(3, cSendObj);
        }


        /// <summary>
        /// 2-1-2-1-2A 用户在线验证请求
        /// </summary> 
        public static void SendUserAuthenReq()
        {
            Debug.Log("BY_LbHttpMsgReq SendUserAuthenReq");
            UserAuthenInsideReqDef cSendObj = new UserAuthenInsideReqDef();
            HttpSendMsg(27, cSendObj);
        }

        /// <summary>
        ///  2-2-1-1-4A 获取渔场列表请求
        /// </summary>
        public static void SendGetRoomListInfoReq(int iType)
        {
            GetRoomListInfoReqDef cSendObj = new GetRoomListInfoReqDef();
            // The game ID is the fixed value 249. The log text shows the message ID 25 in hex
            // (0x19).
            cSendObj.iGameID = 249;
            cSendObj.iType = iType;
            Debug.Log(TAG + "0x19 获取中心服务器列表，获取类型=" + cSendObj.iType);
            HttpSendMsg(25, cSendObj);
        }

        /// <summary>
        /// 2-1-3-1-4A 获取玩家装备列表请求
        /// </summary>
        public static void SendGetPropAndEquipmentReq(int iGetPackageType)
        {
            CPrint.printWarning("BY_LbHttpMsgReq 发送获取玩家道具，装备请求iGetPackageType=" + iGetPackageType);
            GetPropAndEquipmentReqDef cSendObj = new GetPropAndEquipmentReqDef();
            BY_LbPlayerNode cMyNode = GDUtil.myPlay as BY_LbPlayerNode;
            // The package type is stored on the local player node as well as in the request.
            cMyNode.m_iGetPackageType = iGetPackageType;
            cSendObj.iGetPackageType = iGetPackageType;
            HttpSendMsg(8, cSendObj);
        }

        /// <summary>
        /// 2-1-2-5-16A 通用分享请求
        /// </summary>
        public static void SendTimelineShareReq(string content)
        {
            CPrint.printWarning("BY_LbHttpMsgReq 发送Timeline分享请求");
            TimelineShareReqDef cSendObj = new TimelineShareReqDef();
            // Credentials and pid come from BY_GlobalData globals rather than parameters. The pid
            // string is converted with Tools.str2int.
            cSendObj.szQQOpenId = StringUtils.EraseZeroTail(BY_GlobalData.g_openId);
            cSendObj.szQQOpenKey = StringUtils.EraseZeroTail(BY_GlobalData.g_openKey);
            cSendObj.iPid = Tools.str2int(BY_GlobalData.g_pid);
            cSendObj.phoneInfo = PlatformAPI.GetPhoneInfo();
            cSendObj.szContent = content;
            HttpSendMsg(9, cSendObj);
        }

        /// <summary>
        ///  2-1-3-1-5A 装备枪支请求
        /// </summary>
        public static void SendEquipGunReq(int iGunUUID)
        {
            Debug.Log("BY_LbHttpMsgReq SendEquipGunReq");
            EquipGunReqDef cSendObj = new EquipGunReqDef();
            BY_LbPlayerNode cMyNode = GDUtil.myPlay as BY_LbPlayerNode;
            cSendObj.iGunUUID = iGunUUID;
            Debug.Log(TAG + cSendObj.iGunUUID);
            // The gun ID, level and end timestamp all come from the local player's m_dicEquipment
            // entry for this UUID (cast to uint), so that UUID must already be present there.
            cSendObj.iGunID = cMyNode.m_dicEquipment[(uint)iGunUUID].iPropID;
            cSendObj.iGunLevel = cMyNode.m_dicEquipment[(uint)iGunUUID].iLevel;
            cSendObj.iEndTimeStamp = cMyNode.m_dicEquipment[(uint)iGunUUID].iEndTimeStamp;
            HttpSendMsg(13, cSendObj);
        }

        /// <summary>
        ///  2-2-1-1-11A 购买商品请求
        /// </summary>
        public static void SendBuyGoodsReq(int iShopType, int iBuyGoodsId, int iCurrentPropNum, int iMoneyType, int iCurrentNum)
        {
            Debug.Log("BY_LbHttpMsgReq SendBuyGoodsReq");
            BuyGoodsReqDef cSendObj = new BuyGoodsReqDef();
            cSendObj.iShopType = iShopType;
            cSendObj.iBuyGoodsId = iBuyGoodsId;
            cSendObj.iCurrentPropNum = iCurrentPropNum;
            cSendObj.iMoneyType = iMoneyType;
            cSendObj.iCurrentNum = iCurrentNum;
            HttpSendMsg(12, cSendObj);
        }

        /// <summary>
        ///  2-1-1-2-9A 打开道具宝箱请求
        /// </summary>
        public static void SendPropOpenReq(int iPropID, int iPropNum)
        {
            Debug.Log("BY_LbHttpMsgReq SendPropOpenReq");
            PropOpenReqDef cSendObj = new PropOpenReqDef();
            // The caller's prop ID and count become the box ID and box count of the request.
            cSendObj.iBoxID = iPropID;
            cSendObj.iBoxNum = iPropNum;
            HttpSendMsg(24, cSendObj);
        }

        /// <summary>
        ///  2-1-3-1-8A   获取商城数据请求
        /// </summary>
        public static void SendGetShopInfoReq()
        {
            Debug.Log("BY_LbHttpMsgReq SendGetSpeOfferGoodsReq");
            GetShopInfoReqDef cSendObj = new GetShopInfoReqDef();
            HttpSendMsg(11, cSendObj);
        }

        /// <summary>
        ///  2-1-3-1-9A   获取比分排名请求 
        /// </summary>
        public static void SendGetPokerPointReq()
        {
            Debug.Log("BY_LbHttpMsgReq SendGetPokerPointReq");
            GetPokerPointReqDef cSendObj = new GetPokerPointReqDef();
            HttpSendMsg(18, cSendObj);
        }

        /// <summary>
        ///  2-1-2-5-7A 礼物赠送请求
        /// </summary>
        public static void SendPresentGiftReq(int iFriendID, int iPropId, int iPropNum)
        {
            Debug.Log("BY_LbHttpMsgReq SendPresentGiftReq");
            PresentGiftReqDef cSendObj = new PresentGiftReqDef();
            cSendObj.iFriendID = iFriendID;
            cSendObj.iPropId = iPropId;
            cSendObj.iPropNum = iPropNum;
            HttpSendMsg(32, cSendObj);
        }

        /// <summary>
        /// 2-1-1-2-37A 随机注册请求
        /// </summary>
        ///<param name="iAgentId">渠道ID</param>
        ///<param name="iRegFlag">游客注册标志(0:不申请游客 1:申请游客</param>
        ///<param name="szVersion">游戏版本号,ios为x.x,android为x.x.x</param>
        ///<param name="szUdid">设备Udid</param>
        ///<param name="szChannelUser">渠道内传来的用户唯一标识</param>
        public static void SendRandRegReq(int iAgentId, int iRegFlag, string szVersion, string szUdid, string szChannelUser)
        {
            Debug.Log("BY_LbHttpMsgReq SendRandRegReq");
            RandRegReqDef cSendObj = new RandRegReqDef();
            cSendObj.iRegFlag = iRegFlag;
            cSendObj.szUdid = szUdid;
            cSendObj.szChannelUser = szChannelUser;
            Debug.Log("BY_LbHttpMsgReq iRegFlag" + cSendObj.iRegFlag);
            Debug.Log("BY_LbHttpMsgReq szUdid" + cSendObj.szUdid);
            HttpSendMsg(7, cSendObj);
        }

        /// <summary>
        /// 2-1-2-1-29A 找回账号请求
        /// </summary>
        ///<param name="szPhoneNum">手机号</param>
        ///<param name="szPassword">密码</param>
        public static void SendFindAccountReq(string szPhoneNum, string szPassword)
        {
            Debug.Log("BY_LbHttpMsgReq SendFindAccountReq szPhoneNum:" + szPhoneNum);
            FindAccountReqDef cSendObj = new FindAccountReqDef();
            cSendObj.szPassword = szPassword;
            cSendObj.szPhoneNum = szPhoneNum;
            // Message ID 28 carries the phone number and password exactly as given.
            HttpSendMsg(28, cSendObj);
        }


        /// <summary>
        /// 4-1-2-1-33A 领取礼物请求
        /// </summary>
        ///<param name="iRecordID">赠送记录ID</param>
        public static void SendReceiveGiftReq(int iRecordID)
        {
            // The log line is gated on CPrint.isPrint, unlike most senders here, which always log.
            if (CPrint.isPrint)
            {
                Debug.Log("BY_LbHttpMsgReq SendReceiveGiftReq()  iRecordID" + iRecordID);
            }
            ReceiveGiftReqDef cSendObj = new ReceiveGiftReqDef();
            cSendObj.iRecordID = iRecordID;
            HttpSendMsg(33, cSendObj);
        }

        /// <summary>
        /// 2-1-3-1-36A 领取登陆奖励0x24
        /// </summary>
        public static void SendDailyGetReq()
        {
            Debug.Log("BY_LbHttpMsgReq SendDailyGetReq");
            DailyGetReqDef cSendObj = new DailyGetReqDef();
            HttpSendMsg(36, cSendObj);
        }

        /// <summary>
        ///  2-1-1-2-2A 版本校验
        /// </summary>
        public static void SendVersionCheckReq()
        {
            if (CPrint.isPrint)
            {
                Debug.Log(TAG + "SendVersionCheckReq() 版本校验 " + BY_CenterServerManage.m_szLobbyVersion + "," + GDUtil.globalParams.m_strVersionNum);
            }
            VersionCheckReqDef cSendObj = new VersionCheckReqDef();
            // Only the lobby version from BY_CenterServerManage is sent.
            // GDUtil.globalParams.m_strVersionNum appears only in the log.
            cSendObj.szVersion = BY_CenterServerManage.m_szLobbyVersion;
            HttpSendMsg(2, cSendObj);
        }

        /// <summary>
        /// 2-1-1-1-1B 设备激活请求 设备活跃
        /// </summary>
        public static void SendActiveReq()
        {
            if (CPrint.isPrint)
            {
                Debug.Log(TAG + "SendActiveReq() 设备激活");
            }
            ActivateReqDef cSendObj = new ActivateReqDef();
            HttpSendMsg(1, cSendObj);
        }


        /// <summary>
        /// （进场）2-2-1-1-4B 启动游戏请求
        /// </summary>
        public static void SendGameStartReq()
        {
            Debug.Log("BY_LbHttpMsgReq SendGameStartReq");

            // The server time is recorded inside try/catch, so a failure there is logged and the
            // start request (ID 5) is still sent.
            try
            {
                AO_MyRoot.rememberGameStartTime = BY_GlobalData.GetServerTime();
            }
            catch (Exception)
            {
                CPrint.printError("记录进渔场时间异常---");
            }



            GameStartReqDef cSendObj = new GameStartReqDef();
            HttpSendMsg(5, cSendObj);
        }

        /// <summary>
        /// 2-1-1-1-2B 退出游戏请求 上传      退出前 枪UUID 当前UUID 枪ID 枪等级
        /// </summary>
        public static void SendGameEndReq(int iLastGunUUID, int iCurrentGunUUID, int iGunID, int iGunLevel)
        {
            Debug.Log("BY_LbHttpMsgReq SendGameEndReq");
            GameEndReqDef cSendObj = new GameEndReqDef();
            cSendObj.iLastGunUUID = iLastGunUUID;
            cSendObj.iCurrentGunUUID = iCurrentGunUUID;
            cSendObj.iGunID = iGunID;
            cSendObj.iGunLevel = iGunLevel;
            HttpSendMsg(6, cSendObj);
        }

        /// <summary> 
        /// 2-1-1-1-5B 请求评论奖励 
        /// </summary>
        public static void SendCommentRewardReq()
        {
            Debug.Log("BY_LbHttpMsgReq SendCommentRewardReq");
            CommentRewardReqDef cSendObj = new CommentRewardReqDef();
            // Goes straight to DispatcherUtil.SendMsg and bypasses HttpSendMsg. ID 40 is never
            // recorded as pending, repeated calls each send, and no screen collider or idle-clock
            // refresh happens.
            DispatcherUtil.SendMsg(40, cSendObj);
        }

        /// <summary>
        ///    2-1-3-1-31A 领取VIP枪支请求
        /// </summary>
        ///<param name="iVipLevel">VIP等级</param>
        public static void SendReceiveVipGunReq(int iVipLevel)
        {
            Debug.Log("BY_LbHttpMsgReq SendReceiveVipGunReq");
            ReceiveVipGunReqDef cSendObj = new ReceiveVipGunReqDef();
            cSendObj.iVipLevel = iVipLevel;
            Debug.Log("BY_LbHttpMsgReq iVipLevel" + iVipLevel);

            HttpSendMsg(31, cSendObj);
        }

        /// <summary>
        ///  2-1-2-3-43B 兑换话费请求
        /// </summary>
        ///<param name="iAwardType">兑换奖励类型</param>
        ///<param name="iPropId">兑换话费的数额ID</param>
        ///<param name="szQQorPhone">Q号或者手机号</param>
        public static void SendExchangeAwardReq(int iAwardType, int iPropId, string szQQorPhone)
        {
            Debug.Log("BY_LbHttpMsgReq SendExchangeAwardReq");
            ExchangeAwardReqDef cSendObj = new ExchangeAwardReqDef();
            cSendObj.iAwardType = iAwardType;
            cSendObj.iPropId = iPropId;
            cSendObj.szQQorPhone = szQQorPhone;
            Debug.Log("BY_LbHttpMsgReq iAwardType" + iAwardType);
            Debug.Log("BY_LbHttpMsgReq iPropId" + iPropId);
            Debug.Log("BY_LbHttpMsgReq szQQorPhone" + szQQorPhone);
            HttpSendMsg(43, cSendObj);

        }


        /// <summary>
        /// 2-1-3-1-45B 枪支上座请求
        /// </summary>
        ///<param name="iPropId">枪支, Prop_Identity表</param>
        public static void SendEquipGunSeatReq(int iPropId)
        {
            Debug.Log("BY_LbHttpMsgReq SendEquipGunSeatReq---iPropId=" + iPropId);
            EquipGunSeatReqDef cSendObj = new EquipGunSeatReqDef();
            cSendObj.iPropId = iPropId;
            HttpSendMsg(45, cSendObj);
        }

        /// <summary>
        ///  2-1-1-1-46B 领取首充特惠礼包请求
        /// </summary>
        public static void SendReceiveFisrtChargeReq()
        {
            Debug.Log("BY_LbHttpMsgReq SendReceiveFisrtChargeReq");
            ReceiveFisrtChargeReqDef cSendObj = new ReceiveFisrtChargeReqDef();
            HttpSendMsg(46, cSendObj);
        }

        /// <summary>
        /// 2-1-1-1-47B 领取蓝钻福利请求
        /// </summary>
        public static void SendReceiveBlueDiamondReq(int iBlueDiamondAwardType, int iLevelOrReceiveTimes)
        {
            Debug.Log("BY_LbHttpMsgReq SendReceiveBlueDiamondReq");
            ReceiveBlueDiamondReqDef cSendObj = new ReceiveBlueDiamondReqDef();
            // The open ID and key are copied from BY_GlobalData without the EraseZeroTail step
            // used by the login and share requests.
            cSendObj.szQQOpenId = BY_GlobalData.g_openId;
            cSendObj.szQQOpenKey = BY_GlobalData.g_openKey;
            cSendObj.iBlueDiamondAwardType = iBlueDiamondAwardType;
            cSendObj.iLevelOrReceiveTimes = iLevelOrReceiveTimes;
            HttpSendMsg(47, cSendObj);
        }

        /// <summary>
        /// 2-1-1-1-48B 点击蓝钻福利请求
        /// </summary>
        public static void SendClickBlueDiamondReq()
        {
            Debug.Log("BY_LbHttpMsgReq SendClickBlueDiamondReq");
            ClickBlueDiamondReqDef cSendObj = new ClickBlueDiamondReqDef();
            HttpSendMsg(48, cSendObj);
        }

        /// <summary>
        /// 2-1-2-1-50B 退出游戏上报请求
        /// </summary>
        public static void SendQuitReq()
        {
            Debug.Log("BY_LbHttpMsgReq SendQuitReq");
            QuitReqDef cSendObj = new QuitReqDef();
            // Message ID 50. While it is pending, further quit reports are dropped unless a caller
            // forces them through the three-argument HttpSendMsg.
            HttpSendMsg(50, cSendObj);
        }

        /// <summary>
        ///  2-1-2-5-51B 兑换充值码请求
        /// </summary>
        public static void SendExchangeCodeReq(string szExchangeCode)
        {
            Debug.Log("BY_LbHttpMsgReq SendExchangeCodeReq");
            ExchangeCodeReqDef cSendObj = new ExchangeCodeReqDef();
            cSendObj.szExchangeCode = szExchangeCode;
            HttpSendMsg(51, cSendObj);
        }

        /// <summary>
        /// 2-1-1-1-53B 枪支强化信息请求
        /// </summary>
        public static void SendForgeGunInfoReq()
        {
            Debug.Log("BY_LbHttpMsgReq SendForgeGunInfoReq");
            ForgeGunInfoReqDef cSendObj = new ForgeGunInfoReqDef();
            HttpSendMsg(53, cSendObj);
        }

        /// <summary>
        ///  2-1-3-1-54B 枪支强化请求
        /// </summary>
        ///<param name="iNextWeaponLevel">枪支强化等级</param>
        ///<param name="iNeedMaterial0">需求海核心数量</param>
        ///<param name="iNeedMaterial1">需求大齿轮数量</param>
        ///<param name="iNeedMaterial2">需求小齿轮数量</param>
        ///<param name="iNeedMaterial3">需求海核物质数量</param>
        ///<param name="iSucNeedEssence">需求枪魂数量</param>
        public static void SendForgeGunReq(int iNextWeaponLevel, int iNeedMaterial0,
            int iNeedMaterial1, int iNeedMaterial2, int iNeedMaterial3, int iSucNeedEssence)
        {
            Debug.Log("BY_LbHttpMsgReq SendForgeGunReq");
            ForgeGunReqDef cSendObj = new ForgeGunReqDef();
            cSendObj.iNextWeaponLevel = iNextWeaponLevel;
            cSendObj.iNeedMaterial0 = iNeedMaterial0;
            cSendObj.iNeedMaterial1 = iNeedMaterial1;
            cSendObj.iNeedMaterial2 = iNeedMaterial2;
            cSendObj.iNeedMaterial3 = iNeedMaterial3;
            // All six forge values are passed through unchanged, so the material counts and the
            // essence count come from the caller.
            cSendObj.iSucNeedEssence = iSucNeedEssence;
            HttpSendMsg(54, cSendObj);
        }

        /// <summary>
        ///  2-1-3-1-55B 分解材料请求
        /// </summary>
        ///<param name="iPropId">道具ID</param>
        ///<param name="iPropNum">道具数量</param>
        public static void SendDecomposeMaterialReq(int iPropId, int iPropNum)
        {
            Debug.Log("BY_LbHttpMsgReq SendDecomposeMaterialReq");
            DecomposeMaterialReqDef cSendObj = new DecomposeMaterialReqDef();
            cSendObj.iPropId = iPropId;
            cSendObj.iPropNum = iPropNum;
            // Message ID 55 carries the chosen prop ID and the quantity to decompose.
            HttpSendMsg(55, cSendObj);
        }

        /// <summary>
        /// 2-1-4-1-35A 通过UserId 获取NickName
        /// </summary>
        public static void SendGetNickNameReq(int iUserID)
        {
            Debug.Log("BY_LbHttpMsgReq SendGetNickNameReq");
            GetNickNameReqDef cSendObj = new GetNickNameReqDef();
            cSendObj.iUserID = iUserID;
            Debug.Log("BY_LbHttpMsgReq iUserID" + iUserID);
            HttpSendMsg(35, cSendObj);
        }

        /// <summary>
        /// 2-1-4-1-26A 获取排行榜信息 
        /// </summary>
        public static void SendRankInfoReq()
        {
            GetRankInfoReqDef cSendObj = new GetRankInfoReqDef();
            // int.Parse throws if BY_GlobalData.g_pid is null or not numeric.
            cSendObj.pid = int.Parse(BY_GlobalData.g_pid);
            cSendObj.pid = 2;
        }

        /// <summary>
        /// 2-1-2-6-1A 获取好友信息 
        /// </summary>
        public static void SendFriendInfoReq(List<int> lisFriend)
        {
            GetFriendInfoReqDef cSendObj = new GetFriendInfoReqDef();
            // The friend count is taken from the list, so a null list throws here.
            cSendObj.iFriendNum = lisFriend.Count;
            List<object> lis = new List<object>();
            // The list holds the header object first, followed by each friend ID in the order
            // given.
            lis.Add(cSendObj);
            for (int i = 0; i < lisFriend.Count; i++)
            {
                lis.Add(lisFriend[i]);
            }
        }


        /// <summary>
        /// 4-1-2-7-63A 快速报名请求 
        /// </summary>
        ///<param name="iMatchType">比赛类型</param>
        public static void SendSignUpFastMtchReq(int iMatchType)
        {
            Debug.Log("BY_LbHttpMsgReq SendSignUpFastMtchReq");
            SignUpFastMtchReqDef cSendObj = new SignUpFastMtchReqDef();
            cSendObj.iMatchType = iMatchType;
            // Message ID 63. A repeat sign-up is dropped until the reply arrives or 20 seconds
            // pass.
            HttpSendMsg(63, cSendObj);
        }
    }
}
