using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 2-1-4-1-26B 获取排行榜返回; iRankNum RankInfo records follow it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class GetRankInfoResDef
    {
        public int iRankNum;
    }
}
