namespace Happy_BuYu.Util
{
    /// <summary>
    /// Icon kinds of an alert, passed as BY_AlertPanel.Display's force argument.
    /// </summary>
    public class MessageIconType
    {
        // The plain OK alert, not forced (only 1 forces an alert).
        public const int OK = 0;
    }
}
