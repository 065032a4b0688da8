/*
 * Score ranking request that carries only the lobby message head, with no parameters.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-3-1-9A 获取比分排名请求 (HTTP 18)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class GetPokerPointReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
    }
}
