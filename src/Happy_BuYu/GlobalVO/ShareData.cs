using Happy_BuYu.Data;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// Share settings. The share texts and awards come from the server (UI_ShareMain), so nothing
    /// of the config is kept here.
    /// </summary>
    public class ShareData
    {
        public static bool ParseConfig(BY_ConfGameData data)
        {
            return true;
        }
    }
}
