namespace PlayerVOCore
{
    /// <summary>
    /// Chat ids on the game socket.
    /// </summary>
    public enum MessageProto
    {
        // Next to the chat ids BY_GameLogicMediator handles (40 chat, 41 pinned notice, 42 world
        // chat switch).
        C2GRP_Stick = 43,
    }
}
