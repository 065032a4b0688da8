namespace Happy_BuYu.Game
{
    /// <summary>
    /// Shots that fish fire at the players during a level (过关发射). The level mediator creates
    /// it and hands it to the game container; fish attacks themselves are passed to the fish.
    /// </summary>
    public class BY_FishShotContain
    {
        private const string TAG = "BY_FishShotContain ";
    }
}
