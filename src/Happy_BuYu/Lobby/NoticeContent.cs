namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// One entry of BY_LBGlobalParam.m_listNoticeContent.
    /// </summary>
    public class NoticeContent
    {
    }
}
