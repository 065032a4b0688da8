namespace PokerCommon.Model.GlobalData
{
    /// <summary>
    /// A player node that takes over data from the node of the previous scene when GDUtil.init
    /// creates it for a new scene.
    /// </summary>
    public interface ISyncData
    {
        void SyncData(string strLastSceneName);
    }
}
