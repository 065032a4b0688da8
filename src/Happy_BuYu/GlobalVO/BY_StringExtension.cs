namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// Number parsing of saved strings, as Sdk.Tools does it.
    /// </summary>
    public static class BY_StringExtension
    {
        public static int str2int(this string str)
        {
            return Sdk.Tools.str2int(str);
        }

        public static long str2Long(this string str)
        {
            return Sdk.Tools.str2Long(str);
        }
    }
}
