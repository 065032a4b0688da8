namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// Message ids received on the bull (notice) connection.
    /// </summary>
    public enum RECV_MSG_TYPE
    {
        BULL_NOTICE = MSG_TYPE.S2U_BULL_NOTICE,
    }
}
