using Happy_BuYu.Data;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// Lottery settings. The lottery's draws and awards come from the server, so nothing of the
    /// config is kept here.
    /// </summary>
    public class BY_LotteryProfiles
    {
        public static bool ParseConf(BY_ConfGameData data)
        {
            return true;
        }
    }
}
