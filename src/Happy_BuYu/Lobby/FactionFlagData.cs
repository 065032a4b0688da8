using System;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// One club flag (badge) of the flag table: its number, 1 upwards, and its sprite.
    /// </summary>
    [Serializable]
    public class FactionFlagData
    {
        public int num;
        public string icon_flag = string.Empty;
    }
}
