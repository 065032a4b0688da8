using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Second nickname and head icon of a seat (BY_GameMsgType.PLAYER_EXTRA_INFO_RES).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class PlayerExtraInfoMsg
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public byte cPos;
        [MyAttribute(32)]
        public string szNickName2;
        [MyAttribute(256)]
        public string headIconUrl;
    }
}
