/*
 * Reply to the gift present request, laid out sequentially so its bytes map onto the result code.
 */
using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 2-1-2-5-7B 礼物赠送返回 (PokerEProtocol.PRESENT_GIFT)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class PresentGiftResDef
    {
        public int iResult;
    }
}
