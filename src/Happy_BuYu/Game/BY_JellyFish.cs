namespace Happy_BuYu.Game
{
    /// <summary>
    /// Jellyfish: a fish whose body keeps the rotation its prefab came with.
    /// </summary>
    public class BY_JellyFish : BY_FishBase
    {
    }
}
