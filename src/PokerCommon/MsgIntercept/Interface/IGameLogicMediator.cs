namespace PokerCommon.MsgIntercept.Interface
{
    /// <summary>
    /// View-side counterpart of IGameLogicCommand; a dispatch center calls its mediators after its
    /// commands.
    /// </summary>
    public interface IGameLogicMediator
    {
        void HandleNetMsg(int iMsgType, byte[] pMsg, int iLen, string strSocketDispatcherKey);

        void HandleInsideMsg(string strMsgType, object msgContent);

        void UpdateFiftyMs();
    }
}
