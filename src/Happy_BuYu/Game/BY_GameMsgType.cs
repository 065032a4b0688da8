namespace Happy_BuYu.Game
{
    /// <summary>
    /// Game-server (main TCP socket) ids handled by BY_GameLogicCommand; one byte on the wire.
    /// </summary>
    public enum BY_GameMsgType
    {
        // 0x4f and 0x04 as the handlers log them; the other two take free low ids, apart from
        // BY_Commons (0x05, 0x25, 0x27), MSG_TYPE (0xD0-0xF0) and BY_GameLogicMediator (9, 10, 40-42).
        DETAIL_INFO_BUYU_RES = 0x04,
        PLAYER_EXTRA_INFO_RES = 0x06,
        USER_EXTRA_INFO_RES = 0x07,
        MAIN_FISH_MAIN = 0x4f,
    }
}
