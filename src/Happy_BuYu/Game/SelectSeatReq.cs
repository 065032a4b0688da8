using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port seat choice (98), request and reply (SELECT_SEAT_RES).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class SelectSeatReq
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public sbyte cSelectSeat;
        public sbyte cCostMoney; // -1 in the reply: refused
    }
}
