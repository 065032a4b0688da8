using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port net without a real hit (VIRTUAL_NET_NOTICE 13); coordinates are world units x 100.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class VirtualNet
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public ushort usNetX;
        public ushort usNetY;
        public ushort usNetZ;
    }
}
