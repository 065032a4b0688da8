// Stand-in for the game's message (chat) server: TCP on loopback, the game's own framing
// (DataPackDefault) and logical header (LogicDataPackDefault, MsgHeadDef). The client encrypts
// its bodies as AesDecDefault does (key "YOUR_AES_KEY") and decrypts ours with the empty key.
// It answers the user registration and the chat-records request; keep-alives need no answer.
// System broadcasts (Broadcast) go to every registered client as pinned notices.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Happy_BuYu.Lobby;
using PokerCommon.Model.Msg;
using PokerCommon.Net.Defaultimpl;
using PokerUtil;

namespace GameServer
{
    public class MessageServer : IDisposable
    {
        private const string CLIENT_KEY = "YOUR_AES_KEY";
        private const string SERVER_KEY = "";

        private readonly Server m_server;
        private readonly TcpListener m_listener;
        /// <summary> The links of the registered users, which the system broadcasts reach </summary>
        private readonly List<NetworkStream> m_registered = new List<NetworkStream>();

        public MessageServer(Server server, int port)
        {
            m_server = server;
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            new Thread(Accept) { IsBackground = true, Name = "MessageServer" }.Start();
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
                new Thread(() => Serve(client)) { IsBackground = true, Name = "MessageClient" }.Start();
            }
        }

        /// <summary> One client: frames in until it closes, an answer out for each request that has one. </summary>
        private void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                try
                {
                    DataPackDefault frames = new DataPackDefault();
                    LogicDataPackDefault logic = new LogicDataPackDefault();
                    byte[] buf = new byte[4096];
                    int read;
                    while ((read = stream.Read(buf, 0, buf.Length)) > 0)
                    {
                        int count = frames.PushData(buf, read);
                        if (count < 0)
                        {
                            Console.WriteLine("MessageServer bad frame");
                            return;
                        }
                        for (int i = 0; i < count; i++)
                        {
                            byte[] body = AesCrypt.Decrypt(frames.GetData(), CLIENT_KEY);
                            int iMsgType = logic.UnPack(body);
                            object reply = Handle(iMsgType, body);
                            if (reply == null)
                            {
                                continue;
                            }
                            Send(stream, iMsgType, reply);
                            ClientUserRegResDef reg = reply as ClientUserRegResDef;
                            if (reg != null && reg.iResult == 0)
                            {
                                lock (m_registered)
                                {
                                    m_registered.Add(stream);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("MessageServer " + e.Message);
                }
                finally
                {
                    lock (m_registered)
                    {
                        m_registered.Remove(stream);
                    }
                }
            }
        }

        /// <summary> One message to one link: the logical header, then the frame of the encrypted body. </summary>
        private static void Send(NetworkStream stream, int iMsgType, object msg)
        {
            byte[] data = XConvert.ToByte(msg);
            new LogicDataPackDefault().Pack(data, iMsgType);
            byte[] frame = new DataPackDefault().Pack(AesCrypt.Encrypt(data, SERVER_KEY), true);
            lock (stream)
            {
                stream.Write(frame, 0, frame.Length);
            }
        }

        /// <summary> A system broadcast: a pinned notice from the system to every registered user; the users reached. </summary>
        public int Broadcast(string szNickName, string szContent)
        {
            List<NetworkStream> streams;
            lock (m_registered)
            {
                streams = new List<NetworkStream>(m_registered);
            }
            foreach (NetworkStream stream in streams)
            {
                try
                {
                    Send(stream, SocketMsgType.MESSAGE_USER_STICK_NOTICE, new ClientUserStickNoticeDef { szNickName = szNickName, szContent = szContent });
                }
                catch (Exception e)
                {
                    Console.WriteLine("MessageServer broadcast " + e.Message);
                }
            }
            return streams.Count;
        }

        /// <summary> The answer to one request, or null when it has none. </summary>
        private object Handle(int iMsgType, byte[] body)
        {
            switch (iMsgType)
            {
                case SocketMsgType.MESSAGE_USER_REG:
                    {
                        ClientUserRegMsgDef req = XConvert.ToObject<ClientUserRegMsgDef>(body);
                        bool bKnown = m_server.m_users.Find(req.iUserID, req.szUserToken) != null;
                        Console.WriteLine("MessageServer register user " + req.iUserID + (bKnown ? "" : " refused"));
                        return new ClientUserRegResDef { iResult = bKnown ? 0 : 1 };
                    }
                case SocketMsgType.MESSAGE_GET_CHAT_RECORDS:
                    // No one has chatted yet: no records follow the header.
                    return new GetChatRecordsMsgDef();
                default:
                    // SEND_MSG_TYPE.KEEP_ALIVE and anything else: no answer.
                    return null;
            }
        }
    }
}
