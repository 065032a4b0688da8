// Stand-in for the game's servers: starts one listener for each server the config files name.
using System;
using System.IO;
using Utilities;

namespace GameServer
{
    public class Server : IDisposable
    {
        /// <summary> Users, kept in memory for the server's lifetime. </summary>
        public readonly Users m_users = new Users();

        /// <summary> The world file's answers to the version check: the lowest client version it takes (null any), and maintenance. </summary>
        public string m_szMinVersion;
        public bool m_bMaintenance;

        public int WebPort { get; private set; }

        public int MessagePort { get; private set; }

        /// <summary> The message (chat) server, which pushes the system broadcasts. </summary>
        public MessageServer Message { get { return m_message; } }

        /// <summary> The Assets folder the config files were read from. </summary>
        public string AssetsDir { get; private set; }

        private LobbyWeb m_web;
        private MessageServer m_message;

        /// <summary> The nearest "Assets" folder walking up from the current directory. </summary>
        public static string FindAssets()
        {
            for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
            {
                string p = Path.Combine(d.FullName, "Assets");
                if (Directory.Exists(p))
                {
                    return p;
                }
            }
            throw new DirectoryNotFoundException("no Assets folder above " + Directory.GetCurrentDirectory());
        }

        /// <summary> Reads the lobby web URL of the configured run type and listens on its port. </summary>
        public void Start(string assetsDir)
        {
            AssetsDir = assetsDir;
            ConfFileReader center = new ConfFileReader();
            center.LoadStr(File.ReadAllText(Path.Combine(assetsDir, "Resources/BY/Common/Profiles/centerManager.txt")));
            int runType = center.GetInt("run_type", "mb_run_type", 1);
            Uri web = new Uri(center.GetString("web_url_" + runType, "url_1", string.Empty));
            WebPort = web.Port;
            m_web = new LobbyWeb(this, web.Port);
            LoginApi.Register(this, m_web);
            LobbyApi.Register(this, m_web);
            ShopApi.Register(this, m_web);
            RewardsApi.Register(this, m_web);
            RoomApi.Register(this, m_web);
            SocialApi.Register(this, m_web);
            FactionApi.Register(this, m_web);
            BagApi.Register(this, m_web);
            ModesApi.Register(this, m_web);
            IslandApi.Register(this, m_web);

            ConfFileReader servers = new ConfFileReader();
            servers.LoadStr(File.ReadAllText(Path.Combine(assetsDir, "Resources/Txt/server.txt")));
            m_message = new MessageServer(this, servers.GetInt("message_server_" + runType, "server_port", 5601));
            MessagePort = m_message.Port;
        }

        public void Dispose()
        {
            if (m_web != null)
            {
                m_web.Dispose();
            }
            if (m_message != null)
            {
                m_message.Dispose();
            }
            RoomApi.Stop(this);
        }
    }
}
