namespace PokerData
{
    /// <summary>
    /// Game-server message ids sent from outside the game logic classes. The account query is
    /// answered with the same id (BY_Commons.ASK_ACCOUNT_INFO_RES, 0x08).
    /// </summary>
    public class MessageType
    {
        public const int MSG_C2G_ASK_ACCOUNT_INFO_REQ = 0x08;
    }
}
