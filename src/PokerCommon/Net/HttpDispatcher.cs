/*
 * Sends game messages as hex-encoded HTTP requests and turns the replies back into messages, one
 * request at a time, driven by Unity's Update. Init must run first: it supplies the encryption and
 * packing objects and starts polling. Connect then sets the URLs, fills the D-plus host list and
 * reports link success. SendMsg serializes, stamps the header, encrypts and hex-encodes a message
 * into a queued CHttpRequest. ListenerRequest starts the next request only when none is in flight,
 * retries it or fails it, and decodes the reply; callers poll GetMsg for replies and
 * GetSocketStatus for link events and errors.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Collections;
using System;
using System.Net.Sockets;
using PokerCommon.Net.Interface;
using UnityEngine;
using System.Security.Cryptography;

namespace PokerCommon.Net
{
    public class HttpDispatcher : MonoBehaviour, IDispatcher
    {

        private const string TAG = "HttpDispatcher ";
        public delegate string AddrInfoFunc(string strIP);
        public static AddrInfoFunc GetIpAddrInfo = null;
        private IAesDec m_aesDec;
        private IHttpDataPack m_httpDataPack;
        private ILogicDataPack m_logicDataPack;
        private string m_strDispatcherKey;
        private long m_lCurrentRequestID;
        private bool m_bLock = false;
        /// <summary>
        /// When false, or when the URL contains "192.168", Connect skips the D-plus lookup and uses
        /// the URL's own host.
        /// </summary>
        public bool m_bUseDPlus = true;
        private string m_strURL = string.Empty;
        private string m_strBakURL = string.Empty;

        /// <summary>
        /// Requests waiting to start, in SendMsg order.
        /// </summary>
        private List<CHttpRequest> m_readyHttpReq = new List<CHttpRequest>();
        /// <summary>
        /// Requests in flight. ListenerRequest adds one only when this list is empty, so it never
        /// holds more than one.
        /// </summary>
        private List<CHttpRequest> m_lisHttpReq = new List<CHttpRequest>();
        /// <summary>
        /// Synchronized queues for replies (Decompression) and status events (SocketStatusInfo),
        /// drained one item at a time by GetMsg and GetSocketStatus.
        /// </summary>
        private Queue m_queMsg = Queue.Synchronized(new Queue());
        private Queue m_queSocketExp = Queue.Synchronized(new Queue());
        /// <summary>
        /// Time of the last poll in milliseconds (UTC ticks divided by 10000).
        /// </summary>
        private long m_lastListenerRequest;
        /// <summary>
        /// Minimum gap between polls, in milliseconds.
        /// </summary>
        private int m_iInteral = 30;
        private bool m_bStarListener = false;

        /// <summary>
        /// Hosts handed to each new request; GetDplusIp picks one at random.
        /// </summary>
        private List<string> m_lisDplusIPS = new List<string>();

        public void Init(string strDispatcherKey, IAesDec aesDec, IHttpDataPack httpDataPack, ILogicDataPack logicDataBale)
        {
            m_strDispatcherKey = strDispatcherKey;
            m_aesDec = aesDec;
            m_httpDataPack = httpDataPack;
            m_logicDataPack = logicDataBale;

            // Update does no polling until this runs, and SendMsg needs the objects set here.
            m_bStarListener = true;
            m_lastListenerRequest = System.DateTime.UtcNow.Ticks / 10000;
        }

        //url就是要连接服务器的IP
        public bool Connect(string strUrl, string strBakUrl)
        {
            m_strURL = strUrl;
            m_strBakURL = strBakUrl;

            if (CPrint.isPrint)
            {
                Debug.Log("HttpDispatcher strUrl=" + strUrl + ",m_bUseDPlus=" + m_bUseDPlus);
            }

            // Repeated calls add the host again, so the list can hold duplicates.
            if (strUrl.Contains("192.168") || !m_bUseDPlus)
            {
                Uri uri = new Uri(m_strURL);
                m_lisDplusIPS.Add(uri.Host);

                // The success status is queued at once; no request is made to check the server.
                SocketStatusInfo socketStatu = new SocketStatusInfo(SocketStatusInfo.SOCKET_LINK_SUCCESS, m_strURL);
                m_queSocketExp.Enqueue(socketStatu);
            }
            else
            {
                // The coroutine ends at once, so after 2 seconds CheckDPlusLink falls back to the
                // URL host.
                StartCoroutine(GetDPlusIPArr());
                Invoke("CheckDPlusLink", 2f);
            }
            return true;
        }



        public bool IsConnect()
        {
            // Reports connected whatever the state.
            return true;
        }

        public int SendMsg(object obj, int iType)
        {
            return SendMsg(obj, iType, string.Empty);
        }



        public int SendMsg(object obj, int iType, string otherData)
        {
            // Uses iTime 10 and iReplayTime 5 by default; both are passed unchanged to
            // CHttpRequest.
            return SendMsg(obj, iType, otherData, 10, 5);
        }

        public int SendMsg(object obj, int iType, string otherData, int iTime, int iReplayTime)
        {
            // Returns 0 for null input; otherwise the length of the encrypted bytes, not of the
            // hex string sent.
            if (obj == null) { return 0; }

            byte[] mbytes = PokerUtil.XConvert.ToByte(obj);

            if (m_logicDataPack != null)
            {
                // Pack overwrites the header at the front of mbytes in place before encryption.
                m_logicDataPack.Pack(mbytes, iType);
            }
            byte[] aresBytes = m_aesDec.Encrypt(mbytes);

            string szMsg = m_httpDataPack.Pack(aresBytes);//转为16进制字符串

            // Each request gets the next id and a host picked from m_lisDplusIPS, which is null
            // until Connect has filled the list.
            CHttpRequest req = new CHttpRequest(m_strURL, m_strBakURL, szMsg, GetNextRequestId(), iType, otherData, iTime, iReplayTime, GetDplusIp());
            m_readyHttpReq.Add(req);

            return aresBytes.Length;
        }
        public int SendMsg(List<object> objs, int iType)
        {
            return SendMsg(objs, iType, string.Empty);
        }
        public int SendMsg(List<object> objs, int iType, string otherData)
        {
            return SendMsg(objs, iType, otherData, 10, 5);
        }


        public int SendMsg(List<object> objs, int iType, string otherData, int iTime, int iReplayTime)
        {
            // The header is stamped only into the first message; the others are appended raw and
            // the whole buffer is encrypted as one body. Example: messages of 20, 8 and 8 bytes
            // give one 36-byte buffer.
            if (objs == null || objs.Count <= 0) { return 0; }
            //将多个协议，打包在 一起，合成1个，发送
            int pLen = 0;
            byte[] mbytes = PokerUtil.XConvert.ToByte(objs[0]);
            pLen = mbytes.Length;
            if (m_logicDataPack != null)
            {
                m_logicDataPack.Pack(mbytes, iType);
            }
            List<byte[]> mbytesList = new List<byte[]>();
            for (int i = 1; i < objs.Count; i++)
            {
                mbytesList.Add(PokerUtil.XConvert.ToByte(objs[i]));
                pLen += mbytesList[mbytesList.Count - 1].Length;
            }

            int tLen = 0;
            byte[] combineByte = new byte[pLen];
            mbytes.CopyTo(combineByte, 0); tLen += mbytes.Length;
            for (int i = 0; i < mbytesList.Count; i++)
            {
                mbytesList[i].CopyTo(combineByte, tLen); tLen += mbytesList[i].Length;
            }

            byte[] aresBytes = m_aesDec.Encrypt(combineByte);

            string szMsg = m_httpDataPack.Pack(aresBytes);//转为16进制字符串

            CHttpRequest req = new CHttpRequest(m_strURL, m_strBakURL, szMsg, GetNextRequestId(), iType, otherData, iTime, iReplayTime, GetDplusIp());
            m_readyHttpReq.Add(req);
            return aresBytes.Length;
        }

        public void ChangeConnect(string strUrl, string strBakURL)
        {
            Connect(strUrl, strBakURL);
        }

        public Decompression GetMsg()
        {
            if (m_queMsg.Count <= 0)
            {
                return null;
            }

            return m_queMsg.Dequeue() as Decompression;
        }

        public SocketStatusInfo GetSocketStatus()
        {
            if (m_queSocketExp.Count <= 0)
            {
                return null;
            }
            return m_queSocketExp.Dequeue() as SocketStatusInfo;
        }

        /// <summary>
        /// 加锁消息
        /// </summary>
        public void LockMsg()
        {
            m_bLock = true;
        }

        /// <summary>
        /// 解锁消息
        /// </summary>
        public void UnlockMsg()
        {
            m_bLock = false;
        }

        private long GetNextRequestId()
        {
            // Ids start at 1.
            return (++m_lCurrentRequestID);
        }

        void Update()
        {
            if (!m_bStarListener)
            {
                return;
            }
            long dtNow = System.DateTime.UtcNow.Ticks / 10000;
            // A poll runs once more than 30 ms have passed since the last one.
            if (dtNow - m_lastListenerRequest > m_iInteral)
            {
                ListenerRequest();
                m_lastListenerRequest = dtNow;
            }
        }

        private void ListenerRequest()
        {

            // While locked nothing is started or completed, but SendMsg still queues requests.
            if (m_bLock)
            {
                return;
            }

            if (m_lisHttpReq.Count <= 0 && m_readyHttpReq.Count <= 0)
            {
                return;
            }

            // Starts the oldest waiting request only when none is in flight.
            if (m_lisHttpReq.Count <= 0 && m_readyHttpReq.Count > 0)
            {
                m_lisHttpReq.Add(m_readyHttpReq[0]);
                m_readyHttpReq.RemoveAt(0);
                m_lisHttpReq[0].Send();
            }

            // Each branch ends with break, so at most one request is handled per poll.
            for (int i = 0; i < m_lisHttpReq.Count; i++)
            {
                CHttpRequest req = m_lisHttpReq[i];

                int iRes = req.IsLoaded();
                // A result of 0 or -1 before the timeout counts as still pending. For -1 the
                // request is also scheduled for a delayed resend through request_ReSend, unless a
                // resend is already waiting.
                if ((iRes == 0 || iRes == -1) && !req.IsTimeOut())
                {
                    if (iRes == -1 && request_ReSend == null && request_ReSend != req)
                    {
                        request_ReSend = req;
                        InvokeReSend();
                    }
                    break;
                }
                else if (iRes == 1)
                {
                    //http连接失败
                    if (req.GetError() != null && !req.NeedReSend())
                    {
                        // An error with no retries left drops the request and reports
                        // SOCKET_NOT_LINK with the URL prefix, message type and error text. With
                        // retries left, the request is resent and stays in flight.
                        m_lisHttpReq.RemoveAt(i);
                        i--;
                        SocketStatusInfo socketStatu = new SocketStatusInfo(SocketStatusInfo.SOCKET_NOT_LINK, new SocketDetailInfo("HttpDispatcher connect fail," + req.GetUrl_Prefix(), req.GetMsgType(), req.GetError()));
                        m_queSocketExp.Enqueue(socketStatu);
                        break;
                    }
                    else if (req.GetError() != null && req.NeedReSend())
                    {
                        req.ReSend();
                        break;
                    }
                }
                else if ((iRes == 0 || iRes == -1) && req.IsTimeOut() && !req.NeedReSend())
                {
                    //连接超时
                    req.CancelRequest();
                    // A timeout with no retries left cancels and drops the request and reports
                    // SOCKET_NOT_LINK with status "0".
                    m_lisHttpReq.RemoveAt(i);
                    i--;

                    SocketStatusInfo socketStatu = new SocketStatusInfo(SocketStatusInfo.SOCKET_NOT_LINK, new SocketDetailInfo("HttpDispatcher connect timeout," + req.GetUrl_Prefix(), req.GetMsgType(), "0"));
                    m_queSocketExp.Enqueue(socketStatu);

                    break;
                }
                else if ((iRes == 0 || iRes == -1) && req.IsTimeOut() && req.NeedReSend())
                {
                    // Timed out with retries left: resent in place and kept in flight.
                    req.ReSend();
                    break;
                }

                // Reached by any result not handled above, including 1 with no error; the request
                // is finished and its reply decoded.
                m_lisHttpReq.RemoveAt(i);
                i--;
                
                string strRes = req.GetResMsg();
                // Empty reply text and empty unhexed bytes each report SOCKET_ERROR, and nothing
                // goes to GetMsg.
                if (string.IsNullOrEmpty(strRes))
                {
                    SocketStatusInfo socketStatu = new SocketStatusInfo(SocketStatusInfo.SOCKET_ERROR, new SocketDetailInfo("HttpDispatcher Data is empty," + req.GetUrl_Prefix(), req.GetMsgType(), "0"));
                    m_queSocketExp.Enqueue(socketStatu);
                    break;
                }
                
                byte[] mbytes = m_httpDataPack.unPack(strRes);
                if (mbytes.Length <= 0)
                {
                    SocketStatusInfo socketStatu = new SocketStatusInfo(SocketStatusInfo.SOCKET_ERROR, new SocketDetailInfo("HttpDispatcher invalid data," + req.GetUrl_Prefix(), req.GetMsgType(), "0"));
                    m_queSocketExp.Enqueue(socketStatu);
                    break;
                }
                mbytes = m_aesDec.Decrypt(mbytes);

                // A decrypted reply whose first byte is 0xff is a server error. The whole buffer
                // goes to GetSocketStatus as a BaseErrorInfo instead of to GetMsg.
                if (mbytes[0] == 0xff)
                {
                    SocketStatusInfo socketStatu = new SocketStatusInfo(BaseErrorInfo.BASE_ERROR_INFO, new BaseErrorInfo(mbytes  , req.GetMsgType()  ));
                    m_queSocketExp.Enqueue(socketStatu);
                }
                else
                {
                    //成功获得返回信息
                    m_queMsg.Enqueue(new Decompression(req.GetMsgType(), mbytes, mbytes.Length));
                }
                
            }
        }

        public void Close()
        {

        }



        #region IDispatcher 成员


        /// <summary>
        /// The socket-style IDispatcher members do nothing here; Connect always returns true.
        /// </summary>
        public bool Connect(string strHost, uint iPort, AsyncCallback callBack)
        {

            return true;
        }

        public void ChangeConnect(string strHost, uint iPort, string strIntranetHost, uint iIntranetPort)
        {

        }




        #endregion


        /// <summary>
        /// 验证DPAddress是否有效
        /// </summary>
        private void CheckDPlusLink()
        {
            // Runs 2 seconds after Connect. If no D-plus host has arrived, it uses the URL host
            // and reports link success.
            if (m_lisDplusIPS.Count <= 0)
            {
                Uri uri = new Uri(m_strURL);
                m_lisDplusIPS.Add(uri.Host);

                SocketStatusInfo socketStatu = new SocketStatusInfo(SocketStatusInfo.SOCKET_LINK_SUCCESS, m_strURL);
                m_queSocketExp.Enqueue(socketStatu);
                CancelInvoke("CheckDPlusLink");
            }
        }

        /// <summary>
        /// 获取DPLUS服务器列表
        /// </summary>
        IEnumerator GetDPlusIPArr()
        {
            // Ends at once without adding any host.
            yield break;
        }

        private string GetDplusIp()
        {
            if (m_lisDplusIPS.Count > 0)
            {
                // Seeded with the current second, so calls within the same second pick the same
                // index.
                System.Random r = new System.Random(DateTime.Now.Second);
                int iIndex = r.Next() % m_lisDplusIPS.Count;
                return m_lisDplusIPS[iIndex];
            }
            return null;
        }

        /// <summary>
        /// DES in ECB mode with PKCS7 padding. The key is the UTF-8 bytes of key, which DES needs
        /// to be 8 bytes long. The result is lowercase hex, and any exception is logged and gives
        /// an empty string.
        /// </summary>
        public static string DesEcbPKCS7Encrypt(string key, string str)
        {
            var keyBytes = Encoding.UTF8.GetBytes(key);
            var strBytes = Encoding.UTF8.GetBytes(str);
            try
            {
                var des = new DESCryptoServiceProvider { Padding = PaddingMode.PKCS7, Mode = CipherMode.ECB };
                using (var memoryStream = new MemoryStream())
                {
                    using (var cryptoStream = new CryptoStream(memoryStream, des.CreateEncryptor(keyBytes, null), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(strBytes, 0, strBytes.Length);
                        cryptoStream.FlushFinalBlock();
                        var sb = new StringBuilder();
                        var resultBytes = memoryStream.ToArray();
                        foreach (var x in resultBytes) sb.AppendFormat("{0:x2}", x);
                        return sb.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("DesEcbPKCS7Encrypt e:" + ex.Message);
            }
            return string.Empty;
        }

        /// <summary>
        /// Input shorter than 10 characters returns an empty string. The hex is parsed two
        /// characters per byte, ignoring an odd last character, and the decrypted bytes are decoded
        /// with Encoding.Default. Exceptions from bad hex or a wrong key size are not caught here.
        /// </summary>
        public string DesEcbPKCS7Decrypt(string stringToDecrypt, string sKey)
        {
            if (stringToDecrypt.Length < 10)
                return string.Empty;

            var des = new DESCryptoServiceProvider
            {
                Padding = PaddingMode.PKCS7,
                Mode = CipherMode.ECB,
            };
            //string stringToDecrypt 这个是要解码的16进制字符窜
            //string sKey 为解密密匙

            byte[] inputByteArray = new byte[stringToDecrypt.Length / 2];       //建立加密Byte数组
            for (int x = 0; x < stringToDecrypt.Length / 2; x++)    //利用16进制转换规则，将每2个16进制字符窜合并成一个Byte
            {
                int i = (Convert.ToInt32(stringToDecrypt.Substring(x * 2, 2), 16));
                inputByteArray[x] = (byte)i;
            }
            des.Key = Encoding.UTF8.GetBytes(sKey);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            return Encoding.Default.GetString(ms.ToArray());  //返回解密后的字符窜
        }


        #region IDispatcher 成员

        public bool IsProxy()
        {
            return false;
        }

        public void SetProxyServerInfo(List<string> proxyIpArr, List<int> proxyPortArr, string aimIp, int aimPort)
        {
        }

        public void SetProxyAuthenInfo(string authenInfo)
        {
        }

        #endregion


        /// <summary>
        /// Formats bytes as decimal values, each followed by a comma; for example, bytes 1 and 255
        /// give "1,255,".
        /// </summary>
        private string pri(byte[] data)
        {
            string str = string.Empty;
            for (int i = 0, length = data.Length; i < length; i++)
            {
                str = str + data[i] + ",";
            }
            return str;
        }




        /// <summary>
        /// 处理请求失败信息
        /// </summary>
        CHttpRequest request_ReSend;
        /// <summary>
        /// request_ReSend holds at most one pending resend. This method waits 5 seconds before
        /// calling StartReSend, and the log shows the attempt number as m_iAlreadyTryConnect + 1.
        /// </summary>
        void InvokeReSend()
        {
            if (request_ReSend == null)
            {
                return;
            }

            int time = 5;
            if (CPrint.isPrint)
            {
                Debug.Log(TAG + time + "s后第" + (request_ReSend.m_iAlreadyTryConnect + 1) + "次重新发送请求 " + Sdk.Tools.IntTo0xStr(request_ReSend.GetMsgType()) + "," + request_ReSend.GetUrl_Prefix() + " ," + Sdk.Tools.getCurrentDateTimeStr());
            }
            Invoke("StartReSend", time);

        }


        void StartReSend()
        {
            if (request_ReSend != null)
            {
                if (CPrint.isPrint)
                {
                    Debug.Log("HttpDispatcher 开始第" + (request_ReSend.m_iAlreadyTryConnect + 1) + "次重新发送请求 " +Sdk.Tools.IntTo0xStr( request_ReSend.GetMsgType())  + "," +request_ReSend.GetUrl_Prefix( ) +" ,"+ Sdk.Tools.getCurrentDateTimeStr());
                }
                request_ReSend.Send();
            }
            // Clearing the slot lets the next -1 result schedule another resend.
            request_ReSend = null;
        }


    }
}
