using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port failed shot (SHOT_FAIL_NOTICE 4).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UdpShotFailNoticeDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public byte cShotID;
        public byte cFailType; // 2: resync to iRealMoney
        public uint iRealMoney;
    }
}
