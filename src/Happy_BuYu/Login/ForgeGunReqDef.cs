/*
 * Forge request: the lobby head, the target weapon level, four material amounts iNeedMaterial0 to
 * iNeedMaterial3, and the essence needed, all ints in order.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-3-1-54B 枪支强化请求 (HTTP 54)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ForgeGunReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iNextWeaponLevel;
        public int iNeedMaterial0;
        public int iNeedMaterial1;
        public int iNeedMaterial2;
        public int iNeedMaterial3;
        public int iSucNeedEssence;
    }
}
