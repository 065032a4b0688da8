using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port login reply (2); cFishNumDataLen & 0x3F UdpFishInTollGateDef records follow, and its
    /// upper 10 bits hold the whole message length.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UdpLoginResDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cResutAndTGID; // result in bits 0-1, level id above
        public ushort cTGSwatchAndLineup;
        public int iTGNowFrameIndex;
        public ushort cFishNumDataLen;
    }
}
