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
    }
}
