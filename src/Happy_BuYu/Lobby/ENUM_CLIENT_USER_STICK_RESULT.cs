namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Result codes of ClientUserStickResDef.iResult (喇叭发言).
    /// </summary>
    public class ENUM_CLIENT_USER_STICK_RESULT
    {
        public const int SUCCESS = 0;
        public const int MONEY_NOT_FULL = 1;        // 金币不足
        public const int FREQ_NOT_FULL = 2;         // 发言太频繁
    }
}
