namespace PokerCommon.MsgIntercept.Interface
{
    /// <summary>
    /// Game logic registered with a message dispatch center: gets the network messages of its
    /// connection, the inside messages (link status included) and a 50 ms tick.
    /// </summary>
    public interface IGameLogicCommand
    {
        void HandleNetMsg(int iMsgType, byte[] pMsg, int iLen, string strSocketDispatcherKey);

        void HandleInsideMsg(string strMsgType, object msgContent);

        void UpdateFiftyMs();
    }
}
