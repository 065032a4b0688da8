using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// One friend record of GetFriendInfoResDef.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FriendInfo
    {
    }
}
