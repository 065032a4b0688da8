using System.Runtime.InteropServices;

namespace PokerData
{
    /// <summary>
    /// 点券兑换返回: the player's amounts after the exchange.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class CouponExchangeResDef
    {
        public int iResult;                     // 0 成功
        public int iPayId;
        public int iMoneyNum;
        public int iRedGemNum;                  // 钻石
        public int coupon;
    }
}
