namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// Club web request numbers sent by the red packet and settings panels.
    /// </summary>
    public class MessageValue
    {
        /// <summary>
        /// Each value is also its reply type. The red packet draw is routed by BY_LbMainMediator
        /// (GD_Event_DefAll.Fish_FactionRedPacketMessage); the two settings replies have free
        /// numbers that the mediator does not route to UI_FactionSetting.
        /// </summary>
        public enum LBMessageDef
        {
            LBMID_LOTTERY_REDPACKET = 158,  // 抽红包
            LBMID_INFOCLUB_SET = 159,       // 设置俱乐部旗子、入会方式
            LBMID_CLUB_SET_FLAG = 160,      // 设置旗子
        }
    }
}
