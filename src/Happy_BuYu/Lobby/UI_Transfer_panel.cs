using Happy_BuYu.UITool;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Transfer (gift) panel kinds. The friend list opens the bag (113) with {kind, friend id};
    /// any non-zero kind puts the bag in present mode.
    /// </summary>
    public class UI_Transfer_panel : BY_BasePanel
    {
        public enum enumTranerPanelType
        {
            Present = 1,
        }
    }
}
