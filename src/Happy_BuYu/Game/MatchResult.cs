using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port match result of a player (60).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MatchResult
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public short sGemAwardNum;
    }
}
