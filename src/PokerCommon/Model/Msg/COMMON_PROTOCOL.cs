namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// Friend web requests of UI_Friend (BY_LbHttpMsgReq.HttpSendMsg((byte)Akt_X, ...)). An HTTP
    /// reply comes back with its request's type, so each value is also the reply type that
    /// BY_LbMainMediator routes to UI_Friend.HandleInfoRes (the PokerEProtocol FUND_FRIEND_* /
    /// FISH_FRIEND_* values carry the same numbers).
    /// </summary>
    public enum COMMON_PROTOCOL
    {
        Akt_GetWxOrQQfriend = 113,          // 渠道好友
        Akt_Present = 114,                  // 赠送
        Akt_ApplyAddFriend = 116,           // 申请加好友
        Akt_CorrelationFriend = 117,        // 同意/拒绝申请
        Akt_ChangeFriend_PageSearch = 118,  // 好友列表(分页)
        Akt_SendInviteInfo = 119,           // 邀请信息
        Akt_Nearly = 120,                   // 附近的人
        Akt_PresentList = 121,              // 赠送列表
        Akt_ChangeFriend = 122,             // 删除好友
        Akt_Operator = 123,                 // 拉黑
    }
}
