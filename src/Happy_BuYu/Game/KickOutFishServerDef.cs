using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port kick of a player (26).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class KickOutFishServerDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public byte cType;
    }
}
