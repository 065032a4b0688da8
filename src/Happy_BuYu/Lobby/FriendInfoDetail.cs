namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// One entry of BY_LBGlobalParam.m_listFriendInfo.
    /// </summary>
    public class FriendInfoDetail
    {
    }
}
