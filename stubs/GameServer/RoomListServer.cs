// Stand-in for the game's room-list server (the lobby's "roomListKey" socket, one port below the
// game port): the room authentication, answered with the tables' occupancy as each poll is,
// and the check of one table before the player enters it.
using System;
using Happy_BuYu.Lobby;
using PokerCommon.Model.Msg;
using PokerUtil;

namespace GameServer
{
    public class RoomListServer : TcpFrameServer
    {
        private readonly FishRooms m_rooms;
        /// <summary> The listed server whose tables it lists </summary>
        private readonly int m_iServer;

        public RoomListServer(Server server, FishRooms rooms, int iServer, int port)
            : base(server, rooms, port, "RoomListServer", true)
        {
            m_rooms = rooms;
            m_iServer = iServer;
        }

        protected override void OnMessage(Connection conn, int iMsgType, byte[] body)
        {
            switch (iMsgType)
            {
                case SocketMsgType.MESSAGE_ROOM_AUTH:
                    {
                        ClientRoomAuthenMsgDef req = XConvert.ToObject<ClientRoomAuthenMsgDef>(body);
                        Console.WriteLine("RoomListServer auth user " + req.iUserID);
                        // The answer is the tables' occupancy (GD_Event_DefAll.FishNewRoomInfo): the room chooser opens.
                        conn.Send(SocketMsgType.MESSAGE_ROOM_TABLESTATUS, TableStatus());
                        break;
                    }
                case SocketMsgType.MESSAGE_ROOM_TABLESTATUS:
                    conn.Send(SocketMsgType.MESSAGE_ROOM_TABLESTATUS, TableStatus());
                    break;
                case SocketMsgType.MESSAGE_ROOM_CHECK_TABLESTATUS:
                    {
                        ClientRoomCheckTableMsgDef req = XConvert.ToObject<ClientRoomCheckTableMsgDef>(body);
                        FishTable table = m_rooms.Table(m_iServer, req.iTableNum + 1);
                        // A table that does not exist counts as full.
                        int iCount = table != null ? table.PlayerCount : FishRooms.SEAT_NUM;
                        Console.WriteLine("RoomListServer check table " + (req.iTableNum + 1) + ": " + iCount + " players");
                        conn.Send(SocketMsgType.MESSAGE_ROOM_CHECK_TABLESTATUS, new ClientRoomCheckTableResDef { iPlayerCount = iCount });
                        break;
                    }
                default:
                    // SEND_MSG_TYPE.KEEP_ALIVE and anything else: no answer.
                    break;
            }
        }

        /// <summary> Players at each table, two tables a byte: the first in the low nibble, the next in the high one. </summary>
        private ClientRoomTableRes TableStatus()
        {
            sbyte[] counts = new sbyte[32];
            for (int i = 0; i < FishRooms.TABLE_NUM; i++)
            {
                int n = m_rooms.Table(m_iServer, i + 1).PlayerCount;
                counts[i / 2] |= (sbyte)(i % 2 == 0 ? n : n << 4);
            }
            return new ClientRoomTableRes { cTablePlayer = counts };
        }
    }
}
