/*
 * Request body for the timeline-share HTTP request: the lobby message head, then the account, pid,
 * phone and content fields in declared order. MyAttribute gives each string its fixed field
 * length.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Share to the LINE timeline (HTTP 9, BY_HttpMsgType.ASK_TIMELINE_SHARE).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class TimelineShareReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        [MyAttribute(64)]
        public string szQQOpenId;
        [MyAttribute(128)]
        public string szQQOpenKey;
        public int iPid;
        [MyAttribute(256)]
        public string phoneInfo;
        [MyAttribute(256)]
        public string szContent;
    }
}
