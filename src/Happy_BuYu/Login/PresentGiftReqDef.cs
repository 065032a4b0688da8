/*
 * Gift request: after the lobby head come the friend's id, the prop id and the number to give.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-2-5-7A 礼物赠送请求 (HTTP 32)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class PresentGiftReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iFriendID;
        public int iPropId;
        public int iPropNum;
    }
}
