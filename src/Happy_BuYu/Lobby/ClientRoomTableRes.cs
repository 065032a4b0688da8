using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 房间桌子状态返回: each byte packs the player counts of two tables, low nibble first.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ClientRoomTableRes
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        [MyAttribute(32)]
        public sbyte[] cTablePlayer;
    }
}
