using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 2-1-2-6-1B 获取好友信息返回; iFriendNum FriendInfo records follow it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class GetFriendInfoResDef
    {
        public int iFriendNum;
    }
}
