/*
 * Request for gun forging info, consisting only of the lobby message head with no parameters.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-1-1-53B 枪支强化信息请求 (HTTP 53)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ForgeGunInfoReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
    }
}
