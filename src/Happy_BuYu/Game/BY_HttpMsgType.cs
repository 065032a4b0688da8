namespace Happy_BuYu.Game
{
    /// <summary>
    /// Request ids on the fishing scene's HTTP dispatcher; the reply comes back with the same id.
    /// </summary>
    public enum BY_HttpMsgType
    {
        // The same share request the lobby sends as 9 (BY_LbHttpMsgReq.SendTimelineShareReq).
        ASK_TIMELINE_SHARE = 9,
    }
}
