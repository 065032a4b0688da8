using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// 坐下请求 (BaseSendMsg sends the table number unswapped)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class SitDownReqDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public int iTableNum;
    }
}
