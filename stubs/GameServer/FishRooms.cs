// Stand-in for the game's servers: the fishing rooms behind the game ports the login lists, and
// the fast matches played there. Each listed server has its own tables, shared by its room-list
// server (one port below its game port), its game server (the game port) and its fish child
// servers (game port + 2 + (table - 1) / MAX_TABLE_FOR_ONE_PORT), as the client computes those ports.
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

        /// <summary> The tables of every listed server, TABLE_NUM a server </summary>
        public readonly FishTable[] m_tables = new FishTable[LoginApi.ServerCount * TABLE_NUM];
        /// <summary> The level every table plays </summary>
        public readonly FishLevel m_level;
        /// <summary> What the room sells and its skills cost </summary>
        public readonly FishProps m_props;
        /// <summary> The fast matches played in the room </summary>
        public readonly FastMatch m_match;
        /// <summary> Decides the catches </summary>
        public Random m_rnd = new Random();
        public readonly List<TcpFrameServer> m_listeners = new List<TcpFrameServer>();

        public FishRooms(Server server)
        {
            m_level = new FishLevel(server.AssetsDir);
            m_props = new FishProps(server.AssetsDir);
            m_match = new FastMatch(this, server.AssetsDir);
            for (int i = 0; i < m_tables.Length; i++)
            {
                m_tables[i] = new FishTable(i / TABLE_NUM, i % TABLE_NUM + 1);
            }
            for (int iServer = 0; iServer < LoginApi.ServerCount; iServer++)
            {
                int iGamePort = LoginApi.GamePort(iServer);
                m_listeners.Add(new RoomListServer(server, this, iServer, iGamePort - 1));
                m_listeners.Add(new GameRoomServer(server, this, iServer, iGamePort));
                for (int i = 0; i < (TABLE_NUM + MAX_TABLE_FOR_ONE_PORT - 1) / MAX_TABLE_FOR_ONE_PORT; i++)
                {
                    m_listeners.Add(new FishChildServer(server, this, iServer, i, iGamePort + 2 + i));
                }
            }
        }

        /// <summary> The table of that number (from 1) of that listed server, or null. </summary>
        public FishTable Table(int iServer, int iTableNum)
        {
            return iTableNum >= 1 && iTableNum <= TABLE_NUM ? m_tables[iServer * TABLE_NUM + iTableNum - 1] : null;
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
            foreach (TcpFrameServer listener in m_listeners)
            {
                listener.Dispose();
            }
        }
    }
}
