using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// One ranking record of GetRankInfoResDef.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class RankInfo
    {
    }
}
