using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Account of a seat, the body of fish main sub-message ASK_ACCOUNT_INFO_RES; for the local seat
    /// iEquipmentNum UserWeapon records follow.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class AskAccountInfoRes
    {
        public byte cPos;
        public byte cResult; // 1: no change
        public uint uiMoney;
        public uint uiRedGem;
        public byte cActivity;
        public int coupon;
        public byte cVipType;
        public uint uiServerTotalInfullNum;
        public uint iEquipmentNum;
    }
}
