namespace Happy_BuYu.Game
{
    /// <summary>
    /// Life state of a support effect; 0 (the field default) is a live support.
    /// </summary>
    public enum SUPPORT_STATUS
    {
        DESTROY = 1,
    }
}
