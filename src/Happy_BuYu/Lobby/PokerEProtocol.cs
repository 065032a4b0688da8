using PokerCommon.Model.Msg;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Lobby web protocol ids routed by BY_LbMainMediator. An HTTP reply comes back with the type
    /// number of its request, so every value here equals the number its request is sent with
    /// (BY_LbHttpMsgReq.HttpSendMsg(n, ...) or the feature class that sends it). Values routed in
    /// the same switch as GD_Event_DefAll and GameMallEnum must all differ; ids without a sender
    /// in the client have free numbers that collide with nothing there. 72..76 stay free: the pay
    /// replies (CMDDef) come back with those numbers and BY_LbMainCommand routes them.
    /// </summary>
    public enum PokerEProtocol
    {
        LOGIN_ENTERGAME = 5,                        // SendGameStartReq
        GAME_END = 6,                               // SendGameEndReq
        GET_PROPSANDEQUIPMENT = 8,                  // SendGetPropAndEquipmentReq
        GET_SHAREGIFT = 9,                          // SendTimelineShareReq
        FISH_PROP_OPEN_BOX = 24,                    // SendPropOpenReq
        ROOM_LIST_INFO = 25,                        // SendGetRoomListInfoReq
        LOGIN_LOADDATE = 27,                        // SendUserAuthenReq (BY_LbMainCommand reads the reply)
        PRESENT_GIFT = 32,                          // SendPresentGiftReq
        GET_USER_NICK_NAME = 35,                    // SendGetNickNameReq
        DAILY_GET = 36,                             // SendDailyGetReq
        EXCHANGE_AWARD = 43,                        // SendExchangeAwardReq
        EQUIP_GUN_SEAT = 45,                        // SendEquipGunSeatReq
        FISH_EXCHANGE_CODE = 51,                    // SendExchangeCodeReq
        FISH_GUN_FORGE_GM = 53,                     // SendForgeGunInfoReq
        FISH_GUN_FORGE_GD = 54,                     // SendForgeGunReq
        FISH_DECOMPOSE_MATERIAL = 55,               // SendDecomposeMaterialReq
        FISH_GET_EXCHANGE_SHOP = 60,                // UI_ExchangeShop
        FISH_EXCHANGE_SHOP_INFO = 61,               // UI_ExchangeShopInfo
        NOTICE_EFFECT = 62,                         // COMMAND.BY_LM_READ_NOTICE_BOAT (UI_LoginNotice.SendMsg)
        FISH_SPEED_MATCH = 63,                      // SendSignUpFastMtchReq
        MSG_PERSONALMSG = 64,                       // UI_MGMessage: system mail
        MSG_DELETE = 67,                            // UI_MGMessage: gift mail
        MSG_RECEIPT = 68,                           // UI_MGMessage: award claim
        CLIENT_RANK_INFO = 69,                      // UI_RankingPanel.SendMsg
        CLIENT_UPDATE_TOP_10 = 71,                  // UI_RankingPanel.SendFriendMsg
        FISH_SHARE_INFO = 80,                       // UI_ShareMain
        SHAREX_INFO = 81,                           // ShareNetSender
        DEL_SHAREX_INFO = 82,
        PRESENTXGIFT = 84,
        FISH_LOGIN_GIFT = 85,                       // UI_EverydayLoginGift
        FISH_BAG = 86,                              // UI_Bag_SecondInfoUI

        MINER_CHAMPION_YESTERDAY_REWARD = BY_LbMsgType.HANDLE_MINER_GET_INFO,
        MINER_CHAMPION_YESTERDAY_REWARD_RECEIVE = BY_LbMsgType.HANDLE_MINER_RECOVER_ENERGY,
        MINER_MINE_YESTERDAT_REWARD = BY_LbMsgType.HANDLE_MINER_ENTER_ROUND,
        MINER_MINE_YESTERDAT_REWARD_RECEIVE = BY_LbMsgType.HANDLE_MINER_PASS_ROUND,
        MINER_CHAMPION_RANK_LIST = BY_LbMsgType.HANDLE_MINER_GET_FRIEND_RANK,
        MINER_MINE_RANK_LIST = BY_LbMsgType.HANDLE_MINER_GET_ROUNDINFO,
        MINER_MINE_PROFIT_LIST = BY_LbMsgType.HANDLE_MINER_ADD_TIME,
        MINER_CHAMPION_PROFIT_LIST = BY_LbMsgType.HANDLE_MINER_GET_FRIEND_INFO,

        FUND_FRIEND_MATE_LIST = 112,                // UI_Friend_SceondInfoUI.SendMsg_Recommen
        FISH_FRIEND_RECOMMEND = 113,                // COMMON_PROTOCOL.Akt_GetWxOrQQfriend
        FUND_FRIEND_SEND_REQ = 114,                 // COMMON_PROTOCOL.Akt_Present
        FUND_FRIEND_CANABLE_SEND_FUND_LIST = 115,   // UI_Friend_SceondInfoUI.SendMsg_Search
        FISH_FRIEND_ADD = 116,                      // COMMON_PROTOCOL.Akt_ApplyAddFriend
        FUND_FRIEND_AGREE_APPLY = 117,              // COMMON_PROTOCOL.Akt_CorrelationFriend
        FUND_FRIEND_LIST = 118,                     // COMMON_PROTOCOL.Akt_ChangeFriend_PageSearch
        FUND_FRIEND_SYNACK_RESPONSE = 119,          // COMMON_PROTOCOL.Akt_SendInviteInfo
        FUND_FRIEND_RESTORE_REQUEST = 120,          // COMMON_PROTOCOL.Akt_Nearly
        FUND_FRIEND_GET_FUND = 121,                 // COMMON_PROTOCOL.Akt_PresentList
        FUND_FRIEND_DEL_FRIEND = 122,               // COMMON_PROTOCOL.Akt_ChangeFriend
        FUND_FRIEND_REFUSE_APPLY = 123,             // COMMON_PROTOCOL.Akt_Operator
        FUND_FRIEND_APPLY_LIST = 124,
        FUND_FRIEND_CLEAR_UNSEE = 125,

        CURR_MATCH_RANK_PROFIT_INFO = 171,          // AO_NetSender
        MATCH_TOTAL_RANK_INFO = 172,
        MATCH_RANK_REWARD_INFO = 173,
        RANK_HISTORY_PROFIT_INFO = 174,
        CURR_DAY_TOTAL_PROFIT_INFO = 175,
        FISH_STRENGTHEN = 176,                      // AO_StrengthenUI
        FISH_SKILL_CENTER = 177,                    // AO_SkillUI
        FISH_SKILL_RESET = 178,

        FRIEND_REQUEST_FRIEND = 193,                // UI_Rank (third tab)
        FRIEND_INFO = 194,                          // UI_Rank (second tab)
    }
}
