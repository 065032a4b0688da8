/*
 * Box opening request: the lobby head, then the box id and how many boxes to open.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-1-2-9A 打开道具宝箱请求 (HTTP 24)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class PropOpenReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iBoxID;
        public int iBoxNum;
    }
}
