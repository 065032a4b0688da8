namespace PokerCommon.Resource
{
    /// <summary>
    /// Receiver of a loader's progress (assets in this load, current one) and of its end.
    /// </summary>
    public interface IAssetLoadEvent
    {
        void SetCurrentProcess(int iTotalNum, int iCurrentNum);

        void LoadAssetFinal();
    }
}
