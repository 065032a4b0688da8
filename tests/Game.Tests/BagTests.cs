/*
 * Drives the lobby's bag and forge screens through scripted player runs against an in-process
 * server, then checks both the text captured by each "show" step and the server's User records.
 * Each test gets a PlayerRun and a Server from Lobby.Run, disposes the server with using, seeds a
 * fresh user's props or equipment directly, and builds its steps with Lobby.Script. Lobby.Shows
 * splits the run's output so that the script's first show is shows[1], the second shows[2], and so
 * on.
 */
using System;
using System.IO;
using GameServer;
using Happy_BuYu.Lobby;
using Happy_BuYu.Login;
using PokerCommon.Model.Msg;
using PokerUtil;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The bag (40) and the forge (30) from the lobby's bottom menu, and the rules the server keeps
    /// for the props and equipment they change.
    /// </summary>
    public class BagTests
    {
        const string Bag = Lobby.Info + "UI_Bag/";
        const string Cell = Bag + "goodsShowPanel/goodsTable/";
        const string Buttons = Bag + "spr_rightBg/";
        const string Give = Lobby.Info + "UI_Bag_SecondGiveUI/";
        const string Forge = Lobby.Info + "UI_Forge/";
        /// <summary>
        /// A ready-made script step rather than a path: it clicks btn_Bag in the bottom menu.
        /// </summary>
        const string OpenBag = "click " + Lobby.Bottom + "UI_Lb_Bottom/root_LB/btn_Bag";

        /// <summary>
        /// Gives 0 when the id is absent, so a prop that was used up checks the same whether the
        /// server removed its key or left it at zero.
        /// </summary>
        static int Count(User user, int iPropId)
        {
            int num;
            return user.m_dicProps.TryGetValue(iPropId, out num) ? num : 0;
        }

        [Fact]
        public void BagEquipsAGunSeatAndOpensABoxForGold()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                // Props are seeded directly on the server: 606 is later asserted as the equipped
                // gun seat, and 603 is sold from cell 1, two units of it.
                user.m_dicProps[606] = 1;
                user.m_dicProps[603] = 2;
                // Not the day's first login: no daily reward changes the gold.
                user.m_dtLastAuthen = DateTime.Now.Date;
                // Gold is read after the login date is set, so the later check of money + 2000
                // measures only the sale.
                int money = user.m_iMoney;
                // The new gun seat comes first, then the props by id: the box is cell 1.
                string output = run.Run(Lobby.Script(user, OpenBag, "wait 1",
                    "click " + Buttons + "BtnEquipGunSeat", "wait 1", "show",
                    "click " + Cell + "1", "click " + Buttons + "BtnSell", "wait 0.5", "click " + Lobby.AlertOk, "wait 1.5", "show"));
                // shows[1] is taken after equipping the seat, and shows[2] after selling cell 1
                // and closing the alert.
                string[] shows = Lobby.Shows(output);
                Assert.Contains("goods_name_lab: Bronze Gun Seat\n", shows[1]);
                Assert.Contains("lab_haveEquip: Equipped", shows[1]);
                Assert.Equal(606, user.m_iEquipGunSeatId);

                Assert.Contains("messageContent: You received 2000 gold.", shows[2]);
                Assert.Equal(money + 2000, user.m_iMoney);
                // One sell removed both units of 603, and the gold rose by 2000 in total.
                Assert.Equal(0, Count(user, 603));
                // The bag asked for the props again: the box is gone, the seat stays.
                Assert.Contains("lab_moneyNumber: " + user.m_iMoney, shows[2]);
                // The count 1 is the gun seat still in the bag; with no cell showing 2, the box's
                // line is gone.
                Assert.Contains("goods_num_lab: 1\n", shows[2]);
                Assert.DoesNotContain("goods_num_lab: 2\n", shows[2]);
            }
        }

        [Fact]
        public void ForgeWithEssenceRaisesTheCannonBet()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                // At a bet of 1000 the panel asks for 10 of the material and 50 of prop 354, and a
                // success moves the bet to 1500.
                user.m_iGunBetValue = 1000;
                // Props 350 to 353 each get 10, but only 350 and 354 are checked afterwards, the
                // pair this forge step consumes.
                for (int id = 350; id <= 353; id++)
                {
                    user.m_dicProps[id] = 10;
                }
                user.m_dicProps[354] = 50;
                string output = run.Run(Lobby.Script(user, "click " + Lobby.Bottom + "UI_Lb_Bottom/root_LB/btn_Forge", "wait 1", "show",
                    "click " + Forge + "tick_spr_Bg", "click " + Forge + "6/forge_btn", "wait 5", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("lab_needMSuff: [ffc027]10[00feb3]/10[-]", shows[1]);
                Assert.Contains("lab_needSuff: 50[ffeb00]/50[-]", shows[1]);
                Assert.Contains("messageContent: Forge succeeded! Your cannon is now 1500x.", shows[2]);
                Assert.Equal(1500, user.m_iGunBetValue);
                // The sum is 0 only if both counts reached 0: all 10 of 350 and all 50 of 354 were
                // used.
                Assert.Equal(0, Count(user, 350) + Count(user, 354));
                // The next step of the ladder is shown after the success.
                Assert.Contains("lab_needMSuff: [ffc027]0[00feb3]/15[-]", shows[2]);
            }
        }

        [Fact]
        public void EquippingACannonInTheBagTakesTheDefaultOneOff()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                // This second cannon is not equipped; the last assertion expects Lobby.NewUser to
                // have given the user an entry with iPropID 1000.
                user.m_listEquipment.Add(new EquipmentInfoDef { iUUID = 7, iPropID = 1001, iPropNum = 1, iLevel = 1 });
                string output = run.Run(Lobby.Script(user, OpenBag, "wait 1", "show", "click " + Buttons + "BtnEquip", "wait 1", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("goods_name_lab: Flame Cannon", shows[1]);
                Assert.DoesNotContain("lab_haveEquip", shows[1]);
                Assert.Contains("lab_haveEquip: Equipped", shows[2]);
                Assert.Equal(1, user.m_listEquipment.Find(e => e.iUUID == 7).iIsEquiped);
                Assert.Equal(0, user.m_listEquipment.Find(e => e.iPropID == 1000).iIsEquiped);
            }
        }

        [Fact]
        public void GivingRefusesOneselfThenMovesThePropsToTheOtherPlayer()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                User other = Lobby.NewUser(server);
                // The give dialog offers 10 units, so a successful give leaves 15 here and 10 with
                // the other user.
                user.m_dicProps[350] = 25;
                string output = run.Run(Lobby.Script(user, OpenBag, "wait 1",
                    "click " + Buttons + "BtnPresent", "wait 0.5",
                    "type " + Give + "userid_input " + user.m_iUserId, "click " + Give + "confirm_btn", "wait 0.5", "show", "click " + Lobby.AlertOk,
                    "click " + Buttons + "BtnPresent", "wait 0.5",
                    "type " + Give + "userid_input " + other.m_iUserId, "click " + Give + "confirm_btn", "wait 1", "show",
                    "click " + Lobby.AlertOk, "wait 1.5", "show"));
                string[] shows = Lobby.Shows(output);
                // The first attempt used the user's own ID and was refused, so no props moved
                // before the second attempt.
                Assert.Contains("messageContent: You cannot give items to yourself.", shows[1]);
                Assert.Contains("messageContent: Give 10 Blue Crystal to " + other.m_szNickName + " (ID " + other.m_iUserId + ")?", shows[2]);
                Assert.Equal(15, Count(user, 350));
                Assert.Equal(10, Count(other, 350));
                // shows[3] is taken after the confirmation alert closes, when the bag displays the
                // remaining 15.
                Assert.Contains("lab_amountNumber_r: 15", shows[3]);
            }
        }

        [Fact]
        public void DecomposeTakesTenPiecesAndIsRefusedWithFewer()
        {
            Server server;
            PlayerRun run = Lobby.Run(out server);
            using (server)
            {
                User user = Lobby.NewUser(server);
                // 15 pieces allow one decompose of 10, leaving 5, which is too few for the second
                // try.
                user.m_dicProps[352] = 15;
                string decompose = "click " + Buttons + "BtnDecompose";
                // The bag closes behind the confirmation; the second try has 5 pieces left.
                string output = run.Run(Lobby.Script(user, OpenBag, "wait 1", decompose, "click " + Lobby.AlertOk, "wait 1", "show", "click " + Lobby.AlertOk,
                    OpenBag, "wait 1", decompose, "click " + Lobby.AlertOk, "wait 1", "show"));
                string[] shows = Lobby.Shows(output);
                Assert.Contains("messageContent: Decomposed! You received 30 crystal essence.", shows[1]);
                Assert.DoesNotContain("Decomposed!", shows[2]);
                Assert.Equal(5, Count(user, 352));
                // 10 pieces gave 30 of prop 354, assuming the new user started with none.
                Assert.Equal(30, Count(user, 354));
            }
        }

        /// <summary> A server, and a second web API beside it with the bag's requests, called directly. </summary>
        static LobbyWeb Web(out Server server)
        {
            // Starts a second server on the repository's Assets folder; the caller owns it and
            // must dispose it.
            server = new Server();
            server.Start(Path.Combine(PlayerRun.RepoRoot(), "Assets"));
            LobbyWeb web = new LobbyWeb(server, 0);
            // Adds the bag's request handlers to this LobbyWeb, so bag requests can be sent
            // without the UI.
            BagApi.Register(server, web);
            return web;
        }

        /// <summary> The result every bag reply starts with. </summary>
        public class CommonResult
        {
            public int iResult;
        }

        static byte[] Request(User user, int iMsgType, object req)
        {
            // The request's type must have a public field named msgHead of type LBMsgHeadDef;
            // otherwise GetField returns null and this line throws.
            LBMsgHeadDef head = (LBMsgHeadDef)req.GetType().GetField("msgHead").GetValue(req);
            head.iMsgType = iMsgType;
            head.iUserID = user.m_iUserId;
            head.szUserToken = user.m_szToken;
            return XConvert.ToByte(req);
        }

    }
}
