namespace Happy_BuYu.UITool
{
    /// <summary>
    /// Where a panel is in its open/close animation (BY_BasePanel.m_status).
    /// </summary>
    public enum PanelStatus
    {
        ALREADY_LEAVE_SCREEN,
        ALREADY_IN_SCREEN,
        LEAVING_SCREEN,
    }
}
