/*
 * VIP gun claim request: the lobby head and the VIP level as a single int.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-3-1-31A 领取VIP枪支请求 (HTTP 31)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ReceiveVipGunReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iVipLevel;
    }
}
