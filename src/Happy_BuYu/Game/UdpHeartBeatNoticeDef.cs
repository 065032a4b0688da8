using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port heartbeat with the server frame index (3).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UdpHeartBeatNoticeDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public int iFrameInServer;
    }
}
