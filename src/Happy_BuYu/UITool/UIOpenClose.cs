namespace Happy_BuYu.UITool
{
    /// <summary>
    /// First argument of BY_BasePanel.PlayUIOpenVClose.
    /// </summary>
    public class UIOpenClose
    {
        public const int eOpen = 0;
        public const int eClose = 1;
    }
}
