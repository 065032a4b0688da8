using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-2-1-2A 用户在线验证请求 (HTTP 27); the reply is UserAuthenInsideResDef
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UserAuthenInsideReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
    }
}
