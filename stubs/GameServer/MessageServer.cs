// Stand-in for the game's message (chat) server: TCP on loopback, the game's own framing
// (DataPackDefault) and logical header (LogicDataPackDefault, MsgHeadDef). The client encrypts
// its bodies as AesDecDefault does (key "YOUR_AES_KEY") and decrypts ours with the empty key.
// It answers the user registration (the chat's terms) and the chat-records request (the last lines
// it kept); a registered user's chat line goes to every registered client, and a paid broadcast is
// charged, answered and goes to every registered client as a pinned notice; keep-alives need no
// answer. System broadcasts (Broadcast) go to every registered client as pinned notices.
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
        /// <summary> The chat's terms at registration: VIP level to chat and to broadcast, seconds between lines </summary>
        private const int CHAT_VIP = 0;
        private const int CHAT_CD = 5;
        private const int SHOUT_VIP = 0;
        /// <summary> Diamonds a broadcast costs (as the room's shout) </summary>
        private const int SHOUT_PRICE = 5;
        /// <summary> Chat lines the records hand out </summary>
        private const int CHAT_RECORDS = 20;

        private readonly Server m_server;
        private readonly TcpListener m_listener;
        /// <summary> The links of the registered users and their users, which chat and broadcasts reach </summary>
        private readonly Dictionary<NetworkStream, User> m_registered = new Dictionary<NetworkStream, User>();
        /// <summary> The last chat lines, oldest first </summary>
        private readonly List<ChatRecordsDef> m_listChatRecords = new List<ChatRecordsDef>();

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

        /// <summary> Whether the user's lobby is registered here now: the user is online. </summary>
        public bool IsOnline(User user)
        {
            lock (m_registered)
            {
                return m_registered.ContainsValue(user);
            }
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
                    User user = null;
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
                            object reply = Handle(stream, ref user, iMsgType, body);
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
                                    m_registered[stream] = user;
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

        /// <summary> One message (or its bytes) to one link: the logical header, then the frame of the encrypted body. </summary>
        private static void Send(NetworkStream stream, int iMsgType, object msg)
        {
            byte[] data = msg as byte[] ?? XConvert.ToByte(msg);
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
            return Relay(SocketMsgType.MESSAGE_USER_STICK_NOTICE, new ClientUserStickNoticeDef { szNickName = szNickName, szContent = szContent });
        }

        /// <summary> One message to every registered user; the users reached. </summary>
        private int Relay(int iMsgType, object msg)
        {
            List<NetworkStream> streams;
            lock (m_registered)
            {
                streams = new List<NetworkStream>(m_registered.Keys);
            }
            foreach (NetworkStream stream in streams)
            {
                try
                {
                    Send(stream, iMsgType, msg);
                }
                catch (Exception e)
                {
                    Console.WriteLine("MessageServer relay " + e.Message);
                }
            }
            return streams.Count;
        }

        /// <summary> The registered user of a link, or null; a user banned from chatting is not heard. </summary>
        private User Speaker(NetworkStream stream)
        {
            User user;
            lock (m_registered)
            {
                m_registered.TryGetValue(stream, out user);
            }
            return user == null || user.m_lBanMsgUntil > DateTimeOffset.UtcNow.ToUnixTimeSeconds() ? null : user;
        }

        /// <summary> The answer to one request, or null when it has none. </summary>
        private object Handle(NetworkStream stream, ref User user, int iMsgType, byte[] body)
        {
            switch (iMsgType)
            {
                case SocketMsgType.MESSAGE_USER_REG:
                    {
                        ClientUserRegMsgDef req = XConvert.ToObject<ClientUserRegMsgDef>(body);
                        user = m_server.m_users.Find(req.iUserID, req.szUserToken);
                        Console.WriteLine("MessageServer register user " + req.iUserID + (user != null ? "" : " refused"));
                        if (user == null)
                        {
                            return new ClientUserRegResDef { iResult = 1 };
                        }
                        return new ClientUserRegResDef
                        {
                            ifMute = user.m_lBanMsgUntil > DateTimeOffset.UtcNow.ToUnixTimeSeconds() ? 1 : 0,
                            iChatVip = CHAT_VIP,
                            iChatCD = CHAT_CD,
                            iShoutVip = SHOUT_VIP,
                            iShoutPrice = SHOUT_PRICE,
                        };
                    }
                case SocketMsgType.MESSAGE_GET_CHAT_RECORDS:
                    lock (m_listChatRecords)
                    {
                        List<object> parts = new List<object>();
                        parts.Add(new GetChatRecordsMsgDef { iNum = m_listChatRecords.Count });
                        parts.AddRange(m_listChatRecords.ConvertAll(r => (object)r));
                        return LobbyWeb.Join(parts.ToArray());
                    }
                case SocketMsgType.MESSAGE_USER_CHAT:
                    {
                        // The line is the speaker's own, whatever name the request gives.
                        User speaker = Speaker(stream);
                        if (speaker == null)
                        {
                            return null;
                        }
                        ClientUserChatMsgDef req = XConvert.ToObject<ClientUserChatMsgDef>(body);
                        ClientUserChatMsgDef line = new ClientUserChatMsgDef { iUserID = speaker.m_iUserId, szNickName = speaker.m_szNickName, szHeadIconUrl = req.szHeadIconUrl, szContent = req.szContent, iVipLev = ShopApi.VipLevel(speaker.m_iTotalInfullNum) };
                        lock (m_listChatRecords)
                        {
                            m_listChatRecords.Add(new ChatRecordsDef { iUserID = line.iUserID, cNickName = line.szNickName, cContent = line.szContent, iVipLev = line.iVipLev });
                            if (m_listChatRecords.Count > CHAT_RECORDS)
                            {
                                m_listChatRecords.RemoveAt(0);
                            }
                        }
                        Console.WriteLine("MessageServer chat user " + speaker.m_iUserId + ": " + line.szContent);
                        Relay(SocketMsgType.MESSAGE_USER_CHAT, line);
                        return null;
                    }
                case SocketMsgType.MESSAGE_USER_STICK:
                    {
                        // A broadcast paid with diamonds: the answer to the speaker, then the notice to everyone.
                        User speaker = Speaker(stream);
                        if (speaker == null)
                        {
                            return null;
                        }
                        PlayerVOCore.ClientUserStickMsgDef req = XConvert.ToObject<PlayerVOCore.ClientUserStickMsgDef>(body);
                        if (speaker.m_iIntegral < SHOUT_PRICE)
                        {
                            return new ClientUserStickResDef { iResult = ENUM_CLIENT_USER_STICK_RESULT.MONEY_NOT_FULL };
                        }
                        speaker.m_iIntegral -= SHOUT_PRICE;
                        Console.WriteLine("MessageServer broadcast user " + speaker.m_iUserId + ": " + req.szContent);
                        Send(stream, iMsgType, new ClientUserStickResDef { iResult = ENUM_CLIENT_USER_STICK_RESULT.SUCCESS });
                        Relay(SocketMsgType.MESSAGE_USER_STICK_NOTICE, new ClientUserStickNoticeDef { iUserID = speaker.m_iUserId, szNickName = speaker.m_szNickName, szHeadIconUrl = req.szHeadIconUrl, szContent = req.szContent, iVipLev = ShopApi.VipLevel(speaker.m_iTotalInfullNum) });
                        return null;
                    }
                default:
                    // SEND_MSG_TYPE.KEEP_ALIVE and anything else: no answer.
                    return null;
            }
        }
    }
}
