/*
 * Lists the codes a login authentication reply can carry, from 0 for no error up to 16. Each
 * non-zero value is a separate failure reason that callers can switch on.
 */
namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// Result byte of the login authentication response.
    /// </summary>
    public enum AckCode
    {
        ERR_NO_ERR = 0,
        FAIL_TOKEN = 1,
        ERR_ILLEGAL = 2,
        ERR_FIGURE = 3,
        ERR_DB = 4,
        ERR_CHANGE_DRAGON = 5,
        ERR_BLOCKED = 6,
        ERR_LOGIN = 7,
        ERR_NO_IP = 8,
        ERR_CLOSED = 9,
        ERR_NUM = 10,
        ERR_USE = 11,
        ERR_REPLACE = 12,
        EER_EXIST = 13,
        ERR_IP = 14,
        ERR_VERI = 15,
        ERR_REMOVE = 16,
    }
}
