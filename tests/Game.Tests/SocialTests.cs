/*
 * Drives the lobby client through text scripts against an in-process server and checks both the
 * printed UI dumps and the server's user objects for rankings, gifts, LINE invites, friend
 * requests, mail awards, club invitations, and chat and broadcast. Each test builds a server and a
 * player run, seeds users straight into server state, then runs a script of clicks, typing, waits
 * and "show" commands. The output is cut into one piece per "show". The tests read the first dump
 * at index 1, because the piece before it holds whatever was printed before any "show". The path
 * constants below are joined with "click " or "type " to form script commands.
 */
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
        /// <summary>
        /// UI path prefix of the ranking panel, shared by the friend tab, the give/invite button
        /// and the invite row.
        /// </summary>
        const string Rank = "MyRoot/UI_Root/Camera_UI_Bg/CenterAnchor/UI_RankingPanel/rank_panel/";
        /// <summary>
        /// A full script command, unlike the bare paths around it, so it can be passed to a script
        /// directly.
        /// </summary>
        const string FriendTab = "click " + Rank + "btn_friend_rank_un";
        const string Search = Lobby.Info + "UI_Friend_SceondInfoUI/";
        const string Request = Lobby.Info + "UI_Friend_ThirdInfoUI/";
        const string Mail = Lobby.Info + "UI_MGMessage/";
        /// <summary>
        /// Addresses the first cloned mail row only, so repeated clicks always hit whatever row is
        /// currently on top.
        /// </summary>
        const string MailRow = Mail + "listView/table/spr_Clone(Clone)";
        const string OpenMail = "click " + Lobby.Top + "UI_Lb_Top/btn_Message";
        const string Login = Lobby.Info + "UI_Login/stretch/login/";

        /// <summary> The gold the lobby's top bar shows. </summary>
        static int Gold(string show)
        {
            // Requires the dump to contain "lab_Gold: " followed by a newline; the digits between
            // the two are parsed.
            int at = show.IndexOf("lab_Gold: ") + "lab_Gold: ".Length;
            return int.Parse(show.Substring(at, show.IndexOf('\n', at) - at));
        }

        static void MakeFriends(User a, User b)
        {
            // Both sides are added so each user sees the other in the friend ranking, whichever
            // one logs in.
            a.m_listFriendIds.Add(b.m_iUserId);
            b.m_listFriendIds.Add(a.m_iUserId);
        }

        static SocialApi.Club NewClub(User president, int iId, string name)
        {
            // The president is the club's first member and carries its id, so a later search on
            // m_club finds the president by reference.
            president.m_club = new SocialApi.Club { m_iId = iId, m_szName = name };
            president.m_club.m_listMembers.Add(president.m_iUserId);
            president.m_iClubId = iId;
            return president.m_club;
        }

        [Fact]
        public void WorldRankingShowsTheTopTenOfTwelvePlayers()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User[] users = Enumerable.Range(1, 12).Select(i => Lobby.NewUser(server)).ToArray();
                for (int i = 0; i < 12; i++)
                {
                    // Gold runs from 20000 for users[0] down by 1000 per index to 9000 for
                    // users[11], so users[9] at 11000 is rank 10.
                    users[i].m_iMoney = 20000 - 1000 * i;
                }
                // The script logs in as users[11], the poorest, so the viewer is not in the top
                // ten and adds no name of its own.
                string show = Lobby.Shows(run.Run(Lobby.Script(users[11], "wait 1", "show")))[1];
                // The top first, down to rank 10; ranks 11 and 12 are the next page's.
                Assert.Contains("rankPanel\n  name_lab: " + users[0].m_szNickName + "\n  mo_lab: 2万\n", show);
                Assert.Contains("rank_lab: 10\n  name_lab: " + users[9].m_szNickName + "\n", show);
                Assert.DoesNotContain(users[10].m_szNickName, show);
                Assert.DoesNotContain(users[11].m_szNickName, show);
            }
        }

        [Fact]
        public void FriendRankingListsTheFriendsAndAGiftGivesOneOfThemGold()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                // The third user is never made a friend, so counting exactly one name_lab proves
                // non-friends are left out.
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
                // Splitting on the label yields one more piece than there are occurrences, so
                // pieces minus one is the row count.
                Assert.Equal(1, shows[1].Split("name_lab: ").Length - 1);
                Assert.Contains("item_add_lab: Invite friends", shows[1]);

                Assert.Contains("lab_tips: Gift sent! Your friend received the gold.", shows[2]);
                // The gold is added straight to the friend's account and a gift record naming the
                // sender is kept on the receiver.
                Assert.Equal(2500 + SocialApi.GIFT_GOLD, friend.m_iMoney);
                Assert.Equal(user.m_iUserId, Assert.Single(friend.m_listGifts).m_iSendId);
                // A second gift the same day is stopped before it is sent.
                Assert.Contains("messageContent: You have already sent a gift to this friend today.", shows[3]);
                Assert.Equal(2500 + SocialApi.GIFT_GOLD, friend.m_iMoney);
            }
        }

        [Fact]
        public void FriendWhoHasNotPlayedIsInvitedOnLineFromTheFriendRanking()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                // A LINE friend with no game level yet.
                User friend = server.m_users.Add(30001, "Ufriend", false);
                friend.m_iLevel = 0;
                MakeFriends(user, friend);
                string invite = "click " + Rank + "rankUI/rankPanel/table/Item_clone(Clone)/btnGive";
                // The invite first asks for confirmation; pressing OK sends the LINE message,
                // which is printed to the output.
                string output = run.Run(Lobby.Script(user, FriendTab, "wait 1", invite, "wait 0.5", "show", "click " + Lobby.AlertOk, "wait 1", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("messageContent: Tell your friend on LINE?", shows[1]);
                Assert.Contains("LineSdk SendMessage to=Ufriend,text=Come and play the fishing game with me!", output);
                Assert.Contains("lab_tips: Invitation sent!", shows[2]);
                // Once invited, the row no longer offers the button, and the open id is recorded
                // in the inviter's m_dicInvited.
                Assert.DoesNotContain("btnGive", shows[2]);
                Assert.True(user.m_dicInvited.ContainsKey("Ufriend"));
            }
        }

        [Fact]
        public void FriendRequestFromTheRankingsInviteRowReachesThePlayerSearchedFor()
        {
            // This test starts its own server from the run's assets and logs in through the
            // Obnenix button instead of Lobby.Script.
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
                    "type " + Search + "searchname Bob", "click " + Search + "btn_search", "wait 1", "show", "click " + Lobby.AlertOk,
                    "type " + Search + "searchname " + other.m_iUserId, "click " + Search + "btn_search", "wait 1", "show",
                    "type " + Request + "yanzhenginput Hello there", "click " + Request + "btn_add", "wait 1", "show", "quit");
                string[] shows = Lobby.Shows(output);
                Assert.Contains("name_lab: " + other.m_szNickName + "\n", shows[1]);
                Assert.Contains("name_lab: " + third.m_szNickName + "\n", shows[1]);
                // A name is not a player ID: asked again, nothing is sent.
                Assert.Contains("messageContent: Please enter a player ID.", shows[2]);
                Assert.DoesNotContain("UI_Friend_ThirdInfoUI", shows[2]);
                // After a numeric ID search, the request dialog shows the target's name cut short
                // with "...".
                Assert.Contains("lab_name: Send a friend request to [ffff00]Guest10...[ffffff]?", shows[3]);
                Assert.Contains("lab_tips: Friend request sent.", shows[4]);
                Assert.DoesNotContain("UI_Friend_ThirdInfoUI", shows[4]);
                // Only the searched-for player gets the request; it carries the sender's id and
                // the typed note.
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
                // A mail with award id 0 and count 300 grants 300 gold when claimed, as the
                // before/after gold comparison checks.
                user.m_listMails.Add(new SocialApi.Mail { m_szName = "Compensation", m_szInfo = "Sorry for the downtime", m_iAwardId = 0, m_iAwardNum = 300 });
                SocialApi.Gift gift = new SocialApi.Gift { m_iSendId = friend.m_iUserId, m_szSendName = friend.m_szNickName, m_szReceiveName = user.m_szNickName, m_iCount = 500, m_dtTime = DateTime.Now };
                user.m_listGifts.Add(gift);
                // btn_2 shows the mail tab, clicking the row claims it, btn_3 shows the gift tab,
                // and btn_close returns to the lobby.
                string output = run.Run(Lobby.Script(user, "show", OpenMail, "wait 1", "click " + Mail + "btn_2", "wait 1", "show",
                    "click " + MailRow, "wait 1", "show", "click " + Mail + "btn_3", "wait 1", "show",
                    "click " + Mail + "btn_close", "wait 1", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("lab_MessageCount: 1", shows[1]);
                Assert.Contains("name_lab: Compensation\n  info_lab: Sorry for the downtime\n  lab_count: 300\n", shows[2]);
                // While the mail panel is open, the lobby's top bar is absent from the dump.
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
                // Each invitation is built from the club and its president, found by reference
                // through m_club.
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
                // Accepting sets the club id and adds the user to that club's member list; the
                // refused club is left unchanged.
                Assert.Equal(8, user.m_iClubId);
                Assert.Contains(user.m_iUserId, whales.m_listMembers);
                Assert.DoesNotContain(user.m_iUserId, sharks.m_listMembers);
                Assert.Empty(user.m_listMails);
            }
        }

        [Fact]
        public void ChatLineAndBroadcastFromTheMailPanelReachTheOtherPlayer()
        {
            Server server;
            PlayerRun runA = Lobby.Run(out server);
            // A second client opens at the BY_TempLogin scene and plays user b at the same time as
            // user a.
            PlayerRun runB = new PlayerRun().Args("--scene", "BY_TempLogin");
            using (server)
            {
                User a = Lobby.NewUser(server);
                User b = Lobby.NewUser(server);
                a.m_iIntegral = 20;
                // B waits 12 seconds before its first show, so A has chatted and broadcast before
                // B looks; Result then blocks until B quits.
                System.Threading.Tasks.Task<string> other = System.Threading.Tasks.Task.Run(() => runB.Run(Lobby.Script(b, "wait 12", "show", OpenMail, "wait 1", "show")));
                string output = runA.Run(Lobby.Script(a, OpenMail, "wait 3", "type " + Mail + "spr_Input/input_chat Hello all",
                    "click " + Mail + "spr_Input/send_chat_btn", "wait 1", "click " + Mail + "spr_Input/stick_btn",
                    "type " + Mail + "stickView/input_stick Big catch", "click " + Mail + "stickView/send_stick_btn", "wait 1", "show", "click " + Mail + "btn_close", "wait 1", "show"));
                string[] showsA = Lobby.Shows(output);
                string[] showsB = Lobby.Shows(other.Result);
                string lines = "name_lab: " + a.m_szNickName + "\n  info_lab: Hello all\n  name_lab: " + a.m_szNickName + "\n  info_lab: Big catch\n";
                Assert.Contains(lines, showsA[1]);
                // The broadcast's price is taken; it scrolls in both marquees.
                Assert.Equal(15, a.m_iIntegral);
                Assert.Contains("lab_Diamond: 15\n", showsA[2]);
                // The marquee joins name and text with a full-width colon, which must match
                // exactly.
                string marquee = "runningPackLlight_lab(Clone): " + a.m_szNickName + "：Big catch";
                Assert.Contains(marquee, showsA[2]);
                Assert.Contains(marquee, showsB[1]);
                // B opens the mail panel after both messages were sent, yet still sees both lines,
                // so the chat history is kept for later viewers.
                Assert.Contains(lines, showsB[2]);
            }
        }
    }
}
