/*
 * Ranking info request: the lobby head followed by a single int pid.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-4-1-26A 获取排行榜信息
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class GetRankInfoReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int pid;
    }
}
