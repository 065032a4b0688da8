/*
 * Opens a TCP connection with a timeout by starting BeginConnect and blocking the caller on a
 * static ManualResetEvent that ConnectCallback sets. Every field is static, so the event, the
 * success flag and the captured exception describe only the latest attempt, and m_sCurrentClient
 * lets the callback tell that attempt apart from stale ones. On success Connect returns the
 * connected client; on failure it rethrows the callback's exception, and on timeout it closes the
 * socket and throws TimeoutException.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace PokerCommon.Net
{
    class CAsyncTcpClient
    {
        private static Boolean m_bConnectOk = false;
        private static Exception m_sExceptCatched = null;
        private static ManualResetEvent m_sTimeEvent = new ManualResetEvent(false);
        private static volatile TcpClient m_sCurrentClient = null;

        //异步连接
        public static TcpClient Connect(String host, int port, int timeoutMSec)
        {
            //开始一个对主机的异步请求
            m_sTimeEvent.Reset();
            m_sExceptCatched = null;
            TcpClient tempTcpClient = null;
            String strHost = host;
            AddressFamily iAddressFamily = AddressFamily.InterNetwork;

            try
            {
                if (HttpDispatcher.GetIpAddrInfo != null)
                {
                    // The resolver hook's result is split on '&' into host and family, and only
                    // the family text ipv6 switches to an IPv6 socket. A result with no '&' makes
                    // the [1] index throw, which drops into the catch below.
                    strHost = HttpDispatcher.GetIpAddrInfo(strHost);
                    string[] strHost_Fam = strHost.Split('&');
                    strHost = strHost_Fam[0];
                    if (strHost_Fam[1] == "ipv6")
                    {
                        iAddressFamily = AddressFamily.InterNetworkV6;
                    }
                }
                tempTcpClient = new TcpClient(iAddressFamily);
                m_sCurrentClient = tempTcpClient;
                tempTcpClient.BeginConnect(strHost, port, new AsyncCallback(ConnectCallback), tempTcpClient);
            }
            catch (Exception)
            {
                // Any failure in resolving or starting the connect is retried once with the host
                // as given and a default TcpClient; an exception thrown here is not caught and
                // reaches the caller.
                tempTcpClient = new TcpClient();
                m_sCurrentClient = tempTcpClient;
                tempTcpClient.BeginConnect(host, port, new AsyncCallback(ConnectCallback), tempTcpClient);
            }
            // Waiting for Connect with TimeOut
            bool success = m_sTimeEvent.WaitOne(timeoutMSec, false);

            if (success)
            {
                if (m_bConnectOk == true)
                {
                    return tempTcpClient;
                }
                else
                {
                    throw m_sExceptCatched;
                }
            }
            else
            {
                // On timeout the socket is closed, and a callback that arrives later for it after a
                // new Connect has started is ignored.
                tempTcpClient.Close();
                throw new TimeoutException("Connection TimeOut");
            }
        }
        //请求连接时的回调方法
        private static void ConnectCallback(IAsyncResult  asyncresult)
        {
            // A stale callback returns before the try block, so it neither changes the result
            // flags nor sets the event.
            if (!Object.ReferenceEquals(asyncresult.AsyncState, m_sCurrentClient))
            {
                return;
            }
            try
            {
                m_bConnectOk = false;
                TcpClient tcpclient = asyncresult.AsyncState as TcpClient;
                if (tcpclient.Client != null)
                {
                    // 异步连接结束
                    tcpclient.EndConnect(asyncresult);
                    m_bConnectOk = true;
                }
                return;
            }
            catch (Exception ex)
            {
                m_bConnectOk = false;
                m_sExceptCatched = ex;
                return;
            }
            finally
            {
                //发送信号激活等待某事件完成的线程
                m_sTimeEvent.Set();
            }
        }

    }
}
