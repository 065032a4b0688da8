using System.Collections.Generic;
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;
using PokerUtil;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// The gift records shown on the gift tab of UI_MGMessage: what the player gave and was given.
    /// They are asked for when the tab is first opened (PokerEProtocol.MSG_DELETE).
    /// </summary>
    public class GiveMsg
    {
        private const string TAG = "GiveMsg ";

        public class GiveMessage
        {
            public string sendName = string.Empty;
            public string sendHeadUrl = string.Empty;
            public string receiveName = string.Empty;
            public string receiveHeadUrl = string.Empty;
            /// <summary> Text key of the gift's name </summary>
            public string itemName = string.Empty;
            public int itemCount;
            /// <summary> Java time (ms) </summary>
            public long time;
        }

        public static List<GiveMessage> giveList = new List<GiveMessage>();
        /// <summary> Sender user id of each entry of giveList </summary>
        public static List<int> giveIdList = new List<int>();

        public static void SendMsg()
        {
            CPrint.printString(TAG + "SendMsg()");
            MsgSend_GetGive msg = new MsgSend_GetGive();
            BY_LbHttpMsgReq.HttpSendMsg((byte)PokerEProtocol.MSG_DELETE, msg);
        }

        /// <summary>
        /// Replaces the records with those of the reply.
        /// </summary>
        public static void HandleInfoRes(byte[] pMsg)
        {
            if (pMsg == null || pMsg.Length <= 0)
            {
                return;
            }
            int pos = 0;
            MsgResult_List result = XConvert.ToObject<MsgResult_List>(pMsg, ref pos);
            CPrint.printString(TAG + "HandleInfoRes() result=" + result.iResult + ",count=" + result.iCount);
            if (result.iResult != 0)
            {
                return;
            }
            giveList.Clear();
            giveIdList.Clear();
            for (int i = 0; i < result.iCount; i++)
            {
                GiveInfo info = XConvert.ToObject<GiveInfo>(pMsg, ref pos);
                GiveMessage give = new GiveMessage();
                give.sendName = info.sendName;
                give.sendHeadUrl = info.sendHeadUrl;
                give.receiveName = info.receiveName;
                give.receiveHeadUrl = info.receiveHeadUrl;
                give.itemName = info.itemName;
                give.itemCount = info.itemCount;
                give.time = info.time;
                giveList.Add(give);
                giveIdList.Add(info.sendUserID);
            }
            if (UI_MGMessage.self != null && UI_MGMessage.self.gameObject.activeSelf)
            {
                UI_MGMessage.self.MsgResult();
            }
        }

        public static void Clear()
        {
            giveList.Clear();
            giveIdList.Clear();
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MsgSend_GetGive
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MsgResult_List
        {
            public int iResult;
            public int iCount;
        }

        /// <summary>
        /// One gift record of the reply; iCount of them follow the header.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class GiveInfo
        {
            public int sendUserID;
            [MyAttribute(64)]
            public string sendName;
            [MyAttribute(256)]
            public string sendHeadUrl;
            [MyAttribute(64)]
            public string receiveName;
            [MyAttribute(256)]
            public string receiveHeadUrl;
            [MyAttribute(32)]
            public string itemName;
            public int itemCount;
            public long time;
        }
    }
}
