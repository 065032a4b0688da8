namespace PokerUtil
{
    /// <summary>
    /// Link status names as the lobby socket commands test them; they are the status strings that
    /// BY_SimpleMsgDispatchCenter passes to HandleInsideMsg.
    /// </summary>
    public static class SocketDispatcher
    {
        public const string MESSAGE_SOCKET_LINK_SUCCESS = PokerCommon.Net.Interface.SocketStatusInfo.SOCKET_LINK_SUCCESS;
        public const string MESSAGE_SOCKET_LINK_FAILED = PokerCommon.Net.Interface.SocketStatusInfo.SOCKET_NOT_LINK;
        public const string MESSAGE_SOCKET_ERROR = PokerCommon.Net.Interface.SocketStatusInfo.SOCKET_ERROR;
    }
}
