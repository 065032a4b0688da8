using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port match state change (58): 0 not started, 1 running, 2 over.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MatchStatusNotice
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cStatus;
    }
}
