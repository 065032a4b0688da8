using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// One player's record, inside the login response and repeated after a player info notice.
    /// Multi-byte integers are in network byte order; BaseGameLogic swaps them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class PlayerInfoResExtraDef
    {
        public int iUserID;
        [MyAttribute(32)]
        public string szNickName;
        public byte cVipType;
        public byte cIconNum;
        public byte cTableNum;
        public byte cTableNumExtra;
        public byte cSeeTableNumExtra;
        public byte cIfReady;
        public byte cLoginType;
        public int iAreaID;
        [MyAttribute(32)]
        public string szAreaName;
        public int iAmount;
        public int iMoney;
        public int iWinNum;
        public int iLostNum;
        public int iIntegral;
        public int iExpTime;
        public int iBuffA0;
        public int iBuffA1;
        public int iBuffA2;
        public int iBuffB0;
        public int iBuffB1;
        public int iBuffB2;
        public int iChitMoney;
    }
}
