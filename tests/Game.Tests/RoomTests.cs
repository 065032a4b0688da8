/*
 * Drives the client through a login and into a fishing room against a server on loopback, then
 * checks the printed scenes along with the server's seats, tables and user fields. Run starts the
 * server and registers the user before the client logs in. Script wraps a test's commands between
 * the login steps and quit. RunSeated polls the rooms while the client runs and keeps a copy of
 * the user's seat, because quitting frees it. SeatOther and Link put other players at tables: the
 * first writes a seat directly, the second speaks the protocol over TCP on the main and child
 * ports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using GameServer;
using Happy_BuYu.Game;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Util;
using PokerCommon.Model.Msg;
using PokerCommon.Net.Defaultimpl;
using PokerUtil;
using Xunit;

namespace Game.Tests
{
    /// <summary> The fishing room's jobs from the lobby, against the server stand-in on loopback. </summary>
    public class RoomTests
    {
        const string ChooseRoom = Lobby.Info + "BY_LbChooseScenePanel/btn_ChooseRoom";
        /// <summary>
        /// The first table in the list; a suffix such as #1 picks a later clone, as a test further
        /// on does.
        /// </summary>
        const string FirstTable = Lobby.Info + "UI_ChooseRoomPanel/roomShowPanel/roomTable/roomInfo(Clone)";
        const string GoPlay = Lobby.Bottom + "UI_Lb_Bottom/root_LB/btn_GoPlay";
        const string Pause = "HappyUI_li/Camera/TopRightAnchor/BY_OperationPanel/btn_Pause";
        const string Leave = Lobby.Info + "UI_GamePause/btn_Leave";
        const string Plane = "HappyUI_li/Camera/CenterAnchor/BY_PlaneInfoPanel/";
        const string Skins = Lobby.Info + "UI_EquipmentGunSkinPanel/gunShowPanel/gunGrid/";
        /// <summary>
        /// Clicked twice in a test to unlock the next bet.
        /// </summary>
        const string LockBet = "HappyUI_li/Camera/TopLeftAnchor/BY_LockBetPanel/control";
        /// <summary> The listed server the room chooser opens on: the first of room type 10 </summary>
        const int Chooser = 4;

        /// <summary>
        /// A run with its server started on loopback, and the player it logs in as: the Obnenix
        /// stand-in's user, known to the server beforehand so a test can set what the player has.
        /// </summary>
        internal static PlayerRun Run(out Server server, out User user)
        {
            // The server loads from the run's AssetsDir, so the client and the server read the
            // same assets.
            PlayerRun run = new PlayerRun().Obnenix();
            server = new Server();
            server.Start(run.AssetsDir);
            // Logging in here creates the user on the server before the client logs in, so a test
            // can change its gold, bet or tasks first.
            user = server.m_users.Login((int)BY_GlobalData.PidType.Type_ObneNix, "10001", 0);
            // Past the new player's first entry: no sailing gift.
            user.m_iLevel = 2;
            return run;
        }

        /// <summary> The script: log in (the login lists the room's servers), then the given commands, then quit. </summary>
        internal static string[] Script(params string[] then)
        {
            // Seven seconds cover the logos and the login panel; after the Obnenix button an alert
            // is confirmed, and five more seconds pass before the test's own commands. quit is
            // always last.
            return new[] { "wait 7", "click " + Lobby.Info + "UI_Login/stretch/login/obnenixBtn", "wait 1", "click " + Lobby.AlertOk, "wait 5" }
                .Concat(then).Concat(new[] { "quit" }).ToArray();
        }

        /// <summary>
        /// Runs the script and, while it runs, waits until the user sits at a table with the
        /// child port logged in and the place chosen (the program's quit ends the links and frees
        /// the seat): that seat as it was then, or null. Given a table number, a seat at that table.
        /// </summary>
        internal static FishTable.Seat RunSeated(PlayerRun run, Server server, User user, string[] script, out string output, int iTableNum = 0)
        {
            // The run executes on a pool thread so that this thread can watch the rooms while the
            // client plays.
            System.Threading.Tasks.Task<string> task = System.Threading.Tasks.Task.Run(() => run.Run(script));
            FishTable.Seat seated = null;
            // The loop stops at the first match or when the run ends, so a run that never seats
            // the user returns null.
            while (!task.IsCompleted && seated == null)
            {
                Thread.Sleep(100);
                // The seat is looked up and read inside a lock on the rooms object.
                lock (RoomApi.Rooms(server))
                {
                    FishTable.Seat seat = RoomApi.Rooms(server).SeatOf(user);
                    // A seat counts only once its child link has joined and a display position is
                    // chosen; iTableNum 0 accepts any table, and any other number requires that
                    // table.
                    if (seat != null && seat.m_child != null && seat.m_iDisplayPos >= 0 && (iTableNum == 0 || seat.m_table.m_iTableNum == iTableNum))
                    {
                        // The fields are copied into a new Seat because quit later frees the live
                        // one; the table is the same object, so its later state, such as the
                        // caught fish, is still visible.
                        seated = new FishTable.Seat { m_table = seat.m_table, m_iPos = seat.m_iPos, m_iDisplayPos = seat.m_iDisplayPos, m_user = seat.m_user, m_child = seat.m_child };
                    }
                }
            }
            // Result blocks until the run has quit, so the output is complete when it is returned.
            output = task.Result;
            return seated;
        }

        /// <summary> Seats another player at a table (seat 0 unless given) without a link (the room list counts it). </summary>
        static void SeatOther(Server server, int iTableNum, int iPos = 0)
        {
            // The tables belong to the Chooser server, the one the room list opens on.
            FishTable table = RoomApi.Rooms(server).Table(Chooser, iTableNum);
            // The seat has no child link, so RunSeated never takes it for the tested user's seat,
            // yet it still occupies the position.
            table.m_seats[iPos] = new FishTable.Seat { m_table = table, m_iPos = iPos, m_user = Lobby.NewUser(server) };
        }

        [Fact]
        public void TheTableChosenInTheRoomListIsTheTableTheGameSeats()
        {
            Server server;
            User user;
            PlayerRun run = Run(out server, out user);
            using (server)
            {
                // Table 2 gets one player so the list shows 1/4 for it, while the first table
                // stays empty.
                SeatOther(server, 2);
                string output;
                // Back from the classic mode's islands the room list's button is there again.
                FishTable.Seat seat = RunSeated(run, server, user, Script("click " + IslandTests.Classic, "wait 0.5", "click " + IslandTests.Back, "wait 0.5",
                    "click " + ChooseRoom, "wait 2", "show", "click " + FirstTable, "wait 8", "show"), out output);
                Assert.Contains("lab_name: Intermediate 1 server", output);
                Assert.Contains("lab_roomNum: 2\n  lab_personCount: 1/4", output);
                // The game seats the user at table 1, the list's first entry, not at the occupied
                // table 2.
                Assert.Equal(1, seat.m_table.m_iTableNum);
                Assert.Contains("panel HappyUI_li/Camera/Anchor/BY_PlayMainPanel", output);
            }
        }

        [Fact]
        public void BackFromTwoGamesTheTopBarShowsTheServersGoldAndTheRoomListSeatsAtTheChosenServersTable()
        {
            Server server;
            User user;
            PlayerRun run = Run(out server, out user);
            using (server)
            {
                // One round trip is play, pause, leave, confirm, and a wait for the lobby to
                // reload; the script does it twice.
                string[] game = { "click " + GoPlay, "wait 8", "click " + Pause, "wait 0.5", "click " + Leave, "wait 0.5", "click " + Lobby.AlertOk, "wait 5" };
                string output;
                // Table number 2 makes RunSeated ignore any seat from the two games and wait for
                // the seat at the second table.
                FishTable.Seat seat = RunSeated(run, server, user, Script(game.Concat(game).Concat(new[] { "show", "click " + ChooseRoom, "wait 2",
                    "click " + Lobby.Info + "UI_ChooseRoomPanel/serverShowPanel/serverGrid/serverInfo(Clone)#1", "wait 2",
                    "click " + Lobby.Info + "UI_ChooseRoomPanel/roomShowPanel/roomTable/roomInfo(Clone)#1", "wait 8" }).ToArray()), out output, 2);
                // The day's login award is not taken off the top bar again on the way back.
                Assert.Contains("lab_Gold: " + user.m_iMoney + "\n", Lobby.Shows(output)[1]);
                // The reloaded lobby's room list reconnects to the second server and seats at its second table.
                Assert.NotNull(seat);
            }
        }

        [Fact]
        public void PlayEntersTheRoomAuthenticatesSitsDownAndJoinsTheChildPort()
        {
            Server server;
            User user;
            PlayerRun run = Run(out server, out user);
            using (server)
            {
                string output;
                FishTable.Seat seat = RunSeated(run, server, user, Script("click " + GoPlay, "wait 8", "show"), out output);
                // With nobody else at the table, the displayed position equals the seat index.
                Assert.Equal(seat.m_iPos, seat.m_iDisplayPos);
                // This is read after the run has quit, so the game is no longer marked started.
                Assert.False(user.m_bGameStarted);
                // Only the game scene is checked, starting at the first HappyUI_li object in the
                // output.
                string game = output.Substring(output.IndexOf("object HappyUI_li:"));
                Assert.Contains("gold_num_lab: " + user.m_iMoney, game);
                // The bet label shows 1 and the cannon drawn is barrel 1000, the same id the leave
                // test expects in m_iGameEndGunId.
                Assert.Contains("gun_score_lab_0: 1", game);
                Assert.Contains("object gunContain: gunPool gunShotClickArea gun_barrel_1000", game);
            }
        }

        [Fact]
        public void APlayerAlreadyAtTheTableShowsAndIsToldOfTheNewcomer()
        {
            Server server;
            User user;
            PlayerRun run = Run(out server, out user);
            using (server)
            using (Link main = new Link(LoginApi.GamePort(Chooser), true))
            using (Link child = new Link(LoginApi.GamePort(Chooser) + 2, false))
            {
                // Another user joins table 1 over the protocol before the client runs: it
                // authenticates, sits down, logs in the child link (type 1, answered by type 2)
                // and chooses seat 0 (type 98).
                User other = Lobby.NewUser(server);
                other.m_iMoney = 7777;
                // The other user counts as being in a game before its links authenticate.
                other.m_bGameStarted = true;
                // The token sent is the user's own, taken from the server's record.
                main.Authen(other, other.m_szToken);
                main.SitDown(1);
                // The child login names table 0 and carries the same token as the main link.
                child.Send(1, new UdpLoginReqDef { iUserID = other.m_iUserId, iTableID = 0, szUserToken = other.m_szToken });
                child.Receive(2);
                child.Send(98, new SelectSeatReq { cPos = 0, cSelectSeat = 0 });
                child.Receive(98);

                string output;
                FishTable.Seat seat = RunSeated(run, server, user, Script("click " + ChooseRoom, "wait 2", "click " + FirstTable, "wait 8", "show"), out output);
                // Seat 0 is taken, so the client lands in seat 1.
                Assert.Equal(1, seat.m_iPos);
                string game = output.Substring(output.IndexOf("object HappyUI_li:"));
                Assert.Contains("gold_num_lab: 7777", game);
                Assert.Contains("gold_num_lab: " + seat.m_user.m_iMoney, game);
                // Receive drops messages of other types, so these calls must follow the order the
                // server sends: the newcomer's extra info (type 10) first, then its seat choice
                // (type 98).
                PlayerExtraInfoNoticeDef info = XConvert.ToObject<PlayerExtraInfoNoticeDef>(child.Receive(10));
                Assert.Equal((uint)seat.m_user.m_iUserId, info.iUserID);
                SelectSeatReq place = XConvert.ToObject<SelectSeatReq>(child.Receive(98));
                Assert.Equal(1, place.cPos);
                Assert.Equal(1, place.cSelectSeat);
            }
        }

        [Fact]
        public void TheBetChangesWithinTheUnlockedOnesAndDiamondsUnlockTheNextWhoseGoldReachesTheSeat()
        {
            Server server;
            User user;
            PlayerRun run = Run(out server, out user);
            using (server)
            {
                // Bet 10 with 100 diamonds: minus lowers it to 9, and the unlock raises it to 15
                // for 15 diamonds, leaving 85.
                user.m_iGunBetValue = 10;
                user.m_iIntegral = 100;
                string output;
                RunSeated(run, server, user, Script("click " + GoPlay, "wait 8", "click " + Plane + "minus_btn", "wait 1", "show",
                    "click " + LockBet, "wait 0.5", "click " + LockBet, "wait 2", "show"), out output);
                string game = output.Substring(output.IndexOf("object HappyUI_li:"));
                Assert.Contains("gun_score_lab_0: 9", game);
                // The last game scene is cut at the last HappyUI_li object, which comes after the
                // unlock.
                Assert.Contains("gun_score_lab_0: 15", game.Substring(game.LastIndexOf("object HappyUI_li:")));
                // The unlock's gold reaches the seat through its fountain.
                Assert.Contains("gold_num_lab: " + user.m_iMoney + "\n", game.Substring(game.LastIndexOf("object HappyUI_li:")));
                Assert.Equal(15, user.m_iGunBetValue);
                Assert.Equal(100 - 15, user.m_iIntegral);
            }
        }

        [Fact]
        public void TheSkinPanelEquipsAnotherOwnedCannon()
        {
            PlayerRun run = new PlayerRun().Obnenix();
            // VIP 1 from the world file's top-up: it opens the skin panel's second row and gives its cannon.
            using (Server server = LoginTests.StartServer(run, "user 10001 openid=10001 level=2 topup=600"))
            {
                // The world file defines one user, so Single finds the one the client logs in as.
                User user = server.m_users.All().Single();
                string output;
                RunSeated(run, server, user, Script("click " + GoPlay, "wait 8",
                    "click " + Plane + "operate_button_obj/changeGun_btn", "wait 1", "show", "click " + Skins + "speGun_1001/op_btn", "wait 2", "show"), out output);
                List<Happy_BuYu.Lobby.EquipmentInfoDef> guns = user.m_listEquipment;
                // Equipping 1001 takes the flag off 1000.
                Assert.Equal(1, guns.Find(e => e.iPropID == 1001).iIsEquiped);
                Assert.Equal(0, guns.Find(e => e.iPropID == 1000).iIsEquiped);
                // The last scene, taken after equipping, draws barrel 1001.
                string game = output.Substring(output.LastIndexOf("object HappyUI_li:"));
                Assert.Contains("gun_barrel_1001", game);
                Assert.Contains("lab_op_libpub: Equip", output);
            }
        }

        /// <summary> Chance that always comes up: every fish hit is caught. </summary>
        internal class Sure : Random
        {
            /// <summary>
            /// Only NextDouble is overridden, and it always returns 0, the lowest draw; other
            /// Random methods keep the base behaviour.
            /// </summary>
            public override double NextDouble()
            {
                return 0;
            }
        }

        [Fact]
        public void AutoFireCatchesFishAndTheCatchPaysGold()
        {
            Server server;
            User user;
            PlayerRun run = Run(out server, out user);
            using (server)
            {
                // Auto fire comes with the month card.
                user.m_iMonthCardDays = 30;
                // Replacing the rooms' random source makes every hit a catch for the rest of the
                // test.
                RoomApi.Rooms(server).m_rnd = new Sure();
                string output;
                FishTable.Seat seat = RunSeated(run, server, user, Script("click " + GoPlay, "wait 8", "click " + Plane + "operate_button_obj/shootAuto_btn", "wait 10", "show"), out output);
                // Fish of types 1, 2 and 3 pay 2, 5 and 10 times the bet of 1.
                FishTable table = seat.m_table;
                Assert.NotEmpty(table.m_setCaught);
                // The expected experience is the sum of the caught fishes' multiples; for example,
                // catches of types 1, 1 and 3 at bet 1 give 2 + 2 + 10 = 14.
                int iExp = 0;
                foreach (int iMainID in table.m_setCaught)
                {
                    // Each caught main id is looked up in the level's fish list to get its type,
                    // and the multiple for that type is added.
                    iExp += RoomApi.Rooms(server).m_level.Multiple(RoomApi.Rooms(server).m_level.m_lisFish.Find(f => f.iMainID == iMainID).iFishType);
                }
                Assert.Equal(iExp, user.m_iExp);
                string game = output.Substring(output.LastIndexOf("object HappyUI_li:"));
                // At least one floating gold label shows one of the three payouts.
                Assert.Matches("goldNum\\(Clone\\): \\+(2|5|10)\n", game);
                Assert.Contains("object fishContain: ", game);
            }
        }

        [Fact]
        public void LeavingFromThePauseMenuFreesTheSeatAndReturnsToTheLobby()
        {
            Server server;
            User user;
            PlayerRun run = Run(out server, out user);
            using (server)
            {
                // The first show captures the confirmation, and the second the lobby after
                // leaving.
                string output = run.Run(Script("click " + GoPlay, "wait 8", "click " + Pause, "wait 0.5",
                    "click " + Leave, "wait 0.5", "show", "click " + Lobby.AlertOk, "wait 5", "show"));
                Assert.Contains("messageContent: Do you want to quit the game?", output);
                // Only the scene after the last MyRoot object is the lobby's.
                string after = output.Substring(output.LastIndexOf("object MyRoot:"));
                Assert.Contains("object God:\n", after);
                Assert.Contains("panel " + "MyRoot/UI_Root/Camera_UI_Bg/RightAnchor/UI_ModeSelect\n", after);
                Assert.Null(RoomApi.Rooms(server).SeatOf(user));
                // The cannon in use when the game ended is recorded as 1000, the one drawn on
                // entering.
                Assert.Equal(1000, user.m_iGameEndGunId);
            }
        }

        [Fact]
        public void TwoHundredShotsInTheRoomFinishTheDayTaskWhichPaysOnce()
        {
            Server server;
            User user;
            PlayerRun run = Run(out server, out user);
            using (server)
            {
                // Today's login task claimed already: the first claimable task is the shots'.
                user.m_dtTaskDay = DateTime.Now.Date;
                user.m_listDayTaskGain.Add(1);
                // #0 picks the first clone, which is the row whose claim button is clicked.
                const string Task = Lobby.Info + "UI_DayTask/listView/table/spr_Clone(Clone)#0/btn_gain";
                // The touch comes right after entering the room; the task list is opened only
                // after leaving and waiting six seconds in the lobby.
                string output = run.Run(Script("click " + GoPlay, "wait 8", "touch 640 500 60", "click " + Pause, "wait 0.5", "click " + Leave, "wait 0.5",
                    "click " + Lobby.AlertOk, "wait 6", "click " + Lobby.Bottom + "UI_Lb_Bottom/root_LB/btn_Task", "wait 1", "show", "click " + Task, "wait 1", "show"));
                string[] shows = Lobby.Shows(output);
                // The second-to-last scene is the task list before the claim, and the last one is
                // the list after it.
                Assert.Contains("lab_info: Fire 200 shots\n  lab_progress: 200/200\n  lab_count: 500\n  lab_gain_word: Claim\n", shows[shows.Length - 2]);
                Assert.DoesNotContain("lab_count: 500\n  lab_gain_word: Claim\n", shows[shows.Length - 1]);
                // Task 2 joins task 1 in the claimed list.
                Assert.Contains(2, user.m_listDayTaskGain);
            }
        }

        [Fact]
        public void NewbieTasksOpenInTheRoomAndPayTheCatches()
        {
            Server server;
            User user;
            PlayerRun run = Run(out server, out user);
            using (server)
            {
                RoomApi.Rooms(server).m_rnd = new Sure();
                string output;
                // The first show is the room on entry with the newbie task panel; the second comes
                // after the touch, once the first task's five catches are done.
                RunSeated(run, server, user, Script("click " + GoPlay, "wait 8", "show", "touch 640 500 8", "show"), out output);
                string[] shows = Lobby.Shows(output);
                Assert.Contains("UI_NewTask\n  lab_jianzhou_di_jl: Reward\n  1: 0\n  2: 0\n  lab_maxCount: 5\n  Label: 500\n", shows[shows.Length - 2]);
                Assert.Contains("lab_info: Catch 5 fish\n  lab_progress: 0/5\n  lab_count: 500\n", shows[shows.Length - 2]);
                // Five catches finish the first task: the room pays it and shows the award.
                Assert.Contains("CenterAnchor/UI_ShowAwardUI\n  lab_num: ", shows[shows.Length - 1]);
                Assert.True(user.m_iNewTaskDone >= 701);
            }
        }

        [Fact]
        public void AFullTableIsRefusedInTheRoomList()
        {
            Server server;
            User user;
            PlayerRun run = Run(out server, out user);
            using (server)
            {
                // All SEAT_NUM seats of table 1 are filled, so the list shows it as 4/4.
                for (int i = 0; i < FishRooms.SEAT_NUM; i++)
                {
                    SeatOther(server, 1, i);
                }
                string output = run.Run(Script("click " + ChooseRoom, "wait 2", "click " + FirstTable, "wait 2", "show"));
                Assert.Contains("lab_personCount: 4/4", output);
                Assert.Contains("messageContent: This table is full. Please choose another table.", output);
                // The refusal leaves the user neither in a game nor seated.
                Assert.False(user.m_bGameStarted);
                Assert.Null(RoomApi.Rooms(server).SeatOf(user));
            }
        }

        [Fact]
        public void QuickEnterSkipsAFullTableAndSeatsAtTheNextOne()
        {
            Server server;
            User user;
            PlayerRun run = Run(out server, out user);
            using (server)
            {
                for (int i = 0; i < FishRooms.SEAT_NUM; i++)
                {
                    SeatOther(server, 1, i);
                }
                string output;
                // Fast enter runs with table 1 full, and RunSeated waits for a seat at table 2.
                FishTable.Seat seat = RunSeated(run, server, user, Script("click " + ChooseRoom, "wait 2",
                    "click " + Lobby.Info + "UI_ChooseRoomPanel/btn_fastEnterm", "wait 8", "show"), out output, 2);
                Assert.NotNull(seat);
                Assert.DoesNotContain("messageContent: This table is full.", output);
                Assert.Contains("panel HappyUI_li/Camera/Anchor/BY_PlayMainPanel", output);
            }
        }

        /// <summary> A client link of the game's protocol: the main port's codec, or the child port's. </summary>
        internal class Link : IDisposable
        {
            private readonly TcpClient m_client = new TcpClient();
            /// <summary>
            /// Frames outgoing bodies in Send and splits incoming bytes into bodies in Receive.
            /// </summary>
            private readonly DataPackDefault m_frames = new DataPackDefault();
            /// <summary>
            /// Chooses the codec: main-port bodies carry the type through LogicDataPackDefault and
            /// are encrypted, while child-port bodies carry it in their first byte.
            /// </summary>
            private readonly bool m_bMain;
            /// <summary>
            /// Bodies already split off the stream but not yet matched by a Receive call.
            /// </summary>
            private readonly System.Collections.Generic.Queue<byte[]> m_pending = new System.Collections.Generic.Queue<byte[]>();

            public Link(int port, bool bMain)
            {
                m_bMain = bMain;
                m_client.Connect(IPAddress.Loopback, port);
                // A stalled read throws after 5 seconds instead of hanging the test.
                m_client.ReceiveTimeout = 5000;
            }

            /// <summary> A message class, or a list of them sent back to back as one message. </summary>
            public void Send(int iType, object msg)
            {
                // A List<object> is joined with LobbyWeb.Join into one body; anything else is
                // serialized on its own.
                List<object> parts = msg as List<object>;
                byte[] body = parts != null ? LobbyWeb.Join(parts.ToArray()) : XConvert.ToByte(msg);
                if (m_bMain)
                {
                    new LogicDataPackDefault().Pack(body, iType);
                    body = AesCrypt.Encrypt(body, "YOUR_AES_KEY");
                }
                else
                {
                    // The child port's type is written over the body's first byte.
                    body[0] = (byte)iType;
                }
                // The frame packer is told which port's framing to use.
                byte[] frame = m_frames.Pack(body, m_bMain);
                m_client.GetStream().Write(frame, 0, frame.Length);
            }

            /// <summary> The body of the next message of that type (others are skipped). </summary>
            public byte[] Receive(int iType)
            {
                byte[] buf = new byte[4096];
                while (true)
                {
                    // Queued bodies are checked before more is read; a body of another type is
                    // dequeued and dropped, so no later Receive sees it.
                    while (m_pending.Count > 0)
                    {
                        byte[] body = m_pending.Dequeue();
                        if (m_bMain)
                        {
                            body = AesCrypt.Decrypt(body, "");
                        }
                        if ((m_bMain ? new LogicDataPackDefault().UnPack(body) : body[0]) == iType)
                        {
                            return body;
                        }
                    }
                    int read = m_client.GetStream().Read(buf, 0, buf.Length);
                    // A read of 0 bytes means the link was closed, and that fails the test.
                    Assert.True(read > 0, "link closed");
                    // PushData reports how many whole bodies are ready, and each one is queued in
                    // the order it arrived.
                    int count = m_frames.PushData(buf, read);
                    for (int i = 0; i < count; i++)
                    {
                        m_pending.Enqueue(m_frames.GetData());
                    }
                }
            }

            public AuthenResBaseDef Authen(User user, string token)
            {
                // The user id is sent in network byte order.
                Send((int)SEND_MSG_TYPE.AUTHEN_REQ, new AuthenReqDef { iUserID = IPAddress.HostToNetworkOrder(user.m_iUserId), szUserToken = token });
                return XConvert.ToObject<AuthenResBaseDef>(Receive(MSG_TYPE.S2U_LOGIN_AUTHENTICATION_RES));
            }

            public SitDownResDef SitDown(int iTableNum)
            {
                Send((int)SEND_MSG_TYPE.SITDOWN_REQ, new SitDownReqDef { iTableNum = iTableNum });
                return XConvert.ToObject<SitDownResDef>(Receive(MSG_TYPE.S2U_SITDOWN_RES));
            }

            public void Dispose()
            {
                m_client.Close();
            }
        }
    }
}
