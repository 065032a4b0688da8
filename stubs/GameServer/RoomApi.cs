// Stand-in for the game's lobby web API and servers, the fishing room's part: the game start (5)
// and end (6) the lobby sends, and the room's TCP servers (room list, game, fish child) on the
// ports around the game port the login lists.
using System;
using System.Collections.Generic;
using Happy_BuYu.Lobby;
using Happy_BuYu.Login;
using PokerUtil;

namespace GameServer
{
    public static class RoomApi
    {
        /// <summary> Cannons have prop ids up to this, fish scene skins above it (as the bag keeps them) </summary>
        public const int MAX_CANNON_ID = 2000;

        private static readonly Dictionary<Server, FishRooms> m_rooms = new Dictionary<Server, FishRooms>();

        public static void Register(Server server, LobbyWeb web)
        {
            FishRooms rooms = new FishRooms(server);
            lock (m_rooms)
            {
                m_rooms[server] = rooms;
            }
            web.On(5, (user, data) => GameStart(rooms, user));
            web.On(6, (user, data) => GameEnd(rooms, user, XConvert.ToObject<GameEndReqDef>(data)));
        }

        /// <summary> The fishing room of that server. </summary>
        public static FishRooms Rooms(Server server)
        {
            lock (m_rooms)
            {
                return m_rooms[server];
            }
        }

        /// <summary> Stops the room's servers. </summary>
        public static void Stop(Server server)
        {
            FishRooms rooms;
            lock (m_rooms)
            {
                if (!m_rooms.TryGetValue(server, out rooms))
                {
                    return;
                }
                m_rooms.Remove(server);
            }
            rooms.Dispose();
        }

        /// <summary>
        /// The player may enter the fishing room: the game server then takes the player's
        /// authentication once. A player still sitting at a table can't start another game.
        /// </summary>
        private static byte[] GameStart(FishRooms rooms, User user)
        {
            lock (rooms)
            {
                if (rooms.SeatOf(user) != null)
                {
                    return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
                }
                user.m_bGameStarted = true;
            }
            Console.WriteLine("LobbyWeb game start user " + user.m_iUserId);
            return BitConverter.GetBytes(0);
        }

        /// <summary>
        /// The player is back in the lobby: the cannon the game ended with (one the player owns)
        /// is the equipped one from now on.
        /// </summary>
        private static byte[] GameEnd(FishRooms rooms, User user, GameEndReqDef req)
        {
            user.m_bGameStarted = false;
            user.m_iGameEndGunId = req.iGunID;
            EquipmentInfoDef gun = user.m_listEquipment.Find(e => e.iUUID == req.iCurrentGunUUID && e.iPropID <= MAX_CANNON_ID);
            if (gun != null)
            {
                foreach (EquipmentInfoDef e in user.m_listEquipment)
                {
                    if (e.iPropID <= MAX_CANNON_ID)
                    {
                        e.iIsEquiped = e == gun ? 1 : 0;
                    }
                }
            }
            Console.WriteLine("LobbyWeb game end user " + user.m_iUserId + " gun " + req.iGunID);
            return XConvert.ToByte(new GameEndResDef());
        }
    }
}
