/*
 * Quit report request, made of the lobby message head with no further fields.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-2-1-50B 退出游戏上报请求 (HTTP 50)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class QuitReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
    }
}
