namespace PokerUtil
{
    /// <summary>
    /// Message ids on the lobby's message (chat) and room-list sockets. The TCP logical header
    /// carries the id in one byte.
    /// </summary>
    public class SocketMsgType
    {
        // 消息服务器
        public const int MESSAGE_USER_REG = 0xB0;
        public const int MESSAGE_USER_CHAT = 0xB1;
        public const int MESSAGE_USER_STICK = 0xB2;
        public const int MESSAGE_USER_STICK_NOTICE = 0xB3;
        public const int MESSAGE_GET_CHAT_RECORDS = 0xB4;

        // 房间列表服务器
        public const int MESSAGE_ROOM_AUTH = 0xC0;
        public const int MESSAGE_ROOM_TABLESTATUS = 0xC1;
        // UI_ChooseRoomPanel sends the table check as the literal 194 (0xC2).
        public const int MESSAGE_ROOM_CHECK_TABLESTATUS = 0xC2;
    }
}
