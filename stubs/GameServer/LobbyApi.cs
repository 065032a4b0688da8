// Stand-in for the game's lobby web API: what the lobby's entry asks once the player is in
// (authentication 27 with the day's login state, heartbeat 77).
using System;
using System.Collections.Generic;
using System.IO;
using Happy_BuYu.GlobalDefine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using PokerCommon.Model.Msg;
using PokerUtil;
using Utilities;

namespace GameServer
{
    public static class LobbyApi
    {
        public static void Register(Server server, LobbyWeb web)
        {
            List<EDLoginData> dayAwards = ReadDayAwards(server.AssetsDir);
            web.On(27, (user, data) => Authen(user, dayAwards));
            web.On(CMDDef.UDP_HEART_REQ, (user, data) => BitConverter.GetBytes(0));
        }

        /// <summary> The daily login rewards of the client's config (everydayLoginCof.xml), by day of the week. </summary>
        private static List<EDLoginData> ReadDayAwards(string assetsDir)
        {
            List<EDLoginData> list = new List<EDLoginData>();
            ConfFileReader reader = new ConfFileReader();
            reader.LoadStr(File.ReadAllText(Path.Combine(assetsDir, "Games_Resource/BY/Common/config/everydayLoginCof.xml")));
            for (int i = 1; i <= 100; i++)
            {
                string line = reader.GetString("everydaylogin", "index_" + i, string.Empty);
                if (!string.IsNullOrEmpty(line))
                {
                    EDLoginData award = new EDLoginData();
                    award.Init(new List<string>(line.Split('\t')));
                    list.Add(award);
                }
            }
            return list;
        }

        /// <summary>
        /// The player's lobby data. The first authentication of a day is the day's first login:
        /// it counts a login day (in a row when the last one was yesterday), gives the day's
        /// relief uses back and gives the daily login reward of the weekday (Monday 1 .. Sunday 7),
        /// which the lobby takes off its display until the player claims it.
        /// </summary>
        private static byte[] Authen(User user, List<EDLoginData> dayAwards)
        {
            DateTime today = DateTime.Now.Date;
            int iTodayFirstLogin = 0;
            if (user.m_dtLastAuthen != today)
            {
                iTodayFirstLogin = 1;
                user.m_iContinousLoginDays = user.m_dtLastAuthen == today.AddDays(-1) ? user.m_iContinousLoginDays + 1 : 1;
                user.m_iLoginDay++;
                user.m_iRemainReceiveTimes = 3;
                user.m_dtLastAuthen = today;

                int iWeekDay = today.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)today.DayOfWeek;
                DateTime monday = today.AddDays(1 - iWeekDay);
                if (user.m_dtEverydayLoginWeek != monday)
                {
                    user.m_dtEverydayLoginWeek = monday;
                    user.m_listEverydayLoginDNum.Clear();
                }
                EDLoginData award = dayAwards.Find(d => d.num == iWeekDay);
                if (award != null)
                {
                    user.m_iReceiveContinousLogin = iWeekDay;
                    user.m_listEverydayLoginDNum.Add((byte)iWeekDay);
                    Give(user, award.GetAwardNumId(), award.GetAwardCount());
                }
            }
            int iMonthCardDays = ShopApi.MonthCardLogin(user, iTodayFirstLogin == 1);
            IslandApi.SailGiftLogin(user, iTodayFirstLogin == 1);
            byte[] dNumArr = new byte[7];
            user.m_listEverydayLoginDNum.CopyTo(0, dNumArr, 0, Math.Min(7, user.m_listEverydayLoginDNum.Count));
            byte[] cNumArr = new byte[7];
            user.m_listEverydayLoginCNum.CopyTo(0, cNumArr, 0, Math.Min(7, user.m_listEverydayLoginCNum.Count));
            return BagApi.WithBag(user, new UserAuthenInsideResDef
            {
                szNickName = user.m_szNickName,
                szUserName = user.m_szNickName,
                iMoney = user.m_iMoney,
                iIntegral = user.m_iIntegral,
                coupon = user.m_iCoupon,
                iBuYuLevel = user.m_iLevel,
                iGunBetValue = user.m_iGunBetValue,
                iTodayFirstLogin = iTodayFirstLogin,
                iContinousLoginDays = user.m_iContinousLoginDays,
                iLoginDay = user.m_iLoginDay,
                iRegisterDays = (today - user.m_dtRegistered).Days + 1,
                iReceiveContinousLogin = user.m_iReceiveContinousLogin,
                iEverydayLoginDNum = user.m_listEverydayLoginDNum.Count,
                cEverydayLoginDNumArr = dNumArr,
                iEverydayLoginCNum = user.m_listEverydayLoginCNum.Count,
                cEverydayLoginCNumArr = cNumArr,
                iRemainReceiveTimes = user.m_iRemainReceiveTimes,
                iTotalInfullNum = user.m_iTotalInfullNum,
                iMonthCardRemainDays = iMonthCardDays,
            });
        }

        /// <summary> Gold (0), diamonds (1) or coupons (2); other goods are not kept. </summary>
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
        }
    }
}
