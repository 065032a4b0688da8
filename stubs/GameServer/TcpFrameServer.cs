// Stand-in for the game's TCP servers (room list, game, fish child): a listener on loopback that
// speaks the game's own framing (DataPackDefault). On the lobby's and the game's main sockets the
// client encrypts its bodies as AesDecDefault does (key "YOUR_AES_KEY") and decrypts ours with the
// empty key, and the logical header is LogicDataPackDefault's (MsgHeadDef: version 3, one-byte
// type); on the fish child port bodies travel plain and start with their one-byte type
// (BY_FishAesDec, BY_FishLogicDataPack).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Happy_BuYu.Game;
using PokerCommon.Net.Defaultimpl;
using PokerCommon.Net.Interface;
using PokerUtil;

namespace GameServer
{
    public abstract class TcpFrameServer : IDisposable
    {
        private const string CLIENT_KEY = "YOUR_AES_KEY";
        private const string SERVER_KEY = "";

        /// <summary> One client's link: what the server keeps about it, and the way to send to it. </summary>
        public class Connection
        {
            private readonly TcpFrameServer m_owner;
            private readonly NetworkStream m_stream;
            private readonly DataPackDefault m_frames = new DataPackDefault();

            /// <summary> The user the link belongs to once it has logged in, else null. </summary>
            public User m_user;

            public bool m_bClosed;

            public Connection(TcpFrameServer owner, NetworkStream stream)
            {
                m_owner = owner;
                m_stream = stream;
            }

            /// <summary> Sends a message class with its type written into its header. </summary>
            public void Send(int iMsgType, object msg)
            {
                SendBytes(iMsgType, XConvert.ToByte(msg));
            }

            /// <summary> Sends a body built by hand (its header bytes included), the type written into its header. </summary>
            public void SendBytes(int iMsgType, byte[] body)
            {
                m_owner.m_logic.Pack(body, iMsgType);
                byte[] frame = m_owner.m_bEncrypted ? m_frames.Pack(AesCrypt.Encrypt(body, SERVER_KEY), true) : m_frames.Pack(body, false);
                lock (this)
                {
                    if (m_bClosed)
                    {
                        return;
                    }
                    try
                    {
                        m_stream.Write(frame, 0, frame.Length);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(m_owner.m_name + " send " + e.Message);
                    }
                }
            }

            /// <summary> Ends the link from the server's side. </summary>
            public void Close()
            {
                lock (this)
                {
                    m_bClosed = true;
                    m_stream.Close();
                }
            }
        }

        protected readonly Server m_server;
        /// <summary> Held while a message or a link's end is handled: the state the servers share </summary>
        private readonly object m_sync;
        private readonly string m_name;
        private readonly bool m_bEncrypted;
        private readonly ILogicDataPack m_logic;
        private readonly TcpListener m_listener;
        private readonly List<TcpClient> m_clients = new List<TcpClient>();

        /// <summary> With bEncrypted the main-socket codec (AES, MsgHeadDef), else the child port's (plain, type byte first). </summary>
        protected TcpFrameServer(Server server, object sync, int port, string name, bool bEncrypted)
        {
            m_server = server;
            m_sync = sync;
            m_name = name;
            m_bEncrypted = bEncrypted;
            m_logic = bEncrypted ? (ILogicDataPack)new LogicDataPackDefault() : new BY_FishLogicDataPack();
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            new Thread(Accept) { IsBackground = true, Name = name }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; }
        }

        public virtual void Dispose()
        {
            m_listener.Stop();
            lock (m_clients)
            {
                foreach (TcpClient client in m_clients)
                {
                    client.Close();
                }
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
                lock (m_clients)
                {
                    m_clients.Add(client);
                }
                new Thread(() => Serve(client)) { IsBackground = true, Name = m_name + "Client" }.Start();
            }
        }

        /// <summary> One client: frames in until it closes; each message to OnMessage, the end to OnClose. </summary>
        private void Serve(TcpClient client)
        {
            Connection conn = null;
            try
            {
                NetworkStream stream = client.GetStream();
                conn = new Connection(this, stream);
                DataPackDefault frames = new DataPackDefault();
                byte[] buf = new byte[4096];
                int read;
                while ((read = stream.Read(buf, 0, buf.Length)) > 0)
                {
                    int count = frames.PushData(buf, read);
                    if (count < 0)
                    {
                        Console.WriteLine(m_name + " bad frame");
                        break;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        byte[] body = frames.GetData();
                        if (m_bEncrypted)
                        {
                            body = AesCrypt.Decrypt(body, CLIENT_KEY);
                        }
                        int iMsgType = m_logic.UnPack(body);
                        lock (m_sync)
                        {
                            OnMessage(conn, iMsgType, body);
                        }
                    }
                }
            }
            catch (IOException)
            {
                // The client dropped the link.
            }
            catch (Exception e)
            {
                Console.WriteLine(m_name + " " + e);
            }
            finally
            {
                if (conn != null)
                {
                    lock (m_sync)
                    {
                        OnClose(conn);
                    }
                    lock (conn)
                    {
                        conn.m_bClosed = true;
                    }
                }
                lock (m_clients)
                {
                    m_clients.Remove(client);
                }
                client.Close();
            }
        }

        /// <summary> One message of a client; runs under the shared lock. </summary>
        protected abstract void OnMessage(Connection conn, int iMsgType, byte[] body);

        /// <summary> The client's link ended (it closed or the server closed it); runs under the shared lock. </summary>
        protected virtual void OnClose(Connection conn)
        {
        }
    }
}
