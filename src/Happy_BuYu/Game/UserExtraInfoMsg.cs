using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Extra account data of the player (BY_GameMsgType.USER_EXTRA_INFO_RES).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UserExtraInfoMsg
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public int iPokerMoney;
    }
}
