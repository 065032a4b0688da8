// Stand-in for the game's lobby web API: HTTP on loopback, the request and reply bodies the hex of
// the game's own message classes (LBMsgHeadDef first), a refusal 0xff and its error code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Happy_BuYu.Lobby;
using PokerCommon.Model.Msg;
using PokerCommon.Net.HttpImpl;
using PokerUtil;
using Happy_BuYus.Util;

namespace GameServer
{
    public class LobbyWeb : IDisposable
    {
        /// <summary> Answers a request of one type from a logged-in user: the request bytes in, the reply bytes out. </summary>
        public delegate byte[] UserHandler(User user, byte[] data);

        /// <summary> Answers a request sent before the login (no user yet). </summary>
        public delegate byte[] OpenHandler(byte[] data);

        private readonly Dictionary<int, OpenHandler> m_openHandlers = new Dictionary<int, OpenHandler>();
        private readonly Dictionary<int, UserHandler> m_userHandlers = new Dictionary<int, UserHandler>();

        private readonly Server m_server;
        private readonly TcpListener m_listener;
        private readonly HttpDataPackDefault m_hex = new HttpDataPackDefault();
        private readonly BY_HttpAesDecMd5 m_aesDec = new BY_HttpAesDecMd5();

        public LobbyWeb(Server server, int port)
        {
            m_server = server;
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            new Thread(Accept) { IsBackground = true, Name = "LobbyWeb" }.Start();
        }

        /// <summary> The port listened on (the configured one, or the one the system chose for port 0). </summary>
        public int Port
        {
            get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; }
        }

        public void Dispose()
        {
            m_listener.Stop();
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = m_listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        /// <summary> One HTTP exchange: GET url?hex=… or POST with the body hex=…; the reply closes the connection. </summary>
        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    string head = ReadHead(stream);
                    string[] lines = head.Split(new[] { "\r\n" }, StringSplitOptions.None);
                    string[] request = lines[0].Split(' ');
                    int length = 0;
                    foreach (string line in lines)
                    {
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        {
                            length = int.Parse(line.Substring(15).Trim());
                        }
                    }
                    string form = request[0] == "POST" ? Encoding.UTF8.GetString(ReadBytes(stream, length)) : request[1];
                    int at = form.IndexOf("hex=", StringComparison.Ordinal);
                    string hex = at < 0 ? string.Empty : form.Substring(at + 4);
                    int amp = hex.IndexOf('&');
                    if (amp >= 0)
                    {
                        hex = hex.Substring(0, amp);
                    }
                    // Anything but a lobby API request (the analytics records) is taken with an empty reply.
                    byte[] body = new byte[0];
                    if (at >= 0)
                    {
                        byte[] reply = Handle(m_aesDec.Decrypt(m_hex.unPack(hex)));
                        body = Encoding.ASCII.GetBytes(m_hex.Pack(m_aesDec.Encrypt(reply)));
                    }
                    byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(header, 0, header.Length);
                    stream.Write(body, 0, body.Length);
                }
                catch (Exception e)
                {
                    Console.WriteLine("LobbyWeb " + e.Message);
                }
            }
        }

        private static string ReadHead(Stream stream)
        {
            StringBuilder sb = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                sb.Append((char)b);
                if (sb.Length >= 4 && sb[sb.Length - 1] == '\n' && sb.ToString(sb.Length - 4, 4) == "\r\n\r\n")
                {
                    break;
                }
            }
            return sb.ToString();
        }

        private static byte[] ReadBytes(Stream stream, int length)
        {
            byte[] data = new byte[length];
            int read = 0;
            while (read < length)
            {
                int n = stream.Read(data, read, length - read);
                if (n <= 0)
                {
                    break;
                }
                read += n;
            }
            return data;
        }

        public void On(int iMsgType, OpenHandler handler)
        {
            m_openHandlers[iMsgType] = handler;
        }

        public void On(int iMsgType, UserHandler handler)
        {
            m_userHandlers[iMsgType] = handler;
        }

        /// <summary>
        /// The reply to one request. A request past the login carries the user's id and token: a
        /// token that is not the user's current one is refused as expired; a type nobody answers is
        /// refused as a common error.
        /// </summary>
        public byte[] Handle(byte[] data)
        {
            LBMsgHeadDef head = XConvert.ToObject<LBMsgHeadDef>(data);
            Console.WriteLine("LobbyWeb request " + head.iMsgType + " user " + head.iUserID);
            OpenHandler open;
            if (m_openHandlers.TryGetValue(head.iMsgType, out open))
            {
                return open(data);
            }
            User user = m_server.m_users.Find(head.iUserID, head.szUserToken);
            if (user == null)
            {
                return Refuse((int)BY_LBGlobalParam.BaseErrorCode.TOKEN_EXPIRY);
            }
            UserHandler handler;
            if (m_userHandlers.TryGetValue(head.iMsgType, out handler))
            {
                lock (user)
                {
                    return handler(user, data);
                }
            }
            return Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
        }

        /// <summary> A refusal: 0xff, then the error code (BY_LBGlobalParam.BaseErrorCode). </summary>
        public static byte[] Refuse(int code)
        {
            return XConvert.ToByte(new CommonRes { cErrorFlag = 0xff, iErrorCode = code });
        }

        /// <summary> A reply header followed by its records. </summary>
        public static byte[] Join(params object[] parts)
        {
            MemoryStream ms = new MemoryStream();
            foreach (object part in parts)
            {
                byte[] bytes = XConvert.ToByte(part);
                ms.Write(bytes, 0, bytes.Length);
            }
            return ms.ToArray();
        }
    }
}
