// Stand-in for the game's lobby web API: what the login scene and the lobby's entry ask
// (device active 1, version check 2, login 3, quit 50).
using System;
using System.Collections.Generic;
using System.Text.Json;
using Happy_BuYu.Lobby;
using Happy_BuYu.Login;
using PokerUtil;

namespace GameServer
{
    public static class LoginApi
    {
        /// <summary> The fish-room servers the login reply lists: room type (sIfFreeRoom), room id; the fast match's tiers (20..23) too. </summary>
        private static readonly int[,] ROOMS = { { 4, 1 }, { 5, 2 }, { 6, 3 }, { 7, 4 }, { 10, 5 }, { 10, 6 }, { 20, 7 }, { 21, 8 }, { 22, 9 }, { 23, 10 } };
        /// <summary> The first listed server's game port; each listed server has its own ports (its room list one below its game port, its fish children from two above), PORT_STEP apart </summary>
        public const int GAME_PORT = 5701;
        public const int PORT_STEP = 5;

        public static int ServerCount
        {
            get { return ROOMS.GetLength(0); }
        }

        public static int GamePort(int iServer)
        {
            return GAME_PORT + iServer * PORT_STEP;
        }

        public static void Register(Server server, LobbyWeb web)
        {
            web.On(1, data => BitConverter.GetBytes(0));
            web.On(2, data => VersionCheck(server, XConvert.ToObject<VersionCheckReqDef>(data).szVersion));
            web.On(3, data => Login(server, XConvert.ToObject<UserLoginReqDef>(data)));
            web.On(50, (user, data) => BitConverter.GetBytes(0));
        }

        /// <summary> Maintenance, or a client version below the world file's lowest, refuses; else the login may go on. </summary>
        private static byte[] VersionCheck(Server server, string szVersion)
        {
            if (server.m_bMaintenance)
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.MAINTANCE);
            }
            if (server.m_szMinVersion != null && Compare(szVersion, server.m_szMinVersion) < 0)
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.VERSION_OLD);
            }
            return XConvert.ToByte(new VersionCheckResDef());
        }

        /// <summary> Compares two versions ("V2.0", "2.0.1") by their numbers in turn. </summary>
        private static int Compare(string a, string b)
        {
            string[] x = a.TrimStart('V', 'v').Split('.'), y = b.TrimStart('V', 'v').Split('.');
            for (int i = 0; i < Math.Max(x.Length, y.Length); i++)
            {
                int c = (i < x.Length ? int.Parse(x[i]) : 0).CompareTo(i < y.Length ? int.Parse(y[i]) : 0);
                if (c != 0)
                {
                    return c;
                }
            }
            return 0;
        }

        /// <summary> The user and token, then the fish-room servers; a banned user's login is refused. </summary>
        private static byte[] Login(Server server, UserLoginReqDef req)
        {
            User user = server.m_users.Login(req.iPid, req.szQQOpenId, req.guestUserId, LoginName(req.szQQOpenKey));
            if (user == null)
            {
                return XConvert.ToByte(new UserLoginResDef { iResult = (int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR });
            }
            Console.WriteLine("LobbyWeb login pid " + req.iPid + " -> user " + user.m_iUserId);
            List<object> parts = new List<object>();
            parts.Add(new UserLoginResDef { iUserID = user.m_iUserId, szUserToken = user.m_szToken, iLobbyServerNum = ROOMS.GetLength(0) });
            for (int i = 0; i < ROOMS.GetLength(0); i++)
            {
                parts.Add(new LobbyServerInfoDef
                {
                    szServerIp = "127.0.0.1",
                    iServerId = i + 1,
                    iServerPort = GamePort(i),
                    szIntranetIp = "127.0.0.1",
                    iIntranetPort = GamePort(i),
                    iRoomId = ROOMS[i, 1],
                    iMaxMoneyLimit = int.MaxValue,
                    sIfFreeRoom = (short)ROOMS[i, 0],
                    iBasePoint = 1,
                });
            }
            return LobbyWeb.Join(parts.ToArray());
        }

        /// <summary> The name an Obnenix login sends: its open key is the JSON array [name, picture]. </summary>
        private static string LoginName(string szOpenKey)
        {
            return szOpenKey != null && szOpenKey.StartsWith("[") ? JsonDocument.Parse(szOpenKey).RootElement[0].GetString() : null;
        }
    }
}
