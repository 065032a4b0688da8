using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Fast-match sign-up count (10); eight int ids and eight 256-byte head urls follow.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class QuickMatchPlayerNumMsg
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public uint uiPlayerNum;
    }
}
