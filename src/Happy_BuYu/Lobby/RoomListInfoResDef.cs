/*
 * Fishing-room list reply that declares only a result code and no message head.
 */
using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 2-2-1-1-4B 获取渔场列表返回 (PokerEProtocol.ROOM_LIST_INFO)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class RoomListInfoResDef
    {
        public int iResult;
    }
}
