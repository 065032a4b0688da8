/*
 * Device activation request made only of the lobby message head; no other fields are sent.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-1-1-1B 设备激活请求 (HTTP 1)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ActivateReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
    }
}
