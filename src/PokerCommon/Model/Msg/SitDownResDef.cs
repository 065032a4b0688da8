using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// 坐下回应 (0xE9); cResult is a CR_SitdownRes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class SitDownResDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public byte cResult;
        public byte cRoomNum;
        public byte cTableNumExtra;
        public int iTableNum;
    }
}
