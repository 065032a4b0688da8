namespace PokerCommon.Msg
{
    /// <summary>
    /// Sub ids of MsgCommandID.MDM_GR_LOGON.
    /// </summary>
    public enum TGMdm_GR_LogonSub
    {
        // The child-port login reply (2), after which the fish on screen are known.
        SUB_GR_LOGON_FINISH = 2,
    }
}
