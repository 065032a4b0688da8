namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// Lobby web commands sent by number. The notice-board read goes out as 62, the type whose
    /// reply BY_LbMainMediator routes as PokerEProtocol.NOTICE_EFFECT.
    /// </summary>
    public enum COMMAND
    {
        BY_LM_READ_NOTICE_BOAT = 62,
    }
}
