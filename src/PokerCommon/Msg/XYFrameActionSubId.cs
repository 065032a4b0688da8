namespace PokerCommon.Msg
{
    /// <summary>
    /// Sub ids of MsgCommandID.MDM_GR_XY_FRAME_ACTION: the child-port messages whose data the
    /// commands have already stored when BY_TollGateMediator sees them.
    /// </summary>
    public enum XYFrameActionSubId
    {
        // The child-port id of the message each one follows: heartbeat 3, shot result 6, level
        // change 8, special spawn 21, fish attack 31, bomb result 39, chain result 41, seat 98;
        // the coefficient notice takes the free id after the player-count notices (102-104).
        L2C_SKIP_SCENE = 3,
        L2C_FISH_DEAD = 6,
        L2C_TOLLGATE_NOTICE = 8,
        L2C_SPE_FISH_CREATE = 21,
        L2C_FISH_ATTACK = 31,
        L2C_FORCES_FISH = 39,
        L2C_NUMB_FISH = 41,
        L2C_SELECTPOS = 98,
        L2C_INFLUENCEFACTOR_NOTICE = 105,
    }
}
