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
        /// <summary> The golden miner's day task, the fourth row </summary>
        const string MinerTask = Lobby.Info + "UI_DayTask/listView/table/spr_Clone(Clone)#3/";

        static readonly string Assets = System.IO.Path.Combine(PlayerRun.RepoRoot(), "Assets");

        /// <summary> A user of the stand-alone login whose lobby entry is not the day's first (no daily reward). </summary>
        static User NewUser(Server server)
        {
            User user = Lobby.NewUser(server);
            user.m_dtLastAuthen = DateTime.Now.Date;
            user.m_iLoginDay = 1;
            return user;
        }

        /// <summary> From the bottom menu's tasks to the golden miner's map through its task's go button. </summary>
        static readonly string[] ToMinerMap =
        {
            "click " + Lobby.Bottom + "UI_Lb_Bottom/root_LB/btn_Task", "wait 1",
            "click " + MinerTask + "btn_go", "wait 2",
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
                Assert.Contains("UI_FastMatchResult\n  lab_rank: 1\n  lab_award: GoldX3000\n  lab_point: " + user.m_iFastMatchPoint + "\n", shows[3]);
                Assert.Equal(iMoney + 3000, user.m_iMoney);
                Assert.Contains("lab_Gold: " + user.m_iMoney + "\n", shows[4]);
                Assert.Contains("UI_ModeSelect", shows[4]);
                Assert.Equal(0, user.m_iFastMatchType);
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
                User user = NewUser(server);
                // Shows of the day-task list (before its go button) and of the map it opens.
                List<string> script = new List<string>(ToMinerMap) { "show" };
                script.Insert(2, "show");
                script.AddRange(PlayFirstLevel);
                script.AddRange(new[]
                {
                    "wait 4", "show",
                    "click " + Miner + "trans_Normal/btn_OneKeyPass", "wait 3", "show",
                    "wait 2", "click " + Lobby.Info + "UI_ShowAwardUI04/btn_Ok", "wait 1", "show",
                    "click " + Miner + "panel_Second/UI_MinerWin/root_PassRound/UI_btn_Next", "wait 6", "show",
                    "click " + Lobby.Info + "UI_ShowBoxAward/LbFirstPackage/popup/confirm_btn", "wait 1", "show",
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
                // Won: the score (fish bonus for the time left) earns three stars, whose award
                // (three golden hooks) shows first; the server keeps the score.
                Assert.Contains("UI_ShowAwardUI04\n  lb_Count: 3\n", shows[4]);
                Assert.Contains("lab_Next_libpub: Next level\n", shows[5]);
                Assert.Equal(1, user.m_iMinerMaxRound);
                Assert.True(user.m_dicMinerScore[1] >= 100);
                Assert.Equal(25, user.m_iMinerEnergy);
                Assert.Equal(0, user.m_iMinerRound);
                Assert.Equal(3, user.m_dicMinerProps[901]);
                // Back on the map the first pass's box: 500 gold and 20 beans.
                Assert.Contains("UI_ShowBoxAward\n  confirm_lab: Claim\n  lab_Count: 500\n  lab_Count: 20\n", shows[6]);
                Assert.Equal(20, user.m_dicProps[53]);
                // Then the next level's entry opens: two target fish in 30 s.
                Assert.Contains("lab_title_num: 2\n", shows[7]);
                Assert.Contains("lb_CompletionTime: Catch the target fish within 30 seconds.\n", shows[7]);
                Assert.Contains("lab_TiLi: 25\n", shows[7]);
            }
        }

        [Fact]
        public void GoldenMinerTappedHookCatchesAFish()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = NewUser(server);
                user.m_iIntegral = 10;
                List<string> script = new List<string>(ToMinerMap);
                script.AddRange(PlayFirstLevel);
                script.AddRange(new[]
                {
                    // The first level aims the hook at the tap: ahead of the fish swimming back
                    // from the left edge. Reeling it in outlasts the 8 s, so 10 s more are bought.
                    "wait 4.5", "touch 6 212 0.1", "click " + Miner + "Background", "wait 6",
                    "click " + Miner + "panel_Second/UI_MinerTimeRunningOut/btn_Buy", "wait 6", "show",
                });
                string[] shows = Lobby.Shows(run.Run(Lobby.Script(user, script.ToArray())));
                // The fish caught is the level's target: won, its score counted and kept.
                Assert.Contains("lb_Level: 1\n  lb_Score: 100\n", shows[1]);
                Assert.True(user.m_dicMinerScore[1] >= 50);
            }
        }

        [Fact]
        public void GoldenMinerPropTakenIntoTheLevelIsUsed()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = NewUser(server);
                user.m_dicMinerProps[901] = 1;
                List<string> script = new List<string>(ToMinerMap);
                script.AddRange(PlayFirstLevel);
                // The golden hook is taken into the level before its start.
                script.Insert(script.Count - 1, "click " + Lobby.Info + "UI_MinerChoiceProp/trans_propList/choiceProp_0");
                script.Insert(script.Count - 1, "wait 1");
                script.AddRange(new[]
                {
                    "wait 4", "click " + Miner + "trans_Normal/trans_ActiveProp/ActiveProp2(Clone)", "wait 0.5", "show",
                });
                string[] shows = Lobby.Shows(run.Run(Lobby.Script(user, script.ToArray())));
                // The hook works for its 10 s: its slot in the top row counts them down.
                Assert.Contains("UI_GoldenMiner\n  lab_validTime: 10\n", shows[1]);
            }
        }

        [Fact]
        public void GoldenMinerThreeStarWinIsSharedByALinePlayer()
        {
            // The LINE panel logs the stand-in's LINE user in by itself.
            PlayerRun run = new PlayerRun().Set("Resources/BY/Common/Profiles/centerManager.txt", "infull_type", "2").DevConfig("isShowAdventureDebugBtn=true");
            using (Server server = new Server())
            {
                server.Start(run.AssetsDir);
                User user = server.m_users.Login(4, "U00000000000000000000000000000001", 0);
                user.m_iLevel = 2;
                user.m_dtLastAuthen = DateTime.Now.Date;
                user.m_iLoginDay = 1;
                List<string> script = new List<string> { "wait 10" };
                script.AddRange(ToMinerMap);
                script.AddRange(PlayFirstLevel);
                script.AddRange(new[]
                {
                    "wait 4", "click " + Miner + "trans_Normal/btn_OneKeyPass", "wait 5",
                    "click " + Lobby.Info + "UI_ShowAwardUI04/btn_Ok", "wait 1", "show",
                    "click " + Miner + "panel_Second/UI_MinerWin/root_PassRound/UI_btn_Share", "wait 0.5", "show", "quit",
                });
                string[] shows = Lobby.Shows(run.Run(script.ToArray()));
                // The first level's one-key pass scores three stars: the win offers the share.
                Assert.Contains("lab_Share_libpub: Share\n  click_tips_lab: Share your three stars with friends!\n", shows[1]);
                Assert.Contains("lab_tips: Shared on your LINE timeline.", shows[2]);
                Assert.DoesNotContain("lab_Share_libpub", shows[2]);
                Assert.Equal(1, user.m_iShareCount);
                Assert.Equal("Three stars in the golden miner! Come and play with me!", user.m_szLastShare);
            }
        }

        [Fact]
        public void GoldenMinerLevelFailsWhenTheTimeRunsOutAndMoreTimeIsRefused()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = NewUser(server);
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
                User user = NewUser(server);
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
        public void GoldenMinerLevelEntryRanksAFriendBeforeThePlayerHasPlayed()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = NewUser(server);
                User friend = Lobby.NewUser(server);
                friend.m_dicMinerScore[1] = 110;
                user.m_listFriendIds.Add(friend.m_iUserId);
                List<string> script = new List<string>(ToMinerMap);
                script.AddRange(new[] { "click " + Map + "copymapTexture/tf_parent/point_0/go_Point", "wait 1.5", "show" });
                string shows = Lobby.Shows(run.Run(Lobby.Script(user, script.ToArray())))[1];
                // The friend alone is ranked, the name asked for.
                Assert.Contains("UI_MinerFriendsRank\n  lb_FriendLv: Lv.2\n  lb_FriendName: " + friend.m_szNickName + "\n  lb_FriendScore: 110\n", shows);
            }
        }

        [Fact]
        public void StrengtheningAndSkillsFromTheMinerMapsBottomBar()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server).DevConfig("isShowAdventureDebugBtn=true");
            using (server)
            {
                User user = NewUser(server);
                user.m_iIntegral = 60;
                // 15 beans, and 20 more from the first level's box.
                user.m_dicProps[53] = 15;
                user.m_iAOSkillPoint = 1;
                user.m_arrAOSkill[0] = 1;
                const string Bar = "click " + Lobby.Bottom + "UI_Lb_Bottom/root_AO/";
                const string Up = "click " + Lobby.Info + "AO_StrengthenUI/row_1/btn_up";
                const string Skill = "click " + Lobby.Info + "AO_SkillUI/";
                List<string> script = new List<string>(ToMinerMap);
                script.AddRange(PlayFirstLevel);
                script.AddRange(new[]
                {
                    "wait 4", "click " + Miner + "trans_Normal/btn_OneKeyPass", "wait 5",
                    "click " + Lobby.Info + "UI_ShowAwardUI04/btn_Ok", "wait 1",
                    "click " + Miner + "panel_Second/UI_MinerWin/root_PassRound/UI_btn_Next", "wait 5",
                    "click " + Lobby.Info + "UI_ShowBoxAward/LbFirstPackage/popup/confirm_btn", "wait 1",
                    // Back on the map the bottom bar holds the strengthening and the skills.
                    Bar + "btn_Strengthen", "wait 0.5", "show",
                    Up, "wait 1", Up, "wait 1", "show", Up, "wait 0.5", "show",
                    "click " + Lobby.AlertOk, "click " + Lobby.Info + "AO_StrengthenUI/btn_close",
                    Bar + "btn_Skill", "wait 0.5", "show",
                    Skill + "skill_2/btn_learn", "wait 1", Skill + "skill_2/btn_learn", "wait 0.5", "show",
                    "click " + Lobby.AlertOk, Skill + "btn_reset", "wait 1", "show",
                });
                string[] shows = Lobby.Shows(run.Run(Lobby.Script(user, script.ToArray())));
                // The beans held and the first kind's next level for 10 of them.
                Assert.Contains("AO_StrengthenUI\n  lab_bean: 35\n  lab_lv: 0\n  lab_cost: 10\n", shows[1]);
                // Twice up: 10 and 20 beans; the third level's 40 are refused.
                Assert.Contains("AO_StrengthenUI\n  lab_bean: 5\n  lab_lv: 2\n  lab_cost: 40\n", shows[2]);
                Assert.Contains("messageContent: Not enough beans.", shows[3]);
                Assert.Equal(2, user.m_arrAOStrengthen[0]);
                Assert.Equal(5, user.m_dicProps[53]);
                // The skill point and the learned level of the login; the point goes to skill 2,
                // then none is left.
                Assert.Contains("AO_SkillUI\n  lab_point: 1\n  lab_lv: 1\n  lab_lv: 0\n", shows[4]);
                Assert.Contains("messageContent: No skill points left.", shows[5]);
                // The reset gives both learned levels back for 50 diamonds.
                Assert.Contains("AO_SkillUI\n  lab_point: 2\n  lab_lv: 0\n  lab_lv: 0\n", shows[6]);
                Assert.Equal(new[] { 0, 0, 0, 0 }, user.m_arrAOSkill);
                Assert.Equal(2, user.m_iAOSkillPoint);
                Assert.Equal(10, user.m_iIntegral);
            }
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
                // (the tank comes with the server's answer, later under load)
                for (int i = 0; i < 20 && AQ_Aquarium.aquarium.fishTankList.Count < 2; i++)
                {
                    commands.Run("wait 0.5");
                }
                commands.Run("wait 1");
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

    }
}
