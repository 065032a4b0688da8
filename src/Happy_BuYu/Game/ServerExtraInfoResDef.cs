using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Room type of the game server (BY_Commons.FISH_MAIN_ADD_ON_RES).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ServerExtraInfoResDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public int iGameRoomType;
    }
}
