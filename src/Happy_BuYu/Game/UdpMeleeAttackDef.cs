using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port fish group attack (36).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UdpMeleeAttackDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public ushort sMainID;
        public byte cIntervalTime;
        public ushort usFishType;
        public byte cFishNum;
        public byte cChangeNum;
    }
}
