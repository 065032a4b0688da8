/*
 * Plain data carriers handed from HttpDispatcher to its callers. Decompression holds a decoded
 * reply. SocketStatusInfo wraps each link or error event as a string kind plus a content object,
 * and SocketDetailInfo and BaseErrorInfo are that content for failures and for server error
 * replies.
 */
using System.Net.Sockets;

namespace PokerCommon.Net.Interface
{
    public class Decompression
    {
        public int iMsgType;
        public byte[] pMsg;
        /// <summary>
        /// HttpDispatcher sets this to pMsg.Length.
        /// </summary>
        public int iLen;

        public Decompression(int iMsgType, byte[] pMsg, int iLen)
        {
            this.iMsgType = iMsgType;
            this.pMsg = pMsg;
            this.iLen = iLen;
        }
    }

    public class SocketDetailInfo
    {
        public string errorContent = string.Empty;
        /// <summary>
        /// HttpDispatcher fills this with the request's error text, or "0" for timeouts and bad
        /// replies.
        /// </summary>
        public string reqHttpStatus = string.Empty;
        public int reqType;
        public SocketDetailInfo( string content , int reqType = 0 , string reqHttpStatus = "" )
        {
            this.errorContent = content;
            this.reqType = reqType;
            this.reqHttpStatus = reqHttpStatus;
        }
    }

    public class SocketStatusInfo
    {
        public const string SOCKET_NOT_LINK = "socketNotLink";
        public const string SOCKET_LINK_SUCCESS = "socketLinkSuccess";
        public const string SOCKET_ERROR = "socketError";
        public const string SUCCESS_D_PLUS = "successDPlus";
        public const string SOCKET_PROXY = "socketProxy";
        public const string SOCKET_NORMAL = "socketNormal";
        public string m_strMsgType;
        /// <summary>
        /// The type depends on the kind. HttpDispatcher stores the URL string for
        /// SOCKET_LINK_SUCCESS, a SocketDetailInfo for SOCKET_NOT_LINK and SOCKET_ERROR, and a
        /// BaseErrorInfo for BASE_ERROR_INFO.
        /// </summary>
        public object m_content;
        public SocketStatusInfo(string strMsgType, object content)
        {
            m_strMsgType = strMsgType;
            m_content = content;
        }
    }


    public class BaseErrorInfo
    {
        public const string BASE_ERROR_INFO = "baseErrorInfo";
        /// <summary>
        /// The whole decrypted reply, including its leading 0xff byte.
        /// </summary>
        public byte[] data;
        public int reqType;
        public BaseErrorInfo(byte[] data, int reqType)
        {
            this.data = data;
            this.reqType = reqType;
        }
    }

}
