namespace PokerCommon.Util
{
    /// <summary>
    /// AssetUtil type numbers.
    /// </summary>
    public class AssetUtilConstant
    {
        //公共资源
        public const int COMMON = 0;
    }
}
