namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// Account platform of the login (BY_GlobalData.g_pid holds the number as text). QQ, WX and
    /// LINE are the numbers of BY_GlobalData.PidType.
    /// </summary>
    public enum EAccountPlatform
    {
        QQ = 1,
        WX = 2,
        LINE = 4,
        YYB = 5,        // 应用宝
        IOS_BY = 6,     // iOS 捕鱼
    }
}
