using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// One cannon or fish scene skin (prop id above 2000) the player owns, as it follows the prop
    /// and equipment replies.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class EquipmentInfoDef
    {
        public int iUUID;
        public int iPropID;
        public int iPropNum;
        public int iLevel;
        public int iIsEquiped;                  // 1 已装备
        public int iEndTimeStamp;               // 到期时间(秒), 0 永久
    }
}
