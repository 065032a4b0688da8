/*
 * Blue-diamond welfare claim: the lobby head, the QQ open id and key strings tagged
 * MyAttribute(64), then the award type and the level-or-count ints.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-1-1-47B 领取蓝钻福利请求 (HTTP 47)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ReceiveBlueDiamondReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        [MyAttribute(64)]
        public string szQQOpenId;
        [MyAttribute(64)]
        public string szQQOpenKey;
        public int iBlueDiamondAwardType;
        public int iLevelOrReceiveTimes;
    }
}
