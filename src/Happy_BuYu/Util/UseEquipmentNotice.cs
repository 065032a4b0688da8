using System.Runtime.InteropServices;

namespace Happy_BuYu.Util
{
    /// <summary>
    /// Child-port equipped guns of a player (USE_EQUIPMENT_NOTICE 11); usEquipmentNum UserWeapon
    /// records follow.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UseEquipmentNotice
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public uint iUserID;
        public ushort usEquipmentNum;
    }
}
