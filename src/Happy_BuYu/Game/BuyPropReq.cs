using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port prop purchase (100), request and reply (BUY_PROP_RES).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class BuyPropReq
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public byte cErrorType;
        public ushort usBuyPropID;
        public ushort usBuyPropNum;
        public ushort usCostMoney;
    }
}
