using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// One award slot of an exchange code reply; a count of 0 or less marks an empty slot.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ExchangeCodeAward
    {
        public int iAwardId;
        public int iAwardNum;
    }
}
