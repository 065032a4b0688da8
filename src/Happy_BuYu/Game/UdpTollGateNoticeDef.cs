using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port level change (8).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UdpTollGateNoticeDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cShowEffect; // effect in bits 0-1, level id above
        public ushort cTGSwatchAndLineup;
    }
}
