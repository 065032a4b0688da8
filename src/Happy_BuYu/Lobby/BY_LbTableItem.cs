using PokerCommon.Model.GlobalData;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 大厅桌子数据. The lobby sits at no table, so it adds nothing to the factory table item;
    /// BY_LobbyMain registers it with GDUtil for the lobby scene.
    /// </summary>
    public class BY_LbTableItem : FactoryTableItem
    {
    }
}
