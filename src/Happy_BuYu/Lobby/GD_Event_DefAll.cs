using PokerCommon.Model.Msg;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Lobby web event ids routed by BY_LbMainMediator. As with PokerEProtocol, each value equals
    /// the type number its request is sent with, because an HTTP reply keeps its request's type;
    /// ids without a sender in the client have free numbers. FishNewRoomInfo is routed on the
    /// room-list socket instead and equals the tables' occupancy message id (the room-list
    /// server's answer to the authentication and to each poll).
    /// </summary>
    public enum GD_Event_DefAll
    {
        GetDayTaskInfo = 87,                        // UI_DayTask.SendMsg_GainTaskAward
        TaskProgress = 88,                          // UI_DayTask.SendMsg_taskProgress

        GET_ACTIVITY_ADVERTISEMENT = BY_LbMsgType.GET_JUMP_NOTICE,
        SPECIAL_ACTIVITY = BY_LbMsgType.GET_CUSTOM_ACTI_GET_INFO,
        GET_FISH_FIRST_AWARD = BY_LbMsgType.GET_CUSTOM_ACTI_GET_AWARD,
        CHANGE_ORDERED_FISH = BY_LbMsgType.HANDLE_CUSTOM_ACTI_EXCHANGE,
        LUCK_DRAW_AWARD = BY_LbMsgType.GET_CUSTOM_ACTI_GET_AWARD_STATUS,
        BUG_FISH_SEND_HINT = BY_LbMsgType.HANDLE_CUSTOM_ACTI_SHARE,
        CompensationData = BY_LbMsgType.HANDLE_CUSTOM_ACTI_GET_RANK,
        LUCK_DRAW_INFO = BY_LbMsgType.HANDLE_DB_ACTI_GET_INFO,
        LUCK_DRAW_DRAW = BY_LbMsgType.HANDLE_DB_ACTI_LOTTERY,

        BY_MINER_DIG_INFO = BY_LbMsgType.HANDLE_MINER_EXIT_ROUND,
        BY_MINER_SKILL_LEARN = BY_LbMsgType.HANDLE_MINER_BUY_PROPS,

        Fish_Faction_ApplyInfoMessage = 130,        // UI_Faction.SenMsg_Search
        Fish_FactionAltarInfo = 131,
        Faction_UserOpti = 132,                     // Faction
        Fish_Faction_ConfirmCreateOpti = 133,       // UI_CreatFaction
        Fish_Faction_InfoOpti = 134,                // UI_FactionList CLUB_APPLYADD
        Fish_Faction_MemberInfoOpti = 135,          // ExitClubProtocol.Msg_GetMemberList
        Fish_Faction_PromoteOpti = 136,             // ExitClubProtocol.Msg_GetMemberExtendList
        Fish_Faction_DemoteOpti = 137,              // ExitClubProtocol.Msg_ClubAdjustMem
        Fish_Faction_MovePresidentOpti = 138,       // ExitClubProtocol.Msg_ExitClub
        Fish_Faction_ConfirmKickOutOpti = 139,      // ExitClubProtocol.Msg_RemoveClubMember
        Fish_Faction_QueryOpti = 140,               // UI_FactionList CLUB_GETLISTBYNAME
        Fish_FactionInviteResult = 141,             // ExitClubProtocol.Msg_ClubInvite
        ChatMessage = 144,                          // UI_FactionChat
        ChatMessageCirculate = 145,
        Fish_FactionRankListOpti = 146,             // UI_FactionRank
        Fish_Faction_ApplyJoinListOpti = 147,       // UI_FactionList CLUB_GETAPPLYLIST
        Fish_Faction_AskExitJoinMessage = 148,      // UI_Faction.SendMsg_Invite
        Fish_Faction_InviteAgreeOpti = 149,         // UI_MGMessage agree
        Fish_Faction_InviteRefuseOpti = 150,        // UI_MGMessage refuse
        Fish_FactionMarqueeQuery = 151,             // UI_FactionList CLUB_APPLYADDDIRECT
        Fish_Faction_ApplyJoinOpti = 152,           // CMD_LB_ADDTIONAL.LB_CLUB_APPLY_INFO
        Fish_Faction_ApplyJoinPassOpti = 153,       // CMD_LB_ADDTIONAL.LB_CLUB_AGREE_APPLY
        Fish_Faction_ApplyJoinRejectOpti = 154,     // CMD_LB_ADDTIONAL.LB_CLUB_REFUSE_APPLY
        Fish_Faction_ApplyJoinAllDeleteOpti = 155,  // CMD_LB_ADDTIONAL.LB_CLUB_ONEKEY_AGREE_APPLY
        Fish_Faction_ApplyJoinAllRejectOpti = 156,  // CMD_LB_ADDTIONAL.LB_CLUB_ONEKEY_REFUSE_APPLY
        Fish_Faction_ApplyJoinOneDeleteOpti = 157,  // CMD_LB_ADDTIONAL.LB_CLUB_EDIT
        Fish_FactionRedPacketMessage = 158,         // MessageValue.LBMessageDef.LBMID_LOTTERY_REDPACKET

        GetFishMarketMerge = 161,                   // AQ_Shop.SendMerge
        GetWarehouse = 162,                         // AQ_Storage.SendChangeFishPos
        GetAquaSummary = 163,                       // AQ_Aquarium
        ExtendedWarehouse = 164,                    // AQ_Storage.SendExpandCapacity
        GetFishMarket = 165,                        // AQ_Shop.SendBuy
        GetFish = 166,                              // AQ_Aquarium.SendGetFish
        GetTank = 167,                              // AQ_Tank
        DetailInfo = 168,                           // AQ_FishInfo.SendFishUpLevel
        DetailInfoAnother = 170,                    // AQ_FishInfo_Storage.SendFreeFish

        FishNewRoomInfo = PokerUtil.SocketMsgType.MESSAGE_ROOM_TABLESTATUS,   // room-list socket: the tables' occupancy
    }
}
