using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Weapons of the player, the body of fish main sub-message ASK_USER_WEAPON_IFNO_RES;
    /// iAllWeaponNum UserWeapon records follow.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UserWeaponRes
    {
        public uint iAllWeaponNum;
    }
}
