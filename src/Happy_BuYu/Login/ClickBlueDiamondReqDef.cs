/*
 * Request sent for a blue-diamond welfare click, carrying only the lobby message head.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-1-1-48B 点击蓝钻福利请求 (HTTP 48)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ClickBlueDiamondReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
    }
}
