namespace Happy_BuYu.Game
{
    /// <summary>
    /// Notice kinds ("type") in Txt/notify_fb.
    /// </summary>
    public enum NotifyType
    {
        // First kind; no other kind is read by the client.
        UseInFastMatch = 1,
    }
}
