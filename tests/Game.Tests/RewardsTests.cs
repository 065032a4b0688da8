/*
 * Drives the lobby through scripted clicks against a server started in each test, with a User
 * whose fields are set beforehand. Each test then checks both the text the UI printed and the
 * fields the server changed. Player and SeenToday build the two starting states: one user gets
 * every login pop-up, and the other has already read the notice and had the day's first login. In
 * these tests shows[1] is the scene of the first show command, shows[2] the second, and so on.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GameServer;
using Happy_BuYu.CustomActivity;
using Happy_BuYu.Lobby;
using PokerCommon.Model.Msg;
using PokerUtil;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rewards of the lobby: the login pop-ups (notice board, everyday login gift, jump notice,
    /// customized activities, relief), the tasks and the marquee, and the rules the server keeps
    /// for what they give.
    /// </summary>
    public class RewardsTests
    {
        /// <summary>
        /// Paths are built by plain concatenation, so each prefix ends in a slash and a node name
        /// is appended directly, as in Gift + "gain_btn".
        /// </summary>
        const string Gift = Lobby.Info + "UI_EverydayLoginGift/";
        /// <summary>
        /// A whole script command rather than a path: it clicks the award window's gain button, and
        /// the tests use it after a claim and before the next look.
        /// </summary>
        const string AwardOk = "click " + Lobby.Info + "UI_ShowAwardUI03/gain_btn";
        const string Notice = Lobby.Info + "UI_LoginNotice/";
        const string Activity = Lobby.Info + "UI_CustomizeActivity/";
        const string DayTask = Lobby.Info + "UI_DayTask/";
        /// <summary>
        /// The bottom menu sits under Lobby.Bottom, not under Lobby.Info like the pop-ups.
        /// </summary>
        const string Menu = Lobby.Bottom + "UI_Lb_Bottom/root_LB/";

        /// <summary> A user past the newbie's first entry (level 1, no experience), for whom the login pop-ups run. </summary>
        static User Player(Server server)
        {
            User user = Lobby.NewUser(server);
            // Any level above 1 leaves the newbie's first-entry state described above, and 2 is
            // the lowest such level.
            user.m_iLevel = 2;
            return user;
        }

        /// <summary> A player who has read the welcome notice and had today's first login already. </summary>
        static User SeenToday(Server server)
        {
            User user = Player(server);
            // Key 1 of m_dicNoticeShown marks the welcome notice as read, so the notice board does
            // not open at login.
            user.m_dicNoticeShown[1] = 1;
            // A last login at today's midnight counts as a login already made today, so the day's
            // gift panel does not open again; m_iLoginDay 1 goes with it.
            user.m_dtLastAuthen = DateTime.Now.Date;
            user.m_iLoginDay = 1;
            return user;
        }

        [Fact]
        public void LoginGiftGoesBackOnTheTopBarWhenClaimedAndAMilestonePaysOnce()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Player(server);
                // The notice is marked read so that the first scene is the gift panel rather than
                // the notice board.
                user.m_dicNoticeShown[1] = 1;
                // Logged in yesterday, two days in a row: today makes three, the first milestone.
                user.m_dtLastAuthen = DateTime.Now.Date.AddDays(-1);
                user.m_iContinousLoginDays = 2;
                // Look, claim the day's gift, look at the award, dismiss it, look at the top bar,
                // then click the first and second milestones and look after each; shows[1] to
                // shows[5] follow that order.
                string output = run.Run(Lobby.Script(user, "show", "click " + Gift + "gain_btn", "wait 1", "show", AwardOk, "wait 1", "show",
                    "click " + Gift + "spr_barBg/spr_continue_1", "wait 1", "show", "click " + Gift + "spr_barBg/spr_continue_2", "wait 1", "show"));
                string[] shows = Lobby.Shows(output);
                // The first milestone's 2000 gold is already in m_iMoney, so subtracting it gives
                // the gold held just after the day's gift; for instance, if the gift were 500
                // gold, 1000 shown before the claim would become 1500.
                int gold = user.m_iMoney - 2000;
                // The server gave the day's gift at the login; the top bar shows it once claimed.
                Assert.Contains("lab_Gold: 1000\n", shows[1]);
                Assert.Contains("lab_Diamond: 0\n", shows[1]);
                // The award window sums the gift's gold (gold less the 1000 shown before the
                // claim) and its diamonds, which make up all of m_iIntegral because the bar showed
                // 0 diamonds before.
                Assert.Contains("UI_ShowAwardUI03\n  lab_count: " + (gold - 1000 + user.m_iIntegral) + "\n", shows[2]);
                Assert.Contains("lab_Gold: " + gold + "\n", shows[3]);
                Assert.Contains("lab_Diamond: " + user.m_iIntegral + "\n", shows[3]);
                // Only milestone 1 is in the claimed list, and the top bar in shows[4] already
                // includes its gold.
                Assert.Equal(new byte[] { 1 }, user.m_listEverydayLoginCNum.ToArray());
                Assert.Contains("lab_Gold: " + user.m_iMoney + "\n", shows[4]);
                // A milestone not reached yet shows its goods.
                Assert.Contains("UI_Bag_SecondInfoUI\n  goods_name_lab: Diamonds\n", shows[5]);
            }
        }

        [Fact]
        public void LoginNoticePopsUpAndClosingItGoesOnToTheLoginGift()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Player(server);
                // There are only two looks: one with the notice open and one after closing it; no
                // gift is claimed.
                string output = run.Run(Lobby.Script(user, "show", "click " + Notice + "close_btn", "wait 1", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("lab_title: Welcome to the fishing lobby\n", shows[1]);
                // The doubled backslash makes the expected text hold a literal backslash and n, as
                // the label prints it, not a line break.
                Assert.Contains("lab_content: Claim your login gift every day.\\nDaily tasks and activities pay out gold and diamonds.\n", shows[1]);
                Assert.DoesNotContain("UI_LoginNotice", shows[2]);
                Assert.Contains("UI_EverydayLoginGift\n", shows[2]);
                // Closing the notice sets the same mark that SeenToday sets by hand.
                Assert.Equal(1, user.m_dicNoticeShown[1]);
            }
        }

        [Fact]
        public void LoginPopUpsRunInTurnUpToTheReliefAtTheEnd()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Player(server);
                // Zero gold leaves the user poor at the first login of the day, and the relief
                // step at the end of the chain acts on that.
                user.m_iMoney = 0;
                // Notice, gift, claim and close run without looks; after that, shows[1] is the
                // jump notice that follows the gift, shows[2] the activities that follow it, and
                // shows[3] the relief message.
                string output = run.Run(Lobby.Script(user, "click " + Notice + "close_btn", "wait 1", "click " + Gift + "gain_btn", "wait 1", AwardOk, "wait 1",
                    "click " + Gift + "btn_close", "wait 1.5", "show", "click " + Lobby.Info + "UI_ActivityAdvertisement/btn_Close", "wait 1.5", "show",
                    "click " + Activity + "btn_Close", "wait 1.5", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("CenterAnchor/UI_ActivityAdvertisement\n", shows[1]);
                Assert.Contains("lb_ActivityName: Login rewards\n", shows[2]);
                // Poor on the day's first login: the last step asks for relief.
                Assert.Contains("messageContent: You received 2000 gold in relief.", shows[3]);
                // One relief has been taken, leaving 2, and the top bar in the same scene already
                // includes its 2000 gold.
                Assert.Equal(2, user.m_iRemainReceiveTimes);
                Assert.Contains("lab_Gold: " + user.m_iMoney + "\n", shows[3]);
            }
        }

        [Fact]
        public void JumpNoticeOpensOnTheDaysNextLoginAndLeadsToTheActivities()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                // With the notice read and today's login already made, the chain starts at the
                // jump notice and no gift panel appears.
                User user = SeenToday(server);
                string output = run.Run(Lobby.Script(user, "show", "click " + Lobby.Info + "UI_ActivityAdvertisement/btn_Close", "wait 1.5", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("CenterAnchor/UI_ActivityAdvertisement\n", shows[1]);
                Assert.DoesNotContain("UI_EverydayLoginGift", shows[1]);
                Assert.DoesNotContain("UI_ActivityAdvertisement", shows[2]);
                // Closing the jump notice opens the activity panel, here on the cannon-growth
                // activity.
                Assert.Contains("lb_ActivityName: Cannon growth\n", shows[2]);
                // The server records the day on which the jump notice was shown.
                Assert.Equal(DateTime.Now.Date, user.m_dtJumpNoticeDay);
            }
        }

        [Fact]
        public void DayTaskFromTheMenuPaysOnce()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = SeenToday(server);
                // One consecutive login day puts the login task's progress at 1/1, which makes it
                // claimable.
                user.m_iContinousLoginDays = 1;
                // Money is captured after setup so that the claim's 300 can be checked as a
                // difference.
                int money = user.m_iMoney;
                string output = run.Run(Lobby.Script(user, "click " + Menu + "btn_Task", "wait 1", "show",
                    "click " + DayTask + "listView/table/spr_Clone(Clone)/btn_gain", "wait 1", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("lab_info: Log in today\n  lab_progress: 1/1\n  lab_count: 300\n  lab_gain_word: Claim\n", shows[1]);
                Assert.Contains("lab_info: Fire 200 shots\n  lab_progress: 0/200\n", shows[1]);
                Assert.Equal(money + 300, user.m_iMoney);
                Assert.Equal(new[] { 1 }, user.m_listDayTaskGain.ToArray());
                Assert.Contains("lab_Gold: " + user.m_iMoney + "\n", shows[2]);
                // After the claim, the login row's count is followed directly by the next row's
                // lab_info, so its Claim label is gone.
                Assert.Contains("lab_info: Log in today\n  lab_progress: 1/1\n  lab_count: 300\n  lab_info:", shows[2]);
            }
        }

        [Fact]
        public void ActivityItemFromTheMenuPaysOnce()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = SeenToday(server);
                int money = user.m_iMoney;
                string output = run.Run(Lobby.Script(user, "click " + Menu + "btn_Activity", "wait 1.5", "show",
                    "click " + Activity + "scroll_List_Vertical/table_Vertical/VerticalItem_01/btn_Get", "wait 1", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("lb_Progress: 1/1\n  lb_ProgressNote: Log in on 1 days\n  lb_Count: 500\n  lab_Get_libpub: Claim\n", shows[1]);
                Assert.Contains("UI_ShowAwardUI04\n  lb_Count: 500\n", shows[2]);
                // No row offers Claim any more once this one is claimed.
                Assert.DoesNotContain("lab_Get_libpub", shows[2]);
                Assert.Equal(money + 500, user.m_iMoney);
                // Activity 1's claimed list holds index 0, the item that paid the 500 gold.
                Assert.Equal(new[] { 0 }, user.m_dicActivityGain[1].ToArray());
                Assert.Contains("lab_Gold: " + user.m_iMoney + "\n", shows[2]);
            }
        }

        /// <summary>
        /// Tab and Row are prefixes completed with one digit, so Tab + "3" gives ActivityTab_03 and
        /// Row + "1" gives VerticalItem_01.
        /// </summary>
        const string Tab = Activity + "scroll_List_Tab/grid_Tab/ActivityTab_0";
        const string Row = Activity + "scroll_List_Vertical/table_Vertical/VerticalItem_0";

        [Fact]
        public void ActivityExchangesTakeTicketsAndTheCallCardIsClaimedOnce()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = SeenToday(server);
                // Twenty tickets of prop 51 fund the exchanges: 5 on tab 3, then 5 and 10 on tab
                // 4's first and second rows, which leaves 0.
                user.m_dicProps[51] = 20;
                int diamonds = user.m_iIntegral;
                // The second row on tab 4 is clicked twice, and only the first click may pay; the
                // last look is taken after switching back to tab 1.
                string output = run.Run(Lobby.Script(user, "click " + Menu + "btn_Activity", "wait 1.5",
                    "click " + Tab + "3", "wait 0.5", "click " + Activity + "scroll_List_Exchange/table_Exchange/ExchangeItem_01/btn_Exchange", "wait 1", "show",
                    "click " + Lobby.Info + "UI_ShowAwardUI04/btn_Ok", "click " + Tab + "4", "wait 0.5", "show",
                    "click " + Row + "1/btn_Exchange", "wait 1", "click " + Row + "2/btn_Exchange", "wait 1", "click " + Row + "2/btn_Exchange", "wait 1", "show",
                    "click " + Tab + "1", "wait 0.5", "show"));
                string[] shows = Lobby.Shows(output);
                // After the first exchange, 15 tickets remain against its cost of 5, and its
                // reward of 20 follows.
                Assert.Contains("lb_Count: 15/5\n  lb_Count: 20\n", shows[1]);
                Assert.Contains("UI_ShowAwardUI04\n  lb_Count: 20\n", shows[1]);
                Assert.Contains("lb_NeedCount: 10\n  lb_ExchangeValue: 50 Call Card\n  lb_Tips: One a player\n", shows[2]);
                Assert.Contains("lb_ExchangeValue: 50 Call Card\n  lb_Tips: Claimed\n", shows[3]);
                // A row shows only the nodes of the kind it holds: the login-reward row that became
                // the first lottery row, and the lottery rows that became cannon-growth rows again.
                Assert.Contains("scroll_List_Vertical\n  lb_NeedCount: 5\n", shows[2]);
                Assert.Contains("lb_ProgressNote: Raise your cannon bet to 50", shows[4]);
                Assert.DoesNotContain("lb_Tips", shows[4]);
                // Twenty diamonds come from tab 3 and ten from tab 4's first row; the second row's
                // exchange gives one of prop 401 instead.
                Assert.Equal(diamonds + 20 + 10, user.m_iIntegral);
                Assert.Equal(0, user.m_dicProps[51]);
                Assert.Equal(1, user.m_dicProps[401]);
                // Activity 5's claimed list holds index 1 only once, even though its row was
                // clicked twice.
                Assert.Equal(new[] { 1 }, user.m_dicActivityGain[5].ToArray());
            }
        }

        [Fact]
        public void WishPoolAndRatingPayOnceAndTheNoticeTabOpensItsLink()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = SeenToday(server);
                // Five tickets pay for exactly one wish, leaving 0.
                user.m_dicProps[51] = 5;
                int diamonds = user.m_iIntegral;
                // Tab 6 is the wish pool: one wish is confirmed through the alert, then a second
                // click must find the button gone. Tab 5's rating button is followed by an
                // eight-second wait before its reward shows. Last comes the notice tab's Go
                // button.
                string output = run.Run(Lobby.Script(user, "click " + Menu + "btn_Activity", "wait 1.5",
                    "click " + Tab + "6", "wait 1", "click " + Activity + "trans_LotteryLuck/btn_Luck", "wait 0.5", "click " + Lobby.AlertOk, "wait 1", "show",
                    "click " + Activity + "trans_LotteryLuck/btn_Luck", "click " + Tab + "5", "wait 0.5", "click " + Activity + "trans_Comment/comment_btn", "wait 8", "show",
                    "click " + Lobby.Info + "UI_ShowAwardUI04/btn_Ok", "click " + Activity + "btn_New", "wait 1", "click " + Activity + "trans_Notice/btn_Go", "wait 0.5", "show"));
                string[] shows = Lobby.Shows(output);
                // One of the pool's 100 places is now taken, and the wish button's label is
                // hidden.
                Assert.Contains("lb_LaveQuota: 1/100\n", shows[1]);
                Assert.DoesNotContain("lb_Luck", shows[1]);
                // The second click fails because the button is inactive, so no second wish is
                // sent.
                Assert.Contains("no active object at " + Activity + "trans_LotteryLuck/btn_Luck", output);
                Assert.Contains("PlatformAPI OpenBrowser https://play.google.com/", output);
                // The rating pays 20 diamonds, the only diamonds gained in this test, and its tab
                // disappears from the list.
                Assert.Contains("UI_ShowAwardUI04\n  lb_Count: 20\n", shows[2]);
                Assert.DoesNotContain("lb_ActivityName: Rate us", shows[2]);
                Assert.Equal(diamonds + 20, user.m_iIntegral);
                Assert.Equal(0, user.m_dicProps[51]);
                // The notice tab shows the same welcome title as the login notice board.
                Assert.Contains("lab_NoticeTitle: Welcome to the fishing lobby\n", shows[3]);
                Assert.Contains("PlatformAPI OpenBrowser https://www.example.com/news", output);
            }
        }

        [Fact]
        public void SystemBroadcastScrollsInTheMarquee()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = SeenToday(server);
                // Broadcast is retried every 200 ms while it returns 0, for at most 30 seconds, on
                // a thread that runs beside the client.
                Thread push = new Thread(() =>
                {
                    Stopwatch sw = Stopwatch.StartNew();
                    while (server.Message.Broadcast("System", "Double gold starts now") == 0 && sw.ElapsedMilliseconds < 30000)
                    {
                        Thread.Sleep(200);
                    }
                });
                push.Start();
                string output = run.Run(Lobby.Script(user, "wait 2", "show"));
                // Join waits for the broadcast loop to end before the output is checked.
                push.Join();
                // The marquee label joins the sender and the text with a full-width colon.
                Assert.Contains("runningPackLlight_lab(Clone): System：Double gold starts now\n", Lobby.Shows(output)[1]);
            }
        }

        /// <summary> A server, and a second web API beside it with the rewards' requests, called directly. </summary>
        static LobbyWeb Web(out Server server)
        {
            server = new Server();
            // The started server is handed to the caller through the out parameter, and the caller
            // must dispose it.
            server.Start(Path.Combine(PlayerRun.RepoRoot(), "Assets"));
            LobbyWeb web = new LobbyWeb(server, 0);
            // The lobby's handlers and the rewards' handlers are both registered on this one web
            // object.
            LobbyApi.Register(server, web);
            RewardsApi.Register(server, web);
            return web;
        }

        /// <summary> A request of the header alone (the login, the notice board, the jump notices). </summary>
        public class HeadOnly
        {
            /// <summary>
            /// The header object is created here, so a serialized request always carries one even
            /// when a test sets none of its fields.
            /// </summary>
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        }

    }
}
