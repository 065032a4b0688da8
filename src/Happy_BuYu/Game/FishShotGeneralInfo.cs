namespace Happy_BuYu.Game
{
    /// <summary>
    /// A shot a fish is to fire, queued on the fish.
    /// </summary>
    public class FishShotGeneralInfo
    {
    }
}
