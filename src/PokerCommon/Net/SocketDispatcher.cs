/*
 * Keeps one TCP link for the client, first direct and then through a list of proxies, and passes
 * traffic between that link and the caller through two queues. Connect waits up to five seconds on
 * an event that ConnectCallback sets, then starts a receive loop in ReceiveCallBack. To send, an
 * object is serialised, given to the logic pack, encrypted and framed by the data pack before
 * Send. Incoming bytes go the other way (framed by PushData, decrypted, unpacked) and are queued
 * for GetMsg. Link events are queued as status records for GetSocketStatus, and on failure
 * HandleConnectError calls Connect again for each proxy in turn until one connects or none are
 * left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Net.Sockets;
using System.Threading;
using PokerCommon.Net;
using PokerCommon.Net.Interface;
using PokerCommon.Net.Proxy;
using Sdk;

namespace PokerCommon.Net
{
    public class SocketDispatcher : Interface.IDispatcher
    {
        private const string TAG = "SocketDispatcher ";
        // 连接
        private System.Net.Sockets.Socket m_socket = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

        // 是否连接
        private bool m_bConnect = false;

        // 是否已经关闭
        private bool m_bAlreadyClose = false;

        // 连接阻塞
        private ManualResetEvent connectDone = new ManualResetEvent(false);

        // 发送事件
        private AutoResetEvent m_ev = new System.Threading.AutoResetEvent(false);

        // 消息队列
        private Queue m_queMsg = Queue.Synchronized(new Queue());

        // 状态队列
        private Queue m_queSocketExp = Queue.Synchronized(new Queue());

        // 连接信息
        private string m_strIp = string.Empty;
        private string m_strKey = string.Empty;

        // 加密
        private IAesDec m_aesDec;

        // 数据包
        private IDataPack m_data;

        // 逻辑数据包
        private ILogicDataPack m_logicData;

        // 是否锁定
        private bool m_isLock;

        // 端口号
        private uint m_iPort;

        // 代理模式
        //是否代理
        private bool m_bProxy;

        //当前代理ip是第几个
        private int index_CurUsedProxpIp;
        //代理ip和port
        private List<string> ipArr_Proxp;
        /// <summary>
        /// Parallel to ipArr_Proxp: the entry at the same index is that proxy's port.
        /// HandleConnectError and JudgeProxyReceive read both lists with index_CurUsedProxpIp, so
        /// the two lists must have the same length.
        /// </summary>
        private List<int> portArr_Proxy;
        //内网ip和port
        private uint m_iProxyAimPort;
        /// <summary>
        /// Target host that the proxy is asked to reach. SetProxyServerInfo falls back to m_strIp
        /// and m_iPort when no intranet address is given.
        /// </summary>
        private string m_proxyAimIp = string.Empty;
        //代理类型
        private IProxy m_proxy = null;

        //是否测试设置多个代理ip
        public static bool isTestMoreProxp = false;
        //测试时，记录前几个代理是否是不成功的
        private List<bool> testProxpArr;

        /// <summary>
        /// Optional static hook. Connect expects its result in the form "host&amp;family", and a
        /// part after '&amp;' equal to "ipv6" selects an IPv6 socket. A result without '&amp;'
        /// throws when arr[1] is read, and that is handled as connect failure 2.
        /// </summary>
        public delegate string AddrInfoFunc(string strIP);
        public static AddrInfoFunc GetIpAddrInfo = null;

        /// <summary>
        /// The three pack and crypto objects are used by every send and receive. ChangeConnect
        /// later replaces them with fresh instances of the same concrete types.
        /// </summary>
        public SocketDispatcher(string strKey
                                    , IAesDec aesDec
                                    , IDataPack dataPack
                                    , ILogicDataPack logicDataBale)
        {
            m_strKey = strKey;
            m_aesDec = aesDec;
            m_data = dataPack;
            m_logicData = logicDataBale;
            m_socket.NoDelay = false;
        }

        /// <summary>
        /// Connect
        /// </summary>
        /// <param name="strHost"></param>
        /// <param name="iPort"></param>
        /// <param name="callBack"></param>
        /// <returns></returns>
        public bool Connect(string strHost, uint iPort, AsyncCallback callBack)
        {
            // A live link is reused. A repeat call while connected and not closed returns at once
            // and does not record the new host or port.
            if (m_bConnect && !m_bAlreadyClose)
            {
                return true;
            }

            m_strIp = strHost;
            m_iPort = iPort;
            if (CPrint.isPrint)
            {
                Debug.Log(TAG + "连接 " + m_strIp + ":" + m_iPort);
            }

            #region Test
            //test proxy 
            if (isTestMoreProxp && testProxpArr != null && testProxpArr.Count>0)
            {
                // Test-only path. When the test flags are set, the testProxpArr entry for the
                // current attempt forces a failure. Outside proxy mode the entry after the last
                // proxy slot is used; SetProxyServerInfo appends that entry as true, so the direct
                // attempt fails and proxy 0 is tried next.
                if (!m_bProxy)
                {
                    if (testProxpArr[ipArr_Proxp.Count])
                    {
                        HandleConnectError(0);
                        // HandleConnectError may already have reconnected through a proxy by
                        // nesting a call to Connect. m_bConnect holds that nested result, so it is
                        // returned instead of a fixed false.
                        return m_bConnect;
                    }
                }
                else
                {
                    if (testProxpArr[index_CurUsedProxpIp])
                    {
                        HandleConnectError(0);
                        return m_bConnect;
                    }
                }
            }
            #endregion

            try
            {
                string ipHost = m_strIp;
                AddressFamily ipAddType = AddressFamily.InterNetwork;
                //判断ipv6
                if (GetIpAddrInfo != null)
                {
                    ipHost = GetIpAddrInfo(ipHost);
                    string[] arr = ipHost.Split('&');
                    ipHost = arr[0];
                    // Only the exact text "ipv6" switches the family. Any other second part keeps
                    // IPv4.
                    if (arr[1] == "ipv6")
                    {
                        ipAddType = AddressFamily.InterNetworkV6;
                    }
                }

                // 远程终端
                connectDone.Reset();
                // A fresh socket is made for each attempt so that the address family chosen above
                // takes effect. A still-connected old socket is closed first.
                if (null != m_socket && m_socket.Connected)
                {
                    m_socket.Close();
                }
                m_socket = new Socket(ipAddType, SocketType.Stream, ProtocolType.Tcp);

                // The socket itself is passed as the async state. ConnectCallback compares it with
                // m_socket to drop callbacks from an earlier attempt.
                m_socket.BeginConnect(ipHost,
                                      (int)m_iPort,
                                      new AsyncCallback(ConnectCallback),
                                      m_socket);
                // The result of WaitOne is not checked. Whether the attempt succeeded is judged
                // from Connected just below, whether the wait ended by signal or by timeout.
                connectDone.WaitOne(5000, false);

                // 接受
                if (m_socket.Connected)
                {
                    // One 4096-byte buffer serves the whole receive loop. It travels as the async
                    // state, and each callback posts the next read with the same array.
                    byte[] buf = new byte[4096];
                    m_socket.BeginReceive(buf, 0, buf.Length, SocketFlags.None, new AsyncCallback(ReceiveCallBack), buf);
                    // m_bConnect is set only after the first read is posted, and SendMsg returns
                    // -1 until then.
                    m_bConnect = true;
                    m_bAlreadyClose = false;
                }
                else
                {
                    HandleConnectError(1);
                }
            }
            catch (Exception e)
            {
                if (CPrint.isPrint)
                {
                    Debug.LogWarning(TAG + "Connect()" + e.ToString());
                }
                 HandleConnectError(2);
            }
            // This can be true even after a failure in this call, when the nested proxy retry
            // inside HandleConnectError connected.
            return m_bConnect;
        }

        /// <summary>
        /// Chooses between giving up and trying the next proxy. Outside proxy mode, a non-empty
        /// list starts at index 0; in proxy mode the index moves on while a proxy remains. For
        /// example, with three proxies a direct failure tries 0, the next failures try 1 and 2, and
        /// a failure at 2 queues socketNotLink. Each retry calls Connect recursively, which adds
        /// one stack level per proxy.
        /// </summary>
        private void HandleConnectError(int from)
        {
            if (CPrint.isPrint)
            {
                Debug.Log(TAG + "连接失败 from="+from+",m_bProxy="+ m_bProxy+",index_CurUsedProxpIp="+ index_CurUsedProxpIp);
            }
            //那就是在代理模式下，且尝试了所有代理模式， 则发送连接失败消息
            //那就是不是代理模式下，代理ip的个数是0，则发送连接失败消息

            int ifRetryProxyCode = 0;
            if (m_bProxy)
            {
                if (index_CurUsedProxpIp < ipArr_Proxp.Count - 1)
                {
                    ifRetryProxyCode = 1;
                    index_CurUsedProxpIp++;
                }
                else
                {
                }
            }
            else
            {
                if (ipArr_Proxp != null && ipArr_Proxp.Count > 0)
                {
                    ifRetryProxyCode = 1;
                    index_CurUsedProxpIp = 0;
                }
                else
                {
                }
            }

            // No retry is left, so the link is marked down and one socketNotLink record tells the
            // caller.
            if (ifRetryProxyCode == 0)
            {
                m_bConnect = false;
                SocketStatusInfo status_info = new SocketStatusInfo("socketNotLink", new SocketDetailInfo(TAG + "Proxy=" + m_bProxy + ",connect fail," + m_strIp + ":" + m_iPort + ",intranetIp " + m_proxyAimIp + ":" + m_iProxyAimPort));
                m_queSocketExp.Enqueue(status_info);
            }
            else if (ifRetryProxyCode == 1)
            {
                string ip_Proxp = ipArr_Proxp[index_CurUsedProxpIp];
                int port_Proxy = portArr_Proxy[index_CurUsedProxpIp];

                if (CPrint.isPrint)
                {
                    Debug.Log(TAG + "连接第"+(index_CurUsedProxpIp+1)+"个代理ip（共"+ ipArr_Proxp.Count + "个）" + ip_Proxp + ":" + port_Proxy);
                }
                // SetProxy(true) queues a socketProxy record. It also turns on the handshake steps
                // in ConnectCallback and JudgeProxyReceive.
                SetProxy(true, ip_Proxp, port_Proxy);
                if (m_proxy == null)
                {
                    // One HttpProxy is created on first use and reused for every later proxy. Init
                    // and SetConnectInfo are called again before each attempt with the real
                    // target.
                    m_proxy = new HttpProxy();
                }
                m_proxy.Init();
                m_proxy.SetConnectInfo(m_proxyAimIp, (int)m_iProxyAimPort);
                // Recursive retry. The callback argument is null because Connect never reads it.
                Connect(ip_Proxp, (uint)port_Proxy, null);
            }
        }

        /// <summary>
        /// asyc connect
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            // Runs on a thread-pool thread. connectDone is set in finally so that Connect stops
            // waiting on failure as well as success. A callback for a socket that an earlier,
            // timed-out attempt left behind is ignored.
            if (ar.AsyncState != m_socket)
            {
                return;
            }
            Socket client;
            try
            {
                // Retrieve the socket from the state object.
                client = (Socket)ar.AsyncState;

                // Complete the connection.
                client.EndConnect(ar);
            }
            catch (Exception e)
            {
                if (CPrint.isPrint)
                {
                    Debug.LogWarning(TAG + "ConnectCallback()" + e.ToString());
                }
                // The failure is not reported here. After the event is set, Connect sees Connected
                // as false and calls HandleConnectError.
                return;
            }
            finally
            {
                // Signal that the connection has been made.
                connectDone.Set();
            }

            //是非代理模式，且physics.connect直接成功为联网成功
            //代理模式，且tcpclinet.connect成功，为socket连接成功
            if (!m_bProxy)
            {
                // On a direct link, a TCP connection counts as success. Through a proxy, success
                // is reported only when the proxy accepts the request sent below.
                SocketStatusInfo status_info = new SocketStatusInfo("socketLinkSuccess", m_strIp + ":" + m_iPort + ",代理模式" + m_bProxy);
                m_queSocketExp.Enqueue(status_info);
            }
            else
            {
                if (m_bProxy)
                {
                    // The proxy's answer to this request arrives on the first receive, where
                    // JudgeProxyReceive judges it.
                    byte[] msg = m_proxy.SendConnectInfo();
                    // 发送
                    m_socket.Send(msg, msg.Length, SocketFlags.None);
                }
            }
        }

        /// <summary>
        /// IsConnect
        /// </summary>
        /// <returns></returns>
        public bool IsConnect()
        {
            // Returns the socket's own state. This can differ from m_bConnect, for example while a
            // proxy link is TCP-connected but the proxy has not yet answered.
            return m_socket.Connected;
        }

        /// <summary>
        /// SendMsg
        /// </summary>
        /// <returns></returns>
        public int SendMsg(object obj, int iType)
        {
            if (CPrint.isPrint)
            {
                Debug.Log(TAG + "SendMsg() 发送网络消息msgType=" + Tools.IntTo0xStr(iType) + ",m_strIp=" + m_strIp + ":" + m_iPort + ",代理模式" + m_bProxy);
            }
            // Returns -1 without sending after Close or an exceptional close, and also before
            // Connect has succeeded.
            if (m_bAlreadyClose)
            {
                return -1;
            }

            if (!m_bConnect)
            {
                return -1;
            }

            // -3 is returned when framing or Send throws. Otherwise the result is the byte count
            // that Send returns.
            int iSendSize = -3;
            // logic pack
            byte[] objData = PokerUtil.XConvert.ToByte(obj);
            // The return value is ignored. Encrypt receives objData as it stands after this call.
            m_logicData.Pack(objData, iType);

            // data encrypt
            byte[] bufData = objData;
            bufData = m_aesDec.Encrypt(bufData);

            // pack
            try
            {
                // IsEnc tells the framer whether the payload was encrypted.
                byte[] bufSend = m_data.Pack(bufData, m_aesDec.IsEnc());

                // 发送
                iSendSize = m_socket.Send(bufSend, bufSend.Length, SocketFlags.None);
            }
            catch (Exception i)
            {
                if (CPrint.isPrint)
                {
                    Debug.LogError(TAG + "SendMsg() exception 4"); Debug.LogError(TAG + "SendMsg()" + i.ToString());
                }
                // A failed send closes the link and queues socketNotLink through ExceptClose.
                ExceptClose(4, i.ToString());
            }
            return iSendSize;
        }
        /// <summary>
        /// Uses the same pipeline as the single-object overload, but every object is serialised and
        /// joined in list order into one payload under one message type. A null or empty list
        /// returns -1, and nothing is logged before sending.
        /// </summary>
        public int SendMsg(List<object> objs, int iType)
        {
            if (m_bAlreadyClose)
            {
                return -1;
            }

            if (!m_bConnect)
            {
                return -1;
            }
            if (objs == null || objs.Count <= 0)
            {
                return -1;
            }
            int iSendSize = -3;
            // logic pack
            byte[] bytes_firstObj = PokerUtil.XConvert.ToByte(objs[0]);
            List<byte> listBytes = new List<byte>();
            listBytes.AddRange(bytes_firstObj);
            for (int i = 1; i < objs.Count; i++)
            {
                listBytes.AddRange(PokerUtil.XConvert.ToByte(objs[i]));
            }
            byte[] objData = listBytes.ToArray();
            m_logicData.Pack(objData, iType);

            // data encrypt
            byte[] bufData = objData;
            bufData = m_aesDec.Encrypt(bufData);

            // pack
            try
            {
                byte[] bufSend = m_data.Pack(bufData, m_aesDec.IsEnc());

                // 发送
                iSendSize = m_socket.Send(bufSend, bufSend.Length, SocketFlags.None);
            }
            catch (Exception i)
            {
                if (CPrint.isPrint)
                {
                    Debug.LogError(TAG + "SendMsg() exception 3"); Debug.LogError(TAG + "SendMsg()" + i.ToString());
                }
                // Error code 3 marks this overload in the status text; the single-object overload
                // uses 4.
                ExceptClose(3, i.ToString());
            }
            return iSendSize;
        }

        /// <summary>
        /// GetMsg
        /// </summary>
        /// <returns></returns>
        public Interface.Decompression GetMsg()
        {
            // Does not block: null means no message is waiting. ReceiveCallBack adds entries from
            // a pool thread, so the caller polls this method.
            if (m_queMsg.Count <= 0)
            {
                return null;
            }

            return m_queMsg.Dequeue() as Interface.Decompression;
        }

        /// <summary>
        /// GetSocketStatus
        /// </summary>
        /// <returns></returns>
        public Interface.SocketStatusInfo GetSocketStatus()
        {
            // Does not block. Records come from Connect, the callbacks, SetProxy and ExceptClose,
            // in the order they happened.
            if (m_queSocketExp.Count <= 0)
            {
                return null;
            }

            return m_queSocketExp.Dequeue() as Interface.SocketStatusInfo;
        }

        /// <summary>
        /// Switches to a new server. It drops the current link and any unread status records, and
        /// makes fresh crypto and pack objects of the same types, so state in the old instances is
        /// not carried over. The proxy lists are kept, a new proxy target is set, and the
        /// connection starts direct again.
        /// </summary>
        public void ChangeConnect(string strHost, uint iPort, string strIntranetHost, uint iIntranetPort)
        {
            //last connect close
            if (m_bConnect)
            {
                m_bConnect = false;
                m_socket.Close();
                m_queSocketExp.Clear();
            }

            //init again
            m_aesDec = (IAesDec)Activator.CreateInstance(m_aesDec.GetType());
            m_data = (IDataPack)Activator.CreateInstance(m_data.GetType());
            m_logicData = (ILogicDataPack)Activator.CreateInstance(m_logicData.GetType());

            //设置代理和非代理连接ip（注意，这个设置一定要在connect之前）
            m_strIp = strHost;
            m_iPort = iPort;
            // Must run before SetProxy and Connect: with an empty intranet host it takes m_strIp
            // and m_iPort, set just above, as the proxy target.
            SetProxyServerInfo(ipArr_Proxp, portArr_Proxy, strIntranetHost, (int)iIntranetPort);
            // Leaves proxy mode and resets the proxy index, so a failure starts again at the first
            // proxy. It also queues a socketNormal record.
            SetProxy(false, string.Empty, 0);

            // connect
            Connect(strHost, iPort, null);
        }
        /// <summary>
        /// In this overload and the three that follow, the extra arguments are accepted and
        /// ignored; all four forward to the plain SendMsg.
        /// </summary>
        public int SendMsg(List<object> objs, int bType, string otherData)
        {
            return SendMsg(objs, bType);
        }

        public int SendMsg(List<object> objs, int bType, string otherData, int iTimeout, int iReplayTime)
        {
            return SendMsg(objs, bType);
        }

        public int SendMsg(object obj, int bType, string otherData)
        {
            return SendMsg(obj, bType);
        }

        public int SendMsg(object obj, int bType, string otherData, int iTimeOut, int iReplayTime)
        {
            return SendMsg(obj, bType);
        }

        /// <summary>
        /// While this flag is set, the next ReceiveCallBack blocks its pool thread on m_ev before
        /// reading, so no new messages are queued.
        /// </summary>
        public void LockMsg()
        {
            m_isLock = true;
        }

        public void UnlockMsg()
        {
            m_isLock = false;
            // Sets the AutoResetEvent, which releases one waiting callback. At most one callback
            // can be waiting, because each read is posted only after the previous one has been
            // handled.
            m_ev.Set();
        }

        /// <summary>
        /// Close
        /// </summary>
        /// <returns></returns>
        public void Close()
        {
            // Does nothing unless connected. Setting m_bAlreadyClose makes sends return -1 and the
            // pending receive stop, and m_bConnect stays true, so a later Connect still builds a
            // new socket. Unlike ExceptClose, this queues no status record.
            try
            {
                if (!m_bConnect)
                {
                    return;
                }
                if (CPrint.isPrint)
                {
                    Debug.Log(TAG + "Close()");
                }
                m_bAlreadyClose = true;
                m_socket.Close();
            }
            catch (Exception e)
            {
                if (CPrint.isPrint)
                {
                    Debug.LogWarning(TAG + "Close()" + e);
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread each time a read completes. It checks for close, waits if locked,
        /// lets the proxy handshake take the data, then feeds the bytes to the framer. PushData
        /// returns the number of whole frames ready; each frame is decrypted, unpacked and queued,
        /// for example two frames with pushRlt 2.
        /// </summary>
        private void ReceiveCallBack(IAsyncResult ar)
        {
            if (m_bAlreadyClose)
            {
                return;
            }

            if (m_isLock)
            {
                m_ev.WaitOne();
            }

            byte[] buf = (byte[])ar.AsyncState;

            try
            {
                int bytesRead = m_socket.EndReceive(ar);
                // A read of zero bytes means the peer closed the stream. ExceptClose queues
                // socketNotLink and no further read is posted.
                if (0 == bytesRead)
                {
                    if (CPrint.isPrint)
                    { Debug.LogError(TAG + "ReceiveCallBack() exception 1"); }
                    ExceptClose(1, string.Empty);
                    return;
                }
                // During the proxy handshake the read is used up by JudgeProxyReceive, which posts
                // the next read itself once the proxy accepts.
                if (JudgeProxyReceive(buf))
                {
                    return;
                }

                // 解压
                int pushRlt = m_data.PushData(buf, bytesRead);

                for (int i = 0; i < pushRlt; ++i)
                {
                    byte[] bufUnZip = m_data.GetData();

                    // 解密
                    bufUnZip = m_aesDec.Decrypt(bufUnZip);

                    // 进入消息队列
                    int iMsgDataLen = m_logicData.UnPack(bufUnZip);

                    // Each queued message carries the length that UnPack reports together with the
                    // whole decrypted buffer.
                    m_queMsg.Enqueue(new PokerCommon.Net.Interface.Decompression(iMsgDataLen, bufUnZip, bufUnZip.Length));
                }

                // Posted only after every frame is queued, so reads never overlap.
                m_socket.BeginReceive(buf, 0, buf.Length, SocketFlags.None, new AsyncCallback(ReceiveCallBack), buf);
            }
            catch (ObjectDisposedException)
            {
                // The socket was closed under the pending read by Close or ExceptClose. The loop
                // ends here without a status record.
                if (CPrint.isPrint)
                {
                    Debug.LogWarning(TAG + "ReceiveCallBack() ObjectDisposedException,but continue");
                }
            }
            catch (SocketException e) when (e.SocketErrorCode == SocketError.OperationAborted)
            {
                // .NET ends the receive of a closed link so, where Mono throws ObjectDisposedException
            }
            catch (Exception e)
            {
                // Any other error ends the loop and closes the link with error code 2.
                if (CPrint.isPrint)
                {
                    Debug.LogError(TAG + "ReceiveCallBack() exception 2");
                    Debug.LogError(TAG + "ReceiveCallBack()" + e.ToString());
                    if (e is System.Net.Sockets.SocketException)
                    { Debug.LogError(TAG + "ReceiveCallBack()" + (e as System.Net.Sockets.SocketException).ErrorCode); }
                }
                //连接超时"ReceiveCallBack()System.Net.Sockets.SocketException: 提供的参数无效。
                //如果提供的数据比已定义的数据长则可能会出现一个特定的异常。 
                ExceptClose(2, e.ToString());
            }
        }

        /// <summary>
        /// Returns true when the buffer was a handshake reply that must not reach the framer. It
        /// acts only in proxy mode while the proxy's status is 0. From JudgeConnectInfoSuccess, 1
        /// means accepted and 0 means refused; any other value returns false, and the bytes are
        /// handled as data. A refusal posts no further read and does not try another proxy.
        /// </summary>
        private bool JudgeProxyReceive(byte[] buf)
        {
            //11210代理模式下请求代理连接
            if (m_bProxy && m_proxy.GetConnectStatus() == 0)
            {
                //请求代理连接返回确定
                int ifConnSuccess = m_proxy.JudgeConnectInfoSuccess(buf);
                //只有返回一个确定的值，才表示是连接成功的，而不是期待的vpn的返回值然后
                //开始收发数据

                if (ifConnSuccess == 1)
                {
                    //http代理连接成功
                    SocketStatusInfo status_info = new SocketStatusInfo("socketLinkSuccess", ipArr_Proxp[index_CurUsedProxpIp] + ":" + portArr_Proxy[index_CurUsedProxpIp] + ",代理模式:" + m_bProxy);
                    m_queSocketExp.Enqueue(status_info);

                    // 接受
                    m_socket.BeginReceive(buf, 0, buf.Length, SocketFlags.None, new AsyncCallback(ReceiveCallBack), buf);
                    // The reply bytes are consumed here and not handled as message data.
                    return true;
                }
                else if (ifConnSuccess == 0)
                {
                    SocketStatusInfo status_info = new SocketStatusInfo("socketNotLink", new SocketDetailInfo(TAG + "Proxy connect fail," + ipArr_Proxp[index_CurUsedProxpIp] + ":" + portArr_Proxy[index_CurUsedProxpIp] + ",intranetIp " + m_proxyAimIp + ":" + m_iProxyAimPort));
                    m_queSocketExp.Enqueue(status_info);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// ExceptClose
        /// </summary>
        /// <returns></returns>
        private void ExceptClose(int from, string exceptionInfo)
        {
            // Acts only when the link is connected. It closes the socket and sets m_bAlreadyClose
            // so that SendMsg and ReceiveCallBack stop; the caller learns of the close from
            // socketNotLink. The from code only appears in the text: 1 zero-byte read, 2 receive
            // error, 3 and 4 send errors.
            if (m_bConnect)
            {
                SocketStatusInfo status_info = new SocketStatusInfo("socketNotLink", new SocketDetailInfo(TAG + "Exception close" + from + "," + exceptionInfo + ",Proxy=" + m_bProxy + ",connect " + m_strIp + ":" + m_iPort + ",intranetIp " + m_proxyAimIp + ":" + m_iProxyAimPort));
                m_queSocketExp.Enqueue(status_info);
                m_socket.Close();
                m_bAlreadyClose = true;
            }
        }
        public void ChangeConnect(string strUrl, string strBakURL)
        {
        }

        public bool Connect(string strUrl, string strBakUrl)
        {
            return false;
        }

        /// <summary>
        /// 是否代理
        /// </summary>
        /// <returns></returns>
        public bool IsProxy()
        {
            return m_bProxy;
        }
        /// <summary>
        /// 设置代理和非代理连接ip（注意，这个设置一定要在connect之前）
        /// </summary>
        public void SetProxyServerInfo(List<string> proxyIpArr, List<int> proxyPortArr, string aimIp, int aimPort)
        {
            // The lists are stored as references, not copied. Both are indexed by
            // index_CurUsedProxpIp, so they must be the same length.
            this.ipArr_Proxp = proxyIpArr;
            this.portArr_Proxy = proxyPortArr;

            // Test flags are built only when logging is on and the list is not empty. The first
            // three proxies fail, and one extra true entry forces the direct attempt to fail. For
            // example, five proxies give [true,true,true,false,false,true].
            if (CPrint.isPrint && proxyIpArr!=null && proxyIpArr.Count>0)
            {
                if (CPrint.isPrint)
                {
                    Debug.Log(TAG + "设置的代理ip数量=" + proxyIpArr.Count);
                }
                
                if (isTestMoreProxp)
                {
                    testProxpArr = new List<bool>();
                    for (int i = 0; i < proxyIpArr.Count; i++)
                    {
                        testProxpArr.Add(i < 3);
                    }
                    //让代理都失败
                    testProxpArr.Add(true);
                }
            }

            //对应http访问目标机的PC内网ip和端口
            if (string.IsNullOrEmpty(aimIp))
            {
                // An empty target falls back to the current direct host and port, so those must
                // already be set.
                m_proxyAimIp = this.m_strIp;
                m_iProxyAimPort = this.m_iPort;
            }
            else
            {
                m_proxyAimIp = aimIp;
                m_iProxyAimPort = (uint)aimPort;
            }
            if (CPrint.isPrint)
            {
                Debug.Log(TAG + "设置的内网ip=" + aimIp + ":" + aimPort);
            }
        }

        /// <summary>
        /// 是否是代理连接
        /// </summary>
        /// <param name="ip_Proxp"></param>
        /// <param name="port_Proxy"></param>
        public void SetProxy(bool bProxy, string ip_Proxp, int port_Proxy)
        {
             // Each call queues exactly one record, socketProxy or socketNormal. Switching to
             // direct mode also resets the proxy index, so the next failure starts with the first
             // proxy.
             m_bProxy = bProxy;
            if (m_bProxy)
            {
                SocketStatusInfo status_info = new SocketStatusInfo("socketProxy", ip_Proxp + ":" + port_Proxy);
                m_queSocketExp.Enqueue(status_info);
            }
            else
            {
                index_CurUsedProxpIp = 0;
                SocketStatusInfo status_info = new SocketStatusInfo("socketNormal", m_strIp + ":" + m_iPort);
                m_queSocketExp.Enqueue(status_info);
            }
        }
        private void RemoveReceiveCallBack(IAsyncResult ar)
        {
        }
        /// <summary>
        /// 测试
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private string pri(byte[] data)
        {
            // Lists the bytes as decimal numbers, each followed by a comma: {1,255} gives
            // "1,255,".
            string strData = string.Empty;
            for (int i = 0; i < data.Length; ++i)
            {
                strData += data[i] + ",";
            }

            return strData;
        }
    }
}
