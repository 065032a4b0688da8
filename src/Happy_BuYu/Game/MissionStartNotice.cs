namespace Happy_BuYu.Game
{
    /// <summary>
    /// The task the player is on.
    /// </summary>
    public class MissionStartNotice
    {
    }
}
