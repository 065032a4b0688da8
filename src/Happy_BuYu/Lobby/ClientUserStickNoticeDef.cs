using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Pinned broadcast of a player (41 on the game socket, MESSAGE_USER_STICK_NOTICE on the
    /// message socket).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ClientUserStickNoticeDef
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
