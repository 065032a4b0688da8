namespace Happy_BuYu.Util
{
    /// <summary>
    /// Button layouts of an alert, passed as BY_AlertPanel.Display's countdown argument.
    /// </summary>
    public class MessageOkNum
    {
        // A single OK button and no countdown (a countdown of 0 is none).
        public const int One = 0;
    }
}
