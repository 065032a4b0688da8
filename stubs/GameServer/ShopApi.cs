// Stand-in for the game's lobby web API: the shop. Coupons are bought with real money: an order
// number (57), then the pay platform's receipt (73, LINE) credits the order and the client polls
// the account (74) until the coupons show. Gold, diamonds and the month card are exchanged for
// coupons (76); the exchange page buys goods with exchange tickets (prop 51, request 12). The
// month card gives its daily award on the day's first login; a top-up that reaches a VIP level
// gives that level's cannon.
using System;
using System.Collections.Generic;
using System.IO;
using Happy_BuYu.GlobalDefine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYu.Login;
using PokerData;
using PokerUtil;
using Utilities;

namespace GameServer
{
    public static class ShopApi
    {
        private const int OK = 0;
        private const int FAIL = 1;
        /// <summary> The month card's shop entry (Conf_Money.confData_Month) and the days one buys </summary>
        public const int MONTH_CARD_ID = 50;
        /// <summary> The first-charge pack's shop entry: its gold (count_Get) and diamonds (count_Ex), once </summary>
        public const int FIRST_PAY_ID = 49;
        public const int MONTH_CARD_DAYS = 30;
        /// <summary> Exchange tickets: what the exchange page pays with </summary>
        public const int EXCHANGE_PROP_ID = 51;
        /// <summary> Cannons have prop ids up to this one </summary>
        private const int GUN_ID_MAX = 2000;

        /// <summary> The client's config: shop entries (moneyCof.xml) by id, month card award, exchange goods, VIP tiers. </summary>
        private static Dictionary<int, ConfInfo_Money> s_dicMoney = new Dictionary<int, ConfInfo_Money>();
        private static List<int[]> s_listMonthCard = new List<int[]>();
        private static Dictionary<int, int[]> s_dicExchange = new Dictionary<int, int[]>();
        /// <summary> VIP tiers: charge in fen, cannon </summary>
        private static List<int[]> s_listVip = new List<int[]>();
        private static int s_iOrderNo;

        public static void Register(Server server, LobbyWeb web)
        {
            ReadConfig(server.AssetsDir);
            // The world file's top-up totals give their tiers' cannons, as paid top-ups do.
            foreach (User user in server.m_users.All())
            {
                GiveVipGuns(user, 0);
            }
            web.On((int)GameMallEnum.NetSign_GetOrderForServer, (user, data) => OrderNo(user, XConvert.ToObject<PayOrderNoReqDef>(data)));
            web.On(CMDDef.UDP_WEIXIN_SUBMIT_ORDER_RESP, (user, data) => XConvert.ToByte(new SubmitReceiptResDef { iResult = SubmitReceipt(user, XConvert.ToObject<SubmitReceiptReqDef>(data)) }));
            web.On(CMDDef.UDP_CHECK_TO_ACCOUNT_RESULT, (user, data) => Account(user));
            web.On(CMDDef.UDP_COUPON_EXCHANGE_RESP, (user, data) => CouponExchange(user, XConvert.ToObject<CouponExchangeReqDef>(data)));
            web.On(12, (user, data) => BitConverter.GetBytes(BuyGoods(user, XConvert.ToObject<BuyGoodsReqDef>(data))));
        }

        private static void ReadConfig(string assetsDir)
        {
            string dir = Path.Combine(assetsDir, "Games_Resource/BY/Common/config");
            s_dicMoney = new Dictionary<int, ConfInfo_Money>();
            foreach (List<string> row in Rows(Path.Combine(dir, "moneyCof.xml"), "info", 10))
            {
                ConfInfo_Money info = new ConfInfo_Money();
                info.Init(row);
                // Real-money prices hold one price a language; they are the same.
                info.price = float.Parse(info.prices.Split('|')[0]);
                s_dicMoney[info.id] = info;
            }
            s_listMonthCard = new List<int[]>();
            foreach (List<string> row in Rows(Path.Combine(dir, "operationCof.xml"), "monthcard", 2))
            {
                s_listMonthCard.Add(new[] { int.Parse(row[0]), int.Parse(row[1]) });
            }
            s_dicExchange = new Dictionary<int, int[]>();
            foreach (List<string> row in Rows(Path.Combine(dir, "exchangeCof.xml"), "info", 3))
            {
                s_dicExchange[int.Parse(row[0])] = new[] { int.Parse(row[1]), int.Parse(row[2]) };
            }
            s_listVip = new List<int[]>();
            foreach (List<string> row in Rows(Path.Combine(dir, "vipCof.xml"), "info", 3))
            {
                s_listVip.Add(new[] { int.Parse(row[1]), int.Parse(row[2]) });
            }
        }

        /// <summary> The tab-separated rows index_1.. of a section that have at least iColumns columns. </summary>
        private static List<List<string>> Rows(string path, string section, int iColumns)
        {
            ConfFileReader reader = new ConfFileReader();
            reader.LoadStr(File.ReadAllText(path));
            List<List<string>> rows = new List<List<string>>();
            for (int i = 1; i <= 100; i++)
            {
                List<string> row = new List<string>(reader.GetString(section, "index_" + i, string.Empty).Split('\t'));
                if (row.Count >= iColumns)
                {
                    rows.Add(row);
                }
            }
            return rows;
        }

        private static ConfInfo_Money Entry(int iPayId)
        {
            ConfInfo_Money info;
            return s_dicMoney.TryGetValue(iPayId, out info) ? info : null;
        }

        /// <summary> An order number for a coupon entry, kept until its receipt comes. </summary>
        private static byte[] OrderNo(User user, PayOrderNoReqDef req)
        {
            ConfInfo_Money info = Entry(req.iPayId);
            if (info == null || info.typeBuy != ConfInfo_Money.TYPE.MONEY || info.productId != StringUtils.EraseZeroTail(req.szProductId))
            {
                return XConvert.ToByte(new PayOrderNoResDef { iResult = FAIL });
            }
            string szOrderNo = "SO" + user.m_iUserId + "-" + (++s_iOrderNo);
            user.m_dicPayOrders[szOrderNo] = info.id;
            return XConvert.ToByte(new PayOrderNoResDef { szOrderNo = szOrderNo });
        }

        /// <summary>
        /// LINE's receipt for one of the user's orders: it must be LINE's receipt of that order's
        /// product, and a LINE order is credited once. The order's coupons (and bonus) are given and
        /// its price counts to the total top-up.
        /// </summary>
        private static int SubmitReceipt(User user, SubmitReceiptReqDef req)
        {
            string szOrderNo = StringUtils.EraseZeroTail(req.szOrderNo);
            string szPlatformOrderNo = StringUtils.EraseZeroTail(req.szPlatformOrderNo);
            int iPayId;
            if (!user.m_dicPayOrders.TryGetValue(szOrderNo, out iPayId) || iPayId != req.iPayId
                || string.IsNullOrEmpty(szPlatformOrderNo) || user.m_setPaidOrders.Contains(szPlatformOrderNo))
            {
                return FAIL;
            }
            ConfInfo_Money info = Entry(iPayId);
            if (StringUtils.EraseZeroTail(req.szReceipt) != "stand-in-receipt:" + info.productId + ":" + szOrderNo)
            {
                return FAIL;
            }
            user.m_dicPayOrders.Remove(szOrderNo);
            user.m_setPaidOrders.Add(szPlatformOrderNo);
            user.m_iCoupon += info.count_Get + info.count_Ex;
            int iVipBefore = VipLevel(user.m_iTotalInfullNum);
            user.m_iTotalInfullNum += (int)(info.price * 100);
            GiveVipGuns(user, iVipBefore);
            return OK;
        }

        /// <summary> The cannons of the VIP tiers past iVipBefore that the user's top-up total has come to. </summary>
        private static void GiveVipGuns(User user, int iVipBefore)
        {
            for (int i = iVipBefore; i < VipLevel(user.m_iTotalInfullNum); i++)
            {
                GiveGun(user, s_listVip[i][1]);
            }
        }

        /// <summary> Levels reached: the tiers whose charge the total has come to. </summary>
        public static int VipLevel(int iTotalInfullNum)
        {
            int iLevel = 0;
            while (iLevel < s_listVip.Count && s_listVip[iLevel][0] <= iTotalInfullNum)
            {
                iLevel++;
            }
            return iLevel;
        }

        private static void GiveGun(User user, int iGunId)
        {
            if (user.m_listEquipment.Exists(e => e.iPropID == iGunId))
            {
                return;
            }
            user.m_listEquipment.Add(new EquipmentInfoDef { iUUID = user.m_iNextUUID++, iPropID = iGunId, iPropNum = 1, iLevel = 1 });
        }

        /// <summary> The account as it stands, then the user's cannons. </summary>
        private static byte[] Account(User user)
        {
            List<object> parts = new List<object>();
            CheckInfullResDef res = new CheckInfullResDef { iTotalInfullNum = user.m_iTotalInfullNum, iMoneyNum = user.m_iMoney, iRedGemNum = user.m_iIntegral, coupon = user.m_iCoupon };
            parts.Add(res);
            foreach (EquipmentInfoDef equip in user.m_listEquipment)
            {
                if (equip.iPropID <= GUN_ID_MAX)
                {
                    parts.Add(new GunInfoDef { iUUID = equip.iUUID, iPropID = equip.iPropID, iIsEquiped = equip.iIsEquiped });
                    res.iEquipmentNum++;
                }
            }
            return LobbyWeb.Join(parts.ToArray());
        }

        /// <summary>
        /// Gold, diamonds, the month card or the first-charge pack (once) for coupons: the price is
        /// taken, the goods given (the gold bonus on an entry's first purchase only, the diamond
        /// bonus always); too few coupons or an entry not sold for coupons is refused.
        /// </summary>
        private static byte[] CouponExchange(User user, CouponExchangeReqDef req)
        {
            ConfInfo_Money info = Entry(req.iPayId);
            int iTimes;
            user.m_dicBuyTimes.TryGetValue(req.iPayId, out iTimes);
            bool bGoods = info != null && (info.typeBuy == ConfInfo_Money.Type_Buy.Type_1 || info.typeBuy == ConfInfo_Money.Type_Buy.Type_2 || info.id == MONTH_CARD_ID || (info.id == FIRST_PAY_ID && iTimes == 0));
            if (!bGoods || user.m_iCoupon < (int)info.price)
            {
                return XConvert.ToByte(new CouponExchangeResDef { iResult = FAIL, iPayId = req.iPayId, iMoneyNum = user.m_iMoney, iRedGemNum = user.m_iIntegral, coupon = user.m_iCoupon });
            }
            user.m_iCoupon -= (int)info.price;
            if (info.typeBuy == ConfInfo_Money.Type_Buy.Type_1)
            {
                user.m_iMoney += info.count_Get + (iTimes == 0 ? info.count_Ex : 0);
            }
            else if (info.typeBuy == ConfInfo_Money.Type_Buy.Type_2)
            {
                user.m_iIntegral += info.count_Get + info.count_Ex;
            }
            else if (info.id == FIRST_PAY_ID)
            {
                user.m_iMoney += info.count_Get;
                user.m_iIntegral += info.count_Ex;
            }
            else
            {
                user.m_iMonthCardDays += MONTH_CARD_DAYS;
            }
            user.m_dicBuyTimes[info.id] = iTimes + 1;
            return XConvert.ToByte(new CouponExchangeResDef { iPayId = info.id, iMoneyNum = user.m_iMoney, iRedGemNum = user.m_iIntegral, coupon = user.m_iCoupon });
        }

        /// <summary>
        /// The exchange page: a good of exchangeCof.xml for its price in exchange tickets; another
        /// currency, an unknown good or too few tickets is refused.
        /// </summary>
        private static int BuyGoods(User user, BuyGoodsReqDef req)
        {
            int[] goods;
            int iHave;
            user.m_dicProps.TryGetValue(EXCHANGE_PROP_ID, out iHave);
            if (req.iMoneyType != EXCHANGE_PROP_ID || !s_dicExchange.TryGetValue(req.iBuyGoodsId, out goods) || iHave < goods[0])
            {
                return FAIL;
            }
            user.m_dicProps[EXCHANGE_PROP_ID] = iHave - goods[0];
            Give(user, req.iBuyGoodsId, goods[1]);
            return OK;
        }

        /// <summary>
        /// The month card on an authentication: the day's first login takes one of the card's days
        /// and gives its award. Returns the days to report, today's included.
        /// </summary>
        public static int MonthCardLogin(User user, bool bTodayFirstLogin)
        {
            if (!bTodayFirstLogin || user.m_iMonthCardDays <= 0)
            {
                return user.m_iMonthCardDays;
            }
            foreach (int[] award in s_listMonthCard)
            {
                Give(user, award[0], award[1]);
            }
            user.m_iMonthCardDays--;
            return user.m_iMonthCardDays + 1;
        }

        /// <summary> Gold (0), diamonds (1), coupons (2) or a prop. </summary>
        private static void Give(User user, int iPropId, int iNum)
        {
            if (iPropId == 0)
            {
                user.m_iMoney += iNum;
            }
            else if (iPropId == 1)
            {
                user.m_iIntegral += iNum;
            }
            else if (iPropId == 2)
            {
                user.m_iCoupon += iNum;
            }
            else
            {
                int iHave;
                user.m_dicProps.TryGetValue(iPropId, out iHave);
                user.m_dicProps[iPropId] = iHave + iNum;
            }
        }
    }
}
