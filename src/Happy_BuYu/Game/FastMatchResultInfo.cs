using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port fast-match final result (20), shown by UI_FastMatchResult.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FastMatchResultInfo
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cRank;    // the player's final rank, from 1
        public uint uiPoint;  // its match points
        public int iAwardID;  // the rank's prize: its goods id (BY_PropManage) and count, 0 for none
        public int iAwardNum;
    }
}
