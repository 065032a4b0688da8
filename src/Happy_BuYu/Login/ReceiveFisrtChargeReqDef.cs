/*
 * First-charge gift claim holding only the lobby message head, with no other fields.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-1-1-46B 领取首充特惠礼包请求 (HTTP 46)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ReceiveFisrtChargeReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
    }
}
