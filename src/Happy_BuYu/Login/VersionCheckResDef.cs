using System.Runtime.InteropServices;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-1-2-2B 版本校验返回 (reply to HTTP 2). A version the server refuses comes back as a
    /// base error (VERSION_OLD, VERSION_EXPIRED, MAINTANCE) instead.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class VersionCheckResDef
    {
        public int iResult;                 // 0 版本可用
    }
}
