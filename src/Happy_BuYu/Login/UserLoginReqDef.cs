/*
 * Login request: the lobby head, the QQ open id and key (MyAttribute(64) each), the platform and
 * guest ids, then device info tagged MyAttribute(256); the field order sets the layout.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-1-1-1A 用户登陆请求 (HTTP 3)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UserLoginReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        [MyAttribute(64)]
        public string szQQOpenId;
        [MyAttribute(64)]
        public string szQQOpenKey;
        public int iPid;                        // 平台id
        public int guestUserId;                 // 游客id
        [MyAttribute(256)]
        public string phoneInfo;                // 设备信息
    }
}
