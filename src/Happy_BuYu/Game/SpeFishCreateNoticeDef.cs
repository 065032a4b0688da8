using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port special fish or fish group spawn (21).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class SpeFishCreateNoticeDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public uint iMainID;
        public ushort sFishType;
        public byte cIfGroupFish;
        public int iMultiFishFlag;
        public int iCreateFrame;
        public uint iTrackOrScript;
        public byte cFishLifeTime; // bit 7: limited life
        public byte cCycle;
    }
}
