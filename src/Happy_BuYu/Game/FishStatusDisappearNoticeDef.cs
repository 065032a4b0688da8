using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port fish status end (54).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FishStatusDisappearNoticeDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public uint iMainID;
        public byte cSubID;
        public byte cRemoveFishSpeStatus;
    }
}
