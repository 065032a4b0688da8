namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// Rules of a match kind, held in the game config.
    /// </summary>
    [System.Serializable]
    public class MatchRule
    {
    }
}
