namespace PokerUtil
{
    /// <summary>
    /// Shared constants.
    /// </summary>
    public class GlobalParam
    {
        /// <summary>
        /// Asset type of AssetUtil.GetAsset/SetAsset. The lobby registers one store, 0 (the UI),
        /// and the golden miner loads its fish in the lobby, so the fish are kept there too.
        /// </summary>
        public enum ASSET_TYPES
        {
            FISH = 0,
        }
    }
}
