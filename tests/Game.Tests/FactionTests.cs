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
        const string Fish = Lobby.Info + "UI_FirstKillRedPacketFish/";
        const string List = Lobby.Info + "UI_FactionList/";
        const string Create = Lobby.Info + "UI_CreatFaction/";
        const string Club = Lobby.Info + "UI_Faction/";

        [Fact]
        public void TheRedPacketFishLeadsToTheClubListWhereThePlayerCreatesAClub()
        {
            Server server;
            User user;
            PlayerRun run = RoomTests.Run(out server, out user);
            using (server)
            {
                RoomApi.Rooms(server).m_rnd = new RoomTests.Sure();
                // The level starts as the player sits: the red-packet fish swims in behind the first fish.
                string output = PlayTests.RunLevelAtSeat(run, server, user, PlayTests.InRoom("touch 480 400 8", "wait 1", "show",
                    "click " + Fish + "go_btn", "wait 12", "show",
                    "type " + List + "searchInput Sharks", "click " + List + "btn_search", "wait 1",
                    "click " + List + "btn_creat", "wait 1", "type " + Create + "nameInput Sharks", "click " + Create + "btn_creat", "wait 2", "show",
                    "click " + Club + "btn_audit", "wait 2", "show"), 0);
                string[] shows = Lobby.Shows(output);
                Assert.Contains("panel " + Fish.TrimEnd('/') + "\n", shows[1]);
                Assert.Contains("panel " + List.TrimEnd('/') + "\n", shows[2]);
                SocialApi.Club club = user.m_club;
                Assert.Equal("Sharks", club.m_szName);
                Assert.Contains("panel " + Club.TrimEnd('/') + "\n", shows[3]);
                Assert.Contains("lab_ClubName: Sharks", shows[3]);
                // The president audits the applications: none yet.
                Assert.Contains("panel " + Lobby.Info + "UI_FactionAudit\n", shows[4]);
                Assert.Contains("lab_page: 1/1", shows[4]);
            }
        }

        [Fact]
        public void TheRedPacketFishLeadsToAClubThatThePlayerJoinsAtOnce()
        {
            Server server;
            User user;
            PlayerRun run = RoomTests.Run(out server, out user);
            using (server)
            {
                RoomApi.Rooms(server).m_rnd = new RoomTests.Sure();
                User president = Lobby.NewUser(server);
                president.m_club = new SocialApi.Club { m_iId = 1001, m_szName = "Whales" };
                president.m_club.m_listMembers.Add(president.m_iUserId);
                president.m_iClubId = 1001;
                // Joining needs no audit.
                president.m_club.m_faction.m_iJoinWay = 3;
                string output = PlayTests.RunLevelAtSeat(run, server, user, PlayTests.InRoom("touch 480 400 8", "wait 1",
                    "click " + Fish + "go_btn", "wait 12", "show", "click " + List + "btn_apply", "wait 3", "show"), 0);
                string[] shows = Lobby.Shows(output);
                // The list shows the club, its first row chosen with the president's name.
                Assert.Contains("lab_name: Whales", shows[1]);
                Assert.Contains("lab_AdminName: " + president.m_szNickName, shows[1]);
                Assert.Equal(1001, user.m_iClubId);
                Assert.Contains("lab_ClubName: Whales", shows[2]);
                Assert.Contains("lab_MemberCount: Whales(2/20)", shows[2]);
            }
        }
    }
}
