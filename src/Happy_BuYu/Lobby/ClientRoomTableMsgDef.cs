/*
 * Table-status request that carries only a message head, so everything it sends comes from
 * MsgHeadDef.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 房间桌子状态请求 (SocketMsgType.MESSAGE_ROOM_TABLESTATUS)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ClientRoomTableMsgDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
    }
}
