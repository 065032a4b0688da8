namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// Club member web requests of UI_FactionMember. Each value is also its reply type; the ones
    /// BY_LbMainMediator routes to UI_FactionMember.HandleInfoRes equal GD_Event_DefAll 135..141.
    /// The basic list and the notice change have free numbers that the mediator does not route.
    /// </summary>
    public enum ExitClubProtocol
    {
        Msg_GetMemberList = 135,            // 成员列表
        Msg_GetMemberExtendList = 136,      // 成员扩展信息
        Msg_ClubAdjustMem = 137,            // 调整职位
        Msg_ExitClub = 138,                 // 退出俱乐部
        Msg_RemoveClubMember = 139,         // 移除成员
        Msg_ClubInvite = 141,               // 邀请
        Msg_ClubChange = 142,               // 修改公告
        Msg_GetMemberBasicList = 143,       // 成员基本信息
    }
}
