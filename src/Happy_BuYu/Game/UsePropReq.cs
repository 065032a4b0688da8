using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port prop use (24), request and reply; sExtraDataA/B carry a target point x 100.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UsePropReq
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPosResult; // seat << 4 | result
        public ushort iPropID;
        public short sExtraDataA;
        public short sExtraDataB;
        public int iExtraDataC;
    }
}
