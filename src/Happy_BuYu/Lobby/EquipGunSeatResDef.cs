/*
 * Sequential reply to putting a gun on the seat, carrying only a result code.
 */
using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 2-1-3-1-45B 枪支上座返回 (PokerEProtocol.EQUIP_GUN_SEAT)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class EquipGunSeatResDef
    {
        public int iResult;
    }
}
