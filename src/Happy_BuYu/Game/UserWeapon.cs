using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// One weapon (cannon) record of a player, read from the weapon and account replies.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UserWeapon
    {
        public uint iUWID;
        public short sPropID;
        public int iLastTime;
        public byte cLevelNum;
        public byte cPropUsed;
        public short sWearNum;
        public short sExperienceNum;
    }
}
