using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port bet unlock reply (NEXT_BET_SCORE_RES 44).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class NextUnlockBetRes
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public sbyte cResult;
        public ushort usCurBetValue;
        public ushort usCurBetRedGemNum;
        public uint uiCurBetAwardGold;
        public ushort usNextBetValue;
        public uint uiNextBetRedGemNum;
        public uint uiNextBetAwardGold;
    }
}
