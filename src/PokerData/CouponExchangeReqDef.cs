using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace PokerData
{
    /// <summary>
    /// 点券兑换 (CMDDef.UDP_COUPON_EXCHANGE_RESP): coupons for one shop entry (gold, diamonds, month card).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class CouponExchangeReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iPayId;                      // ConfInfo_Money.id
    }
}
