using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port fish status start (55); iExtraData packs type, stop, slow, fast and immunity.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FishStatusAppearNoticeDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public uint iMainID;
        public byte cSubID;
        public byte cContinuedTime; // bit 7: minutes
        public uint iExtraData;
    }
}
