namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// Names of inside messages raised by the base game logic.
    /// </summary>
    public class InsideMsgType
    {
        /// <summary> 公告消息 (same name as BulletGameLogic.BULL_MESSAGE) </summary>
        public const string BULL_MESSAGE = "bullMessage";
    }
}
