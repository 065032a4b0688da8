/*
 * Login-reward claim that sends only the lobby message head and no other field.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-3-1-36A 领取登陆奖励 (HTTP 36)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class DailyGetReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
    }
}
