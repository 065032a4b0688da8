/*
 * Names the reason byte (cType) of KickOutServerDef, the kick-out notice; the values run from 1 to
 * 14 without gaps, and none is 0.
 */
namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// Reason byte of the kick-out message.
    /// </summary>
    public enum KickType
    {
        NEXTDAY = 1,
        CHANGE = 2,
        EXPBOARD = 3,
        BLOCKED = 4,
        REPLACE = 5,
        DBERROR = 6,
        ERROR = 7,
        SELF = 8,
        OTHER = 9,
        ROOMREFUSE = 10,
        CLOSED = 11,
        FAILE = 12,
        EXPCARD = 13,
        EXPBULL = 14,
    }
}
