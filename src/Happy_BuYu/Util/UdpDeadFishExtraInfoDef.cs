using System.Runtime.InteropServices;

namespace Happy_BuYu.Util
{
    /// <summary>
    /// Drops and extra gold of one dead fish; these records follow all the UdpShotDeadFishInfoDef
    /// records of a shot result.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UdpDeadFishExtraInfoDef
    {
        public ushort sPropID1;
        public byte cPropOneNum;
        public byte cPropClickID1;
        public ushort sPropID2;
        public byte cPropTwoNum;
        public byte cPropClickID2;
        public ushort sEquipmentID;
        public byte cEquipClickID;
        public short sExtraGoldNum;
        public short sPropID1Extra;
    }
}
