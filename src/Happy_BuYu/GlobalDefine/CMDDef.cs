namespace Happy_BuYu.GlobalDefine
{
    /// <summary>
    /// Message ids BY_UIMediator switches on: child-port ids, then the ids of the fishing scene's
    /// HTTP (payment and heartbeat) replies.
    /// </summary>
    public class CMDDef
    {
        // Child port: the same numbers as UdpMsgDef.UdpMsgNoteDef and the literal ids of the other
        // child-port handlers (a reply takes the id of its request); the rest take free ids.
        public const int UDP_ACCESS_REQ = 2;
        public const int UDP_SHOT_FAIL_NOTICE = 4;
        public const int UDP_SHOT_REQ = 5;
        public const int UDP_HIT_REQ = 6;
        public const int UDP_TOLLGATE_NOTICE = 8;
        public const int UDP_SHOUT_REQ = 9;
        public const int UDP_SPEED_MATCH_NOWRANK = 16;
        public const int UDP_BROKE_NOTICE = 17;
        public const int UDP_RELIEF_RESP = 18;
        public const int UDP_SPEED_MATCH_END = 19;
        public const int UDP_SPEED_MATCH_RESULT = 20;
        public const int UDP_BUY_ONE_CONFIRM_REQ = 22;
        public const int UDP_CHAT = 23;
        public const int UDP_FUNC_PROP_REQ = 24;
        public const int UDP_SKILL_NOTICE = 37;
        public const int UDP_NOTICE_NBSHOT = 39;
        public const int UDP_BIGBET_REQ = 44;
        public const int UDP_LOTTERY_CARD_READY_NOTICE = 48;
        public const int UDP_LOTTERY_CHOOSE_REQ = 51;
        public const int UDP_MATCH_8_SCORE = 56;
        public const int UDP_MATCH_8_STATUS = 58;
        public const int UDP_MATCH_8_SIGN_UP = 59;
        public const int UDP_MATCH_8_RESULT = 60;
        public const int UDP_BET_NOTICE = 96;
        public const int UDP_EQUIPMENT_REQ = 97;
        public const int UDP_SELECT_SEAT = 98;
        public const int UDP_REALSE_REQ = 99;
        public const int UDP_BUY_PROP_REQ = 100;

        // HTTP replies carry their request's id; these follow the order-number ids the mediator
        // handles as literals (56, 57, 59, 71).
        public const int UDP_SUBMIT_RECEIPT_RESP = 72;
        public const int UDP_WEIXIN_SUBMIT_ORDER_RESP = 73;
        public const int UDP_CHECK_TO_ACCOUNT_RESULT = 74;
        public const int UDP_WEB_RESULT_RESPONSE = 75;
        public const int UDP_COUPON_EXCHANGE_RESP = 76;
        public const int UDP_HEART_REQ = 77;
    }
}
