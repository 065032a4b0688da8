using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// 中心服务器返回的游戏服务器数量 (0xF0); iSeverNum SeverInfoDef entries follow.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MiddleSeverNumResDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public int iSeverNum;
    }
}
