using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 聊天记录 (SocketMsgType.MESSAGE_GET_CHAT_RECORDS): the request is the bare header; the
    /// reply carries iNum ChatRecordsDef records after it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class GetChatRecordsMsgDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public int iNum;
    }
}
