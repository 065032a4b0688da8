using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port layout of the game server (BY_GameMsgType.DETAIL_INFO_BUYU_RES).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ServerUdpInfoRes
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public int iMaxTableForOnePort;
        public uint iClientKickLimit;
    }
}
