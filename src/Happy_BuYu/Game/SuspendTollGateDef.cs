using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port level pause (71): cPause 1 pauses, 0 resumes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class SuspendTollGateDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPause;
    }
}
