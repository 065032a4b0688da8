namespace Happy_BuYu.Game
{
    /// <summary>
    /// Animation state of one fish body.
    /// </summary>
    public class BY_FishAnimInfo
    {
    }
}
