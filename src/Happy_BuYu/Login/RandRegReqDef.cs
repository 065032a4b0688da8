/*
 * Random registration request: the lobby head and a guest flag, then the device udid and channel
 * user strings, each tagged MyAttribute(64), in that order.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-1-2-37A 随机注册请求 (HTTP 7)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class RandRegReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iRegFlag;                    // 0:不申请游客 1:申请游客
        [MyAttribute(64)]
        public string szUdid;                   // 设备Udid
        [MyAttribute(64)]
        public string szChannelUser;            // 渠道用户唯一标识
    }
}
