using System.Runtime.InteropServices;

namespace PokerData
{
    /// <summary>
    /// 充值到账查询返回; iEquipmentNum GunInfoDef records follow it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class CheckInfullResDef
    {
        public int iResult;                     // 0 成功
        public int iTotalInfullNum;             // 充值总额(分)
        public int iMoneyNum;
        public int iRedGemNum;                  // 钻石
        public int coupon;
        public int iEquipmentNum;
    }
}
