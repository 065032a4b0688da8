/*
 * Table-status check request for the room server: the socket message head followed by one int
 * table number, laid out in declared order.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 检查桌子请求 (SocketMsgType.MESSAGE_ROOM_CHECK_TABLESTATUS, 0xC2)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ClientRoomCheckTableMsgDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public int iTableNum;                   // 从0开始
    }
}
