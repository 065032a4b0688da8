using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// One fish already on screen, as it follows a UdpLoginResDef.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UdpFishInTollGateDef
    {
        public uint iMainIDAndFishType;
        public int iMultiFishFlag;
        public uint iTrackAndExtra;
        public uint iScriptAndExtra;
    }
}
