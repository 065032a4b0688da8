/*
 * Fishing-room list request: the lobby head, then a game id and a type as two ints.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-2-1-1-4A 获取渔场列表请求 (HTTP 25)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class GetRoomListInfoReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iGameID;
        public int iType;
    }
}
