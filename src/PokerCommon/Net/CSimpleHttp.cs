/*
 * Performs one HTTP or HTTPS request on a thread-pool thread and keeps the outcome in fields that
 * a poller reads through bytes, text, error and isDone. AsyncVisit queues asyncSendHttp, which
 * sends https URLs through HttpWebRequest in SyncVisit3 and all others through a raw TcpClient in
 * SyncVisit. SyncVisit writes the request built by makeReqStr and reads until the server closes
 * the connection. ParseResponseHeader then reads the status and headers and fills the body by
 * Content-Length, by chunked decoding or from the rest of the data. Both paths record caught
 * exceptions as error text and then mark the request done.
 */
using System;
using System.Collections; //For IEnumerator
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.Text;
using System.Text.RegularExpressions;

using UnityEngine;
using Sdk;

namespace PokerCommon.Net
{

    public class CSimpleHttp
    {

        private const string TAG = "CSimpleHttp ";
        /// <summary>
        /// makeReqStr writes POST for any value other than GET, while the senders attach a body
        /// only for POST with PostData set.
        /// </summary>
        public ConnectionType Connection = ConnectionType.GET;
        /// <summary>
        /// When null, makeReqStr fills this from the URL's host, and the value then stays for later
        /// requests on this instance.
        /// </summary>
        public string Host = null;
        public Encoding Encoding = Encoding.UTF8;
        public string PostData = null;
        public bool KeepAlive = false;
        public int StatusCode = 0;
        public string DplusIP = null;

        private TcpClient m_sTcpClient = null;

        //https的方式.net3.5对https的支持不是很好，开启下面的网络请求
        private HttpWebRequest m_sHttpWebRequest = null;
        private HttpWebResponse m_sHttpWebResponse = null;
        /// <summary>
        /// Holds the body of the last response; the parsers or SyncVisit3 write it on the worker
        /// thread, and the poller reads it.
        /// </summary>
        private byte[] m_sBytes = null;
        private string m_strError = null;
        private WebHeaderCollection responseHeaders = new WebHeaderCollection();
        private bool m_bIsDone = false;
        private bool m_bCancelAsync = false;
        /// <summary>
        /// In seconds; SyncVisit multiplies it by 1000 for CAsyncTcpClient.
        /// </summary>
        private int m_iConnectTimeOut = 3; //超时时间为3s
        private int m_iMsgType = 0;

        static bool isFirst = true;
        public byte[] bytes
        {
            get
            {
                return m_sBytes;
            }
        }

        /// <summary>
        /// Decodes with the current Encoding, which is UTF-8 unless changed, and returns null
        /// rather than an empty string when no body was stored.
        /// </summary>
        public string text
        {
            get
            {
                if (CPrint.isPrint)
                {
                    Debug.Log("CSimpleHttp byte len:" + (bytes != null ? bytes.Length : 0));
                }
                if (bytes != null)
                {
                    return Encoding.GetString(bytes);
                }
                else return null;
            }
        }

        public string error
        {
            get
            {
                return m_strError;
            }
        }

        public bool isDone
        {
            get
            {
                return m_bIsDone;
            }
        }

        public int ConnectTimeOut
        {
            get
            {
                return m_iConnectTimeOut;
            }
            set
            {
                m_iConnectTimeOut = value;
            }
        }

        public CSimpleHttp(int msgType)
        {
            m_iMsgType = msgType;
        }


        /// <summary>
        /// Reads the whole response body into memory in 10240-byte pieces. GetResponse throws for
        /// error statuses, and nothing here catches that exception, so it reaches the caller.
        /// </summary>
        public static byte[] HttpGet(string Url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "GET";
            request.ContentType = "text/html;charset=UTF-8";

            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream myResponseStream = response.GetResponseStream();

            byte[] btResult = new byte[10240];
            int iByteLen = 0;
            MemoryStream ms = new MemoryStream();
            while ((iByteLen = myResponseStream.Read(btResult, 0, 10240)) > 0)
            {
                ms.Write(btResult, 0, iByteLen);
            }

            myResponseStream.Close();
            return ms.ToArray();
        }

        /// <summary>
        /// Unlike the other visit methods, this one catches nothing, so failures propagate to the
        /// caller.
        /// </summary>
        public byte[] SyncVisit2(string url)
        {
            Debug.LogError(url);
            byte[] ms = HttpGet(url);
            if (CPrint.isPrint)
            {
                Debug.Log("CSimpleHttp 返回字节长度=" + ms.Length);
            }
            return ms;
        }

        public byte[] SyncVisit(string url)
        {
            try
            {
                // A request cancelled before the worker started ends here, with the cancel text as
                // its error.
                if (m_bCancelAsync)
                    throw new Exception("user cancelled http request.");
                m_bIsDone = false;
                m_strError = null;
                m_sTcpClient = new System.Net.Sockets.TcpClient();
                string host;
                int port;
                string req_str = makeReqStr(url, out host, out port);
                if (CPrint.isPrint)
                {
                }
                if (DplusIP != null)
                {
                }

                // The connection uses the host and port that makeReqStr took from the URL; a
                // timeout or refused connection arrives as an exception and becomes the error
                // text.
                m_sTcpClient = CAsyncTcpClient.Connect(host, port, m_iConnectTimeOut * 1000);
                if (CPrint.isPrint)
                {
                    //关闭print
                }

                if (Connection == ConnectionType.POST && PostData != null)
                {
                    string reqPostStr = req_str + PostData;
                    byte[] bReqPostBuffer = Encoding.GetBytes(reqPostStr);
                    // The header block and the post body go out in one buffer, encoded with the
                    // same Encoding that makeReqStr used to compute Content-Length.
                    m_sTcpClient.Client.Send(bReqPostBuffer);
                }
                else
                {
                    byte[] bReqBuffer = Encoding.GetBytes(req_str);
                    m_sTcpClient.Client.Send(bReqBuffer);
                }
                System.Net.Sockets.NetworkStream ns = m_sTcpClient.GetStream();
                byte[] ByteTemp = new byte[1024 * 10];
                int i = 0;
                int iByteLen = 0;
                MemoryStream ms = new MemoryStream();
                // Reading until Read returns 0 works because makeReqStr asks for Connection:
                // close, so the server ends the stream after the response.
                while (true)
                {
                    i = ns.Read(ByteTemp, 0, ByteTemp.Length);

                    if (i > 0)
                    {
                        ms.Write(ByteTemp, 0, i);
                    }
                    if (i == 0)
                    {

                        break;
                    }
                }

                if (ms.Length == 0)
                {
                    ns.Close();
                    m_sTcpClient.Close();
                    return null;
                }

                // ToArray copies only the data written, so the parsers below see no padding.
                byte[] buffer = ms.ToArray();
                ParseResponseHeader(buffer, out iByteLen);
                ns.Close();
                ns = null;
                m_sTcpClient.Close();
                m_sTcpClient = null;

                // Redirects are followed by a recursive call whose result is returned as is;
                // clearing Host lets the new URL's host go into the Host header.
                if (StatusCode == 302 && responseHeaders["Location"] != null)
                {
                    Host = null;
                    return SyncVisit(responseHeaders["Location"]);
                }

                // Any status outside 200 to 299 becomes an error: 404 / 100 is 4 and fails, while
                // 204 / 100 is 2 and passes.
                if (StatusCode / 100 != 2)
                {
                    throw new Exception("Error StatusCode " + StatusCode + "url:" + url);
                }
            }
            catch (Exception ex)
            {
                m_strError = "CSimpleHttp Exception: " + ex.Message;
            }
            // This is reached after success and after any caught exception, so isDone together
            // with a non-null error means the request failed.
            m_bIsDone = true;

            return m_sBytes;
        }

        private delegate void AsyncLogic(String str);
        public void AsyncVisit(string url)
        {
            AsyncLogic logic = new AsyncLogic(asyncSendHttp);
            AsyncCallback callback = new AsyncCallback(asyncCallbackMethod);
            // The request runs on a thread-pool thread (delegate BeginInvoke, which the callback
            // would end with EndInvoke, is not supported on .NET Core).
            System.Threading.ThreadPool.QueueUserWorkItem(delegate { logic(url); });
            m_bCancelAsync = false;
        }

        private void asyncSendHttp(string url)
        {
            // The scheme test ignores case, so HTTPS URLs in upper case also go to HttpWebRequest.
            if (url.StartsWith("https", System.StringComparison.OrdinalIgnoreCase))
            {
                SyncVisit3(url);
            }
            else
            {
                SyncVisit(url);
            }
        }

        private void asyncCallbackMethod(IAsyncResult iar)
        {
            AsyncLogic logic = (AsyncLogic)iar.AsyncState;
            logic.EndInvoke(iar);
        }

        public byte[] SyncVisit3(string url)
        {
            try
            {
                if (m_bCancelAsync)
                    throw new Exception("user cancelled https request.");
                m_bIsDone = false;
                m_strError = null;
                // validation in .net now supports checking for the name of certificate issuer
                ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
                m_sHttpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                // The binding is set on the ServicePoint, so it applies to all requests that share
                // this host and port.
                m_sHttpWebRequest.ServicePoint.BindIPEndPointDelegate = BindIPEndPointCallback;
                m_sHttpWebRequest.ProtocolVersion = HttpVersion.Version10;
                m_sHttpWebRequest.ContentType = @"application/x-www-form-urlencoded";
                m_sHttpWebRequest.UserAgent = @"Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";

                if (Connection == ConnectionType.POST && PostData != null)
                {
                    m_sHttpWebRequest.Method = "POST";
                    byte[] data = Encoding.GetBytes(PostData);
                    // HttpWebRequest needs the request stream written before GetResponse is
                    // called.
                    using (Stream stream = m_sHttpWebRequest.GetRequestStream())
                    {
                        stream.Write(data, 0, data.Length);
                    }
                }
                else
                {
                    m_sHttpWebRequest.Method = "GET";
                }
                // Receive the response headers from the server
                m_sHttpWebResponse = (HttpWebResponse)m_sHttpWebRequest.GetResponse();
                // HttpWebRequest follows redirects itself by default, and GetResponse throws most
                // error statuses as a WebException, caught below, before this check is reached.
                StatusCode = (int)m_sHttpWebResponse.StatusCode;
                // Http 200 OK etc...
                if (StatusCode / 100 != 2)
                    throw new Exception("Error StatusCode " + StatusCode + "url:" + url);

                Stream stream2 = m_sHttpWebResponse.GetResponseStream();
                MemoryStream ms = new MemoryStream();
                byte[] tempBuffer = new byte[1024 * 10];
                int readBytes = 0;
                while ((readBytes = stream2.Read(tempBuffer, 0, tempBuffer.Length)) > 0)
                {
                    ms.Write(tempBuffer, 0, readBytes);
                }
                // An empty body returns null once isDone is set.
                if (ms.Length == 0)
                {
                    stream2.Close();
                    m_sHttpWebResponse.Close();
                    m_bIsDone = true;
                    return null;
                }
                // ToArray returns only the bytes that were read.
                m_sBytes = ms.ToArray();
                stream2.Close();
                stream2 = null;
                m_sHttpWebResponse.Close();
                m_sHttpWebResponse = null;
            }
            catch (Exception ex)
            {
                m_strError = "CSimpleHttp Exception: " + ex.Message;
            }
            m_bIsDone = true;

            return m_sBytes;

        }

        public static IPEndPoint BindIPEndPointCallback(ServicePoint servicePoint, IPEndPoint remoteEndPoint, int retryCount)
        {
            // Port 0 lets the OS pick a local port, and the wildcard local address matches the
            // family of the remote end, so IPv6 targets get an IPv6 socket.
            if (remoteEndPoint.AddressFamily == AddressFamily.InterNetworkV6)
            {
                return new IPEndPoint(IPAddress.IPv6Any, 0);
            }
            return new IPEndPoint(IPAddress.Any, 0);
        }

        public bool CheckValidationResult(System.Object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            return errors == System.Net.Security.SslPolicyErrors.None;
        }

        public void CancelRequest()
        {
            m_bCancelAsync = true;
            if (m_sTcpClient != null)
            {
                // Closing the socket makes a read in progress in SyncVisit fail, and that
                // exception becomes the error; SyncVisit3 only checks the flag when it starts.
                m_sTcpClient.Close();
                m_sTcpClient = null;
            }
        }

        protected string makeReqStr(string url, out string host, out int port)
        {
            Uri uri = new Uri(url);
            host = uri.Host;
            port = uri.Port;
            if (Host == null)
                Host = uri.Host;
            // Builds a request line such as "GET /path?q=1 HTTP/1.1", followed by the Accept,
            // Accept-Language, User-Agent and Host lines; PathAndQuery keeps the query string.
            string req = ((Connection == ConnectionType.GET) ? "GET" : "POST") + " " + uri.PathAndQuery + " HTTP/1.1\r\n";
            req += "Accept: */*\r\n";
            req += "Accept-Language: zh-cn\r\n";
            req += "User-Agent: Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)\r\n";
            req += "Host: " + Host + "\r\n";
            if (Connection == ConnectionType.POST && !String.IsNullOrEmpty(PostData))
            {
                // Content-Length counts encoded bytes, not characters: in UTF-8, "hex=é" is 5
                // characters but 6 bytes.
                req += "Content-Length: " + Encoding.GetBytes(PostData).Length + "\r\n";
                req += "Content-Type: application/x-www-form-urlencoded\r\n";
            }
            req += "Connection: close";

            // Client does not support persistent connections - so no need to use KeepAlive
            req += "\r\n\r\n";
            return req;
        }


        #region 处理HTTP请求的回复信息


        #region 分块读取数据
        /// <summary>
        /// Reads the body as text lines. Each line that is hex alone gives a chunk size, and a
        /// nonzero size takes that many bytes that follow as the chunk data. Reading stops at the
        /// first line that is not hex.
        /// </summary>
        private void ParseChunckData(byte[] buffer, int startIndex)
        {
            //分块读取数据的方式
            string newString = Encoding.GetString(buffer, startIndex, buffer.Length - startIndex);
            // The body is decoded to text before the chunks are read, so chunk sizes, which count
            // bytes, are matched against the encoded size of each character read.
            StringReader strReader = new StringReader(newString);
            string strGetValue = String.Empty;
            while (strReader.Peek() > -1)
            {
                string line = strReader.ReadLine();
                // Only a bare hex line of 1 to 15 digits counts as a size; a size line with an
                // extension after ';', or a blank line, ends the loop. A value above int.MaxValue
                // fails int.Parse and is logged, and reading then goes on.
                Match match = Regex.Match(line, "^[0-9a-fA-F]{1,15}$");
                if (match.Success)
                {
                    try
                    {
                        int chunkLen = int.Parse(match.Value, System.Globalization.NumberStyles.AllowHexSpecifier);
                        if (chunkLen > 0)
                        {
                            // Reads chunkLen bytes of data, which may span several lines.
                            StringBuilder chunk = new StringBuilder();
                            int chunkBytes = 0;
                            while (chunkBytes < chunkLen && strReader.Peek() > -1)
                            {
                                char c = (char)strReader.Read();
                                chunk.Append(c);
                                // A surrogate pair is counted as one character, so a 4-byte UTF-8
                                // character is not counted as two 3-byte replacement characters.
                                if (char.IsHighSurrogate(c) && strReader.Peek() > -1 && char.IsLowSurrogate((char)strReader.Peek()))
                                {
                                    char low = (char)strReader.Read();
                                    chunk.Append(low);
                                    chunkBytes += Encoding.GetByteCount(new char[] { c, low });
                                }
                                else
                                {
                                    chunkBytes += Encoding.GetByteCount(new char[] { c });
                                }
                            }
                            strGetValue += chunk.ToString();
                            // Consumes the rest of the line after the chunk data, normally the
                            // CRLF that ends the chunk.
                            strReader.ReadLine();
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.Log("CSimpleHttp ParseResponseHeader:" + ex.Message);
                    }
                }
                else
                {
                    break;
                }
            }
            m_sBytes = Encoding.GetBytes(strGetValue);
        }
        #endregion

        private void ParseResponseHeader(byte[] buffer, out int startIndex)
        {
            responseHeaders.Clear();
            string str = Encoding.GetString(buffer);
            StringReader sr = new StringReader(str);

            // startIndex is the byte length of the header up to and including the blank line, so
            // the body's offset in buffer stays right even when a header holds multi-byte
            // characters.
            int iIndexSub = str.IndexOf("\r\n\r\n") + 4;
            string strGetValue = str.Substring(0, iIndexSub);
            startIndex = Encoding.GetBytes(strGetValue).Length;

            if (sr.Peek() > -1)
            {
                string text = sr.ReadLine();
                // The status is the first run of three digits in the status line: "HTTP/1.1 200
                // OK" gives 200, since 1.1 has no three digits in a row.
                Match matchs = Regex.Match(text, "\\d\\d\\d");
                if (matchs.Success)
                {
                    StatusCode = int.Parse(matchs.Value);
                }
            }

            while (sr.Peek() > -1)
            {
                string text = sr.ReadLine();

                if (text != string.Empty)
                {
                    // The name ends at the first colon and the value keeps any later colons: "X:
                    // a:b" gives the name X and the value a:b.
                    Match match = Regex.Match(text, @"([^:]+):(.+)");
                    if (match.Success)
                    {
                        try
                        {
                            //已经通过try catch的方式将错误的字符串直接吃掉了
                            responseHeaders.Add(match.Groups[1].Value.Trim(), match.Groups[2].Value.Trim());
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    //开始根据缓存的方式读取数据
                    if (responseHeaders["Content-Length"] != null)
                    {
                        int byteLen = int.Parse(responseHeaders["Content-Length"]);
                        // With a 100-byte header in a 105-byte buffer, a length of up to 5 is
                        // copied from offset 100. A larger or negative length throws, as does a
                        // non-numeric one that int.Parse rejects, and SyncVisit records the
                        // exception as the error.
                        if (byteLen < 0 || byteLen > buffer.Length - startIndex)
                        {
                            throw new Exception("Invalid Content-Length " + byteLen);
                        }
                        m_sBytes = new byte[byteLen];
                        Array.Copy(buffer, startIndex, m_sBytes, 0, m_sBytes.Length);
                    }
                    else if (string.Compare(responseHeaders["Transfer-Encoding"], "chunked", true) == 0)//按每块处理数据
                    {
                        ParseChunckData(buffer, startIndex);
                    }
                    else  //如果文件中未指定数据长度和分块传递数据的方式，则进入的数据是错误数据
                    {
                        // With no length and no chunking, everything after the header is taken as
                        // the body, and a Content-Length is recorded for it.
                        m_sBytes = new byte[buffer.Length - startIndex];
                        Array.Copy(buffer, startIndex, m_sBytes, 0, m_sBytes.Length);
                        responseHeaders.Add("Content-Length", m_sBytes.Length + string.Empty);
                    }
                    // Only the first blank line is handled, and the header loop stops here.
                    break;
                }
            }
            sr.Close();
        }

        #endregion

    }
}
