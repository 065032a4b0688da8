using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 2-1-2-5-51B 兑换充值码返回 (PokerEProtocol.FISH_EXCHANGE_CODE); four ExchangeCodeAward
    /// records follow it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ExchangeCodeResDef
    {
        public int iResult;
    }
}
