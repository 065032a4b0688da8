namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// Result byte of the sit-down response; 1 is success.
    /// </summary>
    public enum CR_SitdownRes
    {
        SITDOWN_FAILURE = 0,
        SITDOWN_RES = 1,
        ERR_POINT = 2,
        MONEY_NONE = 3,
        LEVEL_NONE = 4,
        DILLING_NONE = 5,
        ERR_REPLACE = 6,
        OLD_VIP = 7,
        ERR_BAN = 8,
        ERR_LIMIT = 9,
        TABLE_BANSEE = 10,
        TABLE_SEE_REPLY = 11,
    }
}
