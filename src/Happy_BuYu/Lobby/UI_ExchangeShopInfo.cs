using System.Collections.Generic;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Exchange shop records panel (154). Nothing in the client asks for the records
    /// (PokerEProtocol.FISH_EXCHANGE_SHOP_INFO) or opens the panel; entering the fish scene drops
    /// the cached list.
    /// </summary>
    public class UI_ExchangeShopInfo : BY_BasePanel
    {
        private const string TAG = "UI_ExchangeShopInfo ";

        public static UI_ExchangeShopInfo self = null;

        public static List<SysExchangeAttribute> infoList;

        public override void Awake()
        {
            self = this;
            base.Awake();
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }

        public static void HandleInfoRes(byte[] pMsg)
        {
            CPrint.printString(TAG + "HandleInfoRes() len=" + (pMsg == null ? 0 : pMsg.Length));
        }
    }
}
