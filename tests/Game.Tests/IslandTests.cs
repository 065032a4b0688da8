using System;
using System.IO;
using GameServer;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using UnityEngine;
using PokerCommon.Model.Msg;
using PokerUtil;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The island lobby: the classic mode's islands (one a room), turned by a swipe, the room
    /// entered from them; and the new player's sailing gift that sails to the islands' room.
    /// </summary>
    public class IslandTests
    {
        internal const string Classic = "MyRoot/UI_Root/Camera_UI_Bg/RightAnchor/UI_ModeSelect/btn_Mode1";
        internal const string Back = Lobby.Top + "UI_Lb_Top/btn_Back";
        const string GoPlay = Lobby.Bottom + "UI_Lb_Bottom/root_LB/btn_GoPlay";
        const string Info = "CenterAnchor/UI_IslandInfo\n  lab_RoomName: ";
        /// <summary> A swipe to the left, which brings the next island to the centre </summary>
        const string SwipeLeft = "touch 700 360 0.2 400 360";

        [Fact]
        public void TheIslandsShowTheRoomsTurnOnASwipeAndPlayEntersTheFittingRoom()
        {
            Server server;
            User user;
            PlayerRun run = RoomTests.Run(out server, out user);
            run.DevConfig("isUseLogout=true");
            using (server)
            {
                // Cannon bet 10 opens the intermediate room, whose recommended gold the player has.
                user.m_iGunBetValue = 10;
                user.m_iMoney = 30000;
                string output;
                FishTable.Seat seat = RoomTests.RunSeated(run, server, user, RoomTests.Script("click " + Classic, "wait 0.5", "show",
                    SwipeLeft, "wait 1", "show", "click " + Back, "wait 0.5", SwipeLeft, "wait 0.3", "click " + Classic, "wait 0.5", "show",
                    "click " + GoPlay, "wait 5", "show"), out output);
                string[] shows = Lobby.Shows(output);
                // The islands open on the highest room the player may enter.
                Assert.Contains(Info + "Intermediate room\n  lab_MinGun: 10\n", shows[1]);
                Assert.Contains("object new_island_bg: tm_parent Camera\n", shows[1]);
                // The next island is the advanced room, shown though its cannon bet is not reached.
                Assert.Contains(Info + "Advanced room\n  lab_MinGun: 100\n", shows[2]);
                // Hidden behind the mode select the islands take no swipe: back, they show the same one.
                Assert.Contains(Info + "Advanced room\n  lab_MinGun: 100\n", shows[3]);
                // Play turns to the fitting island and enters its room.
                Assert.Contains("CallEnterGame() roomType=" + (int)BY_GlobalData.SERVER_ROOM_TYPE.ROOM_ZHONGJI + ",", output);
                Assert.NotNull(seat);
                Assert.Contains("object HappyUI_li:", shows[4]);
                Assert.DoesNotContain("object God:", shows[4]);
            }
        }

        [Fact]
        public void ANewPlayersSailingGiftShowsOpenedGoesOnTheTopBarAndSailsToTheRoom()
        {
            PlayerRun run = new PlayerRun().Obnenix();
            using (Server server = new Server())
            {
                server.Start(run.AssetsDir);
                // A new player, known before the login: level 1, no experience, first login.
                User user = server.m_users.Login((int)BY_GlobalData.PidType.Type_ObneNix, "10001", 0);
                string output;
                FishTable.Seat seat = RoomTests.RunSeated(run, server, user, RoomTests.Script("show",
                    "click " + Lobby.Info + "UI_EverydayLoginGift/gain_btn", "wait 0.5", "show",
                    "click " + Lobby.Info + "UI_SailShowAward/LbFirstPackage/popup/confirm_btn", "wait 2", "show",
                    "click " + Lobby.AlertOk, "wait 5"), out output);
                string[] shows = Lobby.Shows(output);
                // The server gave the first day's gift (3000 gold, 10 diamonds, 5 coupons) at the
                // login; the top bar shows it once the gift is opened.
                Assert.Equal(5, user.m_iCoupon);
                Assert.Contains("lab_Gold: " + (user.m_iMoney - 3000) + "\n", shows[1]);
                Assert.Contains("lab_Coupon: 0\n", shows[1]);
                Assert.Contains("CenterAnchor/UI_EverydayLoginGift\n", shows[1]);
                Assert.Contains("CenterAnchor/UI_SailPlayEffectPanel\n", shows[2]);
                Assert.Contains("CenterAnchor/UI_SailShowAward\n  confirm_lab: Claim\n  goods_num0_lab: 3000\n  goods_num1_lab: 10\n  goods_num2_lab: 5\n", shows[2]);
                Assert.Contains("lab_Gold: " + user.m_iMoney + "\n", shows[3]);
                Assert.Contains("lab_Coupon: 5\n", shows[3]);
                Assert.Contains("messageContent: Your sailing gifts are in your bag. Let's go fishing!", shows[3]);
                // Its alert sails to the fitting room.
                Assert.NotNull(seat);
            }
        }

        /// <summary>
        /// The player in this process, logged in through the Obnenix login (which lists the rooms'
        /// servers), in the classic mode's islands.
        /// </summary>
        static Player.Commands InProcessIslands(PlayerRun run, StringWriter output)
        {
            return ShopTests.InProcess(run, Player.Scenes.Logo, RoomTests.Script("click " + Classic, "wait 0.5"), output);
        }

        [Fact]
        public void ATapOnTheCentredIslandEntersItsRoomAndOnALockedOneTurnsToTheFittingOne()
        {
            PlayerRun run = new PlayerRun().Obnenix();
            using (Server server = new Server())
            {
                server.Start(run.AssetsDir);
                User user = server.m_users.Login((int)BY_GlobalData.PidType.Type_ObneNix, "10001", 0);
                // The advanced room's cannon bet is reached, its gold is not.
                user.m_iLevel = 2;
                user.m_iGunBetValue = 100;
                user.m_iMoney = 5000;
                Player.Commands commands = InProcessIslands(run, new StringWriter());
                // A tap on the centred island, which the islands' camera sees at the left of the
                // screen; the islands left and right of it are out of its view.
                const string Tap = "touch 250 360 0.1";

                // The islands open on the beginner room, whose recommended gold the player has; a
                // swipe to the right brings the advanced island, locked by its gold: the alert says
                // so and turns the islands back to the fitting one.
                commands.Run("touch 400 360 0.2 700 360");
                commands.Run("wait 1");
                commands.Run(Tap);
                commands.Run("wait 0.5");
                Assert.Contains("messageContent: You need at least 10000 gold to enter this room.", Player.Commands.Show());
                commands.Run("click " + Lobby.AlertOk);
                commands.Run("wait 1");
                Assert.Contains(Info + "Beginner room\n", Player.Commands.Show());

                // The fitting one enters its room: the island info gives way to the entry.
                commands.Run(Tap);
                string entering = Player.Commands.Show();
                Assert.Contains("CenterAnchor/UI_EnterFishSceneByIsland\n", entering);
                Assert.DoesNotContain("UI_IslandInfo", entering);
                commands.Run("wait 4");
                Assert.NotNull(RoomApi.Rooms(server).SeatOf(user));
                Assert.Equal((int)BY_GlobalData.SERVER_ROOM_TYPE.ROOM_CHUJI, (int)BY_GlobalData.m_serverRoomType);
                Assert.Contains("object HappyUI_li:", Player.Commands.Show());
            }
        }

        public class HeadOnly
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        }

    }
}
