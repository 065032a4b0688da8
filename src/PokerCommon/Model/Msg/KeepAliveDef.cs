/*
 * Link keep-alive message; the one-byte string gives the body a fixed one-byte payload after the
 * header.
 */
using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// 链路维护
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class KeepAliveDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        [MyAttribute(1)]
        public string szEmpty;
    }
}
