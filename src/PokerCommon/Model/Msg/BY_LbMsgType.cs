namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// Lobby web request types of the customized activities, the jump notice and the golden
    /// miner. An HTTP reply comes back with the type its request was sent with, so each value is
    /// both the request number and the reply number (the senders cast them to byte).
    /// </summary>
    public class BY_LbMsgType
    {
        // 活动广告 / 跳转公告
        public const int GET_JUMP_NOTICE = 90;

        // 自定义活动
        public const int GET_CUSTOM_ACTI_GET_INFO = 91;
        public const int GET_CUSTOM_ACTI_GET_AWARD = 92;
        public const int HANDLE_CUSTOM_ACTI_EXCHANGE = 93;
        public const int GET_CUSTOM_ACTI_GET_AWARD_STATUS = 94;
        public const int HANDLE_CUSTOM_ACTI_SHARE = 95;
        public const int HANDLE_CUSTOM_ACTI_GET_RANK = 96;
        public const int HANDLE_DB_ACTI_GET_INFO = 97;
        public const int HANDLE_DB_ACTI_LOTTERY = 98;

        // 黄金矿工 (105 is left out: the lobby mediator shows no net-fail alert for it)
        public const int HANDLE_MINER_GET_INFO = 100;
        public const int HANDLE_MINER_RECOVER_ENERGY = 101;
        public const int HANDLE_MINER_ENTER_ROUND = 102;
        public const int HANDLE_MINER_PASS_ROUND = 103;
        public const int HANDLE_MINER_EXIT_ROUND = 104;
        public const int HANDLE_MINER_BUY_PROPS = 106;
        public const int HANDLE_MINER_GET_FRIEND_RANK = 107;
        public const int HANDLE_MINER_GET_ROUNDINFO = 108;
        public const int HANDLE_MINER_ADD_TIME = 109;
        public const int HANDLE_MINER_GET_FRIEND_INFO = 110;
    }
}
