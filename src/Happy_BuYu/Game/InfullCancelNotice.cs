using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port notice that a payment was cancelled (66).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class InfullCancelNotice
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
    }
}
