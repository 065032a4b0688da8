using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using Happy_BuYu.Game;
using Happy_BuYu.Util;
using PokerUtil;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game modes: the fast match (46), signed up for from its mode tab and played in the
    /// fishing room; the golden miner (47), whose tab is locked ("not open yet"), through its day
    /// task, with the strengthening and skills of its map (31); the aquarium (48), locked with no
    /// other entry; and the rules the server keeps.
    /// </summary>
    public class ModesTests
    {
        const string Modes = "click MyRoot/UI_Root/Camera_UI_Bg/RightAnchor/UI_ModeSelect/";
        const string SignUp = Lobby.Info + "UI_FastMatchSignUp/";
        const string Map = "MyRoot/UI_Root/Camera_UI_Bg/CenterAnchor/UI_MinerMap/";
        const string Miner = Lobby.Info + "UI_GoldenMiner/";
        const string FirstTask = Lobby.Info + "UI_DayTask/listView/table/spr_Clone(Clone)/";

        static readonly string Assets = System.IO.Path.Combine(PlayerRun.RepoRoot(), "Assets");

        /// <summary> A user of the stand-alone login whose lobby entry is not the day's first (no daily reward). </summary>
        static User NewUser(Server server)
        {
            User user = Lobby.NewUser(server);
            user.m_dtLastAuthen = DateTime.Now.Date;
            user.m_iLoginDay = 1;
            return user;
        }

        /// <summary>
        /// A user whose other day tasks are claimed today, so the golden miner's task heads the
        /// day-task list (claimed ones sort last).
        /// </summary>
        static User MinerUser(Server server)
        {
            User user = NewUser(server);
            user.m_dtTaskDay = DateTime.Now.Date;
            user.m_listDayTaskGain.AddRange(new[] { 1, 2, 3 });
            return user;
        }

        /// <summary> From the bottom menu's tasks to the golden miner's map through its task's go button. </summary>
        static readonly string[] ToMinerMap =
        {
            "click " + Lobby.Bottom + "UI_Lb_Bottom/root_LB/btn_Task", "wait 1",
            "click " + FirstTask + "btn_go", "wait 2",
        };

        /// <summary> From the map to the first level of the golden miner started. </summary>
        static readonly string[] PlayFirstLevel =
        {
            "click " + Map + "copymapTexture/tf_parent/point_0/go_Point", "wait 1",
            "click " + Lobby.Info + "UI_MinerEntryAlert/panel_Ani/btn_start", "wait 1",
            "click " + Lobby.Info + "UI_MinerChoiceProp/btn_start",
        };

        [Fact]
        public void FastMatchSignUpPaysTheEntryFee()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = NewUser(server);
                user.m_iMoney = 1200;
                string output = run.Run(Lobby.Script(user, Modes + "btn_Mode2", "wait 1", "show",
                    "click " + SignUp + "btn_SignUp", "wait 2"));
                string[] shows = Lobby.Shows(output);
                // The beginner tier is chosen first: its cannon, fee and prizes.
                Assert.Contains("lab_Multiple: 1\n", shows[1]);
                Assert.Contains("lab_Cost: 500\n", shows[1]);
                Assert.Contains("lab_Award2: 3000\n", shows[1]);
                Assert.Contains("lab_Time: 00:00-23:59 daily\n", shows[1]);
                // Signed up for the beginner match and paid for it.
                Assert.Equal(20, user.m_iFastMatchType);
                Assert.Equal(700, user.m_iMoney);
            }
        }

        [Fact]
        public void FastMatchSignUpNeedsTheTiersCannonAndFee()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = NewUser(server);
                user.m_iMoney = 300;
                user.m_iGunBetValue = 1;
                string output = run.Run(Lobby.Script(user, Modes + "btn_Mode2", "wait 1",
                    "click " + SignUp + "btn_Match2", "click " + SignUp + "btn_SignUp", "wait 0.5", "show",
                    "click " + Lobby.AlertOk, "click " + SignUp + "btn_Match1", "click " + SignUp + "btn_SignUp", "wait 0.5", "show",
                    "click " + Lobby.AlertOk, "click " + SignUp + "btn_Match4", "wait 0.5", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("messageContent: Unlock the 10x cannon to join this match.", shows[1]);
                Assert.Contains("messageContent: You need 500 gold to sign up.", shows[2]);
                // The elite tier is closed: the intermediate one stays chosen.
                Assert.Contains("lab_Cost: 500\n", shows[3]);
                Assert.DoesNotContain("lab_Cost: 30000", shows[3]);
                Assert.Equal(0, user.m_iFastMatchType);
                Assert.Equal(300, user.m_iMoney);
            }
        }

        [Fact]
        public void FastMatchServerSignsUpOnlyForAnOpenTierInItsHours()
        {
            ModesApi.FastMatchConf conf = new ModesApi.FastMatchConf(Assets);
            User user = new User { m_iMoney = 40000, m_iGunBetValue = 100 };
            DateTime noon = DateTime.Today.AddHours(12);
            Assert.Equal(ModesApi.SIGNUP_CLOSED, ModesApi.SignUpFastMatch(conf, user, 20, DateTime.Today.AddMinutes(23 * 60 + 59.5)));
            Assert.Equal(ModesApi.SIGNUP_CLOSED, ModesApi.SignUpFastMatch(conf, user, 23, noon));
            Assert.Equal(ModesApi.SIGNUP_NO_MATCH, ModesApi.SignUpFastMatch(conf, user, 7, noon));
            Assert.Equal(40000, user.m_iMoney);

            Assert.Equal(ModesApi.SIGNUP_OK, ModesApi.SignUpFastMatch(conf, user, 22, noon));
            // Signing up again for the same match costs nothing.
            Assert.Equal(ModesApi.SIGNUP_OK, ModesApi.SignUpFastMatch(conf, user, 22, noon));
            Assert.Equal(32000, user.m_iMoney);

            User poor = new User { m_iMoney = 1999, m_iGunBetValue = 10 };
            Assert.Equal(ModesApi.SIGNUP_GUN_BET, ModesApi.SignUpFastMatch(conf, poor, 22, noon));
            Assert.Equal(ModesApi.SIGNUP_NO_MONEY, ModesApi.SignUpFastMatch(conf, poor, 21, noon));
            Assert.Equal(1999, poor.m_iMoney);
            Assert.Equal(0, poor.m_iFastMatchType);
        }

        [Fact]
        public void FastMatchIsPlayedInTheRoomAndPaysItsRanks()
        {
            Server server;
            User user;
            PlayerRun run = RoomTests.Run(out server, out user);
            using (server)
            {
                FishRooms rooms = RoomApi.Rooms(server);
                rooms.m_rnd = new RoomTests.Sure();
                rooms.m_match.m_iSeconds = 25;
                user.m_iMoney = 1200;
                // Not the day's first entry: no daily reward.
                user.m_dtLastAuthen = DateTime.Now.Date;
                user.m_iLoginDay = 1;
                // Six players wait for the beginner match already.
                lock (rooms)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        rooms.m_match.Join(new User { m_iUserId = 900 + i, m_iFastMatchType = 20 }, null);
                    }
                }
                System.Threading.Tasks.Task<string> task = System.Threading.Tasks.Task.Run(() => run.Run(RoomTests.Script(
                    Modes + "btn_Mode2", "wait 1", "click " + SignUp + "btn_SignUp", "wait 7", "show",
                    "wait 17", "touch 480 400 5", "wait 1", "show", "wait 10", "show",
                    "click " + Lobby.Info + "UI_FastMatchResult/confirm_btn", "wait 5", "show")));
                // The player waits a while, then the eighth player comes and the match starts.
                while (!task.IsCompleted && !rooms.m_match.m_lisMatch.Exists(m => m.m_lisPlayers.Contains(user)))
                {
                    System.Threading.Thread.Sleep(100);
                }
                System.Threading.Thread.Sleep(9000);
                int iMoney;
                lock (rooms)
                {
                    iMoney = user.m_iMoney;
                    rooms.m_match.Join(new User { m_iUserId = 906, m_iFastMatchType = 20 }, null);
                }
                string[] shows = Lobby.Shows(task.Result);
                Assert.Contains("lab_PeopleCount: 7/8\n", shows[1]);
                // In the match: its bar counts the shots down from the turn's 1000 and the catches score.
                Match bar = Regex.Match(shows[2], @"UI_FastMatchRanking\n  lab_rank: 1\n  lab_point: (\d+)\n  lab_shotNum: (\d+)\n");
                Assert.True(bar.Success, "no match bar");
                Assert.True(int.Parse(bar.Groups[1].Value) > 0 && int.Parse(bar.Groups[2].Value) < 1000, bar.Value);
                // The match is over: first of eight, its points as the server counted them, and the
                // beginner tier's first prize of 3000 gold, shown in the lobby it returns to.
                Assert.Equal(1, user.m_iFastMatchRank);
                Assert.Contains("UI_FastMatchResult\n  lab_point: " + user.m_iFastMatchPoint + "\n", shows[3]);
                Assert.Equal(iMoney + 3000, user.m_iMoney);
                Assert.Contains("lab_Gold: " + user.m_iMoney + "\n", shows[4]);
                Assert.Contains("UI_ModeSelect", shows[4]);
                Assert.Equal(0, user.m_iFastMatchType);
            }
        }

        [Fact]
        public void FastMatchServerStartsAFullMatchAndLimitsItsShots()
        {
            Server server = new Server();
            server.Start(Assets);
            using (server)
            using (RoomTests.Link main = new RoomTests.Link(LoginApi.GAME_PORT, true))
            using (RoomTests.Link child = new RoomTests.Link(LoginApi.GAME_PORT + 2, false))
            {
                FishRooms rooms = RoomApi.Rooms(server);
                User user = NewUser(server);
                user.m_iMoney = 1000;
                user.m_iFastMatchType = 20;
                user.m_bGameStarted = true;
                List<User> others = new List<User>();
                lock (rooms)
                {
                    for (int i = 0; i < 7; i++)
                    {
                        others.Add(new User { m_iUserId = 900 + i, m_iFastMatchType = 20 });
                        rooms.m_match.Join(others[i], null);
                    }
                    Assert.Null(rooms.m_match.Of(others[0]));
                }
                // The eighth player fills the match: it starts, the player sits down with the turn's shots.
                main.Authen(user, user.m_szToken);
                main.Receive(9);
                main.SitDown(0);
                child.Send(1, new UdpLoginReqDef { iUserID = user.m_iUserId, iTableID = 0, szUserToken = user.m_szToken });
                Assert.Equal(1000, XConvert.ToObject<QuickMatchExtraInfoNotice>(child.Receive(14)).usQuickMatchShotNum);

                lock (rooms)
                {
                    rooms.m_match.Of(user).m_dicShots[user] = 1;
                }
                child.Send(5, new UdpShotReqDef { cShotID = 1 });
                child.Receive(5);
                child.Send(5, new UdpShotReqDef { cShotID = 2 });
                Assert.Equal(1, XConvert.ToObject<UdpShotFailNoticeDef>(child.Receive(4)).cFailType);
                Assert.Equal(1000, user.m_iMoney);

                // Everyone has fired all the shots: the match ends, nobody scored, no prize.
                lock (rooms)
                {
                    others.ForEach(o => rooms.m_match.Of(o).m_dicShots[o] = 0);
                }
                child.Receive(20);
                Assert.Equal(8, user.m_iFastMatchRank);
                Assert.Equal(0, user.m_iFastMatchType);
                Assert.Equal(1000, user.m_iMoney);
            }
        }

        [Fact]
        public void GoldenMinerFirstLevelIsWonAndTheNextOpens()
        {
            Server server;
            // The game's developer switch shows the one-key pass button in the level.
            PlayerRun run = Lobby.Run(out server).DevConfig("isShowAdventureDebugBtn=true");
            using (server)
            {
                User user = MinerUser(server);
                // Shows of the day-task list (before its go button) and of the map it opens.
                List<string> script = new List<string>(ToMinerMap) { "show" };
                script.Insert(2, "show");
                script.AddRange(PlayFirstLevel);
                script.AddRange(new[]
                {
                    "wait 4", "show",
                    "click " + Miner + "trans_Normal/btn_OneKeyPass", "wait 3", "show",
                    "click " + Miner + "panel_Second/UI_MinerWin/root_PassRound/UI_btn_Next", "wait 4", "show",
                });
                string[] shows = Lobby.Shows(run.Run(Lobby.Script(user, script.ToArray())));
                // The golden miner's day task goes to the map; the level played counts for it.
                Assert.Contains("lab_info: Play 1 golden miner level\n  lab_progress: 0/1\n  lab_count: 500\n", shows[1]);
                Assert.Contains("panel MyRoot/UI_Root/Camera_UI_Bg/CenterAnchor/UI_MinerMap\n", shows[2]);
                Assert.Equal(1, ModesApi.MinerPlayedToday(user));
                // The level plays: one target fish, the clock running down from 8 s.
                Assert.Contains("lb_Level: 1\n", shows[3]);
                Assert.Contains("lb_RemainingTime: ", shows[3]);
                Assert.DoesNotContain("lb_RemainingTime: 8\n", shows[3]);
                // Won: the score (fish bonus for the time left) earns stars; the server keeps it.
                Assert.Contains("lab_Next_libpub: Next level\n", shows[4]);
                Assert.Equal(1, user.m_iMinerMaxRound);
                Assert.True(user.m_dicMinerScore[1] >= 50);
                Assert.Equal(25, user.m_iMinerEnergy);
                Assert.Equal(0, user.m_iMinerRound);
                // Back on the map the next level's entry opens: two target fish in 30 s.
                Assert.Contains("lab_title_num: 2\n", shows[5]);
                Assert.Contains("lb_CompletionTime: Catch the target fish within 30 seconds.\n", shows[5]);
                Assert.Contains("lab_TiLi: 25\n", shows[5]);
            }
        }

        [Fact]
        public void GoldenMinerLevelFailsWhenTheTimeRunsOutAndMoreTimeIsRefused()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = MinerUser(server);
                List<string> script = new List<string>(ToMinerMap);
                script.AddRange(PlayFirstLevel);
                script.AddRange(new[]
                {
                    "wait 12", "show",
                    "click " + Miner + "panel_Second/UI_MinerTimeRunningOut/btn_Buy", "wait 0.5", "show",
                    "click " + Lobby.AlertOk, "click " + Miner + "panel_Second/UI_MinerTimeRunningOut/btn_Close", "wait 2", "show",
                });
                string[] shows = Lobby.Shows(run.Run(Lobby.Script(user, script.ToArray())));
                // Time is up while the target fish still swims: more time is offered for diamonds.
                Assert.Contains("lab_Add: +10s\n", shows[1]);
                Assert.Contains("lab_Price: 10\n", shows[1]);
                Assert.Contains("messageContent: Not enough diamonds.", shows[2]);
                // Given up: the level is lost, its energy spent and nothing kept.
                Assert.Contains("lab_restart_libpub: Retry\n", shows[3]);
                Assert.Equal(0, user.m_iMinerMaxRound);
                Assert.Empty(user.m_dicMinerScore);
                Assert.Equal(25, user.m_iMinerEnergy);
                Assert.Equal(0, user.m_iMinerRound);
            }
        }

        [Fact]
        public void GoldenMinerLevelEntryRanksTheFriendsScores()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = MinerUser(server);
                User friend = Lobby.NewUser(server);
                user.m_iMinerMaxRound = 1;
                user.m_dicMinerScore[1] = 200;
                friend.m_dicMinerScore[1] = 300;
                user.m_listFriendIds.Add(friend.m_iUserId);
                List<string> script = new List<string>(ToMinerMap);
                script.AddRange(new[] { "click " + Map + "copymapTexture/tf_parent/point_0/go_Point", "wait 1.5", "show" });
                string output = run.Run(Lobby.Script(user, script.ToArray()));
                string shows = Lobby.Shows(output)[1];
                Assert.Contains("lab_title_num: 1\n", shows);
                // The friend's best score and the player's own, with the friend's name asked for.
                Assert.Contains("lb_FriendName: " + friend.m_szNickName + "\n", shows);
                Assert.Contains("lb_FriendScore: 300\n", shows);
                Assert.Contains("lb_FriendScore: 200\n", shows);
            }
        }

        [Fact]
        public void SkillsAreResetAndLearnedFromTheMinerMapsBottomBar()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server).DevConfig("isShowAdventureDebugBtn=true");
            using (server)
            {
                User user = MinerUser(server);
                user.m_iIntegral = 60;
                user.m_iAOSkillPoint = 1;
                user.m_arrAOSkill[0] = 1;
                const string Bar = "click " + Lobby.Bottom + "UI_Lb_Bottom/root_AO/";
                const string Skill = Lobby.Info + "AO_SkillUI/";
                List<string> script = new List<string>(ToMinerMap);
                script.AddRange(PlayFirstLevel);
                script.AddRange(new[]
                {
                    "wait 4", "click " + Miner + "trans_Normal/btn_OneKeyPass", "wait 3",
                    "click " + Miner + "panel_Second/UI_MinerWin/root_PassRound/UI_btn_Next", "wait 4",
                    // Back on the map the bottom bar holds the strengthening and the skills.
                    Bar + "btn_Skill", "wait 0.5",
                    "click " + Skill + "btn_reset", "wait 1",
                    "click " + Skill + "skill_2/btn_learn", "wait 1", "show",
                    "click " + Skill + "btn_close", Bar + "btn_Strengthen", "wait 0.5", "show",
                });
                string[] shows = Lobby.Shows(run.Run(Lobby.Script(user, script.ToArray())));
                // The reset gave the learned level back for 50 diamonds; one point went to skill 2.
                Assert.Contains("lab_point: 1\n", shows[1]);
                Assert.Equal(new[] { 0, 1, 0, 0 }, user.m_arrAOSkill);
                Assert.Equal(1, user.m_iAOSkillPoint);
                Assert.Equal(10, user.m_iIntegral);
                // The strengthening lists each kind's next level and its price in beans.
                Assert.Contains("panel " + Lobby.Info + "AO_StrengthenUI\n", shows[2]);
                Assert.Contains("lab_bean: 0\n", shows[2]);
                Assert.Contains("lab_cost: 10\n", shows[2]);
            }
        }

        [Fact]
        public void StrengtheningCostsBeansAndSkillsStopAtTheirTopLevel()
        {
            ModesApi.AOConf conf = new ModesApi.AOConf(Assets);
            User user = new User { m_iIntegral = 40, m_iAOSkillPoint = 5 };
            user.m_dicProps[ModesApi.PROP_BEAN] = 25;
            // Levels 1 and 2 of the attack cost 10 and 20 beans: the second is out of reach.
            Assert.Equal(0, PokerUtil.XConvert.ToObject<AO_StrengthenUI.MsgStrengthenResDef>(ModesApi.AOStrengthen(conf, user, 1)).iResult);
            AO_StrengthenUI.MsgStrengthenResDef res = PokerUtil.XConvert.ToObject<AO_StrengthenUI.MsgStrengthenResDef>(ModesApi.AOStrengthen(conf, user, 1));
            Assert.Equal(ModesApi.REFUSED, res.iResult);
            Assert.Equal(1, res.iLv);
            Assert.Equal(15, res.iBean);
            Assert.Equal(ModesApi.REFUSED, PokerUtil.XConvert.ToObject<AO_StrengthenUI.MsgStrengthenResDef>(ModesApi.AOStrengthen(conf, user, 7)).iResult);

            // A skill has three levels; the fourth point stays unspent.
            for (int i = 0; i < 4; i++)
            {
                ModesApi.AOSkillLearn(conf, user, 2);
            }
            Assert.Equal(3, user.m_arrAOSkill[1]);
            Assert.Equal(2, user.m_iAOSkillPoint);
            // Without the reset's 50 diamonds nothing is given back.
            AO_SkillUI.MsgSkillResetResDef reset = PokerUtil.XConvert.ToObject<AO_SkillUI.MsgSkillResetResDef>(ModesApi.AOSkillReset(user));
            Assert.Equal(ModesApi.REFUSED, reset.iResult);
            Assert.Equal(3, user.m_arrAOSkill[1]);
            Assert.Equal(40, user.m_iIntegral);
        }

        /// <summary>
        /// The aquarium's tab is locked ("not open yet") and nothing else opens it, so the test
        /// calls the tab's own open in a lobby run in this process.
        /// </summary>
        [Fact]
        public void AquariumOpensWithTheTankFishOfTheServer()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = NewUser(server);
                ModesApi.AquaConf conf = new ModesApi.AquaConf(Assets);
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                ModesApi.AddAquaFish(conf, user, 1001, 1, now - 3600);
                ModesApi.AddAquaFish(conf, user, 1002, 2, now);
                ModesApi.AddAquaFish(conf, user, 1001, 1, now);
                Player.Commands commands = ShopTests.InProcessLobby(run, user, new StringWriter());
                AQ_GameMain.OpenAQ_Game();
                commands.Run("wait 2");
                string show = Player.Commands.Show();
                Assert.Contains("object AQ_GameMain: CameraFish fishContain", show);
                Assert.Contains("panel " + Lobby.Info + "AQ_FishTopUI\n", show);
                // The tank's two fish swim in, the first one due to produce; the stored one stays out.
                List<AQ_Fish> tank = AQ_Aquarium.aquarium.fishTankList;
                Assert.Equal(new[] { 1, 3 }, tank.Select(f => f.id).ToArray());
                Assert.Equal(new[] { AQ_Fish.STATE_PRODUCE, AQ_Fish.STATE_NORMAL }, tank.Select(f => f.state).ToArray());
                Assert.True(tank.All(f => f.go_FishBody != null && f.go_FishBody.activeSelf));
            }
        }

        [Fact]
        public void GoldenMinerServerKeepsLevelsEnergyAndProps()
        {
            ModesApi.MinerConf conf = new ModesApi.MinerConf(Assets);
            long now = 1000000000000L;
            User user = new User { m_iMinerEnergy = 6, m_lMinerEnergyStartTime = now };
            // Level 2 is closed until level 1 is passed; a settlement needs a level being played.
            Assert.Equal(ModesApi.REFUSED, ModesApi.MinerEnterRound(conf, user, 2, now));
            Assert.False(ModesApi.MinerSettle(conf, user, 500, string.Empty, string.Empty));

            Assert.Equal(0, ModesApi.MinerEnterRound(conf, user, 1, now));
            Assert.Equal(1, user.m_iMinerEnergy);
            // Props not owned can't be used up.
            Assert.False(ModesApi.MinerSettle(conf, user, 200, "901,1", string.Empty));
            Assert.True(ModesApi.MinerSettle(conf, user, 200, string.Empty, "901,2|1,3"));
            Assert.Equal(200, user.m_dicMinerScore[1]);
            Assert.Equal(1, user.m_iMinerMaxRound);
            Assert.Equal(2, ModesApi.MinerStars(conf, user));
            Assert.Equal(2, user.m_dicMinerProps[901]);
            Assert.Equal(3, user.m_iIntegral);
            Assert.False(ModesApi.MinerSettle(conf, user, 300, string.Empty, string.Empty));

            // Level 2 is open now, but one energy point is not enough.
            Assert.Equal(ModesApi.REFUSED, ModesApi.MinerEnterRound(conf, user, 2, now));
            // Energy comes back one point each 5 minutes.
            ModesApi.MinerRecover(conf, user, now + 4 * conf.m_lRecoverTime + 1000);
            Assert.Equal(5, user.m_iMinerEnergy);
            Assert.Equal(0, ModesApi.MinerEnterRound(conf, user, 2, now + 4 * conf.m_lRecoverTime + 1000));
            // Only the levels entered count for the day task, not the refused tries.
            Assert.Equal(2, ModesApi.MinerPlayedToday(user));
            // A worse score passes nothing new; the used prop is taken.
            Assert.True(ModesApi.MinerSettle(conf, user, 90, "901,1", string.Empty));
            Assert.False(user.m_dicMinerScore.ContainsKey(2));
            Assert.Equal(1, user.m_dicMinerProps[901]);
            Assert.Equal("200,0,0", ModesApi.MinerAreaScores(conf, user, 1));

            // More time costs 10 diamonds, then 20; the shop's prop costs 10 diamonds.
            user.m_iMinerRound = 2;
            user.m_iIntegral = 25;
            Assert.Equal(0, ModesApi.MinerAddTime(conf, user));
            Assert.Equal(ModesApi.REFUSED, ModesApi.MinerAddTime(conf, user));
            Assert.Equal(15, user.m_iIntegral);
            Assert.Equal(0, ModesApi.MinerBuy(conf, user, 1, now));
            Assert.Equal(ModesApi.REFUSED, ModesApi.MinerBuy(conf, user, 2, now));
            Assert.Equal(5, user.m_iIntegral);
            Assert.Equal(2, user.m_dicMinerProps[901]);
        }
    }
}
