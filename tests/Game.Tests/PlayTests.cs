using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GameServer;
using Happy_BuYu.Game;
using Happy_BuYu.Lobby;
using PlayerVOCore;
using PokerUtil;
using Xunit;

namespace Game.Tests
{
    /// <summary> The fishing room's play: firing, props and skills, relief, lottery, chat, overlays, guide, match. </summary>
    public class PlayTests
    {
        const string Plane = "HappyUI_li/Camera/CenterAnchor/BY_PlaneInfoPanel/";
        const string Operation = "HappyUI_li/Camera/TopRightAnchor/BY_OperationPanel/";
        const string GoPlay = Lobby.Bottom + "UI_Lb_Bottom/root_LB/btn_GoPlay";

        /// <summary>
        /// Runs the script; once the user sits at a table, the table's level is put that many
        /// seconds on from its start.
        /// </summary>
        static string RunLevelAtSeat(PlayerRun run, Server server, User user, string[] script, double dSeconds)
        {
            System.Threading.Tasks.Task<string> task = System.Threading.Tasks.Task.Run(() => run.Run(script));
            while (!task.IsCompleted)
            {
                System.Threading.Thread.Sleep(50);
                lock (RoomApi.Rooms(server))
                {
                    FishTable.Seat seat = RoomApi.Rooms(server).SeatOf(user);
                    if (seat != null)
                    {
                        seat.m_table.RestartLevel();
                        seat.m_table.m_dtLevelStart = DateTime.UtcNow.AddSeconds(-dSeconds);
                        break;
                    }
                }
            }
            return task.Result;
        }

        /// <summary> Chance that never comes up: no fish hit is caught. </summary>
        class Never : Random
        {
            public override double NextDouble()
            {
                return 0.999;
            }
        }

        /// <summary> The script: log in, enter the room with Play, then the given commands, then quit. </summary>
        static string[] InRoom(params string[] then)
        {
            return RoomTests.Script(new[] { "click " + GoPlay, "wait 8" }.Concat(then).ToArray());
        }

        /// <summary> The part of the output from the last `show` on (it starts with the persistent root). </summary>
        static string LastShow(string output)
        {
            return output.Substring(output.LastIndexOf("object MyRoot:"));
        }

        [Fact]
        public void HoldingThePointerOnThePlayAreaFiresAndTheCatchesPayGold()
        {
            Server server;
            User user;
            PlayerRun run = RoomTests.Run(out server, out user);
            using (server)
            {
                RoomApi.Rooms(server).m_rnd = new RoomTests.Sure();
                string output;
                FishTable.Seat seat = RoomTests.RunSeated(run, server, user, InRoom("touch 480 400 5", "wait 1", "show"), out output);
                // Nothing fires without the touch (auto fire is off); the shots it fired caught fish.
                Assert.NotEmpty(seat.m_table.m_setCaught);
                string game = LastShow(output);
                Assert.Matches("gold_add_lab: \\+(2|5|10)\n", game);
            }
        }

        [Fact]
        public void TheOperationPanelUsesPropsBuysTheMissingOneAndUsesASkill()
        {
            Server server;
            User user;
            PlayerRun run = RoomTests.Run(out server, out user);
            using (server)
            {
                // VIP 2 (its top-up) gives the violent cannon; bets from 10 up allow buying.
                user.m_iTotalInfullNum = 3000;
                user.m_iGunBetValue = 100;
                user.m_iIntegral = 500;
                user.m_dicProps[FishProps.ICE] = 1;
                string output = run.Run(InRoom("click " + Operation + "prop_2_btn", "wait 1",
                    "click " + Operation + "prop_1_btn", "wait 0.5", "show", "click " + Lobby.AlertOk, "wait 1",
                    "click " + Operation + "prop_4_btn", "wait 0.5", "show", "click " + Lobby.AlertOk, "wait 1", "show"));
                Assert.Contains("messageContent: Buy Lock Fish for 10 diamonds?", output);
                Assert.Contains("messageContent: Use the violent cannon for 20 diamonds?", output);
                // The diamonds shown before (the lobby may have given some), less the lock fish
                // bought and the skill, are what the player has and sees.
                int iBefore = int.Parse(System.Text.RegularExpressions.Regex.Match(output, "gem_num_lab: (\\d+)").Groups[1].Value);
                Assert.Equal(iBefore - 10 - 20, user.m_iIntegral);
                Assert.Contains("gem_num_lab: " + user.m_iIntegral, LastShow(output));
                Assert.Equal(0, user.m_dicProps[FishProps.ICE]);
                Assert.Equal(0, user.m_dicProps[FishProps.LOCK]);
            }
        }

        [Fact]
        public void ABrokePlayerGetsReliefAfterTheWaitByTouchingAgain()
        {
            Server server;
            User user;
            PlayerRun run = RoomTests.Run(out server, out user);
            using (server)
            {
                // Already logged in today (no login gifts); three gold, and no fish is caught.
                user.m_dtLastAuthen = DateTime.Now.Date;
                user.m_iLoginDay = 1;
                user.m_iMoney = 3;
                RoomApi.Rooms(server).m_rnd = new Never();
                string output = run.Run(InRoom("touch 480 400 2", "wait 2", "show", "wait 4", "touch 480 400 0.2", "wait 1", "show"));
                // The first relief of the day comes 5 s (operationCof.xml) after the gold ran out.
                Assert.Contains("jiuJiLab: Relief in", output);
                Assert.Contains("messageContent: You got 2000 gold of relief. Reliefs left today: 2", LastShow(output));
                Assert.Equal(2, user.m_iRemainReceiveTimes);
                Assert.InRange(user.m_iMoney, 1990, 2000);
            }
        }

        [Fact]
        public void TheAwardPoolsFreeLotteryFlipsACardAndPaysThePrize()
        {
            Server server;
            User user;
            PlayerRun run = RoomTests.Run(out server, out user);
            using (server)
            {
                // The award fish a lottery takes are caught; chance picks the first prize (500 gold).
                user.m_iAwardFish = 5;
                user.m_iAwardPool = 1234;
                RoomApi.Rooms(server).m_rnd = new RoomTests.Sure();
                const string Flip = Lobby.Info + "UI_ChooseLotteryPanel/";
                string output = run.Run(InRoom("click HappyUI_li/Camera/TopLeftAnchor/BY_AwardPoolPanel/contain", "wait 1", "show",
                    "click " + Lobby.Info + "UI_Lottery/lottery_btn", "wait 1.5", "show", "click " + Flip + "confirm_btn", "wait 3",
                    "click " + Flip + "pai_all/pai_3/pai", "wait 7", "show"));
                Assert.Contains("lab_fishNum: 5/5\n  lab_poolGold: 1234", output);
                Assert.Contains("zi: 500\n  wenzi: Gold\n  zi: 10\n  wenzi: Diamonds", output);
                Assert.Contains("gold_add_lab: +500", LastShow(output));
                Assert.Equal(0, user.m_iAwardFish);
                Assert.Equal(0, user.m_iLotteryLvl);
            }
        }

        [Fact]
        public void AShoutPaidWithDiamondsIsPinnedAndAChatLineReachesTheChat()
        {
            Server server;
            User user;
            PlayerRun run = RoomTests.Run(out server, out user);
            using (server)
            {
                user.m_iIntegral = 100;
                const string Speak = "HappyUI_li/Camera/CenterAnchor/BY_SpeakPanel/";
                const string Chat = Lobby.Info + "UI_Chat/";
                string output = run.Run(InRoom("click " + Plane + "operate_button_obj/horn_btn", "wait 0.5",
                    "type " + Speak + "speak_content_input big fish here", "click " + Speak + "send_btn", "wait 0.5", "show",
                    "click " + Lobby.AlertOk, "wait 1.5",
                    "click " + Plane + "operate_button_obj/chat_btn", "wait 1", "type " + Chat + "chat_Input hello table", "click " + Chat + "send_btn", "wait 1", "show"));
                Assert.Contains("messageContent: A shout costs 5 diamonds. Shout?", output);
                string game = LastShow(output);
                Assert.Contains("bull_lab: [" + user.m_szNickName + "]:big fish here", game);
                Assert.Contains("[ffff5a]" + user.m_szNickName + " : [-]hello table", game);
                Assert.Contains("chat_lab_0: hello table", game);
                Assert.Contains("gem_num_lab: " + user.m_iIntegral, game);
                Assert.Equal(0, user.m_iShoutsPaid);
            }
        }

        [Fact]
        public void TheServersBossIsAnnouncedAndALevelUpIsShown()
        {
            Server server;
            User user;
            PlayerRun run = RoomTests.Run(out server, out user);
            using (server)
            {
                // One experience point short of level 3; every fish hit is caught.
                user.m_iExp = 199;
                RoomApi.Rooms(server).m_rnd = new RoomTests.Sure();
                // The level is 6 s on when the player sits: the boss comes in 4 s later (frame 200).
                string output = RunLevelAtSeat(run, server, user, InRoom("show", "touch 480 400 2", "wait 3", "show"), 6);
                string game = LastShow(output);
                Assert.Contains("panel " + Lobby.Info + "UI_BossFishCome\n  lab_name: Sea King", output);
                Assert.Matches("object fishContain: [0-9 ]* 55[0-9 ]*\n", output);
                Assert.True(user.m_iLevel >= 3);
                Assert.Contains("panel " + Lobby.Info + "UI_LvUp\n  lab_level: 3\n", game);
            }
        }

        [Fact]
        public void ANewPlayerIsShownItsSeatUntilItTouchesThePlayArea()
        {
            Server server;
            User user;
            PlayerRun run = RoomTests.Run(out server, out user);
            using (server)
            {
                // A new player: level 1, no experience yet.
                user.m_iLevel = 1;
                string output = run.Run(InRoom("show", "touch 480 400 0.5", "wait 1.5", "show"));
                string first = output.Substring(output.IndexOf("object HappyUI_li:"));
                Assert.Contains("tip_lab: This is your seat", first.Substring(0, first.LastIndexOf("object HappyUI_li:")));
                Assert.DoesNotContain("tip_lab:", LastShow(output));
            }
        }

        [Fact]
        public void TheMonthCardBoughtInTheRoomWithCouponsTurnsAutoFireOn()
        {
            Server server;
            User user;
            PlayerRun run = RoomTests.Run(out server, out user);
            using (server)
            {
                // The card costs 30 coupons (moneyCof.xml); no fish is caught, so firing only spends.
                user.m_iCoupon = 100;
                RoomApi.Rooms(server).m_rnd = new Never();
                string output = run.Run(InRoom("click " + Plane + "operate_button_obj/shootAuto_btn", "wait 2", "show",
                    "click " + Lobby.Info + "UI_MonthCard/btn_buy", "wait 4", "show", "click " + Lobby.AlertOk, "wait 0.5",
                    "click " + Plane + "weizhi1_spr", "wait 0.5", "click " + Plane + "operate_button_obj/shootAuto_btn", "wait 2", "show"));
                Assert.Contains("panel " + Lobby.Info + "UI_MonthCard", output);
                Assert.Contains("messageContent: Month card bought! You got 30 more days of month card rewards.", output);
                Assert.Equal(30, user.m_iMonthCardDays);
                Assert.Equal(70, user.m_iCoupon);
                int iGoldBefore = int.Parse(System.Text.RegularExpressions.Regex.Match(output, "gold_num_lab: (\\d+)").Groups[1].Value);
                Assert.True(user.m_iMoney < iGoldBefore, "auto fire spent no gold");
            }
        }

        /// <summary> A user at table 1 through links of the game's protocol: its main and child links. </summary>
        static void Seat(Server server, User user, out RoomTests.Link main, out RoomTests.Link child)
        {
            user.m_bGameStarted = true;
            main = new RoomTests.Link(LoginApi.GAME_PORT, true);
            child = new RoomTests.Link(LoginApi.GAME_PORT + 2, false);
            main.Authen(user, user.m_szToken);
            main.SitDown(1);
            child.Send(1, new UdpLoginReqDef { iUserID = user.m_iUserId, iTableID = 0, szUserToken = user.m_szToken });
            child.Receive(2);
        }

        static UsePropReq UseProp(RoomTests.Link child, int iPropID)
        {
            child.Send(24, new UsePropReq { iPropID = (ushort)iPropID });
            return XConvert.ToObject<UsePropReq>(child.Receive(24));
        }

        /// <summary> The server's rules for props, purchases, skills and the n-bomb's blast. </summary>
        [Fact]
        public void PropsNeedTheirCountVipAndDiamondsAndOnlyAThrownBombCatches()
        {
            using (Server server = new Server())
            {
                server.Start(PlayerRun.RepoRoot() + "/Assets");
                RoomApi.Rooms(server).Table(1).RestartLevel();
                User user = Lobby.NewUser(server);
                RoomTests.Link main, child;
                Seat(server, user, out main, out child);
                using (main)
                using (child)
                {
                    // None left; the n-bomb wants VIP 2; a lock locks the cannon (gun status 1).
                    Assert.Equal(1, UseProp(child, FishProps.LOCK).cPosResult & 0xf);
                    user.m_dicProps[FishProps.NBOMB] = 1;
                    Assert.Equal(3, UseProp(child, FishProps.NBOMB).cPosResult & 0xf);
                    user.m_dicProps[FishProps.LOCK] = 1;
                    Assert.Equal(0, UseProp(child, FishProps.LOCK).cPosResult & 0xf);
                    Assert.Equal(0, user.m_dicProps[FishProps.LOCK]);
                    Assert.Equal(1u, XConvert.ToObject<GunStatusAppearNoticeDef>(child.Receive(34)).iExtraData >> 23 & 0x7f);

                    // Buying: not sold here, too few diamonds, then bought at the shop's price.
                    child.Send(100, new BuyPropReq { usBuyPropID = 999 });
                    Assert.Equal(1, XConvert.ToObject<BuyPropReq>(child.Receive(100)).cErrorType);
                    user.m_iIntegral = 9;
                    child.Send(100, new BuyPropReq { usBuyPropID = FishProps.LOCK });
                    Assert.Equal(2, XConvert.ToObject<BuyPropReq>(child.Receive(100)).cErrorType);
                    user.m_iIntegral = 100;
                    child.Send(100, new BuyPropReq { usBuyPropID = FishProps.LOCK });
                    Assert.Equal(10, XConvert.ToObject<BuyPropReq>(child.Receive(100)).usCostMoney);
                    Assert.Equal(90, user.m_iIntegral);
                    Assert.Equal(1, user.m_dicProps[FishProps.LOCK]);

                    // The violent skill needs VIP 2, then costs its diamonds.
                    child.Send(37, new UseSkillReqDef { cSkillId = 106 });
                    Assert.Equal(0, XConvert.ToObject<UseSkillNoticeDef>(child.Receive(37)).cMsgInfo);
                    user.m_iTotalInfullNum = 3000;
                    child.Send(37, new UseSkillReqDef { cSkillId = 106 });
                    Assert.Equal(0x10, XConvert.ToObject<UseSkillNoticeDef>(child.Receive(37)).cMsgInfo);
                    Assert.Equal(70, user.m_iIntegral);
                    // VIP 2 gives the weaker violent cannon only.
                    child.Send(37, new UseSkillReqDef { cSkillId = 107 });
                    Assert.Equal(0, XConvert.ToObject<UseSkillNoticeDef>(child.Receive(37)).cMsgInfo);

                    // A blast without a thrown bomb catches nothing; a thrown one catches the
                    // swimming fish it names, at the bet it was thrown with.
                    List<object> blast = new List<object> { new BombFishReq { cPosAndcNum = 1 }, new UdpShotDeadFishInfoDef { iFishMainID = 1 } };
                    child.Send(39, blast);
                    Assert.Equal(0, XConvert.ToObject<UdpShotNetReqDef>(child.Receive(39)).cFishNum);
                    Assert.Equal(0, UseProp(child, FishProps.NBOMB).cPosResult & 0xf);
                    int iMoney = user.m_iMoney;
                    child.Send(39, blast);
                    Assert.Equal(1, XConvert.ToObject<UdpShotNetReqDef>(child.Receive(39)).cFishNum);
                    Assert.Equal(iMoney + 2, user.m_iMoney);
                    child.Send(39, blast);
                    Assert.Equal(0, XConvert.ToObject<UdpShotNetReqDef>(child.Receive(39)).cFishNum);
                }
            }
        }

        /// <summary> The server's rules for relief: broke, the wait, the uses left. </summary>
        [Fact]
        public void ReliefGoesOnlyToABrokePlayerAfterTheWaitWhileUsesLast()
        {
            using (Server server = new Server())
            {
                server.Start(PlayerRun.RepoRoot() + "/Assets");
                User user = Lobby.NewUser(server);
                user.m_iMoney = 1;
                RoomTests.Link main, child;
                Seat(server, user, out main, out child);
                using (main)
                using (child)
                {
                    // With gold, no relief; the shot that spends the last gold starts the wait.
                    child.Send(18, new ReliefReq());
                    Assert.Equal(0, XConvert.ToObject<ReliefRes>(child.Receive(18)).cReliefType);
                    child.Send(5, new UdpShotReqDef { cShotID = 1, cShotLevel = 1 });
                    child.Receive(5);
                    child.Send(18, new ReliefReq());
                    Assert.Equal(0, XConvert.ToObject<ReliefRes>(child.Receive(18)).cReliefType);
                    FishTable.Seat seat = RoomApi.Rooms(server).SeatOf(user);
                    seat.m_dtBroke = DateTime.UtcNow.AddSeconds(-5);
                    child.Send(18, new ReliefReq());
                    Assert.Equal(2000u, XConvert.ToObject<ReliefRes>(child.Receive(18)).uiAddMoney);
                    Assert.Equal(2000, user.m_iMoney);
                    Assert.Equal(2, user.m_iRemainReceiveTimes);

                    // Broke again: the second relief waits 30 s; none when no uses are left.
                    user.m_iMoney = 0;
                    seat.m_dtBroke = DateTime.UtcNow.AddSeconds(-10);
                    child.Send(18, new ReliefReq());
                    Assert.Equal(0, XConvert.ToObject<ReliefRes>(child.Receive(18)).cReliefType);
                    user.m_iRemainReceiveTimes = 0;
                    seat.m_dtBroke = DateTime.UtcNow.AddSeconds(-100);
                    child.Send(18, new ReliefReq());
                    Assert.Equal(0, XConvert.ToObject<ReliefRes>(child.Receive(18)).cReliefType);
                    Assert.Equal(0, user.m_iMoney);
                }
            }
        }

        /// <summary> The server's rules for the award pool and its lottery. </summary>
        [Fact]
        public void BigFishFillTheAwardPoolAndOnlyADrawnLotteryPaysOnce()
        {
            using (Server server = new Server())
            {
                server.Start(PlayerRun.RepoRoot() + "/Assets");
                FishRooms rooms = RoomApi.Rooms(server);
                rooms.m_rnd = new RoomTests.Sure();
                // 4 s into the level: clownfish 1 and turtle 4 swim.
                rooms.Table(1).RestartLevel();
                rooms.Table(1).m_dtLevelStart = DateTime.UtcNow.AddSeconds(-4);
                User user = Lobby.NewUser(server);
                RoomTests.Link main, child;
                Seat(server, user, out main, out child);
                using (main)
                using (child)
                {
                    // No draw to choose from.
                    child.Send(51, new LotteryChooseReq());
                    Assert.Equal(1, XConvert.ToObject<LotteryChooseReq>(child.Receive(51)).cPosResult & 63);

                    // A turtle (multiple 10) is an award fish; a clownfish only adds its bet to the pool.
                    child.Send(5, new UdpShotReqDef { cShotID = 1, cShotLevel = 1 });
                    child.Receive(5);
                    child.Send(6, new List<object> { new UdpShotNetReqDef { cShotID = 1, cFishNum = 2 }, new UdpShotDeadFishInfoDef { iFishMainID = 1 }, new UdpShotDeadFishInfoDef { iFishMainID = 4 } });
                    UdpShotNetReqDef hit = XConvert.ToObject<UdpShotNetReqDef>(child.Receive(6));
                    Assert.Equal(2, hit.cFishNum);
                    Assert.Equal(1, hit.cPhoneAwardFishNumAdd);
                    Assert.Equal(2u, hit.uiPhoneAwardPoolAdd);

                    // Too few award fish: no draw, so a pick pays nothing.
                    child.Send(48, new LotteryReq { cAwardLvl = 1 });
                    child.Send(51, new LotteryChooseReq());
                    Assert.Equal(1, XConvert.ToObject<LotteryChooseReq>(child.Receive(51)).cPosResult & 63);

                    user.m_iAwardFish = 5;
                    child.Send(48, new LotteryReq { cAwardLvl = 1 });
                    child.Receive(48);
                    int iMoney = user.m_iMoney;
                    child.Send(51, new LotteryChooseReq());
                    LotteryChooseReq prize = XConvert.ToObject<LotteryChooseReq>(child.Receive(51));
                    Assert.Equal(0, prize.cPosResult & 63);
                    Assert.Equal(500u, prize.uiPropNum);
                    Assert.Equal(iMoney + 500, user.m_iMoney);
                    Assert.Equal(0, user.m_iAwardFish);
                    child.Send(51, new LotteryChooseReq());
                    Assert.Equal(1, XConvert.ToObject<LotteryChooseReq>(child.Receive(51)).cPosResult & 63);
                    Assert.Equal(iMoney + 500, user.m_iMoney);
                }
            }
        }

        /// <summary> The server's rules for chat, shouts and the guide's pause. </summary>
        [Fact]
        public void ChatKeepsOutBannedPlayersShoutsArePaidAndOnlyALonePlayerPausesTheLevel()
        {
            using (Server server = new Server())
            {
                server.Start(PlayerRun.RepoRoot() + "/Assets");
                User user = Lobby.NewUser(server);
                User other = Lobby.NewUser(server);
                RoomTests.Link main, child;
                Seat(server, user, out main, out child);
                using (main)
                using (child)
                {
                    // A banned player's line is dropped; the line after it reaches the chat, and
                    // switching the chat on lists it.
                    other.m_lBanMsgUntil = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600;
                    RoomTests.Link otherMain = new RoomTests.Link(LoginApi.GAME_PORT, true);
                    other.m_bGameStarted = true;
                    otherMain.Authen(other, other.m_szToken);
                    otherMain.Send(40, new ClientUserChatMsgDef { szContent = "spam" });
                    main.Send(40, new ClientUserChatMsgDef { szContent = "hello" });
                    Assert.Equal("hello", XConvert.ToObject<ClientUserChatMsgDef>(main.Receive(40)).szContent);
                    main.Send(42, new WorldChatOnOffMsgDef { cStatus = 1 });
                    byte[] records = main.Receive(42);
                    int iOffset = 0;
                    Assert.Equal(1, XConvert.ToObject<WorldChatOnOffMsgDef>(records, ref iOffset).cRecordNum);
                    Assert.Equal(user.m_iUserId, XConvert.ToObject<ChatRecordsDef>(records, ref iOffset).iUserID);
                    otherMain.Dispose();

                    // A shout not paid for is dropped; one bought with diamonds is pinned.
                    main.Send(43, new ClientUserStickMsgDef { szContent = "free" });
                    // (a round trip on the same link: the server has taken the free shout)
                    main.Send(42, new WorldChatOnOffMsgDef { cStatus = 1 });
                    main.Receive(42);
                    child.Send(9, new ShoutReq());
                    Assert.Equal(1, XConvert.ToObject<ShoutReq>(child.Receive(9)).cResult);
                    user.m_iIntegral = 5;
                    child.Send(9, new ShoutReq());
                    Assert.Equal(0, XConvert.ToObject<ShoutReq>(child.Receive(9)).cResult);
                    main.Send(43, new ClientUserStickMsgDef { szContent = "paid" });
                    Assert.Equal("paid", XConvert.ToObject<ClientUserStickNoticeDef>(main.Receive(41)).szContent);
                    Assert.Equal(0, user.m_iIntegral);

                    // Alone at the table the guide pauses the level; the frame stands still.
                    FishTable table = RoomApi.Rooms(server).Table(1);
                    child.Send(71, new SuspendTollGateDef { cPause = 1 });
                    child.Send(42, new CurrentPlayerLevel());
                    child.Receive(42);
                    int iFrame = table.Frame();
                    System.Threading.Thread.Sleep(300);
                    Assert.Equal(iFrame, table.Frame());
                    child.Send(71, new SuspendTollGateDef { cPause = 0 });
                    child.Send(42, new CurrentPlayerLevel());
                    child.Receive(42);
                    System.Threading.Thread.Sleep(300);
                    Assert.True(table.Frame() > iFrame);
                    // With another player at the table, it can't.
                    table.m_seats[1] = new FishTable.Seat { m_table = table, m_iPos = 1, m_user = other };
                    child.Send(71, new SuspendTollGateDef { cPause = 1 });
                    child.Send(42, new CurrentPlayerLevel());
                    child.Receive(42);
                    Assert.Equal(DateTime.MinValue, table.m_dtPaused);
                    table.m_seats[1] = null;
                }
            }
        }
    }
}
