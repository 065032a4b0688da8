using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port request to unlock the next bet (44).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class NextUnlockBetReq
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
    }
}
