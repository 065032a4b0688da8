using System.Runtime.InteropServices;

namespace Happy_BuYu.Util
{
    /// <summary>
    /// Child-port seat details of a player (PLAYER_EXTRA_INFO_NOTICE 10).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class PlayerExtraInfoNoticeDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public uint iUserID;
        public byte cOnlineGiftValue;
        public uint iGoldNum;
        public byte cCurExpLevel;
        public uint iCurExpValue;
        public uint cBetValue;
        public byte cDisplayPos;
        public ushort sGunSeatPropId;
        public byte cVipType;
        public byte cBlueDiamondLevel; // type << 5 | level
        public ushort usMatchPoint;
        public int m_iCurMaxBetValue;
        [MyAttribute(256)]
        public string headIconUrl;
    }
}
