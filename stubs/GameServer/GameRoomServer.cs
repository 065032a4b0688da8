// Stand-in for the game's fishing-room server (the game port the login lists): authentication of
// a user who started a game in the lobby, the room's extra data (a player signed up for a fast
// match learns its room type and waits for the match, FastMatch), sitting down at a table, the
// table's roster, the latency probe and the player's leaving; the room's world chat and the
// shouts (pinned notices) players paid for on the fish child port; the player's account as it is
// now, which the client asks for after a purchase; the newbie tasks' awards. Multi-byte fields of the base
// messages (BaseGameLogic, BaseSendMsg) travel in network order; the fish game's own messages do
// not.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Happy_BuYu.Game;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYus.Util;
using PokerCommon.Model.Msg;
using PokerUtil;

namespace GameServer
{
    public class GameRoomServer : TcpFrameServer
    {
        /// <summary> Gold the client keeps back from firing (ServerUdpInfoRes.iClientKickLimit, which BY_GamePlayerNode takes off the gold it may spend): none </summary>
        private const uint CLIENT_KICK_LIMIT = 0;

        // World chat and shouts (Play): a chat line, the chat switched on or off (its reply lists
        // the last lines), a shout and its notice.
        private const int CHAT = 40;
        private const int STICK_NOTICE = 41;
        private const int WORLD_CHAT_ON_OFF = 42;
        private const int STICK = (int)PlayerVOCore.MessageProto.C2GRP_Stick;
        /// <summary> Chat lines a player switching the chat on is shown </summary>
        private const int CHAT_RECORDS = 20;

        private readonly FishRooms m_rooms;
        /// <summary> The listed server whose tables it seats players at </summary>
        private readonly int m_iServer;
        /// <summary> The newbie tasks (task.xml) the room pays </summary>
        private readonly List<NTask> m_listNewbieTasks;
        /// <summary> The links with the world chat on </summary>
        private readonly List<Connection> m_listChatOn = new List<Connection>();
        /// <summary> The last chat lines, oldest first </summary>
        private readonly List<ChatRecordsDef> m_listChatRecords = new List<ChatRecordsDef>();

        public GameRoomServer(Server server, FishRooms rooms, int iServer, int port)
            : base(server, rooms, port, "GameRoomServer", true)
        {
            m_rooms = rooms;
            m_iServer = iServer;
            m_listNewbieTasks = RewardsApi.ReadNewbieTasks(server.AssetsDir);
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
                case WORLD_CHAT_ON_OFF:
                    WorldChatOnOff(conn, XConvert.ToObject<WorldChatOnOffMsgDef>(body));
                    break;
                case CHAT:
                    Chat(conn, XConvert.ToObject<ClientUserChatMsgDef>(body));
                    break;
                case STICK:
                    Stick(conn, XConvert.ToObject<PlayerVOCore.ClientUserStickMsgDef>(body));
                    break;
                case PokerData.MessageType.MSG_C2G_ASK_ACCOUNT_INFO_REQ:
                    AccountInfo(conn);
                    break;
                case BY_Commons.NEW_PLAYER_TASK_RES:
                    NewbieTask(conn, XConvert.ToObject<NewPlayerTaskMsg>(body));
                    break;
                default:
                    // KEEP_ALIVE, READY_REQ: no answer.
                    break;
            }
        }

        protected override void OnClose(Connection conn)
        {
            m_listChatOn.Remove(conn);
            m_rooms.m_match.Leave(conn);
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
            res.banMsgTime = Net((int)user.m_lBanMsgUntil);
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
            if (user.m_iFastMatchType != 0)
            {
                // A signed-up player enters the fast match's room: it waits there for the match.
                conn.Send(BY_Commons.FISH_MAIN_ADD_ON_RES, new ServerExtraInfoResDef { iGameRoomType = user.m_iFastMatchType });
            }
            SendFishMain(conn, BY_Commons.ASK_PLAYER_EXTRA_INFO_RES);
            if (user.m_iFastMatchType != 0)
            {
                m_rooms.m_match.Join(user, conn);
            }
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
            FishTable asked = m_rooms.Table(m_iServer, req.iTableNum);
            if (asked != null)
            {
                seat = asked.SitDown(user, conn);
            }
            else
            {
                for (int i = 1; i <= FishRooms.TABLE_NUM; i++)
                {
                    seat = m_rooms.Table(m_iServer, i).SitDown(user, conn);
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

        /// <summary> A player switches the world chat on (the reply lists the last lines) or off. </summary>
        /// <summary>
        /// A newbie task the client counted finished: when it is the user's next, its award is
        /// given (cResult 0, the client shows it), then cResult 1 names the task finished before
        /// it, from which the panel marks the one after (this one) finished and goes on to the
        /// next (BY_GameLogicCommand, UI_NewTask.EnterIntoNextTask); any other is not answered.
        /// </summary>
        private void NewbieTask(Connection conn, NewPlayerTaskMsg req)
        {
            int iDoneBefore = conn.m_user != null ? conn.m_user.m_iNewTaskDone : 0;
            if (conn.m_user == null || !RewardsApi.NewbieTaskAward(conn.m_user, m_listNewbieTasks, req.iTaskID))
            {
                return;
            }
            conn.Send(BY_Commons.NEW_PLAYER_TASK_RES, new NewPlayerTaskMsg { iUserID = conn.m_user.m_iUserId, cResult = 0, iTaskID = req.iTaskID });
            conn.Send(BY_Commons.NEW_PLAYER_TASK_RES, new NewPlayerTaskMsg { iUserID = conn.m_user.m_iUserId, cResult = 1, iTaskID = iDoneBefore });
        }

        private void WorldChatOnOff(Connection conn, WorldChatOnOffMsgDef req)
        {
            if (conn.m_user == null)
            {
                return;
            }
            m_listChatOn.Remove(conn);
            if (req.cStatus == 0)
            {
                return;
            }
            m_listChatOn.Add(conn);
            List<object> parts = new List<object>();
            parts.Add(new WorldChatOnOffMsgDef { cStatus = 1, cRecordNum = (byte)m_listChatRecords.Count });
            parts.AddRange(m_listChatRecords.ConvertAll(r => (object)r));
            conn.SendBytes(WORLD_CHAT_ON_OFF, LobbyWeb.Join(parts.ToArray()));
        }

        /// <summary>
        /// A chat line of a player who is not banned from chatting (the line is the player's own,
        /// whatever name the request gives): everyone with the chat on, and the speaker, get it.
        /// </summary>
        private void Chat(Connection conn, ClientUserChatMsgDef req)
        {
            User user = conn.m_user;
            if (user == null || user.m_lBanMsgUntil > DateTimeOffset.UtcNow.ToUnixTimeSeconds())
            {
                return;
            }
            ClientUserChatMsgDef line = new ClientUserChatMsgDef { iUserID = user.m_iUserId, szNickName = user.m_szNickName, szHeadIconUrl = req.szHeadIconUrl, szContent = req.szContent, iVipLev = ShopApi.VipLevel(user.m_iTotalInfullNum) };
            m_listChatRecords.Add(new ChatRecordsDef { iUserID = line.iUserID, cNickName = line.szNickName, cContent = line.szContent, iVipLev = line.iVipLev });
            if (m_listChatRecords.Count > CHAT_RECORDS)
            {
                m_listChatRecords.RemoveAt(0);
            }
            Console.WriteLine("GameRoomServer chat user " + user.m_iUserId + ": " + line.szContent);
            if (!m_listChatOn.Contains(conn))
            {
                conn.Send(CHAT, line);
            }
            foreach (Connection other in m_listChatOn)
            {
                other.Send(CHAT, line);
            }
        }

        /// <summary>
        /// A shout the player paid for on the fish child port (FishChildServer's shout): every
        /// player in the room gets it as a pinned notice. An unpaid shout is dropped.
        /// </summary>
        private void Stick(Connection conn, PlayerVOCore.ClientUserStickMsgDef req)
        {
            User user = conn.m_user;
            if (user == null || user.m_iShoutsPaid <= 0)
            {
                return;
            }
            user.m_iShoutsPaid--;
            Console.WriteLine("GameRoomServer shout user " + user.m_iUserId + ": " + req.szContent);
            ClientUserStickNoticeDef notice = new ClientUserStickNoticeDef { iUserID = user.m_iUserId, szNickName = user.m_szNickName, szHeadIconUrl = req.szHeadIconUrl, szContent = req.szContent, iVipLev = ShopApi.VipLevel(user.m_iTotalInfullNum) };
            foreach (FishTable table in m_rooms.m_tables)
            {
                foreach (FishTable.Seat seat in table.m_seats)
                {
                    if (seat != null && seat.m_main != null)
                    {
                        seat.m_main.Send(STICK_NOTICE, notice);
                    }
                }
            }
        }

        /// <summary>
        /// The seated player's account as it is now (gold, diamonds, coupons, VIP, top-up total)
        /// with its cannons: the client asks after a purchase until it sees the goods arrive.
        /// </summary>
        public void AccountInfo(Connection conn)
        {
            FishTable.Seat seat = conn.m_user != null ? m_rooms.SeatOf(conn.m_user) : null;
            if (seat == null || seat.m_main != conn)
            {
                return;
            }
            User user = seat.m_user;
            List<object> records = new List<object>();
            List<UserWeapon> weapons = Weapons(user);
            records.Add(new AskAccountInfoRes
            {
                cPos = (byte)seat.m_iPos,
                uiMoney = (uint)user.m_iMoney,
                uiRedGem = (uint)user.m_iIntegral,
                coupon = user.m_iCoupon,
                cVipType = (byte)ShopApi.VipLevel(user.m_iTotalInfullNum),
                uiServerTotalInfullNum = (uint)user.m_iTotalInfullNum,
                iEquipmentNum = (uint)weapons.Count,
            });
            records.AddRange(weapons.ConvertAll(w => (object)w));
            SendFishMain(conn, BY_Commons.ASK_ACCOUNT_INFO_RES, records.ToArray());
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
