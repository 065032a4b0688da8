using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// One stored chat line, as it follows a chat record reply.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ChatRecordsDef
    {
        public int iUserID;
        [MyAttribute(32)]
        public string cNickName;
        [MyAttribute(128)]
        public string cContent;
        public int iVipLev;
    }
}
