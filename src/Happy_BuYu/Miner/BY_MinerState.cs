namespace Happy_BuYu.Miner
{
    /// <summary>
    /// Named golden-miner game states; BY_GameState_Null is the plain in-game state with no
    /// pause, result or ready-go running.
    /// </summary>
    public class BY_MinerState
    {
        public const UI_GoldenMiner.GameState BY_GameState_Null = UI_GoldenMiner.GameState.GAME_INGAME;
    }
}
