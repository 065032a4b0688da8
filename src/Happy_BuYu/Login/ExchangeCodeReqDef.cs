/*
 * Top-up code redemption request: the lobby head followed by the code string tagged
 * MyAttribute(32).
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-2-5-51B 兑换充值码请求 (HTTP 51)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ExchangeCodeReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        [MyAttribute(32)]
        public string szExchangeCode;
    }
}
