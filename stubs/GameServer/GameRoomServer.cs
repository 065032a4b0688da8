// Stand-in for the game's fishing-room server (the game port the login lists): authentication of
// a user who started a game in the lobby, the room's extra data, sitting down at a table, the
// table's roster, the latency probe and the player's leaving. Multi-byte fields of the base
// messages (BaseGameLogic, BaseSendMsg) travel in network order; the fish game's own messages do
// not.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Happy_BuYu.Game;
using Happy_BuYu.Lobby;
using Happy_BuYus.Util;
using PokerCommon.Model.Msg;
using PokerUtil;

namespace GameServer
{
    public class GameRoomServer : TcpFrameServer
    {
        /// <summary> Seconds the client may stay away before it is kicked (ServerUdpInfoRes.iClientKickLimit) </summary>
        private const uint CLIENT_KICK_LIMIT = 600;

        private readonly FishRooms m_rooms;

        public GameRoomServer(Server server, FishRooms rooms, int port)
            : base(server, rooms, port, "GameRoomServer", true)
        {
            m_rooms = rooms;
        }

        protected override void OnMessage(Connection conn, int iMsgType, byte[] body)
        {
            switch (iMsgType)
            {
                case (int)SEND_MSG_TYPE.AUTHEN_REQ:
                    Authen(conn, XConvert.ToObject<AuthenReqDef>(body));
                    break;
                case (int)SEND_MSG_TYPE.SITDOWN_REQ:
                    SitDown(conn, XConvert.ToObject<SitDownReqDef>(body));
                    break;
                case (int)SEND_MSG_TYPE.ESCAPE_REQ:
                    Leave(conn);
                    break;
                case (int)SEND_MSG_TYPE.TEST_NET:
                    TestNet(conn, XConvert.ToObject<TestNetMsgDef>(body));
                    break;
                default:
                    // KEEP_ALIVE, READY_REQ: no answer.
                    break;
            }
        }

        protected override void OnClose(Connection conn)
        {
            Leave(conn);
        }

        /// <summary>
        /// The user's id and token must be the lobby's current ones and the user must have started
        /// a game there (HTTP 5), which the entry uses up. The reply carries the player and the
        /// room's limits; then the child-port layout, the player's weapons and props, and the
        /// player's extra data, after which the client asks to sit down.
        /// </summary>
        private void Authen(Connection conn, AuthenReqDef req)
        {
            int iUserId = IPAddress.NetworkToHostOrder(req.iUserID);
            User user = m_server.m_users.Find(iUserId, req.szUserToken);
            byte cResult = (byte)AckCode.ERR_NO_ERR;
            if (user == null)
            {
                cResult = (byte)AckCode.FAIL_TOKEN;
            }
            else if (!user.m_bGameStarted)
            {
                cResult = (byte)AckCode.ERR_ILLEGAL;
            }
            else if (m_rooms.SeatOf(user) != null)
            {
                cResult = (byte)AckCode.ERR_USE;
            }
            Console.WriteLine("GameRoomServer authen user " + iUserId + " result " + cResult);
            AuthenResBaseDef res = new AuthenResBaseDef { cResult = cResult };
            if (cResult != (byte)AckCode.ERR_NO_ERR)
            {
                conn.Send(MSG_TYPE.S2U_LOGIN_AUTHENTICATION_RES, res);
                return;
            }
            user.m_bGameStarted = false;
            conn.m_user = user;
            res.PlayerInfo = PlayerInfo(user, 0, 0xff);
            res.iMinPoint = Net(1);
            res.iMaxPoint = Net(int.MaxValue);
            res.iBasePoint = Net(1);
            res.iServerTime = Net((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            res.iPropMaxNum = Net(99);
            res.coupon = Net(user.m_iCoupon);
            conn.Send(MSG_TYPE.S2U_LOGIN_AUTHENTICATION_RES, res);

            conn.Send((int)BY_GameMsgType.DETAIL_INFO_BUYU_RES, new ServerUdpInfoRes { iMaxTableForOnePort = FishRooms.MAX_TABLE_FOR_ONE_PORT, iClientKickLimit = CLIENT_KICK_LIMIT });
            List<object> weapons = new List<object>();
            weapons.Add(new UserWeaponRes());
            weapons.AddRange(Weapons(user));
            ((UserWeaponRes)weapons[0]).iAllWeaponNum = (uint)(weapons.Count - 1);
            SendFishMain(conn, BY_Commons.ASK_USER_WEAPON_IFNO_RES, weapons.ToArray());
            List<object> props = new List<object>();
            foreach (KeyValuePair<int, int> prop in user.m_dicProps)
            {
                props.Add(new PropInfoDef { iPropID = prop.Key, iPropNum = prop.Value });
            }
            props.Insert(0, new BuYuUserPropInfoResDef { iAllPropNum = props.Count });
            conn.SendBytes(BY_Commons.ASK_USER_PROP_INFO_RES, LobbyWeb.Join(props.ToArray()));
            SendFishMain(conn, BY_Commons.ASK_PLAYER_EXTRA_INFO_RES);
        }

        /// <summary> The user's cannons (the fish scene skins are not weapons), the equipped one marked used. </summary>
        public static List<UserWeapon> Weapons(User user)
        {
            List<UserWeapon> list = new List<UserWeapon>();
            foreach (EquipmentInfoDef e in user.m_listEquipment)
            {
                if (e.iPropID <= RoomApi.MAX_CANNON_ID)
                {
                    list.Add(new UserWeapon { iUWID = (uint)e.iUUID, sPropID = (short)e.iPropID, iLastTime = e.iEndTimeStamp, cLevelNum = (byte)e.iLevel, cPropUsed = (byte)e.iIsEquiped });
                }
            }
            return list;
        }

        /// <summary>
        /// Sits the user at the table asked for (counted from 1; 0 any table), else at the first
        /// table with a free seat; then the table's roster goes to everyone at it and the probe
        /// of the link's latency starts.
        /// </summary>
        private void SitDown(Connection conn, SitDownReqDef req)
        {
            User user = conn.m_user;
            if (user == null || m_rooms.SeatOf(user) != null)
            {
                conn.Send(MSG_TYPE.S2U_SITDOWN_RES, new SitDownResDef { cResult = (byte)CR_SitdownRes.SITDOWN_FAILURE });
                return;
            }
            FishTable.Seat seat = null;
            FishTable asked = m_rooms.Table(req.iTableNum);
            if (asked != null)
            {
                seat = asked.SitDown(user, conn);
            }
            else
            {
                foreach (FishTable table in m_rooms.m_tables)
                {
                    seat = table.SitDown(user, conn);
                    if (seat != null)
                    {
                        break;
                    }
                }
            }
            if (seat == null)
            {
                Console.WriteLine("GameRoomServer sit down user " + user.m_iUserId + " table " + req.iTableNum + ": full");
                conn.Send(MSG_TYPE.S2U_SITDOWN_RES, new SitDownResDef { cResult = (byte)CR_SitdownRes.SITDOWN_FAILURE });
                return;
            }
            Console.WriteLine("GameRoomServer sit down user " + user.m_iUserId + " table " + seat.m_table.m_iTableNum + " seat " + seat.m_iPos);
            conn.Send(MSG_TYPE.S2U_SITDOWN_RES, new SitDownResDef
            {
                cResult = (byte)CR_SitdownRes.SITDOWN_RES,
                cRoomNum = 1,
                cTableNumExtra = (byte)seat.m_iPos,
                iTableNum = seat.m_table.m_iTableNum,
            });
            SendRoster(seat.m_table);
            conn.Send((int)SEND_MSG_TYPE.TEST_NET, new TestNetMsgDef { cType = 0, iDelayTime = ProbeTime(), cTableNumExtra = (sbyte)seat.m_iPos });
        }

        /// <summary>
        /// The latency probe: a first leg (type 0) goes back as it came, so its sender can time
        /// it; a measured delay goes to everyone at the sender's table.
        /// </summary>
        private void TestNet(Connection conn, TestNetMsgDef msg)
        {
            if (msg.cType == 0)
            {
                conn.Send((int)SEND_MSG_TYPE.TEST_NET, msg);
                return;
            }
            FishTable.Seat seat = conn.m_user != null ? m_rooms.SeatOf(conn.m_user) : null;
            if (seat == null)
            {
                return;
            }
            msg.cTableNumExtra = (sbyte)seat.m_iPos;
            foreach (FishTable.Seat other in seat.m_table.m_seats)
            {
                if (other != null)
                {
                    other.m_main.Send((int)SEND_MSG_TYPE.TEST_NET, msg);
                }
            }
        }

        /// <summary> Milliseconds since 1971-01-01 08:00 local time, the clock the client stamps its probes with. </summary>
        private static uint ProbeTime()
        {
            return (uint)((DateTime.Now.Ticks - new DateTime(1971, 1, 1, 8, 0, 0).Ticks) / 10000);
        }

        /// <summary>
        /// The user leaves the table (the client closed its link, or asked to escape): the seat
        /// is freed, the fish child link closed, and the others at the table are told.
        /// </summary>
        private void Leave(Connection conn)
        {
            if (conn.m_user == null)
            {
                return;
            }
            FishTable.Seat seat = m_rooms.SeatOf(conn.m_user);
            if (seat == null || seat.m_main != conn)
            {
                return;
            }
            Console.WriteLine("GameRoomServer user " + conn.m_user.m_iUserId + " leaves table " + seat.m_table.m_iTableNum);
            seat.m_table.m_seats[seat.m_iPos] = null;
            if (seat.m_child != null)
            {
                seat.m_child.Close();
            }
            foreach (FishTable.Seat other in seat.m_table.m_seats)
            {
                if (other != null)
                {
                    other.m_main.Send(MSG_TYPE.S2U_ESCAPE_NOTICE, new EscapeNoticeDef { iUserID = Net(conn.m_user.m_iUserId), cTableNumExtra = (byte)seat.m_iPos });
                }
            }
        }

        /// <summary> Everyone at the table, to everyone at it. </summary>
        public void SendRoster(FishTable table)
        {
            List<object> parts = new List<object>();
            parts.Add(new PlayerInfoNoticeDef { cPlayerNum = (byte)table.PlayerCount });
            foreach (FishTable.Seat seat in table.m_seats)
            {
                if (seat != null)
                {
                    parts.Add(PlayerInfo(seat.m_user, table.m_iTableNum, seat.m_iPos));
                }
            }
            byte[] body = LobbyWeb.Join(parts.ToArray());
            foreach (FishTable.Seat seat in table.m_seats)
            {
                if (seat != null)
                {
                    seat.m_main.SendBytes(MSG_TYPE.S2U_PLAYER_INFO_NOTICE, (byte[])body.Clone());
                }
            }
        }

        /// <summary> A player's record as the base messages carry it (network order). </summary>
        private static PlayerInfoResExtraDef PlayerInfo(User user, int iTableNum, int iPos)
        {
            return new PlayerInfoResExtraDef
            {
                iUserID = Net(user.m_iUserId),
                szNickName = user.m_szNickName,
                cTableNum = (byte)iTableNum,
                cTableNumExtra = (byte)iPos,
                cSeeTableNumExtra = (byte)iPos,
                cIfReady = 1,
                cLoginType = (byte)user.m_iPid,
                iMoney = Net(user.m_iMoney),
                iIntegral = Net(user.m_iIntegral),
            };
        }

        /// <summary> A fish-main message (MAIN_FISH_MAIN) of that sub-type, its records after the header. </summary>
        public static void SendFishMain(Connection conn, int iChildType, params object[] records)
        {
            MemoryStream ms = new MemoryStream();
            byte[] head = XConvert.ToByte(new FishMainInfoResDef { cChildTypeMsg = (byte)iChildType });
            ms.Write(head, 0, head.Length);
            foreach (object record in records)
            {
                byte[] bytes = XConvert.ToByte(record);
                ms.Write(bytes, 0, bytes.Length);
            }
            conn.SendBytes((int)BY_GameMsgType.MAIN_FISH_MAIN, ms.ToArray());
        }

        private static int Net(int value)
        {
            return IPAddress.HostToNetworkOrder(value);
        }
    }
}
