/*
 * Quick match signup request holding the lobby head and the match type as one int.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 4-1-2-7-63A 快速报名请求 (HTTP 63)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class SignUpFastMtchReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iMatchType;                  // 比赛类型
    }
}
