/*
 * Account recovery request: the lobby head, then the phone number and password strings, each
 * tagged MyAttribute(32), in that order.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-2-1-29A 找回账号请求 (HTTP 28)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FindAccountReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        [MyAttribute(32)]
        public string szPhoneNum;               // 手机号
        [MyAttribute(32)]
        public string szPassword;               // 密码
    }
}
