namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// Club audit and settings web requests of UI_FactionAudit. Each value is also the reply type
    /// BY_LbMainMediator routes to UI_FactionAudit.MsgResultDo (GD_Event_DefAll 152..157).
    /// </summary>
    public enum CMD_LB_ADDTIONAL
    {
        LB_CLUB_APPLY_INFO = 152,           // 申请列表
        LB_CLUB_AGREE_APPLY = 153,          // 同意申请
        LB_CLUB_REFUSE_APPLY = 154,         // 拒绝申请
        LB_CLUB_ONEKEY_AGREE_APPLY = 155,   // 一键同意
        LB_CLUB_ONEKEY_REFUSE_APPLY = 156,  // 一键拒绝
        LB_CLUB_EDIT = 157,                 // 修改俱乐部设置
    }
}
