using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port request to settle the player before paying (65).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ForceAccountReq
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
    }
}
