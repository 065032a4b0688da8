using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// One dead fish, as it follows a UdpShotNetReqDef or a BombFishReq.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UdpShotDeadFishInfoDef
    {
        public uint iFishMainID;
        public byte cFishSubID;
        public ushort sFishType;
        public byte cExtraInfo; // 1 or 3: a UdpDeadFishExtraInfoDef belongs to this fish
    }
}
