/*
 * Request for the player's props and equipment: the lobby head plus a package type int.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-3-1-4A 获取玩家道具装备请求 (HTTP 8)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class GetPropAndEquipmentReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iGetPackageType;
    }
}
