/*
 * Reply to the phone-credit exchange, holding only a result code and no message head.
 */
using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 2-1-2-3-43B 兑换话费返回 (PokerEProtocol.EXCHANGE_AWARD)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ExchangeAwardResDef
    {
        public int iResult;
    }
}
