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
        internal static string RunLevelAtSeat(PlayerRun run, Server server, User user, string[] script, double dSeconds)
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
        internal static string[] InRoom(params string[] then)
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
        public void AShotAtTheLockedBetShownIsRefundedAndTheCannonTurnsToTheLeastBet()
        {
            Server server;
            User user;
            PlayerRun run = RoomTests.Run(out server, out user);
            using (server)
            {
                RoomApi.Rooms(server).m_rnd = new Never();
                // The next bet, not unlocked, shows locked; a touch fires at it.
                string output = run.Run(InRoom("click " + Plane + "add_btn", "wait 0.5", "show", "touch 480 400 1", "wait 2", "show"));
                Assert.Contains("gun_score_lab_0: 2\n", Lobby.Shows(output)[1]);
                string game = LastShow(output);
                Assert.Contains("gun_score_lab_0: 1\n", game);
                // The refused shot's gold is given back: the seat shows the server's gold.
                Assert.Contains("gold_num_lab: " + user.m_iMoney + "\n", game);
            }
        }

        [Fact]
        public void TheNBombDropsWhereTheAimPointsAndItsCatchesPay()
        {
            Server server;
            User user;
            PlayerRun run = RoomTests.Run(out server, out user);
            using (server)
            {
                // VIP 2 (its top-up) may drop the n-bomb.
                user.m_iTotalInfullNum = 3000;
                user.m_dicProps[FishProps.NBOMB] = 1;
                int iMoney = user.m_iMoney;
                run.Run(InRoom("click " + Operation + "prop_6_btn", "wait 1",
                    "click " + Lobby.Info + "UI_NbombAim/collisionBombArea", "wait 4"));
                // The aim's ray found where it falls (without a hit it falls at 0,0); the fish there are caught.
                Assert.Equal(0, user.m_dicProps[FishProps.NBOMB]);
                Assert.True(user.m_iMoney > iMoney, "no catch paid");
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
    }
}
