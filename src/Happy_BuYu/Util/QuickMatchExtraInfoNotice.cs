using System.Runtime.InteropServices;

namespace Happy_BuYu.Util
{
    /// <summary>
    /// Child-port fast-match counters of a player (QUICK_MATCH_EXTRA_INFO_NOTICE 14).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class QuickMatchExtraInfoNotice
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public ushort usQuickMatchShotNum;
        public uint uiQuickMatchPoint;
    }
}
