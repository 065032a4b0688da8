namespace PokerUtil
{
    /// <summary>
    /// Shared constants.
    /// </summary>
    public class GlobalParam
    {
        /// <summary> Asset type of AssetUtil.GetAsset/SetAsset (0 is the UI) </summary>
        public enum ASSET_TYPES
        {
            FISH = 1,
        }
    }
}
