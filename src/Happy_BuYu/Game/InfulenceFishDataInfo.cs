using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// One fish type, as it follows a PlayerNumInfluenceFishType.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class InfulenceFishDataInfo
    {
        public byte cFishType;
    }
}
