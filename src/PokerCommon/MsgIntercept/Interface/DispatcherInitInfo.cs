using System.Collections.Generic;
using PokerCommon.Net.Interface;

namespace PokerCommon.MsgIntercept.Interface
{
    /// <summary>
    /// What a BY_SimpleMsgDispatchCenter connects to and with which codec objects. Codec fields
    /// left null get the defaults for TCP (AesDecDefault, LogicDataPackDefault).
    /// </summary>
    public class DispatcherInitInfo
    {
        public enum DispathcerType
        {
            TCP,
            HTTP,
        }

        public DispathcerType m_type = DispathcerType.TCP;
        public string m_dispatcherKey = string.Empty;

        // TCP
        public string m_strIp = string.Empty;
        public uint m_iPort;
        //内网ip和端口（代理连接时告诉代理的目标）
        public string m_strIntranetIp = string.Empty;
        public uint m_iIntranetPort;
        //代理ip和端口
        public List<string> ipArr_Proxp;
        public List<int> portArr_Proxy;

        // HTTP
        public string m_strURL = string.Empty;
        public string m_strBakURL = string.Empty;
        public IHttpDataPack m_httpDataPack;

        public IAesDec m_aesDec;
        public ILogicDataPack m_logicDataBale;
    }
}
