/*
 * Gift receipt request: the lobby head and the id of the gift record being claimed.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 4-1-2-1-33A 领取礼物请求 (HTTP 33)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ReceiveGiftReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iRecordID;                   // 赠送记录ID
    }
}
