using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port shot (SHOT_REQ 5): sent when a gun fires and echoed to every seat.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UdpShotReqDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public byte cShotID;
        public short sAngleValue;
        public byte cShotLevel;
        public byte cPenetrateNum;
        public ushort usBetValue;
        public ushort usShotBodyType;
        public byte cVirtualPos;
    }
}
