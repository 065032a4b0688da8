namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// Result codes shared by the lobby web replies.
    /// </summary>
    public class BY_LbPubDefine
    {
        public const int SYS_RESULT_OK = 0;
    }
}
