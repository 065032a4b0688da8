/*
 * Forwards bull notices from the network as internal messages and keeps the bull link alive.
 * HandleNetMsg decodes a BULL_NOTICE and re-sends it internally as BULL_MESSAGE on the game key.
 * Once the socketLinkSuccess internal message arrives, UpdateFiftyMs sends a keep-alive on the
 * bull key whenever more than 20 whole seconds have passed.
 */
using Sdk;
using System;
using System.Collections.Generic;

using PokerUtil;
using PokerCommon.MsgIntercept.Interface;
using PokerCommon.Model.Msg;
using PokerCommon.Util;

namespace PokerCommon.BaseBusiness
{
    public class BulletGameLogic : IGameLogicCommand
    {

        public const string BULL_MESSAGE = "bullMessage";
        bool m_bLinkSuccess = false;
        long m_lastKeepTime = 0;

        #region 消息处理
        public void HandleNetMsg(int bMsgType,byte[] pMsg,int iLen,string strSocketDispatcherKey)
        {
            switch (bMsgType)
            {
                case (int)RECV_MSG_TYPE.BULL_NOTICE:
                    BullNotice bullNotice = XConvert.ToObject<BullNotice>(pMsg);
                    InsideMsgUtil.SendInsideMsg(BULL_MESSAGE, bullNotice, GDUtil.globalParams.m_strKey);
                    break;
            }
        }

        public void HandleInsideMsg(string strMsgType, object msgContent)
        {
            switch (strMsgType)
            {
                case "socketLinkSuccess":
                    m_bLinkSuccess = true;
                    break;
            }
        }

        public void UpdateFiftyMs()
        {
            if (m_bLinkSuccess == true)
            {
                // Ticks divided by 10^7 gives whole seconds. Because m_lastKeepTime starts at 0,
                // the first tick after linking sends at once; after a send at second 100, the next
                // goes at second 121.
                if (DateTime.UtcNow.Ticks / 10000000L - m_lastKeepTime > 20)
                {
                    BaseSendMsg.SendKeepAlive(GDUtil.globalParams.m_strBullKey);
                    m_lastKeepTime = DateTime.UtcNow.Ticks / 10000000L;
                }
            }
        }
        #endregion

        private static Dictionary<string, int> m_dicCharWeight;

    }
}
