namespace PokerCommon.MsgIntercept.Interface
{
    /// <summary>
    /// Receiver of InsideMsgUtil messages, registered under its dispatcher key.
    /// </summary>
    public interface IHandleMsgDispatcher
    {
        string GetKey();

        /// <summary> 内部消息 </summary>
        void HandleInteralMsgDispatcher(string strMsgType, object msgContent);

        /// <summary> 模拟的网络消息 </summary>
        void HandleMsgDispatcher(int iMsgType, byte[] pMsg, int iLen);
    }
}
