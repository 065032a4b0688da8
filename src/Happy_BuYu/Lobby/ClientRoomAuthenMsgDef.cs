/*
 * Room-server authentication message: the socket message head, then the user id and a nickname
 * held to 64 by MyAttribute, laid out in declared order.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 房间列表服务器验证 (SocketMsgType.MESSAGE_ROOM_AUTH)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ClientRoomAuthenMsgDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public int iUserID;
        [MyAttribute(64)]
        public string szNickName;
    }
}
