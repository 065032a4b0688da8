namespace PokerCommon.Msg
{
    /// <summary>
    /// Asset group numbers for AssetUtil.GetAsset.
    /// </summary>
    public class AssetType
    {
        /// <summary> The lobby's loaded prefabs (the scene's asset group 0). </summary>
        public const int PrefabObj = 0;
    }
}
