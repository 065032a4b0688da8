using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port broke report (17), request and notice to the other seats.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class BrokeReq
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
    }
}
