/*
 * Runs the handshake for tunnelling through an HTTP proxy. SetConnectInfo stores the target, and
 * SendConnectInfo builds the CONNECT request bytes to send to the proxy. JudgeConnectInfoSuccess
 * parses the proxy's reply and records the outcome in m_iConnectStatus. Init resets that status to
 * waiting and must run before each attempt, because nothing else sets it back to 0.
 */
using System;
using System.Text;

namespace PokerCommon.Net.Proxy
{
    /// <summary>
    /// HTTP CONNECT proxy client: asks the proxy for a tunnel to the target and accepts a 2xx
    /// status line as success.
    /// </summary>
    public class HttpProxy : IProxy
    {
        private const string TAG = "HttpProxy ";

        // 0 等待代理回应，1 成功，2 失败
        private int m_iConnectStatus;
        private string m_strAimIp = string.Empty;
        private int m_iAimPort;

        public void Init()
        {
            m_iConnectStatus = 0;
        }

        public void SetConnectInfo(string strAimIp, int iAimPort)
        {
            m_strAimIp = strAimIp;
            m_iAimPort = iAimPort;
        }

        public byte[] SendConnectInfo()
        {
            string target = m_strAimIp + ":" + m_iAimPort;
            // Host repeats the target, and the empty line ends the header block so the proxy can
            // act on the request.
            string req = "CONNECT " + target + " HTTP/1.1\r\nHost: " + target + "\r\nProxy-Connection: Keep-Alive\r\n\r\n";
            return Encoding.ASCII.GetBytes(req);
        }

        public int GetConnectStatus()
        {
            return m_iConnectStatus;
        }

        public int JudgeConnectInfoSuccess(byte[] buf)
        {
            string text = Encoding.ASCII.GetString(buf);
            if (!text.StartsWith("HTTP/", StringComparison.Ordinal))
            {
                // A reply that is not HTTP returns -1 and leaves the status unchanged, so the
                // caller can tell it apart from a refusal (0).
                return -1;
            }
            // Status line: "HTTP/1.1 200 Connection established".
            string[] parts = text.Split(new char[] { ' ' }, 3);
            int iCode = 0;
            if (parts.Length > 1)
            {
                // A missing or unparsable code stays 0, so it counts as a refusal below.
                int.TryParse(parts[1], out iCode);
            }
            if (iCode >= 200 && iCode < 300)
            {
                m_iConnectStatus = 1;
                return 1;
            }
            if (CPrint.isPrint)
            {
                UnityEngine.Debug.LogWarning(TAG + "proxy refused " + m_strAimIp + ":" + m_iAimPort + " code=" + iCode);
            }
            m_iConnectStatus = 2;
            return 0;
        }
    }
}
