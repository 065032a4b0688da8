/*
 * Drives the game as a player through scripted commands against the Server object, then checks
 * both the text each show command prints and the server's club records. Each test takes its player
 * run, server and user from RoomTests.Run, and fixes the rooms' random source. Where the story
 * needs them, it writes clubs or users straight into the server objects, then runs one script with
 * PlayTests.RunLevelAtSeat. Lobby.Shows cuts the printed output at each show, so assertions pick
 * the dumps by the order of the show commands. Some tests also run a second program as another
 * player, before or beside the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The faction (club), reached through the first red-packet fish a player without a club
    /// catches: its pop-up leads back to the lobby and the club list, where the player creates a
    /// club; a second player applies and is let in, and the club's panels.
    /// </summary>
    public class FactionTests
    {
        /// <summary>
        /// Panel paths end in '/' so a widget name can be appended; TrimEnd('/') turns one back
        /// into the panel line that a show prints.
        /// </summary>
        const string Fish = Lobby.Info + "UI_FirstKillRedPacketFish/";
        const string List = Lobby.Info + "UI_FactionList/";
        const string Create = Lobby.Info + "UI_CreatFaction/";
        const string Club = Lobby.Info + "UI_Faction/";
        const string Members = Lobby.Info + "UI_FactionMember/";
        const string Mail = Lobby.Info + "UI_MGMessage/";

        /// <summary> The script: log in, catch the red-packet fish, go to the club list from its pop-up, then the given commands. </summary>
        static string[] ToTheList(params string[] then)
        {
            // The touch and the one-second wait catch the fish. Clicking go_btn on its pop-up and
            // then waiting 12 seconds brings the player to the club list before the caller's
            // commands run.
            return PlayTests.InRoom(new[] { "touch 480 400 8", "wait 1", "click " + Fish + "go_btn", "wait 12" }.Concat(then).ToArray());
        }

        /// <summary> The commands that create the club of that name from the list. </summary>
        static string[] CreateClub(string name)
        {
            // Opens the create panel, types the name into nameInput and confirms. The two-second
            // wait lets the creation finish before the next command, which expects the club's own
            // panel.
            return new[] { "click " + List + "btn_creat", "wait 1", "type " + Create + "nameInput " + name, "click " + Create + "btn_creat", "wait 2" };
        }

        [Fact]
        public void TheRedPacketFishLeadsToTheClubListWhereThePlayerCreatesAClub()
        {
            Server server;
            User user;
            // Run hands back the player run, the server and the player's user; the using block
            // disposes the server however the test ends.
            PlayerRun run = RoomTests.Run(out server, out user);
            using (server)
            {
                // The rooms' m_rnd is replaced with RoomTests.Sure before play, so the catch the
                // script relies on does not rest on a fresh random source.
                RoomApi.Rooms(server).m_rnd = new RoomTests.Sure();
                // The level starts as the player sits: the red-packet fish swims in behind the first fish.
                string output = PlayTests.RunLevelAtSeat(run, server, user, PlayTests.InRoom("touch 480 400 8", "wait 1", "show",
                    "click " + Fish + "go_btn", "wait 12", "show",
                    "type " + List + "searchInput Sharks", "click " + List + "btn_search", "wait 1",
                    "click " + List + "btn_creat", "wait 1", "type " + Create + "nameInput Sharks", "click " + Create + "btn_creat", "wait 2", "show",
                    "click " + Club + "btn_audit", "wait 2", "show"), 0);
                // shows[0] is the output before the first show. So shows[1] is the fish pop-up,
                // shows[2] the list, shows[3] the new club and shows[4] the audit panel.
                string[] shows = Lobby.Shows(output);
                Assert.Contains("panel " + Fish.TrimEnd('/') + "\n", shows[1]);
                Assert.Contains("panel " + List.TrimEnd('/') + "\n", shows[2]);
                // The search for Sharks runs before any club has that name, and nothing about it
                // is asserted; the creation itself is read back from the server's user.
                SocialApi.Club club = user.m_club;
                Assert.Equal("Sharks", club.m_szName);
                Assert.Contains("panel " + Club.TrimEnd('/') + "\n", shows[3]);
                Assert.Contains("lab_ClubName: Sharks", shows[3]);
                // The president audits the applications: none yet.
                Assert.Contains("panel " + Lobby.Info + "UI_FactionAudit\n", shows[4]);
                // An empty application list still reads as page 1 of 1.
                Assert.Contains("lab_page: 1/1", shows[4]);
            }
        }

        [Fact]
        public void TheRedPacketFishLeadsToTheClubsWhereThePlayerSearchesAndJoinsOneAtOnce()
        {
            Server server;
            User user;
            PlayerRun run = RoomTests.Run(out server, out user);
            using (server)
            {
                RoomApi.Rooms(server).m_rnd = new RoomTests.Sure();
                // Clubs are written straight into the server. Each needs its president in
                // m_listMembers and the club id on the user, so both sides of the membership
                // agree.
                User president = Lobby.NewUser(server);
                president.m_club = new SocialApi.Club { m_iId = 1001, m_szName = "Whales" };
                president.m_club.m_listMembers.Add(president.m_iUserId);
                president.m_iClubId = 1001;
                // Joining needs no audit.
                president.m_club.m_faction.m_iJoinWay = 3;
                // A second club gives the list two rows, so the search for 'Wha' can be seen to
                // filter one out.
                User another = Lobby.NewUser(server);
                another.m_club = new SocialApi.Club { m_iId = 1002, m_szName = "Sharks" };
                another.m_club.m_listMembers.Add(another.m_iUserId);
                another.m_iClubId = 1002;
                string output = PlayTests.RunLevelAtSeat(run, server, user, ToTheList("show",
                    "type " + List + "searchInput Wha", "click " + List + "btn_search", "wait 2", "show", "click " + List + "btn_apply", "wait 3", "show"), 0);
                // shows[1] is the list after the fish, shows[2] the search result and shows[3] the
                // club screen after applying.
                string[] shows = Lobby.Shows(output);
                // The list shows the clubs, its first row chosen with its president's name.
                Assert.Contains("lab_name: Whales", shows[1]);
                Assert.Contains("lab_name: Sharks", shows[1]);
                Assert.Contains("lab_AdminName: " + president.m_szNickName, shows[1]);
                // The search by name finds one.
                Assert.Contains("lab_name: Whales", shows[2]);
                Assert.DoesNotContain("lab_name: Sharks", shows[2]);
                // With m_iJoinWay 3 the application joins at once, so the club id is set on the
                // server without any audit step.
                Assert.Equal(1001, user.m_iClubId);
                Assert.Contains("lab_ClubName: Whales", shows[3]);
                // Whales(2/20) reads as the name, then 2 members (the president and the player)
                // out of 20.
                Assert.Contains("lab_MemberCount: Whales(2/20)", shows[3]);
            }
        }
    
        [Fact]
        public void ThePresidentInvitesASecondPlayerPromotesDemotesAndKicksThemAndSetsTheNotice()
        {
            Server server;
            User user;
            PlayerRun run = RoomTests.Run(out server, out user);
            using (server)
            {
                RoomApi.Rooms(server).m_rnd = new RoomTests.Sure();
                User other = Lobby.NewUser(server);
                // Manage_0001 is the second row of the management table. The same button is
                // clicked twice, each time confirmed: the first click makes the member Vice
                // (shows[2]), the second takes it back (shows[3]).
                string adjust = "click " + Members + "panel_Manage/scrollR_Manage/table_Manage/Manage_0001/btn_adjust";
                string[] script = ToTheList(CreateClub("Sharks").Concat(new[] {
                    "click " + Club + "btn_Invite", "type " + Club + "panel_Invite/IDInput " + other.m_iUserId, "click " + Club + "panel_Invite/btn_InviteOK", "wait 30",
                    "click " + Club + "btn_member", "wait 3", "show", "click " + Members + "btn_manage", "wait 1",
                    adjust, "wait 1", "click " + Lobby.AlertOk, "wait 2", "show",
                    adjust, "wait 1", "click " + Lobby.AlertOk, "wait 2", "show",
                    "click " + Members + "panel_Manage/scrollR_Manage/table_Manage/Manage_0001/tog_choose", "click " + Members + "panel_Manage/btn_remove", "wait 1", "click " + Lobby.AlertOk, "wait 2", "show",
                    "click " + Members + "btn_revise", "type " + Members + "panel_Resive/noticeInput Welcome to the Sharks", "click " + Members + "panel_Resive/btn_XYOK", "wait 2", "show" }).ToArray());
                // The president's script runs on a pool thread because its output is only read
                // once the run is over. Its 30-second wait after the invitation is the window in
                // which the second player must accept.
                System.Threading.Tasks.Task<string> president = System.Threading.Tasks.Task.Run(() => PlayTests.RunLevelAtSeat(run, server, user, script, 0));
                // The invited player accepts the invitation in the mail.
                while (!president.IsCompleted && other.m_listMails.Count == 0)
                {
                    System.Threading.Thread.Sleep(200);
                }
                // The second program starts in BY_TempLogin, and Lobby.Script logs it in as other
                // before the mail clicks.
                PlayerRun second = new PlayerRun().Args("--scene", "BY_TempLogin");
                second.Run(Lobby.Script(other, "click " + Lobby.Top + "UI_Lb_Top/btn_Message", "wait 1", "click " + Mail + "btn_2", "wait 1",
                    "click " + Mail + "listView/table/spr_Clone(Clone)/btn_agree", "wait 1"));
                // Result blocks until the president's script has finished. shows[1] is the member
                // list, shows[2] and shows[3] the two adjustments, shows[4] the kick and shows[5]
                // the notice.
                string[] shows = Lobby.Shows(president.Result);
                Assert.Contains("lab_name: " + other.m_szNickName, shows[1]);
                Assert.Contains("lab_MemberCount: Sharks(2/20)", shows[1]);
                Assert.Contains("lab_position: Vice", shows[2]);
                Assert.DoesNotContain("lab_position: Vice", shows[3]);
                Assert.Empty(user.m_club.m_faction.m_listVices);
                // tog_choose marks the row and btn_remove, once confirmed, kicks the member: the
                // row is gone and the server clears their club id to 0.
                Assert.DoesNotContain("lab_name: " + other.m_szNickName, shows[4]);
                Assert.Equal(0, other.m_iClubId);
                // The president sets the notice.
                Assert.Contains("lab_Notice: Welcome to the Sharks", shows[5]);
                Assert.Equal("Welcome to the Sharks", user.m_club.m_faction.m_szNotice);
            }
        }
    
        [Fact]
        public void MembersSeeTheRanksDrawARedPacketAndChatAndThePresidentHandsTheClubOn()
        {
            Server server;
            User user;
            PlayerRun run = RoomTests.Run(out server, out user);
            using (server)
            {
                RoomApi.Rooms(server).m_rnd = new RoomTests.Sure();
                // The second player: a guest of this device, who leads a club of yesterday; the player
                // a member who may draw one of its red packets.
                PlayerRun second = new PlayerRun().DevConfig("useGuest=true");
                // Its first game of the day ends with the guest's login prompt, shown once a day.
                second.Run("wait 7", "click " + Lobby.Info + "UI_Login/stretch/login/youkeBtn", "wait 5", "click " + Lobby.Bottom + "UI_Lb_Bottom/root_LB/btn_GoPlay", "wait 8",
                    "click HappyUI_li/Camera/TopRightAnchor/BY_OperationPanel/btn_Pause", "wait 0.5", "click " + Lobby.Info + "UI_GamePause/btn_Leave", "wait 0.5", "click " + Lobby.AlertOk, "wait 5", "quit");
                // The guest run left one more user on the server; Find takes the one that is not
                // the test's player and makes it the president.
                User president = server.m_users.All().Find(u => u != user);
                president.m_iLevel = 2;
                president.m_club = new SocialApi.Club { m_iId = 1001, m_szName = "Whales" };
                president.m_club.m_listMembers.AddRange(new[] { president.m_iUserId, user.m_iUserId });
                // Membership is set on both users and in the club's member list, so the player
                // counts as a member when the fish leads to the club.
                president.m_iClubId = user.m_iClubId = 1001;
                // Two packets of 6000 each; a draw takes one of them, which is the single 6000
                // checked below.
                president.m_club.m_faction.m_listPackets.AddRange(new[] { 6000, 6000 });
                president.m_club.m_faction.m_listFire.Add(user.m_iUserId);
                const string Packets = Lobby.Info + "UI_FactionRedPacket/";
                const string Chat = Lobby.Info + "UI_FactionChat/";
                // shows[1] is the club screen, shows[2] the rank, shows[3] the result of drawing,
                // shows[4] the packet ranking and shows[5] the chat.
                string output = PlayTests.RunLevelAtSeat(run, server, user, ToTheList("show", "click " + Club + "btn_rank", "wait 2", "show", "click " + Lobby.Info + "UI_FactionRank/btn_close", "wait 1",
                    "click " + Club + "btn_getwelfare", "wait 1", "click " + Packets + "btn_award", "wait 0.5", "show", "click " + Packets + "btn_rank", "wait 2", "show",
                    "click " + Club + "btn_chat", "wait 1", "type " + Chat + "chat_Input Hello Whales", "click " + Chat + "send_btn", "wait 2", "show"), 0);
                string[] shows = Lobby.Shows(output);
                // The pop-up leads the member to the club's screen.
                Assert.Contains("lab_ClubName: Whales", shows[1]);
                Assert.Contains("lab_MemberCount: Whales(2/20)", shows[1]);
                Assert.Contains("lab_name: Whales", shows[2]);
                Assert.Contains("lab_MyRank: Our club's rank: 1", shows[2]);
                // The test reads the local clock so it holds at any hour: before 06:00 the draw is
                // refused with a message, and later exactly one draw is recorded.
                if (DateTime.Now.Hour < 6)
                {
                    // Red packets are drawn from 06:00 on.
                    Assert.Contains("Red packets can be drawn from 06:00 to 24:00.", shows[3]);
                }
                else
                {
                    // m_listDrawn pairs a drawer's user id with the amount; Assert.Single also
                    // shows that the second packet is left undrawn.
                    Assert.Equal(new KeyValuePair<int, int>(user.m_iUserId, 6000), Assert.Single(president.m_club.m_faction.m_listDrawn));
                    Assert.Contains("panel " + Lobby.Info + "UI_ShowAwardUI03", shows[3]);
                }
                Assert.Contains("panel " + Lobby.Info + "UI_FactionRankGS", shows[4]);
                Assert.Contains("lab_name: " + president.m_szNickName, shows[4]);
                Assert.Contains("lab_Name: " + user.m_szNickName, shows[5]);
                // The chat line is kept on the server's faction, which lets the president's run
                // below find it.
                Assert.Equal("Hello Whales", Assert.Single(president.m_club.m_faction.m_listChat).content);

                // The president, through a red-packet fish of their own, finds the line in the club chat.
                string other = PlayTests.RunLevelAtSeat(second, server, president, new[] { "wait 7", "click " + Lobby.Info + "UI_Login/stretch/login/youkeBtn", "wait 5",
                    "click " + Lobby.Bottom + "UI_Lb_Bottom/root_LB/btn_GoPlay", "wait 8",
                    "touch 480 400 8", "wait 1", "click " + Fish + "go_btn", "wait 12", "click " + Club + "btn_chat", "wait 2",
                    // ... and answers with a plain slash, which is no emoticon.
                    "type " + Chat + "chat_Input Hello 1/2", "click " + Chat + "send_btn", "wait 2", "show", "click " + Chat + "close_btn", "wait 1",
                    // ... then makes the member vice and leaves: the vice leads the club.
                    "click " + Club + "btn_member", "wait 3", "click " + Members + "btn_manage", "wait 1",
                    "click " + Members + "panel_Manage/scrollR_Manage/table_Manage/Manage_0001/btn_adjust", "wait 1", "click " + Lobby.AlertOk, "wait 2",
                    "click " + Members + "btn_exit", "wait 1", "click " + Lobby.AlertOk, "wait 2", "show", "quit" }, 0);
                Assert.Contains("lab_Name: " + user.m_szNickName + " " + user.m_iUserId, Lobby.Shows(other)[1]);
                // "Hello 1/2" comes back as three labels, "Hello 1", "/" and "2", so the slash
                // stays as plain text in its own label.
                Assert.Contains("lab_Name: " + president.m_szNickName + " " + president.m_iUserId + "\n  lab_0: Hello 1\n  lab_1: /\n  lab_2: 2\n", Lobby.Shows(other)[1]);
                // After the president leaves, the member, now vice, keeps the club; the
                // president's club and club id are cleared, and shows[2] has no faction panel
                // open.
                Assert.Equal("Whales", user.m_club.m_szName);
                Assert.Null(president.m_club);
                Assert.Equal(0, president.m_iClubId);
                Assert.DoesNotContain("UI_Faction", Lobby.Shows(other)[2]);
            }
        }
    
        [Fact]
        public void ASecondPlayerAppliesAndThePresidentLetsThemInAndChangesTheSettings()
        {
            Server server;
            User user;
            PlayerRun run = RoomTests.Run(out server, out user);
            using (server)
            {
                RoomApi.Rooms(server).m_rnd = new RoomTests.Sure();
                // The player leads a club of yesterday whose members are let in by audit.
                user.m_club = new SocialApi.Club { m_iId = 1001, m_szName = "Sharks" };
                user.m_club.m_listMembers.Add(user.m_iUserId);
                user.m_iClubId = 1001;
                const string Audit = Lobby.Info + "UI_FactionAudit/";
                // A guest catches a red-packet fish and applies to the club the list offers.
                PlayerRun second = new PlayerRun().DevConfig("useGuest=true");
                // This first guest run only logs in and quits, so that the guest's user exists on
                // the server and can be found next.
                second.Run("wait 7", "click " + Lobby.Info + "UI_Login/stretch/login/youkeBtn", "wait 3", "quit");
                User other = server.m_users.All().Find(u => u != user);
                string applied = PlayTests.RunLevelAtSeat(second, server, other, new[] { "wait 7", "click " + Lobby.Info + "UI_Login/stretch/login/youkeBtn", "wait 5",
                    "click " + Lobby.Bottom + "UI_Lb_Bottom/root_LB/btn_GoPlay", "wait 8", "touch 480 400 8", "wait 1", "click " + Fish + "go_btn", "wait 12",
                    "click " + List + "btn_apply", "wait 2", "show", "quit" }, 0);
                // The application is only pending: it sits in m_listApplies until the president
                // answers.
                Assert.Contains("lab_HaveApply: Applied", applied);
                Assert.Equal(new[] { other.m_iUserId }, user.m_club.m_faction.m_listApplies);

                // ApplyItem_0000 is the first application row. btn_2 switches to the settings tab,
                // where tog_isAdjust is toggled and saved.
                string output = PlayTests.RunLevelAtSeat(run, server, user, ToTheList("click " + Club + "btn_audit", "wait 2", "show",
                    "click " + Audit + "panel_Adjust/listView/table/ApplyItem_0000/btn_agree", "wait 2", "show",
                    "click " + Audit + "btn_2", "wait 1", "click " + Audit + "panel_Setting/tog_isAdjust", "click " + Audit + "panel_Setting/btn_save", "wait 0.5", "show"), 0);
                string[] shows = Lobby.Shows(output);
                Assert.Contains("lab_name: " + other.m_szNickName, shows[1]);
                Assert.Equal(1001, other.m_iClubId);
                // Agreeing moves the guest from m_listApplies into the club: the applies are
                // empty, the club id is 1001 and the count is 2/20.
                Assert.Empty(user.m_club.m_faction.m_listApplies);
                Assert.Contains("lab_MemberCount: Sharks(2/20)", shows[2]);
                // The settings: anyone joins without audit.
                Assert.Contains("Settings saved.", shows[3]);
                // Toggling tog_isAdjust saves m_iJoinWay 3, the same value the search test sets
                // for joining without audit.
                Assert.Equal(3, user.m_club.m_faction.m_iJoinWay);
            }
        }
    }
}
