/*
 * Sequential reply to claiming the login reward: a result code, then the gold received.
 */
using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 2-1-3-1-36B 领取登陆奖励返回 (PokerEProtocol.DAILY_GET)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class DailyGetResDef
    {
        public int iResult;
        public int iReceiveGoldMoney;           // 领取的金币
    }
}
