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
        const string Gift = Lobby.Info + "UI_EverydayLoginGift/";
        const string AwardOk = "click " + Lobby.Info + "UI_ShowAwardUI03/gain_btn";
        const string Notice = Lobby.Info + "UI_LoginNotice/";
        const string Activity = Lobby.Info + "UI_CustomizeActivity/";
        const string DayTask = Lobby.Info + "UI_DayTask/";
        const string Menu = Lobby.Bottom + "UI_Lb_Bottom/root_LB/";

        /// <summary> A user past the newbie's first entry (level 1, no experience), for whom the login pop-ups run. </summary>
        static User Player(Server server)
        {
            User user = Lobby.NewUser(server);
            user.m_iLevel = 2;
            return user;
        }

        /// <summary> A player who has read the welcome notice and had today's first login already. </summary>
        static User SeenToday(Server server)
        {
            User user = Player(server);
            user.m_dicNoticeShown[1] = 1;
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
                user.m_dicNoticeShown[1] = 1;
                // Logged in yesterday, two days in a row: today makes three, the first milestone.
                user.m_dtLastAuthen = DateTime.Now.Date.AddDays(-1);
                user.m_iContinousLoginDays = 2;
                string output = run.Run(Lobby.Script(user, "show", "click " + Gift + "gain_btn", "wait 1", "show", AwardOk, "wait 1", "show",
                    "click " + Gift + "spr_barBg/spr_continue_1", "wait 1", "show"));
                string[] shows = Lobby.Shows(output);
                int gold = user.m_iMoney - 2000;
                // The server gave the day's gift at the login; the top bar shows it once claimed.
                Assert.Contains("lab_Gold: 1000\n", shows[1]);
                Assert.Contains("lab_Diamond: 0\n", shows[1]);
                Assert.Contains("UI_ShowAwardUI03\n  lab_count: " + (gold - 1000 + user.m_iIntegral) + "\n", shows[2]);
                Assert.Contains("lab_Gold: " + gold + "\n", shows[3]);
                Assert.Contains("lab_Diamond: " + user.m_iIntegral + "\n", shows[3]);
                Assert.Equal(new byte[] { 1 }, user.m_listEverydayLoginCNum.ToArray());
                Assert.Contains("lab_Gold: " + user.m_iMoney + "\n", shows[4]);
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
                string output = run.Run(Lobby.Script(user, "show", "click " + Notice + "close_btn", "wait 1", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("lab_title: Welcome to the fishing lobby\n", shows[1]);
                Assert.Contains("lab_content: Claim your login gift every day.\\nDaily tasks and activities pay out gold and diamonds.\n", shows[1]);
                Assert.DoesNotContain("UI_LoginNotice", shows[2]);
                Assert.Contains("UI_EverydayLoginGift\n", shows[2]);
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
                user.m_iMoney = 0;
                string output = run.Run(Lobby.Script(user, "click " + Notice + "close_btn", "wait 1", "click " + Gift + "gain_btn", "wait 1", AwardOk, "wait 1",
                    "click " + Gift + "btn_close", "wait 1.5", "show", "click " + Lobby.Info + "UI_ActivityAdvertisement/btn_Close", "wait 1.5", "show",
                    "click " + Activity + "btn_Close", "wait 1.5", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("CenterAnchor/UI_ActivityAdvertisement\n", shows[1]);
                Assert.Contains("lb_ActivityName: Login rewards\n", shows[2]);
                // Poor on the day's first login: the last step asks for relief.
                Assert.Contains("messageContent: You received 2000 gold in relief.", shows[3]);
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
                User user = SeenToday(server);
                string output = run.Run(Lobby.Script(user, "show", "click " + Lobby.Info + "UI_ActivityAdvertisement/btn_Close", "wait 1.5", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("CenterAnchor/UI_ActivityAdvertisement\n", shows[1]);
                Assert.DoesNotContain("UI_EverydayLoginGift", shows[1]);
                Assert.DoesNotContain("UI_ActivityAdvertisement", shows[2]);
                Assert.Contains("lb_ActivityName: Cannon growth\n", shows[2]);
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
                user.m_iContinousLoginDays = 1;
                int money = user.m_iMoney;
                string output = run.Run(Lobby.Script(user, "click " + Menu + "btn_Task", "wait 1", "show",
                    "click " + DayTask + "listView/table/spr_Clone(Clone)/btn_gain", "wait 1", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("lab_info: Log in today\n  lab_progress: 1/1\n  lab_count: 300\n  lab_gain_word: Claim\n", shows[1]);
                Assert.Contains("lab_info: Fire 200 shots\n  lab_progress: 0/200\n", shows[1]);
                Assert.Equal(money + 300, user.m_iMoney);
                Assert.Equal(new[] { 1 }, user.m_listDayTaskGain.ToArray());
                Assert.Contains("lab_Gold: " + user.m_iMoney + "\n", shows[2]);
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
                Assert.DoesNotContain("lab_Get_libpub", shows[2]);
                Assert.Equal(money + 500, user.m_iMoney);
                Assert.Equal(new[] { 0 }, user.m_dicActivityGain[1].ToArray());
                Assert.Contains("lab_Gold: " + user.m_iMoney + "\n", shows[2]);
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
                push.Join();
                Assert.Contains("runningPackLlight_lab(Clone): System：Double gold starts now\n", Lobby.Shows(output)[1]);
            }
        }

        /// <summary> A server, and a second web API beside it with the rewards' requests, called directly. </summary>
        static LobbyWeb Web(out Server server)
        {
            server = new Server();
            server.Start(Path.Combine(PlayerRun.RepoRoot(), "Assets"));
            LobbyWeb web = new LobbyWeb(server, 0);
            LobbyApi.Register(server, web);
            RewardsApi.Register(server, web);
            return web;
        }

        static byte[] Ask(LobbyWeb web, User user, int iMsgType, object req)
        {
            LBMsgHeadDef head = (LBMsgHeadDef)req.GetType().GetField("msgHead").GetValue(req);
            head.iMsgType = iMsgType;
            head.iUserID = user.m_iUserId;
            head.szUserToken = user.m_szToken;
            return web.Handle(XConvert.ToByte(req));
        }

        /// <summary> 0 for a paid claim, 0xff for a refused one. </summary>
        static int Claim(LobbyWeb web, User user, int iMsgType, int iNum)
        {
            return iMsgType == 85
                ? Ask(web, user, iMsgType, new UI_EverydayLoginGift.sendMsg { num = iNum })[0]
                : Ask(web, user, iMsgType, new UI_DayTask.sendMsg { num = iNum })[0];
        }

        static int ActivityClaim(LobbyWeb web, User user, int iId, int iIndex)
        {
            return XConvert.ToObject<CustomizeActivityNetSender.MsgGetAwardResDef>(Ask(web, user, BY_LbMsgType.GET_CUSTOM_ACTI_GET_AWARD,
                new CustomizeActivityNetSender.MsgGetAwardReqDef { iId = iId, iIndex = iIndex })).iResult;
        }

        [Fact]
        public void RewardsArePaidOnlyWhenEarnedAndOnlyOnce()
        {
            Server server;
            using (LobbyWeb web = Web(out server))
            using (server)
            {
                User user = Lobby.NewUser(server);
                user.m_dtLastAuthen = DateTime.Now.Date;
                int money = user.m_iMoney;

                // Continuous-login milestone 1 needs 3 days in a row; the login lists it once given.
                user.m_iContinousLoginDays = 2;
                Assert.Equal(0xff, Claim(web, user, 85, 1));
                user.m_iContinousLoginDays = 3;
                Assert.Equal(0, Claim(web, user, 85, 1));
                Assert.Equal(0xff, Claim(web, user, 85, 1));
                Assert.Equal(0xff, Claim(web, user, 85, 2));
                Assert.Equal(money + 2000, user.m_iMoney);
                UserAuthenInsideResDef authen = XConvert.ToObject<UserAuthenInsideResDef>(Ask(web, user, 27, new HeadOnly()));
                Assert.Equal(1, authen.iEverydayLoginCNum);
                Assert.Equal(1, authen.cEverydayLoginCNumArr[0]);

                // Day task 1 (log in today) is finished, day task 2 (shots) is not; each pays once.
                Assert.Equal(0xff, Claim(web, user, 87, 2));
                Assert.Equal(0, Claim(web, user, 87, 1));
                Assert.Equal(0xff, Claim(web, user, 87, 1));
                Assert.Equal(money + 2300, user.m_iMoney);

                // Grow task 201 (level 5, 10, 20) pays stage by stage up to the level reached.
                user.m_iLevel = 12;
                Assert.Equal(0, Claim(web, user, 87, 201));
                Assert.Equal(0, Claim(web, user, 87, 201));
                Assert.Equal(0xff, Claim(web, user, 87, 201));
                Assert.Equal(money + 6300, user.m_iMoney);
                Assert.Equal(2, user.m_dicGrowTaskStage[201]);

                // Activity 1 item 1 needs 3 days logged in.
                user.m_iLoginDay = 2;
                Assert.Equal(1, ActivityClaim(web, user, 1, 1));
                user.m_iLoginDay = 3;
                Assert.Equal(0, ActivityClaim(web, user, 1, 1));
                Assert.Equal(1, ActivityClaim(web, user, 1, 1));
                Assert.Equal(1, ActivityClaim(web, user, 1, 9));
                Assert.Equal(money + 7300, user.m_iMoney);
                Assert.Equal(5, user.m_iIntegral);
            }
        }

        /// <summary> A request of the header alone (the login, the notice board, the jump notices). </summary>
        public class HeadOnly
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        }

        [Fact]
        public void ReliefOnlyForThePoorAndThreeTimesADay()
        {
            Server server;
            using (LobbyWeb web = Web(out server))
            using (server)
            {
                User user = Lobby.NewUser(server);
                user.m_iMoney = 3001;
                Assert.Equal(1, XConvert.ToObject<DailyGetResDef>(Ask(web, user, 36, new Happy_BuYu.Login.DailyGetReqDef())).iResult);
                for (int i = 0; i < 3; i++)
                {
                    user.m_iMoney = 0;
                    DailyGetResDef res = XConvert.ToObject<DailyGetResDef>(Ask(web, user, 36, new Happy_BuYu.Login.DailyGetReqDef()));
                    Assert.Equal(0, res.iResult);
                    Assert.Equal(2000, res.iReceiveGoldMoney);
                }
                user.m_iMoney = 0;
                Assert.Equal(1, XConvert.ToObject<DailyGetResDef>(Ask(web, user, 36, new Happy_BuYu.Login.DailyGetReqDef())).iResult);
                Assert.Equal(0, user.m_iMoney);
            }
        }

        [Fact]
        public void NoticesPopUpAsOftenAsPostedAndJumpNoticesOnceADay()
        {
            Server server;
            using (LobbyWeb web = Web(out server))
            using (server)
            {
                User user = Lobby.NewUser(server);
                // After the 8-byte head come both notices' first parts (628 bytes each), then
                // their second parts (244 bytes each), each starting with how often it still pops up.
                byte[] first = Ask(web, user, 62, new HeadOnly());
                byte[] second = Ask(web, user, 62, new HeadOnly());
                Assert.Equal(2, BitConverter.ToInt32(first, 4));
                Assert.Equal(1, BitConverter.ToInt32(first, 8 + 2 * 628));
                Assert.Equal(0, BitConverter.ToInt32(second, 8 + 2 * 628));
                Assert.Equal(0, BitConverter.ToInt32(first, 8 + 2 * 628 + 244));

                Assert.Equal(1, XConvert.ToObject<UI_ActivityAdvertisement.MsgGetNoticeqResDef>(Ask(web, user, 90, new HeadOnly())).iNoticeCount);
                Assert.Equal(0, XConvert.ToObject<UI_ActivityAdvertisement.MsgGetNoticeqResDef>(Ask(web, user, 90, new HeadOnly())).iNoticeCount);
                user.m_dtJumpNoticeDay = DateTime.Now.Date.AddDays(-1);
                Assert.Equal(1, XConvert.ToObject<UI_ActivityAdvertisement.MsgGetNoticeqResDef>(Ask(web, user, 90, new HeadOnly())).iNoticeCount);
            }
        }
    }
}
