namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// Online player count of a room (BY_CenterServerManage.onlineNums); nothing fills it in this
    /// version.
    /// </summary>
    public class OnlineNumDef
    {
    }
}
