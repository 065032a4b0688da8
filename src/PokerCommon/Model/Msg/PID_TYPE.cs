namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// Account platform id sent as the login pid (same numbers as BY_GlobalData.PidType).
    /// </summary>
    public enum PID_TYPE
    {
        PID_GUEST = 3,
    }
}
