using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port relief reply (RELIEF_RES).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ReliefRes
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public byte cReliefType; // 2: gold granted
        public uint uiAddMoney;
    }
}
