/*
 * Version check request: the lobby head followed by the lobby version string tagged
 * MyAttribute(32).
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-1-2-2A 版本校验请求 (HTTP 2)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class VersionCheckReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        [MyAttribute(32)]
        public string szVersion;                // 大厅版本
    }
}
