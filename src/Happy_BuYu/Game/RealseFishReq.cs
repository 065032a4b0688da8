using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port thrown prop use (99), request and reply (USE_PROP_RES).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class RealseFishReq
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public byte cUseType;
        public byte cErrorType;
        public ushort usUseID;
        public byte cThrowPoint; // 1-based throw point
    }
}
