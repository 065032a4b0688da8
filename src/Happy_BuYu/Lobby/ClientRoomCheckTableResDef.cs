/*
 * Reply to a table check: a message head followed by a player count, laid out in declaration
 * order.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 检查桌子返回
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ClientRoomCheckTableResDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public int iPlayerCount;
    }
}
