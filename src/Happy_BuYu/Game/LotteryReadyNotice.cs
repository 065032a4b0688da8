using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port notice that a player opened the lottery cards (48).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class LotteryReadyNotice
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
    }
}
