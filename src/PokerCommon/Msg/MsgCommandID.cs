namespace PokerCommon.Msg
{
    /// <summary>
    /// Main command ids; BY_TollGateMediator switches on main * 1000 + sub.
    /// </summary>
    public enum MsgCommandID
    {
        // 0: the child port carries a one-byte id, so main * 1000 + sub must equal the sub id the
        // child-port commands switch on.
        MDM_GR_LOGON = 0,
        MDM_GR_XY_FRAME_ACTION = 0,
    }
}
