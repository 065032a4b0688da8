using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 2-1-1-1-2B 退出游戏返回 (PokerEProtocol.GAME_END)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class GameEndResDef
    {
        public int iResult;
    }
}
