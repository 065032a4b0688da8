/*
 * Runs the client side of the message server connection: registration, chat, shouted notices and
 * chat history. When the socket reports a link, it sends the user id and token. A registration
 * reply with result 0 sets the static m_bAuthenSucess flag, copies the chat limits into static
 * fields and, if no chat is held yet, asks for the stored chat records. Live chat, shout notices
 * and history records all end up in MessageMsg. UpdateFiftyMs does nothing until the flag is set;
 * after that it sends keep-alives and now and then replays a running-light notice.
 */
using Happy_BuYu.GlobalVO;
using PokerCommon.BaseBusiness;
using PokerCommon.MsgIntercept.Interface;
using PokerCommon.Net.Interface;
using PokerCommon.Util;
using PokerUtil;
using System;
using UnityEngine;

namespace Happy_BuYu.Lobby
{
    class BY_LbMessageCommand : IGameLogicCommand
    {
        private const string TAG = "BY_LbMessageCommand ";
        /// <summary>
        /// These limits are static so other lobby code can read the mute state and chat limits from
        /// the last successful registration reply.
        /// </summary>
        public static bool m_bifMute = false;
        public static int m_biChatVip;//聊天发言的VIP等级需求
        public static int m_biChatCD;//周期内发言次数
        public static int m_biShoutVip;//使用喇叭发言的VIP等级需求
        public static int m_biShoutPrice;//使用喇叭发言的银币价格
        /// <summary>
        /// Static and shared across instances. It gates both the keep-alive timer and the
        /// running-light timer in UpdateFiftyMs.
        /// </summary>
        public static bool m_bAuthenSucess = false;
        /// <summary>
        /// Times here are whole seconds, because ticks are 100 ns and dividing by 10,000,000 gives
        /// seconds. Starting at construction time delays the first running-light replay by about
        /// three minutes.
        /// </summary>
        private long m_lastBullTime = DateTime.UtcNow.Ticks / 10000000;
        public static long m_lastSendTime = 0;

        public void HandleInsideMsg(string strMsgType, object msgContent)
        {
            switch (strMsgType)
            {
                case SocketDispatcher.MESSAGE_SOCKET_LINK_SUCCESS:
                    CPrint.printString("BY_LbMessageCommand MESSAGE_SOCKET_LINK_SUCCESS");
                    SendClientUserRegMsg();
                    break;
                case SocketDispatcher.MESSAGE_SOCKET_LINK_FAILED:
                case SocketDispatcher.MESSAGE_SOCKET_ERROR:
                    // Both failure types expect msgContent to be a SocketDetailInfo. The error is
                    // only logged; this handler does not retry.
                    CPrint.printError(TAG + (msgContent as SocketDetailInfo).errorContent);
                    GameLog.Log_Net(TAG + (msgContent as SocketDetailInfo).errorContent);
                    break;
            }
        }

        public void HandleNetMsg(int iMsgType, Byte[] pMsg, int iLen, string strSocketDispatcherKey)
        {
            switch (iMsgType)
            {
                case SocketMsgType.MESSAGE_USER_REG:
                    HandleClientUserRegRes(pMsg);
                    break;

                case SocketMsgType.MESSAGE_USER_CHAT:
                    HandleClientUserChatRes(pMsg);
                    break;

                case SocketMsgType.MESSAGE_USER_STICK:
                    HandleClientUserStickRes(pMsg);
                    break;

                case SocketMsgType.MESSAGE_USER_STICK_NOTICE:
                    HandleClientUserStickNotice(pMsg);
                    break;
                case SocketMsgType.MESSAGE_GET_CHAT_RECORDS:
                    HandleGetChatRecordsMsg(pMsg);
                    break;
            }
        }
        private void HandleClientUserRegRes(byte[] pMsg)
        {
            ClientUserRegResDef clientUserReg = XConvert.ToObject<ClientUserRegResDef>(pMsg);
            CPrint.printString("BY_LbMessageCommand MESSAGE_USER_REG,msg.iResult:" + clientUserReg.iResult);
            // Only result 0 is acted on. Any other result leaves every flag and limit unchanged
            // and only logs the result code.
            if (clientUserReg.iResult == 0)
            {
                m_bAuthenSucess = true;
                m_bifMute = (clientUserReg.ifMute > 0);
                m_biChatVip = clientUserReg.iChatVip;
                m_biChatCD = clientUserReg.iChatCD;
                m_biShoutVip = clientUserReg.iShoutVip;
                m_biShoutPrice = clientUserReg.iShoutPrice;
                // History is requested only when the chat list is empty. A later successful
                // registration therefore does not request the records again while messages are
                // held.
                if (MessageMsg.chatList.Count == 0)
                {
                    GetChatRecordsMsgDef getChatRecordsMsg = new GetChatRecordsMsgDef();
                    DispatcherUtil.SendMsg(SocketMsgType.MESSAGE_GET_CHAT_RECORDS, getChatRecordsMsg, BY_LBGlobalParam.m_strMessageListKey);
                }
            }
        }
        private void HandleClientUserChatRes(byte[] pMsg)
        { 
            ClientUserChatMsgDef clientUserChatMsg = XConvert.ToObject<ClientUserChatMsgDef>(pMsg);
            CPrint.printString("BY_LbMessageCommand MESSAGE_USER_CHAT,msg.iUserID:" + clientUserChatMsg.iUserID);
            // Live chat goes into the same store as history records, through AddCMsg.
            MessageMsg.AddCMsg(clientUserChatMsg);
        }
        private void HandleClientUserStickRes(byte[] pMsg)
        {
            ClientUserStickResDef clientUserStickMsg = XConvert.ToObject<ClientUserStickResDef>(pMsg);
            CPrint.printString("BY_LbMessageCommand MESSAGE_USER_STICK,msg.iResult:" + clientUserStickMsg.iResult);
            switch (clientUserStickMsg.iResult)
            { 
                case ENUM_CLIENT_USER_STICK_RESULT.SUCCESS:
                    BY_LbPlayerNode my = GDUtil.myPlay as BY_LbPlayerNode;
                    // On success the shout price from the registration reply is deducted on the
                    // client, by passing a negative amount with type 1 to AddMoneyOrPropEtc. The
                    // other results only show an alert and charge nothing.
                    my.AddMoneyOrPropEtc(1, -BY_LbMessageCommand.m_biShoutPrice, true);
                    break;
                case ENUM_CLIENT_USER_STICK_RESULT.MONEY_NOT_FULL:
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_018"), null, null, true);
                    break;
                case ENUM_CLIENT_USER_STICK_RESULT.FREQ_NOT_FULL:
                    BY_AlertPanel.m_instance.Display("Message too many", null, null, true);
                    break;
                default:
                    BY_AlertPanel.m_instance.Display("System Error[" + clientUserStickMsg.iResult + "]", null, null, true);
                    break;
            }
        }
        private void HandleClientUserStickNotice(byte[] pMsg)
        {
            ClientUserStickNoticeDef clientUserStickNoticeMsg = XConvert.ToObject<ClientUserStickNoticeDef>(pMsg);
            CPrint.printString("BY_LbMessageCommand MESSAGE_USER_STICK_NOTICE,iUserID:" + clientUserStickNoticeMsg.iUserID);
            CPrint.printString("BY_LbMessageCommand MESSAGE_USER_STICK_NOTICE,szNickName:" + clientUserStickNoticeMsg.szNickName);
            CPrint.printString("BY_LbMessageCommand MESSAGE_USER_STICK_NOTICE,szHeadIconUrl:" + clientUserStickNoticeMsg.szHeadIconUrl);
            CPrint.printString("BY_LbMessageCommand MESSAGE_USER_STICK_NOTICE,szContent:" + clientUserStickNoticeMsg.szContent);
            // Shout notices go to the separate AddSMsg store, not to the chat list.
            MessageMsg.AddSMsg(clientUserStickNoticeMsg);
        }
        private void HandleGetChatRecordsMsg(byte[] pMsg)
        {
            int offset = 0;
            // The reply is a header followed by iNum packed records. Each read moves offset past
            // the object just read, so the records must be parsed in order from the same buffer.
            GetChatRecordsMsgDef getChatRecordsMsg = XConvert.ToObject<GetChatRecordsMsgDef>(pMsg, ref offset);
            for (int i = 0; i < getChatRecordsMsg.iNum; i++)
            {
                ChatRecordsDef chatRecordsMsg = XConvert.ToObject<ChatRecordsDef>(pMsg, ref offset);
                // Only the VIP level, content, nickname and user id are copied. History entries
                // therefore reach AddCMsg as partly filled chat messages.
                ClientUserChatMsgDef chatMsg = new ClientUserChatMsgDef();
                chatMsg.iVipLev = chatRecordsMsg.iVipLev;
                chatMsg.szContent = chatRecordsMsg.cContent;
                chatMsg.szNickName =chatRecordsMsg.cNickName;
                chatMsg.iUserID = chatRecordsMsg.iUserID;
                MessageMsg.AddCMsg(chatMsg);
            }
        }

        private void SendClientUserRegMsg()
        {
            ClientUserRegMsgDef clientUserRegMsg = new ClientUserRegMsgDef();
            clientUserRegMsg.iUserID = BY_GlobalData.m_iUserId;
            clientUserRegMsg.szUserToken = BY_GlobalData.m_szUserToken;

            // Sent on the message-server dispatcher, which m_strMessageListKey selects.
            DispatcherUtil.SendMsg(SocketMsgType.MESSAGE_USER_REG, clientUserRegMsg, BY_LBGlobalParam.m_strMessageListKey);
        }

        public static void CheckMessageServer()
        {
            // Reconnects only when the message dispatcher reports no connection. ChangeConnect is
            // given the same address and port twice.
            if (!DispatcherUtil.GetDispatcher(BY_LBGlobalParam.m_strMessageListKey).IsConnect())
            {
                DispatcherUtil.GetDispatcher(BY_LBGlobalParam.m_strMessageListKey).ChangeConnect(
                BY_CenterServerManage.m_szMessageServerIP,
                (uint)BY_CenterServerManage.m_iMessageServerPort,
                BY_CenterServerManage.m_szMessageServerIP,
                (uint)BY_CenterServerManage.m_iMessageServerPort);
            }
        }
      
        /// <summary>
        /// Starts at 0, so the first keep-alive goes out on the first tick after registration
        /// succeeds.
        /// </summary>
        private long m_lastKeepTime;
        public void UpdateFiftyMs()
        {
            long curTime = DateTime.UtcNow.Ticks / 10000000;
            // Sends a keep-alive about every 31 seconds. Because times are whole seconds, a
            // keep-alive sent at 100 is followed by the next one when curTime reaches 131.
            if (m_bAuthenSucess && curTime - m_lastKeepTime > 30)
            {
                PokerCommon.BaseBusiness.BaseSendMsg.SendKeepAlive(BY_LBGlobalParam.m_strMessageListKey);
                m_lastKeepTime = curTime;
            }
            // After more than 180 seconds, and only while the message panel exists and is active,
            // the first running-light entry whose type is MATCH_NOTICE_TODAY is shown. The timer
            // resets even when no entry matches.
            if (m_bAuthenSucess && curTime - m_lastBullTime > 60 * 3 && UI_MGMessage.self && UI_MGMessage.self.gameObject.activeSelf)
            {
                m_lastBullTime = curTime;
                for (int i = 0; i < UI_RunningPackLlight.runningPackLlightTypeArr.Count; i++)
                {
                    if (UI_RunningPackLlight.runningPackLlightTypeArr[i] == (int)BY_LBGlobalParam.LbMatchState.MATCH_NOTICE_TODAY)
                    {
                        MessageMsg.ShowRunningPackLight(UI_RunningPackLlight.runningPackLlightInfoArr[i], UI_RunningPackLlight.runningPackLlightContentArr[i]);
                        break;
                    }
                }
            }

        }
    }
}
