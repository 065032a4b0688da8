using System;
using System.IO;
using System.Linq;
using GameServer;
using Happy_BuYu.Lobby;
using PokerCommon.Model.Msg;
using PokerUtil;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The social jobs from the lobby: the rankings (32) and what the friend ranking leads to,
    /// friend requests (33), mail (36) and club invitations (35); and the rules the server keeps
    /// for gifts, friend requests, mail awards and clubs.
    /// </summary>
    public class SocialTests
    {
        const string Rank = "MyRoot/UI_Root/Camera_UI_Bg/CenterAnchor/UI_RankingPanel/rank_panel/";
        const string FriendTab = "click " + Rank + "btn_friend_rank_un";
        const string Search = Lobby.Info + "UI_Friend_SceondInfoUI/";
        const string Request = Lobby.Info + "UI_Friend_ThirdInfoUI/";
        const string Mail = Lobby.Info + "UI_MGMessage/";
        const string MailRow = Mail + "listView/table/spr_Clone(Clone)";
        const string OpenMail = "click " + Lobby.Top + "UI_Lb_Top/btn_Message";
        const string Login = Lobby.Info + "UI_Login/stretch/login/";

        /// <summary> The gold the lobby's top bar shows. </summary>
        static int Gold(string show)
        {
            int at = show.IndexOf("lab_Gold: ") + "lab_Gold: ".Length;
            return int.Parse(show.Substring(at, show.IndexOf('\n', at) - at));
        }

        static void MakeFriends(User a, User b)
        {
            a.m_listFriendIds.Add(b.m_iUserId);
            b.m_listFriendIds.Add(a.m_iUserId);
        }

        static SocialApi.Club NewClub(User president, int iId, string name)
        {
            president.m_club = new SocialApi.Club { m_iId = iId, m_szName = name };
            president.m_club.m_listMembers.Add(president.m_iUserId);
            president.m_iClubId = iId;
            return president.m_club;
        }

        [Fact]
        public void FriendRankingListsTheFriendsAndAGiftGivesOneOfThemGold()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                User friend = Lobby.NewUser(server);
                Lobby.NewUser(server);
                MakeFriends(user, friend);
                friend.m_iMoney = 2500;
                string give = "click " + Rank + "rankUI/rankPanel/table/Item_clone(Clone)/btnGive";
                string output = run.Run(Lobby.Script(user, FriendTab, "wait 1", "show", give, "wait 1", "show", give, "wait 0.5", "show"));
                string[] shows = Lobby.Shows(output);
                // Only the friend is listed, with the invite row after it.
                Assert.Contains("name_lab: " + friend.m_szNickName + "\n  mo_lab: 2500\n", shows[1]);
                Assert.Equal(1, shows[1].Split("name_lab: ").Length - 1);
                Assert.Contains("item_add_lab: Invite friends", shows[1]);

                Assert.Contains("lab_tips: Gift sent! Your friend received the gold.", shows[2]);
                Assert.Equal(2500 + SocialApi.GIFT_GOLD, friend.m_iMoney);
                Assert.Equal(user.m_iUserId, Assert.Single(friend.m_listGifts).m_iSendId);
                // A second gift the same day is stopped before it is sent.
                Assert.Contains("messageContent: You have already sent a gift to this friend today.", shows[3]);
                Assert.Equal(2500 + SocialApi.GIFT_GOLD, friend.m_iMoney);
            }
        }

        [Fact]
        public void FriendRequestFromTheRankingsInviteRowReachesThePlayerSearchedFor()
        {
            PlayerRun run = new PlayerRun().Obnenix();
            using (Server server = new Server())
            {
                server.Start(run.AssetsDir);
                // The Obnenix stand-in's player (pid 8, open id 10001) and two others.
                User user = server.m_users.Login(8, "10001", 0);
                User other = Lobby.NewUser(server);
                User third = Lobby.NewUser(server);
                string output = run.Run("wait 7", "click " + Login + "obnenixBtn", "wait 1", "click " + Lobby.AlertOk, "wait 3",
                    FriendTab, "wait 1", "click " + Rank + "rankUI/rankPanel/table/item_clone_add", "wait 1", "show",
                    "type " + Search + "searchname " + other.m_iUserId, "click " + Search + "btn_search", "wait 1", "show",
                    "type " + Request + "yanzhenginput Hello there", "click " + Request + "btn_add", "wait 1", "show", "quit");
                string[] shows = Lobby.Shows(output);
                Assert.Contains("name_lab: " + other.m_szNickName + "\n", shows[1]);
                Assert.Contains("name_lab: " + third.m_szNickName + "\n", shows[1]);
                Assert.Contains("lab_name: Send a friend request to [ffff00]Guest10...[ffffff]?", shows[2]);
                Assert.Contains("lab_tips: Friend request sent.", shows[3]);
                Assert.DoesNotContain("UI_Friend_ThirdInfoUI", shows[3]);
                SocialApi.FriendApply apply = Assert.Single(other.m_listFriendApplies);
                Assert.Equal(user.m_iUserId, apply.m_iUserId);
                Assert.Equal("Hello there", apply.m_szNote);
                Assert.Empty(third.m_listFriendApplies);
            }
        }

        [Fact]
        public void MailAwardIsClaimedOnceAndTheGiftTabShowsTheGiftsReceived()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                User friend = Lobby.NewUser(server);
                user.m_listMails.Add(new SocialApi.Mail { m_szName = "Compensation", m_szInfo = "Sorry for the downtime", m_iAwardId = 0, m_iAwardNum = 300 });
                SocialApi.Gift gift = new SocialApi.Gift { m_iSendId = friend.m_iUserId, m_szSendName = friend.m_szNickName, m_szReceiveName = user.m_szNickName, m_iCount = 500, m_dtTime = DateTime.Now };
                user.m_listGifts.Add(gift);
                string output = run.Run(Lobby.Script(user, "show", OpenMail, "wait 1", "click " + Mail + "btn_2", "wait 1", "show",
                    "click " + MailRow, "wait 1", "show", "click " + Mail + "btn_3", "wait 1", "show",
                    "click " + Mail + "btn_close", "wait 1", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("lab_MessageCount: 1", shows[1]);
                Assert.Contains("name_lab: Compensation\n  info_lab: Sorry for the downtime\n  lab_count: 300\n", shows[2]);
                Assert.DoesNotContain("TopAnchor/UI_Lb_Top\n", shows[2]);

                Assert.Contains("lab_alert: You have no mail.", shows[3]);
                Assert.Empty(user.m_listMails);
                Assert.Contains("name_lab: " + friend.m_szNickName + "\n  info_lab: Sent you Gold x500\n", shows[4]);
                // Closed, the lobby is back with the award counted and no mail waiting.
                Assert.Equal(Gold(shows[1]) + 300, Gold(shows[5]));
                Assert.DoesNotContain("lab_MessageCount", shows[5]);
                Assert.DoesNotContain("UI_MGMessage", shows[5]);
            }
        }

        [Fact]
        public void ClubInvitationsInTheMailAreRefusedOrAcceptedToJoinTheClub()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                SocialApi.Club sharks = NewClub(Lobby.NewUser(server), 7, "Sharks");
                SocialApi.Club whales = NewClub(Lobby.NewUser(server), 8, "Whales");
                user.m_listMails.Add(SocialApi.Mail.ClubInvite(sharks, server.m_users.All().Find(u => u.m_club == sharks), "Join the Sharks"));
                user.m_listMails.Add(SocialApi.Mail.ClubInvite(whales, server.m_users.All().Find(u => u.m_club == whales), "Join the Whales"));
                string output = run.Run(Lobby.Script(user, OpenMail, "wait 1", "click " + Mail + "btn_2", "wait 1", "show",
                    "click " + MailRow + "/btn_refuse", "wait 1", "show", "click " + MailRow + "/btn_agree", "wait 1", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("info_lab: Join the Sharks\n", shows[1]);
                Assert.Contains("info_lab: Join the Whales\n", shows[1]);
                Assert.Contains("lab_tips: You declined the invitation of Sharks.", shows[2]);
                Assert.DoesNotContain("Join the Sharks", shows[2]);
                Assert.Contains("lab_tips: You joined the club Whales.", shows[3]);
                Assert.Contains("lab_alert: You have no mail.", shows[3]);
                Assert.Equal(8, user.m_iClubId);
                Assert.Contains(user.m_iUserId, whales.m_listMembers);
                Assert.DoesNotContain(user.m_iUserId, sharks.m_listMembers);
                Assert.Empty(user.m_listMails);
            }
        }

    }
}
