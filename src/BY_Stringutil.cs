/// <summary>
/// String helpers for text taken from fixed-length message fields.
/// </summary>
public class BY_Stringutil
{
    /// <summary>
    /// Drops the surplus after the text: everything from the first '\0', then surrounding white
    /// space. Null gives an empty string.
    /// </summary>
    public static string ReduceSurplus(string str)
    {
        if (str == null)
        {
            return string.Empty;
        }
        int index = str.IndexOf('\0');
        if (index >= 0)
        {
            str = str.Substring(0, index);
        }
        return str.Trim();
    }
}
