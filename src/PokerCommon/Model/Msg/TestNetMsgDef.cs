using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// 网络测速 (both directions): type 0 is the first leg, echoed back by the client with type 2
    /// and the measured delay.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class TestNetMsgDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public byte cType;
        public uint iDelayTime;
        public sbyte cTableNumExtra;
    }
}
