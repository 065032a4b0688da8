namespace Happy_BuYu.Util
{
    /// <summary>
    /// Message ids of the fish child port. Every child-port message starts with its one-byte id
    /// (cMsgType), which BY_FishLogicDataPack writes on send and reads on receive.
    /// </summary>
    public class UdpMsgDef
    {
        /// <summary>
        /// Ids handled by BY_GameUdpGunCommand.
        /// </summary>
        public enum UdpMsgNoteDef
        {
            // A reply takes the id of its request (BY_GamePlayerNode sends 9, 37, 44, 51, 59, 84,
            // 96-100); ids seen only here take low ids left free by the literal ones the other
            // child-port handlers switch on (2, 3, 8, 9, 15, 21, 24, 26, 31, 36, 42, 54, 55, 102-104).
            SHOT_FAIL_NOTICE = 4,
            SHOT_REQ = 5,
            SHOT_RESP = 6,
            CONFIRM_MSG_NOTICE = 7,
            PLAYER_EXTRA_INFO_NOTICE = 10,
            USE_EQUIPMENT_NOTICE = 11,
            EXTRA_INFO_RES = 12,
            VIRTUAL_NET_NOTICE = 13,
            QUICK_MATCH_EXTRA_INFO_NOTICE = 14,
            RELIEF_RES = 18,
            GUN_STATUS_DISAPPEAR_NOTICE = 33,
            GUN_STATUS_APPEAR_NOTICE = 34,
            SKILL_NOTICE = 37,
            SHOT_NET_ALL_RESP = 39,
            MULTI_SHOT_NET_RESP = 41,
            NEXT_BET_SCORE_RES = 44,
            LOTTERY_CHOOSE_REQ = 51,
            MATCH_SIGN_UP_RESP = 59,
            FREEZE_REQ = 84,
            CHANGE_BET_RES = 96,
            CHANGE_EQUIPMENT_RES = 97,
            SELECT_SEAT_RES = 98,
            USE_PROP_RES = 99,
            BUY_PROP_RES = 100,
        }
    }
}
