// Stand-in for the game's servers: the fishing room behind the game port the login lists, and
// the fast matches played there. Its tables are shared by the room-list server (one port below
// the game port), the game server (the game port) and the fish child servers (game port + 2 +
// (table - 1) / MAX_TABLE_FOR_ONE_PORT), as the client computes those ports.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class FishRooms : IDisposable
    {
        /// <summary> Tables the room-list server reports (the client's BY_LBGlobalParam.m_iRoomDetailTables) </summary>
        public const int TABLE_NUM = 50;
        public const int SEAT_NUM = 4;
        /// <summary> Tables one fish child port serves (ServerUdpInfoRes.iMaxTableForOnePort) </summary>
        public const int MAX_TABLE_FOR_ONE_PORT = 25;

        public readonly FishTable[] m_tables = new FishTable[TABLE_NUM];
        /// <summary> The level every table plays </summary>
        public readonly FishLevel m_level;
        /// <summary> What the room sells and its skills cost </summary>
        public readonly FishProps m_props;
        /// <summary> The fast matches played in the room </summary>
        public readonly FastMatch m_match;
        /// <summary> Decides the catches </summary>
        public Random m_rnd = new Random();
        public readonly RoomListServer m_roomList;
        public readonly GameRoomServer m_game;
        public readonly List<FishChildServer> m_children = new List<FishChildServer>();

        public FishRooms(Server server, int iGamePort)
        {
            m_level = new FishLevel(server.AssetsDir);
            m_props = new FishProps(server.AssetsDir);
            m_match = new FastMatch(this, server.AssetsDir);
            for (int i = 0; i < TABLE_NUM; i++)
            {
                m_tables[i] = new FishTable(i + 1);
            }
            m_roomList = new RoomListServer(server, this, iGamePort - 1);
            m_game = new GameRoomServer(server, this, iGamePort);
            for (int i = 0; i < (TABLE_NUM + MAX_TABLE_FOR_ONE_PORT - 1) / MAX_TABLE_FOR_ONE_PORT; i++)
            {
                m_children.Add(new FishChildServer(server, this, i, iGamePort + 2 + i));
            }
        }

        /// <summary> The table of that number (from 1), or null. </summary>
        public FishTable Table(int iTableNum)
        {
            return iTableNum >= 1 && iTableNum <= TABLE_NUM ? m_tables[iTableNum - 1] : null;
        }

        /// <summary> The seat the user sits on, or null. </summary>
        public FishTable.Seat SeatOf(User user)
        {
            foreach (FishTable table in m_tables)
            {
                foreach (FishTable.Seat seat in table.m_seats)
                {
                    if (seat != null && seat.m_user == user)
                    {
                        return seat;
                    }
                }
            }
            return null;
        }

        public void Dispose()
        {
            m_roomList.Dispose();
            m_game.Dispose();
            foreach (FishChildServer child in m_children)
            {
                child.Dispose();
            }
        }
    }
}
