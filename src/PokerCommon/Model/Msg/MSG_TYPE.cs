namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// Game-server (TCP) message ids received by BaseGameLogic. The logical header carries the id
    /// in one byte.
    /// </summary>
    public class MSG_TYPE
    {
        public const int S2U_PLAYER_INFO_NOTICE = 0xD0;
        public const int S2U_TEST_NET_RES = 0xE6;
        public const int S2U_LOGIN_AUTHENTICATION_RES = 0xE8;
        public const int S2U_SITDOWN_RES = 0xE9;
        public const int S2U_ESCAPE_NOTICE = 0xEA;
        public const int S2U_KICK_OUT_SERVER_MSG = 0xEB;
        public const int S2U_READY_NOTICE = 0xEC;
        public const int S2U_ITEM_INFO_RES = 0xED;
        public const int S2U_BULL_NOTICE = 0xEE;
        public const int S2U_MIDDLE_SERVER_NUMBER_RES = 0xF0;
    }
}
