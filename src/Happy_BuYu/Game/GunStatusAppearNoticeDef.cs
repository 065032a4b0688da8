using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port gun status notice (GUN_STATUS_APPEAR_NOTICE 34); iExtraData packs seat, status and
    /// effects (see BY_GameUdpGunCommand).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class GunStatusAppearNoticeDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public uint iExtraData;
        public short sExtraDataB;
        public byte cContinuedTime;
    }
}
