/*
 * Ready request; like the keep-alive, it carries only the header and a one-byte placeholder
 * string.
 */
using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// 准备好
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ReadyReqDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        [MyAttribute(1)]
        public string szEmpty;
    }
}
