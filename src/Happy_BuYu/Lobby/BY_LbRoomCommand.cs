/*
 * Handles the room server connection behind the lobby's room chooser. A successful link marks the
 * command authenticated and sends a room auth with the user id and nickname. From then on,
 * UpdateFiftyMs polls table status while the chooser is shown and sends keep-alives. Table-status
 * replies unpack player counts into the global m_cRoomNums array. A check-table reply either
 * starts the game request or shows an alert.
 */
using Happy_BuYu.GlobalVO;
using PokerCommon.Util;
using PokerUtil;
using System;
using UnityEngine;

namespace Happy_BuYu.Lobby
{
    class BY_LbRoomCommand : PokerCommon.MsgIntercept.Interface.IGameLogicCommand
    {
        private const string TAG = "BY_LbRoomCommand ";
        private long m_lastCallUpdateTick = 0;
        /// <summary>
        /// Belongs to this instance, unlike the message command's static flag. It is set as soon as
        /// the link succeeds, without waiting for an auth reply.
        /// </summary>
        private bool m_bAuthenSucess = false;
        public BY_LbRoomCommand()
        {
        }

        public void HandleInsideMsg(string strMsgType, object msgContent)
        {
            switch (strMsgType)
            {
                case SocketDispatcher.MESSAGE_SOCKET_LINK_SUCCESS:
                    if (CPrint.isPrint)
                        Debug.Log("BY_LbRoomCommand ROOM_SOCKET_LINK_SUCCESS");
                    m_bAuthenSucess = true;
                    ClientRoomAuthenMsgDef clientroomauthenmsg = new ClientRoomAuthenMsgDef();
                    BY_LbPlayerNode roomHero = (PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode);
                    clientroomauthenmsg.iUserID = BY_GlobalData.m_iUserId;
                    clientroomauthenmsg.szNickName = roomHero.m_szNickName;
                    PokerCommon.Util.DispatcherUtil.SendMsg(SocketMsgType.MESSAGE_ROOM_AUTH, clientroomauthenmsg, BY_LBGlobalParam.m_strRoomListKey);
                    
                    break;
                case SocketDispatcher.MESSAGE_SOCKET_LINK_FAILED:
                case SocketDispatcher.MESSAGE_SOCKET_ERROR:
                    string strLog = TAG + (msgContent as PokerCommon.Net.Interface.SocketDetailInfo).errorContent;
                    if (CPrint.isPrint)
                        Debug.LogError(strLog);
                    GameLog.Log_Net(strLog);
                    // A link failure here also shows alert_025 to the player, whereas the message
                    // command only logs.
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_025"), null, null, false);
                    break;
            }
        }

        public void HandleNetMsg(int iMsgType, Byte[] pMsg, int iLen, string strSocketDispatcherKey)
        {
            switch (iMsgType)
            {
                case SocketMsgType.MESSAGE_ROOM_TABLESTATUS:
                    HandleClientRoomTableRes(pMsg);
                    break;

                case SocketMsgType.MESSAGE_ROOM_CHECK_TABLESTATUS:
                    HandleClientRoomCheckTableRes(pMsg);
                    break;
            }
        }
        private long m_lastKeepTime;
        public void UpdateFiftyMs()
        {

            long curTime = System.DateTime.UtcNow.Ticks / 10000000;
            // Expects GDUtil.myPlay to be a BY_LbPlayerNode. Its m_bShowChooseRoom decides whether
            // table polling runs.
            BY_LbPlayerNode roomHero = (PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode);

            // m_lastCallUpdateTick is a due time in seconds. A request pushes it 10 s ahead, and a
            // reply pulls it back to 3 s after the reply. With a request at 100 and no reply, the
            // next request goes at 111. With a reply at 100, the next goes at 104.
            if (m_bAuthenSucess && roomHero.m_bShowChooseRoom && m_lastCallUpdateTick < curTime)
            {
                m_lastCallUpdateTick = curTime + 10;
                RefreshRoomDetails();
            }
            if (m_bAuthenSucess && curTime - m_lastKeepTime > 30)
            {
                PokerCommon.BaseBusiness.BaseSendMsg.SendKeepAlive(BY_LBGlobalParam.m_strRoomListKey);
                m_lastKeepTime = curTime;
            }
        }

        /**
         * 刷新房间详细属性
         */
        private void RefreshRoomDetails()
        {
            ClientRoomTableMsgDef clientRoomTableMsg = new ClientRoomTableMsgDef();
            PokerCommon.Util.DispatcherUtil.SendMsg(SocketMsgType.MESSAGE_ROOM_TABLESTATUS, clientRoomTableMsg, BY_LBGlobalParam.m_strRoomListKey);

        }

        private void HandleClientRoomTableRes(Byte[] pMsg)
        {
           
            BY_LBGlobalParam roomGlobalData = (PokerCommon.Util.GDUtil.globalParams as BY_LBGlobalParam);
            ClientRoomTableRes clientRoomTableRes = XConvert.ToObject<ClientRoomTableRes>(pMsg);
            long curTime = System.DateTime.UtcNow.Ticks / 10000000;
            this.m_lastCallUpdateTick = curTime + 3;// 刷新房间后3s中内不在刷新
            sbyte _cTablePlayer;
            int i = 0;
            // Each byte carries two tables, low nibble first, then high nibble. For example, byte
            // 0x32 gives 2 players for table i and 3 for table i+1.
            for (int count = 0; count < 32; count++)
            {
                _cTablePlayer = clientRoomTableRes.cTablePlayer[count];
                // Checked before each write, so no more than m_iRoomDetailTables counts are
                // stored. With the cap at 50, bytes 0 to 24 fill indexes 0 to 49, and the loop
                // stops at byte 25 even though 32 bytes could hold 64 counts.
                if (i >= BY_LBGlobalParam.m_iRoomDetailTables)
                {
                    break;
                }
                roomGlobalData.m_cRoomNums[i] = (sbyte)(_cTablePlayer & 0x0F);
                i++;

                if (i >= BY_LBGlobalParam.m_iRoomDetailTables)
                {
                    break;
                }
                roomGlobalData.m_cRoomNums[i] = (sbyte)(_cTablePlayer >> 4);
                i++;
            }
        }

        private void HandleClientRoomCheckTableRes(Byte[] pMsg)
        {
            if (CPrint.isPrint)
                Debug.Log(TAG + "HandleClientRoomCheckTableRes 0XC2");
            ClientRoomCheckTableResDef checkTableResDef = XConvert.ToObject<ClientRoomCheckTableResDef>(pMsg);
            // With fewer than 4 players at the checked table, the room type is set and the
            // game-start request goes through BY_LbHttpMsgReq. Otherwise alert_029 is shown and
            // nothing is sent.
            if (checkTableResDef.iPlayerCount < 4)
            {
                BY_GlobalData.m_serverRoomType = BY_GlobalData.SERVER_ROOM_TYPE.ROOM_ZHONGJI_CHOOSE;
                BY_LbHttpMsgReq.SendGameStartReq();
            }
            else
            {
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_029"), null, null, true);
            }
        }
    }
}
