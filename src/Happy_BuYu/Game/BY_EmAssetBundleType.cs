namespace Happy_BuYu.Game
{
    /// <summary>
    /// Asset store ids of the fishing scene's loads.
    /// </summary>
    public enum BY_EmAssetBundleType
    {
        // The scene loads one store; 0 as in the lobby, so BY_UIResourcesType reads from it.
        uiResource = 0,
    }
}
