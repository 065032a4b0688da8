using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port player-count coefficient (105); usStartFrameIndex 0 means at once.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class PlayerNumInfluenceCoefficient
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cCoefficient;
        public ushort usStartFrameIndex;
    }
}
