using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port paid shout (9), request and reply.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ShoutReq
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public byte cResult; // 1: not enough gems, other non-zero: muted
    }
}
