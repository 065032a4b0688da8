/*
 * Quick-signup reply that declares only a result code, with no message head.
 */
using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 4-1-2-7-63B 快速报名返回 (PokerEProtocol.FISH_SPEED_MATCH)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class SignUpFastMtchResDef
    {
        public int iResult;
    }
}
