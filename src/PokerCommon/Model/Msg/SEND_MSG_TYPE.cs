namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// Game-server (TCP) message ids sent by BaseSendMsg. The latency probe uses the same id in
    /// both directions.
    /// </summary>
    public enum SEND_MSG_TYPE
    {
        AUTHEN_REQ = 0xE1,
        ESCAPE_REQ = 0xE2,
        KEEP_ALIVE = 0xE3,
        READY_REQ = 0xE4,
        SITDOWN_REQ = 0xE5,
        TEST_NET = MSG_TYPE.S2U_TEST_NET_RES,
    }
}
