using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 喇叭发言返回 (SocketMsgType.MESSAGE_USER_STICK); iResult is an ENUM_CLIENT_USER_STICK_RESULT.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ClientUserStickResDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public int iResult;
    }
}
