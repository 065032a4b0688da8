using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 2-1-3-1-4B 获取玩家道具装备返回 (PokerEProtocol.GET_PROPSANDEQUIPMENT); iPropNum
    /// PropInfoDef records and then iEquipmentNum EquipmentInfoDef records follow it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class GetPropAndEquipmentResDef
    {
        public int iResult;
        public int iMoney;
        public int iIntegral;
        public int coupon;
        public int iPropNum;
        public int iEquipmentNum;
    }
}
