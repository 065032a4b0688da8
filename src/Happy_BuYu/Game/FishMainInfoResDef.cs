using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Fish main message (BY_GameMsgType.MAIN_FISH_MAIN); the body of the sub-message named by
    /// cChildTypeMsg follows.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FishMainInfoResDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public byte cChildTypeMsg;
    }
}
