/*
 * Wraps one HTTP request for a poller: it joins URL, message and extra data into a request string
 * and starts each attempt on a fresh CSimpleHttp. Send starts an attempt, IsLoaded and IsTimeOut
 * report progress, CancelRequest drops the attempt and leaves a timeout error, and ReSend switches
 * once to the backup URL. The try counter counts every Send, including the resend, and decides
 * when an error is final.
 */
using System;
using UnityEngine;

using Sdk;

namespace PokerCommon.Net
{
    public class CHttpRequest
    {
        private const string TAG = "CHttpRequest ";
        protected long m_iReqID;
        protected string m_strReqMsg;
        protected CSimpleHttp m_cSimpleHttp = null;
        protected int m_iSendTime;
        protected int m_iTimeOut;
        protected string m_strError = null;
        protected string m_strURL;
        protected string m_strURL2;
        protected string m_strMsg;
        protected int m_iMsgType;
        protected string m_otherData;
        protected byte[] m_sResBytes;
        public int m_iAlreadyTryConnect = 0; //已经尝试连接的次数
        public int m_iTryConnectMaxCount = 5; //已经尝试连接的最大次数
        private bool m_bRetry; //是否走https备用域名
        protected string m_sDplusIP;

        public CHttpRequest(string url, string url2, string msg, long lRequestID, int iMsgType, string otherData, int iDelayMaxTime, int iTryConnectMaxCount, string dplusip)
        {
            m_strURL = url;
            m_strURL2 = url2;
            m_strMsg = msg;
            m_iReqID = lRequestID;
            m_iMsgType = iMsgType;
            m_otherData = otherData;
            m_iTimeOut = iDelayMaxTime;
            m_iTryConnectMaxCount = iTryConnectMaxCount;
            m_iAlreadyTryConnect = 0;
            m_cSimpleHttp = null;
            m_bRetry = false;
            // The parts are joined with no separator: a url ending in '?' with msg "a=1" and
            // otherData "&b=2" yields url?a=1&b=2.
            m_strReqMsg = url + msg + otherData;
            m_sDplusIP = dplusip;
        }

        public void Send()
        {
            // Each attempt gets a new CSimpleHttp, so no client state carries over from an earlier
            // attempt.
            m_cSimpleHttp = new CSimpleHttp(m_iMsgType);
            if (m_iMsgType == (int)HTTP_MSG_TYPE.LOGIN_RESP)
            {
                if (CPrint.isPrint)
                {
                    Debug.Log("CHttpRequest 使用POST方式 m_iMsgType=" + Tools.IntTo0xStr(m_iMsgType));
                }
                m_cSimpleHttp.Connection = ConnectionType.POST;
            }
            // CSimpleHttp treats this as seconds and multiplies it by 1000, so a 10 s request
            // timeout gives a 15000 ms connect timeout.
            m_cSimpleHttp.ConnectTimeOut = m_iTimeOut + 5;
            m_cSimpleHttp.Host = null;
            // On the retry, Host is set from the primary URL's host. The plain-HTTP path then
            // writes that host as the Host header while it connects to the backup URL. A first
            // attempt passes DplusIP instead.
            if (m_bRetry)
            {
                var uri = new System.Uri(m_strURL);
                m_cSimpleHttp.Host = uri.Host;
            }
            else
            {
                m_cSimpleHttp.DplusIP = m_sDplusIP;
            }
            string url_New = m_strReqMsg;
            if (m_iMsgType == (int)HTTP_MSG_TYPE.LOGIN_RESP)
            {
                int lastFix = m_strReqMsg.IndexOf("?");
                // LOGIN_RESP posts to the part before '?' with the body hex=msg+otherData. A
                // request string without '?' makes IndexOf return -1, and Substring then throws.
                url_New = m_strReqMsg.Substring(0, lastFix);
                m_cSimpleHttp.PostData = "hex=" + m_strMsg + m_otherData;
            }
            m_cSimpleHttp.AsyncVisit(url_New);
            // The send time is truncated to whole seconds, and IsTimeOut measures against it.
            m_iSendTime = (int)Time.realtimeSinceStartup;
            m_iAlreadyTryConnect++;
            if (CPrint.isPrint)
            {
                Debug.Log("CHttpRequest Send() msgType=" + Tools.IntTo0xStr(m_iMsgType) + ",m_iSendTime=" + m_iSendTime + ",m_iAlreadyTryConnect=" + m_iAlreadyTryConnect + "," + m_iTryConnectMaxCount + ",m_bRetry=" + m_bRetry + ",uniqueId=" + GetUniqueID() + ",dplus=" + m_sDplusIP + ",url_New=" + url_New);
            }

        }

        /// <summary>
        /// 取消已经发起请求
        /// </summary>
        public void CancelRequest()
        {
            if (m_cSimpleHttp != null)
            {
                try
                {
                    m_cSimpleHttp.CancelRequest();
                }
                catch (Exception ex)
                {
                    if (CPrint.isPrint)
                    {
                        Debug.LogWarning("CHttpRequest CancelRequest() " + m_strReqMsg + ex.Message + " cancelled");
                    }
                }
                // Dropping the client makes IsStarLoad false and IsLoaded return 0, and GetError
                // falls back to this text.
                m_cSimpleHttp = null;
                m_strError = "request is timeout.";
            }
        }

        /// <summary>
        /// 已经发起了http请求
        /// </summary>
        /// <returns></returns>
        public bool IsStarLoad()
        {
            if (m_cSimpleHttp != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns 0 while nothing is started or the request is still running, -1 for an error that
        /// can still be retried, and 1 when done. With a maximum of 5, an error after the fifth
        /// Send gives -1 and after the sixth gives 1, so an error past the limit reads as finished
        /// while GetError still holds it.
        /// </summary>
        public int IsLoaded()
        {
            if (m_cSimpleHttp == null)
            {
                return 0;
            }
            if (false == m_cSimpleHttp.isDone)
            {
                return 0;
            }
            if (GetError() != null)
            {
                if (CPrint.isPrint)
                {
                    Debug.LogError("CHttpRequest msgType=" + Tools.IntTo0xStr(m_iMsgType) + ",error=" + GetError());
                }
                if (m_iAlreadyTryConnect <= m_iTryConnectMaxCount)
                {
                    return -1;
                }
            }
            return 1;
        }

        public string GetResMsg()
        {
            if (m_cSimpleHttp != null)
            {
                return m_cSimpleHttp.text;
            }
            return "";
        }

        public byte[] GetResBytes()
        {
            // The response bytes are copied once and cached.
            if (m_sResBytes == null && m_cSimpleHttp != null && m_cSimpleHttp.bytes != null)
            {
                m_sResBytes = new byte[m_cSimpleHttp.bytes.Length];
                Array.Copy(m_cSimpleHttp.bytes, m_sResBytes, m_sResBytes.Length);
            }
            return m_sResBytes;
        }

        public int GetMsgType()
        {
            return m_iMsgType;
        }

        public long GetUniqueID()
        {
            return m_iReqID;
        }

        public int GetTimeOut()
        {
            return m_iTimeOut;
        }

        public String GetURL()
        {
            return m_strURL;
        }

        public String GetURL2()
        {
            return m_strURL2;
        }

        public string GetUrl_Prefix()
        {
            string url_New = m_strReqMsg;
            int lastFix = m_strReqMsg.IndexOf("?");
            // The same '?' rule applies as in Send: without it, Substring throws.
            url_New = m_strReqMsg.Substring(0, lastFix);

            return url_New;
        }

        public String GetMsgContent()
        {
            return m_strMsg;
        }

        public long GetReqID()
        {
            return m_iReqID;
        }

        public string GetError()
        {
            // While a client exists, its error wins, so m_strError only shows once CancelRequest
            // has dropped the client.
            if (m_cSimpleHttp != null)
            {
                return m_cSimpleHttp.error;
            }
            return m_strError;
        }

        //判断是否超时
        public bool IsTimeOut()
        {
            // A timeout of 0 or less turns the check off. For a request sent at second 100 with a
            // 10 s timeout, the check reports true once the clock passes 110.
            if (m_iTimeOut > 0 && Time.realtimeSinceStartup - m_iSendTime > m_iTimeOut)
            {
                if (CPrint.isPrint)
                {
                    Debug.Log("CHttpRequest 请求 " + Tools.IntTo0xStr(m_iMsgType) + "超时");
                }
                return true;
            }
            return false;
        }

        public void ReSend()
        {
            if (NeedReSend())
            {
                // The backup URL is joined with msg and otherData.
                m_strReqMsg = m_strURL2 + m_strMsg + m_otherData;
                m_cSimpleHttp = null;
                // The flag is set before Send, so that send puts the Host header on the request
                // rather than the DplusIP.
                m_bRetry = true;
                // Send counts this as another try in m_iAlreadyTryConnect.
                Send();
            }
        }

        public bool NeedReSend()
        {
            // This is true at most once per request, since ReSend sets m_bRetry, and an empty
            // backup URL never qualifies.
            return !String.IsNullOrEmpty(m_strURL2) && !m_bRetry;
        }
    }
}
