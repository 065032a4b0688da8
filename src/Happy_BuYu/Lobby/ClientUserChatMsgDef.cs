using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// World chat line (40 on the game socket, MESSAGE_USER_CHAT on the message socket).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ClientUserChatMsgDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public int iUserID;
        [MyAttribute(32)]
        public string szNickName;
        [MyAttribute(256)]
        public string szHeadIconUrl;
        [MyAttribute(128)]
        public string szContent;
        public int iVipLev;
    }
}
