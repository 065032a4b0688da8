using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port bet change (96), request and reply (CHANGE_BET_RES).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ChangeBetReq
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public uint cBetValue;
    }
}
