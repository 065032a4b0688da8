namespace Happy_BuYu.Game
{
    /// <summary>
    /// Asset store ids the fishing UI reads from.
    /// </summary>
    public enum BY_UIResourcesType
    {
        // Both read the one store the scene loads (BY_EmAssetBundleType.uiResource = 0).
        peasantBuddle = 0,
        burtonBundle = 0,
    }
}
