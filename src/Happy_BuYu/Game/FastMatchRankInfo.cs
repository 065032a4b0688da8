using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port fast-match ranking notice (16), shown by UI_FastMatchRanking.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FastMatchRankInfo
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cRank;    // the player's rank among the match's players, from 1
        public uint uiPoint;  // its match points
    }
}
