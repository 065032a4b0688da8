/*
 * Phone-credit exchange request: after the lobby head come the award type, the prop id, and a
 * QQ-or-phone string tagged MyAttribute(32).
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-2-3-43B 兑换话费请求 (HTTP 43)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ExchangeAwardReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iAwardType;
        public int iPropId;
        [MyAttribute(32)]
        public string szQQorPhone;
    }
}
