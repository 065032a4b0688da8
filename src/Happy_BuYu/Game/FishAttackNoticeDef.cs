using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port fish attack (31).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FishAttackNoticeDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cAttackPos; // seat in bits 0-3, bit 4: tracking
        public byte cShotID;
        public byte cShotType;
        public uint iFishInfo;
    }
}
