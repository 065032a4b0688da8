using PokerCommon.Net.Interface;

namespace Happy_BuYus.Util
{
    /// <summary>
    /// The lobby's HTTP codec objects, kept by BY_LobbyMain so requests built outside the
    /// dispatcher are encoded the same way.
    /// </summary>
    public class BY_HexUtil
    {
        public static IAesDec m_aesDec;
        public static IHttpDataPack m_httpDataPack;
        public static ILogicDataPack m_logicDataPack;
    }
}
