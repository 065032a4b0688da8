namespace PokerCommon.Net.Proxy
{
    /// <summary>
    /// Handshake with a proxy that SocketDispatcher connects through: the request naming the real
    /// target, and the check of the proxy's reply.
    /// </summary>
    public interface IProxy
    {
        void Init();

        void SetConnectInfo(string strAimIp, int iAimPort);

        byte[] SendConnectInfo();

        /// <summary>
        /// 0 while the handshake reply is still awaited.
        /// </summary>
        int GetConnectStatus();

        /// <summary>
        /// 1 when buf is the proxy's acceptance, 0 when it is a refusal, -1 when it is not a proxy
        /// reply at all.
        /// </summary>
        int JudgeConnectInfoSuccess(byte[] buf);
    }
}
