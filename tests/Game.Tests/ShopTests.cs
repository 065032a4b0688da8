using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GameServer;
using Happy_BuYu.Lobby;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

namespace Game.Tests
{
    /// <summary> The shop, VIP, month card, profile, settings and quit jobs, against the server stand-in on loopback. </summary>
    public class ShopTests
    {
        const string TopBar = Lobby.Top + "UI_Lb_Top/";
        const string Pay = Lobby.Info + "UI_Pay/grid_Item/";
        const string Top3 = Lobby.Top + "UI_Lb_Top3/";
        const string PayCoupon = TopBar + "spr_CouponBg/btn_PayCoupon";
        const string Coupon60 = Pay + "CloneItem_5_0_Coupons×60/btn_Price";
        const string Gold10000 = Pay + "CloneItem_4_0_Gold×10000/btn_Price";

        /// <summary>
        /// The program run in this process (for what only the test's own calls can reach): the
        /// stand-alone login scene over the run's Assets copy, then into the lobby as the user.
        /// </summary>
        internal static Player.Commands InProcessLobby(PlayerRun run, User user, StringWriter output)
        {
            return InProcess(run, "BY_TempLogin", Lobby.Script(user), output);
        }

        /// <summary> The program run in this process from that scene, through the script but its quit. </summary>
        internal static Player.Commands InProcess(PlayerRun run, string scene, string[] script, StringWriter output)
        {
            // The config files are read again and the lobby mediator made again, as at a start.
            Lobby.ResetEngine();
            Happy_BuYu.GlobalVO.BY_CenterServerManage.m_bReadManConfFile = false;
            BY_LbMainMediator.ReleaseInstance();
            EngineHost.DataPath = run.AssetsDir;
            EngineHost.PersistentDataPath = Path.Combine(run.m_dir, "persistent");
            Player.Commands commands = Player.Program.Start(scene, output);
            foreach (string line in script)
            {
                // (what is clicked may wait for a server's answer)
                for (int i = 0; i < 20 && line.StartsWith("click ") && !Lobby.IsShown(line.Substring(6)); i++)
                {
                    commands.Run("wait 0.5");
                }
                if (line != "quit")
                {
                    commands.Run(line);
                }
            }
            return commands;
        }

        /// <summary> LINE pay (infull_type 2, the shipped config); the stand-in's LINE answers cancelled. </summary>
        static PlayerRun LineRun(out Server server)
        {
            return Lobby.Run(out server);
        }

        [Fact]
        public void CouponTopUpFromTheTopBarEndsWithLineCancelling()
        {
            Server server;
            PlayerRun run = LineRun(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                string output = run.Run(Lobby.Script(user, "click " + PayCoupon, "wait 1", "click " + Coupon60, "wait 1.5", "show"));
                Assert.Contains("lab_Name: Coupons×60", output);
                Assert.Contains("messageContent: The payment was cancelled.", output);
                Assert.Contains("lab_Coupon: 0", output);
                // The order was given and is still waiting for a receipt; nothing was credited.
                Assert.Single(user.m_dicPayOrders);
                Assert.Equal(0, user.m_iCoupon);
                Assert.Equal(0, user.m_iTotalInfullNum);
            }
        }

        [Fact]
        public void PaidTopUpCreditsTheCouponsRaisesTheVipLevelAndGivesItsCannon()
        {
            Server server;
            PlayerRun run = LineRun(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                StringWriter output = new StringWriter();
                LineSdk.SetTestPaid(true);
                try
                {
                    Player.Commands commands = InProcessLobby(run, user, output);
                    foreach (string line in new[] { "click " + PayCoupon, "wait 1", "click " + Coupon60, "wait 4", "show", "click " + Lobby.AlertOk, "wait 1", "show" })
                    {
                        commands.Run(line);
                    }
                }
                finally
                {
                    LineSdk.SetTestPaid(false);
                }
                string text = output.ToString();
                // The account poll saw the coupons; confirming the alert shows the VIP level reached.
                Assert.Contains("messageContent: Payment received! You got [ffff00]60 coupons", text);
                Assert.Contains("lab_Coupon: 60", text);
                Assert.Contains("lab_b_viplv_L: 1", text);
                Assert.Contains("lab_b_exp: 600/3000", text);
                Assert.Equal(60, user.m_iCoupon);
                Assert.Equal(600, user.m_iTotalInfullNum);
                Assert.Empty(user.m_dicPayOrders);
                // VIP 1's cannon was given and the lobby equipped it.
                Assert.Equal(1, user.m_listEquipment.Find(e => e.iPropID == 1001).iIsEquiped);
            }
        }

        [Fact]
        public void GoldForCouponsGivesTheFirstPurchaseBonusOnceAndRefusesTooFewCoupons()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                user.m_iCoupon = 25;
                string output = run.Run(Lobby.Script(user, "click " + TopBar + "spr_GoldBg/btn_PayGold", "wait 1",
                    "click " + Gold10000, "wait 1", "show", "click " + Lobby.AlertOk,
                    "click " + Gold10000, "wait 1", "show", "click " + Lobby.AlertOk,
                    "click " + Gold10000, "wait 1", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("messageContent: Exchange complete! You got [ffff00]15000 gold", shows[1]);
                Assert.Contains("messageContent: Exchange complete! You got [ffff00]10000 gold", shows[2]);
                // 5 coupons left: refused, and the coupon page opens instead.
                Assert.Contains("messageContent: Not enough coupons. Please top up coupons first.", shows[3]);
                Assert.Contains("lab_Name: Coupons×60", shows[3]);
                Assert.Contains("lab_Coupon: 5", shows[3]);
                Assert.Equal(5, user.m_iCoupon);
                Assert.Equal(2, user.m_dicBuyTimes[11]);
            }
        }

        /// <summary> The login pop-ups before the month card: notice, daily gift and its award. </summary>
        static readonly string[] LoginPopUps =
        {
            "click " + Lobby.Info + "UI_LoginNotice/close_btn", "wait 0.5",
            "click " + Lobby.Info + "UI_EverydayLoginGift/gain_btn", "wait 1.5",
            "click " + Lobby.Info + "UI_ShowAwardUI03/gain_btn", "wait 3",
            "click " + Lobby.Info + "UI_EverydayLoginGift/btn_close", "wait 1",
        };

        [Fact]
        public void MonthCardAwardIsClaimedOnTheDaysFirstLoginAndShownThenTheAdFollows()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                user.m_iMonthCardDays = 3;
                string output = run.Run(Lobby.Script(user, LoginPopUps.Concat(new[] { "show", "click " + Lobby.Info + "UI_MonthCard/btn_gain", "wait 0.5", "show",
                    "click " + Lobby.Info + "UI_ShowAwardUI08/confirm_btn", "wait 1.5", "show" }).ToArray()));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("lab_day: 3", shows[1]);
                Assert.Contains("lab_gain_word: Claim", shows[1]);
                // The day's award (20000 gold, 20 diamonds) was given with the login and shows once claimed
                // (the login gift before it is the weekday's).
                Assert.Contains("lab_Gold: " + (user.m_iMoney - 20000) + "\n", shows[1]);
                Assert.Contains("lab_Gold: " + user.m_iMoney + "\n", shows[2]);
                Assert.Contains("lab_Diamond: " + (user.m_iIntegral - 20) + "\n", shows[1]);
                Assert.Contains("lab_Diamond: " + user.m_iIntegral + "\n", shows[2]);
                Assert.DoesNotContain("UI_MonthCard", shows[2]);
                Assert.Contains("UI_ShowAwardUI08\n  lab_title: Month card reward\n  lab_count: 20000\n  lab_count: 20\n", shows[2]);
                Assert.Equal(2, user.m_iMonthCardDays);
                // Its confirm goes on with the login pop-ups: the ad.
                Assert.DoesNotContain("UI_ShowAwardUI08", shows[3]);
                Assert.Contains("CenterAnchor/UI_ActivityAdvertisement\n", shows[3]);
            }
        }

        [Fact]
        public void FirstChargePackFromTheGoldBuysThroughTheCouponTopUp()
        {
            Server server;
            PlayerRun run = LineRun(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                // The pack shows from the registration's third day (firstChargeLimitDays).
                user.m_dtRegistered = DateTime.Now.Date.AddDays(-2);
                string output = run.Run(Lobby.Script(user, "click " + TopBar + "spr_GoldBg/btn_PayGold", "wait 1", "show",
                    "click " + Lobby.Info + "UI_FirstRecharge/btn_buy", "wait 1", "show", "click " + Lobby.AlertOk, "click " + Coupon60, "wait 1.5", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("UI_FirstRecharge\n  lab_name: First charge pack\n  lab_gold: 30000\n  lab_diamond: 30\n  lab_price: 6\n  lab_buy_word: Buy\n", shows[1]);
                // 0 coupons: the coupon page, whose LINE pay answers cancelled.
                Assert.Contains("messageContent: Not enough coupons. Please top up coupons first.", shows[2]);
                Assert.Contains("messageContent: The payment was cancelled.", shows[3]);
                Assert.False(user.m_dicBuyTimes.ContainsKey(49));
            }
        }

        [Fact]
        public void VipPanelFromTheTopBarShowsTheNextLevelAndTopsUp()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                user.m_iTotalInfullNum = 3000;
                string output = run.Run(Lobby.Script(user, "click " + TopBar + "btn_FirstPay", "wait 1", "show",
                    "click " + Lobby.Info + "UI_Vip/charge_btn", "wait 1", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("lab_vip: 2", shows[1]);
                Assert.Contains("lab_b_viplv_L: 2", shows[1]);
                Assert.Contains("lab_b_exp: 3000/10000", shows[1]);
                Assert.Contains("next_vipBNeedRMB_lab: 7000", shows[1]);
                Assert.Contains("lab_vipinfo: VIP 3: the Gold cannon\\nUnlocked by a total top-up of 10000", shows[1]);
                // Top up: the VIP panel closes for the gold page.
                Assert.DoesNotContain("UI_Vip", shows[2]);
                Assert.Contains("lab_Name: Gold×10000", shows[2]);
            }
        }

        [Fact]
        public void HeadOpensAndClosesTheProfileWithTheIdAndCannon()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                user.m_iGunBetValue = 50;
                string output = run.Run(Lobby.Script(user, "click " + TopBar + "spr_HeadBg", "wait 0.5", "show",
                    "click " + TopBar + "spr_HeadBg", "wait 0.5", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("lab_User: " + user.m_iUserId, shows[1]);
                Assert.Contains("lab_Pao: 50", shows[1]);
                Assert.DoesNotContain("UI_Lb_Top2", shows[2]);
            }
        }

        [Fact]
        public void SettingsTurnTheSoundOffAndShowTheSupportAddress()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                string output = run.Run(Lobby.Script(user, "click " + TopBar + "btn_Setting", "wait 0.5",
                    "click " + Top3 + "btn_Sound", "click " + Top3 + "btn_Service", "wait 0.5", "show"));
                Assert.Contains("messageContent: Customer Service\\nE-mail: service@mail.example", output);
                string prefs = File.ReadAllText(Path.Combine(run.m_dir, "UnityEngineStandIn", "PersistentData", "PlayerPrefs.json"));
                Assert.Contains("\"BY_GameMusicOnOff\": \"i:0\"", prefs);
            }
        }

        [Fact]
        public void ExchangePagePaysWithTicketsAndRefusesTooFew()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                user.m_dicProps[ShopApi.EXCHANGE_PROP_ID] = 12;
                string output = run.Run(Lobby.Script(user, "click " + TopBar + "btn_Setting", "wait 0.5",
                    "click " + Top3 + "btn_Exchange", "wait 1",
                    "click " + Pay + "CloneItem_8_兑换宝箱/btn_Price", "wait 1.5",
                    "click " + Pay + "CloneItem_9_兑换钻石/btn_Price", "wait 0.5", "show"));
                Assert.Contains("lab_Name: Silver Chest", output);
                // 10 tickets for the chest; 2 left are too few for the diamonds (5).
                Assert.Contains("messageContent: Not enough exchange tickets.", output);
                Assert.Equal(2, user.m_dicProps[ShopApi.EXCHANGE_PROP_ID]);
                Assert.Equal(1, user.m_dicProps[604]);
                Assert.Equal(0, user.m_iIntegral);
            }
        }

        [Fact]
        public void LobbyQuitsAfterHalfAnHourInTheBackgroundOrWithoutRequests()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                Player.Commands commands = InProcessLobby(run, Lobby.NewUser(server), new StringWriter());
                long now = DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond;
                // A short stay in the background changes nothing.
                EngineHost.Pause(true);
                EngineHost.Pause(false);
                commands.Run("wait 1");
                Assert.False(EngineHost.QuitRequested);
                // Back after more than 30 minutes in the background: the game quits.
                EngineHost.Pause(true);
                typeof(BY_LobbyMain).GetField("m_pauseTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Object.FindObjectOfType<BY_LobbyMain>(), now - 1801);
                EngineHost.Pause(false);
                commands.Run("wait 1");
                Assert.True(EngineHost.QuitRequested);
                // The program ends: no frame runs after the quit.
                Assert.True(commands.m_bQuit);
                float quitTime = Time.realtimeSinceStartup;
                commands.Run("wait 1");
                Assert.Equal(quitTime, Time.realtimeSinceStartup);
                // More than 30 minutes since the last request to the lobby server: the same.
                EngineHost.QuitRequested = false;
                commands = new Player.Commands(new StringWriter());
                BY_LbHttpMsgReq.m_sendMsgTime = now - 1801;
                commands.Run("wait 1");
                Assert.True(commands.m_bQuit);
            }
        }

        [Fact]
        public void BackKeyWithNoGoldAsksToLeaveAndConfirmingQuits()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                // Logged in earlier today, so no day award: no gold left.
                user.m_iMoney = 0;
                user.m_iLoginDay = 1;
                user.m_dtLastAuthen = DateTime.Now.Date;
                Player.Commands commands = InProcessLobby(run, user, new StringWriter());
                // The back key waits until the login pop-ups have come and been closed (under load
                // the lobby and its pop-ups may come long after the script's wait).
                string[] closers = { "UI_LoginNotice/close_btn", "UI_ActivityAdvertisement/btn_Close", "UI_CustomizeActivity/btn_Close" };
                for (int i = 0; i < 60 && Happy_BuYu.GlobalVO.LoginGameOpenUI.openSortUI != Happy_BuYu.GlobalVO.LoginGameOpenUI.finishUI; i++)
                {
                    foreach (string closer in closers.Where(c => Lobby.IsShown(Lobby.Info + c)))
                    {
                        commands.Run("click " + Lobby.Info + closer);
                    }
                    commands.Run("wait 0.5");
                }
                commands.Run("key Escape");
                commands.Run("wait 0.5");
                // The editor takes the back key only with the developer's escape test switch.
                Assert.DoesNotContain("BY_AlertPanel", Player.Commands.Show());
                Happy_BuYu.GlobalVO.UI_DebugInfo.isTest_KeyCodeEscape = true;
                commands.Run("key Escape");
                // (the alert waits for the server's answer to the relief check)
                for (int i = 0; i < 20 && !Player.Commands.Show().Contains("BY_AlertPanel"); i++)
                {
                    commands.Run("wait 0.5");
                }
                Assert.Contains("messageContent: Free relief gold is waiting for you. Do you really want to leave now?", Player.Commands.Show());
                commands.Run("click " + Lobby.AlertOk);
                commands.Run("wait 1");
                Assert.True(EngineHost.QuitRequested);
            }
        }
    }
}
