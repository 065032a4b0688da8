// Stand-in for the game's lobby web API: what the login scene and the lobby's entry ask
// (device active 1, version check 2, login 3, quit 50).
using System;
using System.Collections.Generic;
using Happy_BuYu.Lobby;
using Happy_BuYu.Login;
using PokerUtil;

namespace GameServer
{
    public static class LoginApi
    {
        /// <summary> The fish-room servers the login reply lists: room type (sIfFreeRoom), room id; the fast match's tiers (20..23) too. </summary>
        private static readonly int[,] ROOMS = { { 4, 1 }, { 5, 2 }, { 6, 3 }, { 7, 4 }, { 10, 5 }, { 10, 6 }, { 20, 7 }, { 21, 8 }, { 22, 9 }, { 23, 10 } };
        public const int GAME_PORT = 5701;

        public static void Register(Server server, LobbyWeb web)
        {
            web.On(1, data => BitConverter.GetBytes(0));
            web.On(2, data => server.m_iVersionAnswer != 0
                ? LobbyWeb.Refuse(server.m_iVersionAnswer)
                : XConvert.ToByte(new VersionCheckResDef()));
            web.On(3, data => Login(server, XConvert.ToObject<UserLoginReqDef>(data)));
            web.On(50, (user, data) => BitConverter.GetBytes(0));
        }

        /// <summary> The user and token, then the fish-room servers; a refused login answers its result code alone. </summary>
        private static byte[] Login(Server server, UserLoginReqDef req)
        {
            if (server.m_iLoginAnswer != 0)
            {
                return XConvert.ToByte(new UserLoginResDef { iResult = server.m_iLoginAnswer });
            }
            User user = server.m_users.Login(req.iPid, req.szQQOpenId, req.guestUserId);
            Console.WriteLine("LobbyWeb login pid " + req.iPid + " -> user " + user.m_iUserId);
            List<object> parts = new List<object>();
            parts.Add(new UserLoginResDef { iUserID = user.m_iUserId, szUserToken = user.m_szToken, iLobbyServerNum = ROOMS.GetLength(0) });
            for (int i = 0; i < ROOMS.GetLength(0); i++)
            {
                parts.Add(new LobbyServerInfoDef
                {
                    szServerIp = "127.0.0.1",
                    iServerId = i + 1,
                    iServerPort = GAME_PORT,
                    szIntranetIp = "127.0.0.1",
                    iIntranetPort = GAME_PORT,
                    iRoomId = ROOMS[i, 1],
                    iMaxMoneyLimit = int.MaxValue,
                    sIfFreeRoom = (short)ROOMS[i, 0],
                    iBasePoint = 1,
                });
            }
            return LobbyWeb.Join(parts.ToArray());
        }
    }
}
