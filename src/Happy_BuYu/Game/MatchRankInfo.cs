using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port match ranking (56): the first three names, the upper ranks of the five prize bands
    /// and the points of the eight prize rows.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MatchRankInfo
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public ushort usCurSelfRank;
        [MyAttribute(5)]
        public ushort[] usRank;
        [MyAttribute(32)]
        public string szPlayerNameOne;
        [MyAttribute(32)]
        public string szPlayerNameTwo;
        [MyAttribute(32)]
        public string szPlayerNameThree;
        [MyAttribute(8)]
        public uint[] uiRankPoint;
        [MyAttribute(32)]
        public string szPlayerNameChampion;
        public uint uiChampionPoint;
    }
}
