/*
 * Builds outgoing request structs for login, leaving a room, keep-alive, ready, sitting down and
 * network delay tests. It fills them from GDUtil.globalParams and GDUtil.myPlay and hands each to
 * DispatcherUtil.SendMsg with its SEND_MSG_TYPE code and the dispatcher key the caller passes in.
 * The key picks the connection, so the same request can go to the game link or the bull link. The
 * two test senders form a pair: the second takes the first message and sends the time elapsed
 * since it.
 */
using Sdk;
using System;
using System.Net;

using PokerCommon.Model.GlobalData;
using PokerCommon.Model.Msg;
using PokerCommon.Util;

namespace PokerCommon.BaseBusiness
{
    //消息发送工具类
    public class BaseSendMsg
    {
        private const string TAG = "BaseSendMsg ";

        /// <summary>
        /// 玩家登陆验证请求消息
        /// </summary>
        public static void SendAuthenReq(string sKey)
        {
            AuthenReqDef reqDef = new AuthenReqDef();
            reqDef.cRoomNum = (byte)GDUtil.globalParams.m_iRoomNum;
            reqDef.cLoginType = (byte)GDUtil.globalParams.m_iLoginType;
            reqDef.cNetFlag = 0;
            // The 32-bit ids go out in network (big-endian) byte order, so on a little-endian host
            // a server id of 1 becomes 0x01000000. The byte fields above are plain casts, so a
            // room number of 256 would be sent as 0.
            reqDef.iServerID = IPAddress.HostToNetworkOrder(GDUtil.globalParams.m_iServerId);
            reqDef.iUserID = IPAddress.HostToNetworkOrder(GDUtil.globalParams.m_iUserId);
            reqDef.szIP = "";
            reqDef.szUserToken = GDUtil.globalParams.m_strUserToken;
            reqDef.szVersionNum = GDUtil.globalParams.m_strVersionNum;
            reqDef.cNowVerType = (byte)GDUtil.globalParams.m_iNowVerType;
            reqDef.cBuffer = (byte)GDUtil.globalParams.m_iBuff;

            if (CPrint.isPrint)
            {
                UnityEngine.Debug.Log("BaseSendMsg 0xE1 玩家登陆验证请求，time=" + Tools.NowFormatStr());
            }
            DispatcherUtil.SendMsg((int)SEND_MSG_TYPE.AUTHEN_REQ, reqDef, sKey);
        }

        /// <summary>
        /// 玩家退出房间消息
        /// </summary>
        public static void SendEscapeReq(sbyte bType, string sKey)
        {
            EscapeReqDef escapeReq = new EscapeReqDef();
            escapeReq.cType = bType;
            DispatcherUtil.SendMsg((int)SEND_MSG_TYPE.ESCAPE_REQ, escapeReq, sKey);
        }

        /// <summary>
        /// 链路维护
        /// </summary>
        public static void SendKeepAlive(string sKey)
        {
            KeepAliveDef keepAliveReq = new KeepAliveDef();
            keepAliveReq.szEmpty = "";
            DispatcherUtil.SendMsg((int)SEND_MSG_TYPE.KEEP_ALIVE, keepAliveReq, sKey);
        }

        /// <summary>
        /// 准备好
        /// </summary>
        public static void SendReadyReq(string sKey)
        {
            ReadyReqDef escapeReq = new ReadyReqDef();
            escapeReq.szEmpty = "";
            DispatcherUtil.SendMsg((int)SEND_MSG_TYPE.READY_REQ, escapeReq, sKey);
        }

        /// <summary>
        /// 坐下
        /// </summary>
        public static void SendSitDownReq(string strKey)
        {
            // iTableNum is left unset here, unlike in the overload below.
            SitDownReqDef sitDownDef = new SitDownReqDef();
            DispatcherUtil.SendMsg((int)SEND_MSG_TYPE.SITDOWN_REQ, sitDownDef, strKey);
        }

        /// <summary>
        /// 坐下
        /// </summary>
        public static void SendSitDownReq(string strKey, int iTableNum)
        {
            SitDownReqDef sitDownDef = new SitDownReqDef();
            sitDownDef.iTableNum = iTableNum;
            if (CPrint.isPrint)
            {
                UnityEngine.Debug.Log("BaseSendMsg 发送坐下 iTableNum=" + iTableNum + "，time=" + Tools.NowFormatStr());
            }

            DispatcherUtil.SendMsg((int)SEND_MSG_TYPE.SITDOWN_REQ, sitDownDef, strKey);
        }

        /// <summary>
        /// 发送网络测试消息
        /// </summary>
        public static void SendTestNet(string strKey)
        {
            TestNetMsgDef testNet = new TestNetMsgDef();

            //第一条，请求类型为0
            testNet.cType = 0;
            DateTime dt = new DateTime();
            dt = Convert.ToDateTime("1971-01-01 08:00:00");
            // DateTime ticks are 100 ns, so dividing by 10000 gives milliseconds since the fixed
            // reference time; the uint cast keeps only the low 32 bits.
            long iDelayTimeL = (DateTime.Now.Ticks - dt.Ticks) / 10000;
            testNet.iDelayTime = (uint)iDelayTimeL;
            testNet.cTableNumExtra = (sbyte)GDUtil.myPlay.m_iTableNumExtra;
            DispatcherUtil.SendMsg((int)SEND_MSG_TYPE.TEST_NET, testNet, strKey);
        }

        //发送第二条测试消息
        public static void SendTestSecond(TestNetMsgDef firstNetMsg, string strKey)
        {
            TestNetMsgDef recondNetMsg = new TestNetMsgDef();
            DateTime dt = new DateTime();
            dt = Convert.ToDateTime("1971-01-01 08:00:00");
            long iDelayTimeL = (DateTime.Now.Ticks - dt.Ticks) / 10000;
            uint iDelayTime = (uint)iDelayTimeL;
            recondNetMsg.cType = 2;
            // uint subtraction wraps, so the elapsed time stays right even if the low 32 bits
            // rolled over between the two messages: a first value of 4294967290 and a current
            // value of 4 give 10 ms.
            recondNetMsg.iDelayTime = iDelayTime - firstNetMsg.iDelayTime;
            recondNetMsg.cTableNumExtra = (sbyte)GDUtil.myPlay.m_iTableNumExtra;
            DispatcherUtil.SendMsg((int)SEND_MSG_TYPE.TEST_NET, recondNetMsg, strKey);

        }
    }
}
