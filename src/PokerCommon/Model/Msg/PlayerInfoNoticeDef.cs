using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// 玩家信息通知 (0xD0); cPlayerNum PlayerInfoResExtraDef records follow.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class PlayerInfoNoticeDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public byte cPlayerNum;
    }
}
