using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Props of the player (BY_Commons.ASK_USER_PROP_INFO_RES); iAllPropNum PropInfoDef records
    /// follow.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class BuYuUserPropInfoResDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public int iAllPropNum;
    }
}
