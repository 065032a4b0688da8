/*
 * Notice that a player is ready, carrying the header and a single cTableNumExtra byte.
 */
using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// 玩家准备通知
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ReadyNoticeDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public byte cTableNumExtra;
    }
}
