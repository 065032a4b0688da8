using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port match ranking request (56).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MatchReq
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
    }
}
