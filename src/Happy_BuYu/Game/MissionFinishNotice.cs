namespace Happy_BuYu.Game
{
    /// <summary>
    /// The task the player finished last.
    /// </summary>
    public class MissionFinishNotice
    {
    }
}
