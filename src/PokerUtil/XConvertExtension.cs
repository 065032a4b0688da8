namespace PokerUtil
{
    /// <summary>
    /// XConvert reads called on the received bytes themselves: data.ToObject&lt;T&gt;(ref offset).
    /// </summary>
    public static class XConvertExtension
    {
        public static T ToObject<T>(this byte[] data, ref int offset)
        {
            return XConvert.ToObject<T>(data, ref offset);
        }
    }
}
