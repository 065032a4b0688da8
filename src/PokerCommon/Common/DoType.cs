namespace PokerCommon.Common
{
    /// <summary>
    /// AssetUtil type of the assets a module loads.
    /// </summary>
    public enum DoType
    {
        GAME = 0,
    }
}
