using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port fish types scaled by the player count (104); usFishTypeNum
    /// InfulenceFishDataInfo records follow.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class PlayerNumInfluenceFishType
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public ushort usFishTypeNum;
    }
}
