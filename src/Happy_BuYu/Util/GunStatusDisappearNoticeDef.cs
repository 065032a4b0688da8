using System.Runtime.InteropServices;

namespace Happy_BuYu.Util
{
    /// <summary>
    /// Child-port gun status end (GUN_STATUS_DISAPPEAR_NOTICE 33).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class GunStatusDisappearNoticeDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public byte cRemoveGunStatus;
    }
}
