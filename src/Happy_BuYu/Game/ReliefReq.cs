using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port relief request when broke (ActionCode.ReliefReq).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ReliefReq
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
    }
}
