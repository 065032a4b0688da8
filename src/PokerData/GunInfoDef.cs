using System.Runtime.InteropServices;

namespace PokerData
{
    /// <summary>
    /// One cannon of CheckInfullResDef.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class GunInfoDef
    {
        public int iUUID;
        public int iPropID;
        public int iIsEquiped;
    }
}
