// Stand-in for the game's lobby web API: what the lobby's entry asks once the player is in
// (authentication 27 with the day's login state, notice board 62, world ranking 69, mail 64,
// task progress 88, jump notice 90, customized activities 91, golden miner 100, heartbeat 77).
using System;
using System.Collections.Generic;
using System.IO;
using Happy_BuYu.CustomActivity;
using Happy_BuYu.GlobalDefine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYu.Miner;
using PokerCommon.Model.Msg;
using PokerUtil;
using Utilities;

namespace GameServer
{
    public static class LobbyApi
    {
        /// <summary> Entries the world ranking lists at most </summary>
        private const int RANK_MAX = 50;

        public static void Register(Server server, LobbyWeb web)
        {
            List<EDLoginData> dayAwards = ReadDayAwards(server.AssetsDir);
            web.On(27, (user, data) => Authen(user, dayAwards));
            // UI_LoginNotice.Msg_result (iResult, mCount; the class is internal to the game): no notice.
            web.On((int)PokerEProtocol.NOTICE_EFFECT, (user, data) => new byte[8]);
            web.On((int)PokerEProtocol.CLIENT_RANK_INFO, (user, data) => Ranking(server));
            web.On((int)PokerEProtocol.MSG_PERSONALMSG, (user, data) => XConvert.ToByte(new SystemMsg.MsgResult_List()));
            web.On((int)GD_Event_DefAll.TaskProgress, (user, data) => TaskProgress(user));
            web.On(BY_LbMsgType.GET_JUMP_NOTICE, (user, data) => XConvert.ToByte(new UI_ActivityAdvertisement.MsgGetNoticeqResDef()));
            web.On(BY_LbMsgType.GET_CUSTOM_ACTI_GET_INFO, (user, data) => XConvert.ToByte(new CustomizeActivityNetSender.MsgGetActivityInfoResDef()));
            web.On(BY_LbMsgType.HANDLE_MINER_GET_INFO, (user, data) => MinerInfo(user));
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
            byte[] dNumArr = new byte[7];
            user.m_listEverydayLoginDNum.CopyTo(0, dNumArr, 0, Math.Min(7, user.m_listEverydayLoginDNum.Count));
            return XConvert.ToByte(new UserAuthenInsideResDef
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
                iReceiveContinousLogin = user.m_iReceiveContinousLogin,
                iEverydayLoginDNum = user.m_listEverydayLoginDNum.Count,
                cEverydayLoginDNumArr = dNumArr,
                cEverydayLoginCNumArr = new byte[7],
                iRemainReceiveTimes = user.m_iRemainReceiveTimes,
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

        /// <summary>
        /// The richest players: the header, the records, then each record's sex byte, then each
        /// record's VIP byte and head-url length.
        /// </summary>
        private static byte[] Ranking(Server server)
        {
            List<User> users = server.m_users.All();
            users.Sort((a, b) => b.m_iMoney != a.m_iMoney ? b.m_iMoney.CompareTo(a.m_iMoney) : a.m_iUserId.CompareTo(b.m_iUserId));
            if (users.Count > RANK_MAX)
            {
                users.RemoveRange(RANK_MAX, users.Count - RANK_MAX);
            }
            List<object> parts = new List<object>();
            parts.Add(new UI_RankingPanel.Msg_result { mCount = users.Count });
            for (int i = 0; i < users.Count; i++)
            {
                parts.Add(new UI_RankingPanel.Ranking { rankNum = i + 1, money = users[i].m_iMoney, lv = users[i].m_iLevel, nameAndSex = users[i].m_szNickName });
            }
            MemoryStream ms = new MemoryStream();
            byte[] head = LobbyWeb.Join(parts.ToArray());
            ms.Write(head, 0, head.Length);
            ms.Write(new byte[users.Count], 0, users.Count);
            for (int i = 0; i < users.Count; i++)
            {
                ms.WriteByte(0);
                ms.Write(BitConverter.GetBytes(0), 0, 4);
            }
            return ms.ToArray();
        }

        /// <summary>
        /// Day, week and grow task progress (none yet) after the result: each list an int count,
        /// the claimed lists a byte count; the day's cannon bet after the day list; the newbie
        /// task reached last at the end.
        /// </summary>
        private static byte[] TaskProgress(User user)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(0);                     // iResult
            w.Write(0);                     // day tasks
            w.Write(user.m_iGunBetValue);   // the day's cannon bet
            w.Write((byte)0);               // day tasks claimed
            w.Write(0);                     // week tasks
            w.Write((byte)0);               // week tasks claimed
            w.Write(0);                     // grow tasks
            w.Write((byte)0);               // grow task steps
            w.Write(0);                     // newbie task finished last
            w.Flush();
            return ms.ToArray();
        }

        /// <summary> Energy, rounds passed and stars, then the miner props (none). </summary>
        private static byte[] MinerInfo(User user)
        {
            return LobbyWeb.Join(new BY_MinerNetSender.MsgGetMinerInfoResDef
            {
                iEnergy = user.m_iMinerEnergy,
                iEnergyStartTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            }, new BY_MinerNetSender.MsgGetMinerPropTypeResDef());
        }
    }
}
