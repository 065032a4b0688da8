/*
 * Purchase request: after the lobby head come the shop type, goods id, current prop count, money
 * type and current count, in that order.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-2-1-1-11A 购买商品请求 (HTTP 12)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class BuyGoodsReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iShopType;
        public int iBuyGoodsId;
        public int iCurrentPropNum;
        public int iMoneyType;
        public int iCurrentNum;
    }
}
