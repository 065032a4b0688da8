namespace Utilities
{
    public class StringUtils
    {
        /// <summary>
        /// Cuts a string at its first '\0' (the zero padding of a fixed-length field); null gives
        /// an empty string.
        /// </summary>
        public static string EraseZeroTail(string str)
        {
            if (str == null)
            {
                return string.Empty;
            }
            int index = str.IndexOf('\0');
            return index < 0 ? str : str.Substring(0, index);
        }
    }
}
