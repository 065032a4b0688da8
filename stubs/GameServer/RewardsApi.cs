// Stand-in for the game's lobby web API: the rewards a player collects in the lobby. The login
// notice board (62), the everyday login gift's continuous-login milestones (85; the day's gift
// itself is given at the day's first authentication, LobbyApi), relief gold (36), the day, week
// and grow tasks (87 claim, 88 progress), the jump notices (90) and the customized activities
// (91 list, 92 claim, 93 prop exchange, 95 share/comment, 97 and 98 the wish pool's info and
// draw, 60 the exchange shop that the lottery exchange buys through). What the operators post (notices, jump notices, activities) is this
// server's own data below; the gifts and tasks come from the client's config files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Happy_BuYu.CustomActivity;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using PokerCommon.Model.Msg;
using PokerUtil;
using Utilities;

namespace GameServer
{
    public static class RewardsApi
    {
        /// <summary> Relief gold: given while the player holds at most RELIEF_LINE gold and has uses left today. </summary>
        private const int RELIEF_LINE = 3000;
        private const int RELIEF_GOLD = 2000;

        /// <summary> Milestones the login reply can list (UserAuthenInsideResDef.cEverydayLoginCNumArr) </summary>
        private const int MILESTONE_MAX = 7;

        /// <summary>
        /// The login notice board's records, laid out as UI_LoginNotice reads them (its classes are
        /// internal to the game): the result and count, every notice's first part, then every
        /// notice's second part.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class NoticeResult
        {
            public int iResult;
            public int mCount;
        }

        [StructLayout(LayoutKind.Sequential)]
        private class NoticeA
        {
            public int id;
            [MyAttribute(100)]
            public string title;
            [MyAttribute(500)]
            public string content;
            [MyAttribute(20)]
            public string time;
            public int type;
        }

        [StructLayout(LayoutKind.Sequential)]
        private class NoticeB
        {
            public int frequency;
            [MyAttribute(32)]
            public string usePos;
            public int priority;
            public int layout;
            [MyAttribute(200)]
            public string hyperlink;
        }

        /// <summary>
        /// The posted notices. Type 2 pops up after the login, frequency times for each player;
        /// type 1 is a text notice, shown in the marquee and opened from it. Content lines are
        /// split by "|", a link is "label|W or N|url".
        /// </summary>
        private static readonly NoticeA[] NOTICES =
        {
            new NoticeA { id = 1, type = 2, time = "2026-12-01", title = "Welcome to the fishing lobby", content = "Claim your login gift every day.|Daily tasks and activities pay out gold and diamonds." },
            new NoticeA { id = 2, type = 1, time = "2026-12-05", title = "Double gold weekend", content = "Every fish pays double gold from Saturday to Sunday." },
        };
        private static readonly NoticeB[] NOTICE_EXTRAS =
        {
            new NoticeB { frequency = 1, usePos = "lobby", priority = 1, layout = 1, hyperlink = "Visit|W|https://www.example.com/news" },
            new NoticeB { frequency = 0, usePos = "lobby", priority = 2, layout = 2, hyperlink = string.Empty },
        };

        /// <summary> The jump notices (activity ads), handed to each player once a day. </summary>
        private static readonly UI_ActivityAdvertisement.MsgAdvertisementReqDef[] JUMP_NOTICES =
        {
            new UI_ActivityAdvertisement.MsgAdvertisementReqDef { iId = 1, iPriority = 1, iLayout = 1, sTitle = "Golden week", sContent = "Golden fish pay ten times this week.", sHyperlink = "ad_goldenweek", sButtonStr = "Go" },
        };

        /// <summary>
        /// A customized activity: its items are "condition#goods,count|goods,count" and its
        /// progress is the player's own state (days logged in, cannon bet, comments, draws). A prop
        /// exchange's items are "cost#goods,count#prop"; a lottery exchange's "price#exchange shop
        /// goods#goods,count[#limit#day limit]" (with limits, claimed once); a wish pool's "draws".
        /// </summary>
        private class Activity
        {
            public int m_iId;
            public string m_szName;
            public CustomizeActivity.ActivityType m_type;
            public string m_szNote;
            public string m_szTitlePic;
            public int m_iGoNum;
            public string m_szMainPic = string.Empty;
            public string[] m_items;
        }

        private static readonly Activity[] ACTIVITIES =
        {
            new Activity { m_iId = 1, m_szName = "Login rewards", m_type = CustomizeActivity.ActivityType.CA_AccumulativeLogin, m_szNote = "Log in on more days to collect more gifts.", m_szTitlePic = "by_hd_login#act_login", m_items = new[] { "1#0,500", "3#0,1000|1,5", "7#1,20" } },
            new Activity { m_iId = 2, m_szName = "Cannon growth", m_type = CustomizeActivity.ActivityType.CA_GunRatioRise, m_szNote = "Raise your cannon bet to earn diamonds.", m_szTitlePic = "by_hd_gun#act_gun", m_iGoNum = 203, m_items = new[] { "10#1,10", "50#1,30", "100#1,80" } },
            new Activity { m_iId = 3, m_szName = "Daily tickets", m_type = CustomizeActivity.ActivityType.CA_ContinuousLogin, m_szNote = "Log in today for lottery tickets.", m_szTitlePic = "by_hd_ticket#act_ticket", m_items = new[] { "1#51,30" } },
            new Activity { m_iId = 4, m_szName = "Ticket exchange", m_type = CustomizeActivity.ActivityType.CA_ActivityPropExchange, m_szNote = "Trade lottery tickets for diamonds.", m_szTitlePic = "by_hd_exchange#act_exchange", m_items = new[] { "5#1,20#51" } },
            new Activity { m_iId = 5, m_szName = "Lottery shop", m_type = CustomizeActivity.ActivityType.CA_LotteryExchange, m_szNote = "Spend lottery tickets in the exchange shop.", m_szTitlePic = "by_hd_lottery#act_lottery", m_items = new[] { "5#1#1,10", "10#401#401,1#1#1" } },
            new Activity { m_iId = 6, m_szName = "Rate us", m_type = CustomizeActivity.ActivityType.CA_Comment, m_szNote = "Rate the game in the store.", m_szTitlePic = "by_hd_comment#act_comment", m_szMainPic = "act_comment_main", m_items = new[] { "1#1,20" } },
            new Activity { m_iId = 7, m_szName = "Wish pool", m_type = CustomizeActivity.ActivityType.CA_LotteryLuck, m_szNote = "Draw with tickets; the pool's prize is drawn at the end.", m_szTitlePic = "by_hd_wish#act_wish", m_szMainPic = "act_wish_main", m_items = new[] { "1" } },
        };

        /// <summary> The wish pool: tickets a draw costs, and draws the pool takes from all players </summary>
        private const int WISH_COST = 5;
        private const int WISH_QUOTA = 100;
        private static int s_iWishDraws;

        /// <summary> Days an activity runs from the server's start </summary>
        private const int ACTIVITY_DAYS = 30;

        public static void Register(Server server, LobbyWeb web)
        {
            List<EDLoginTData> milestones = ReadMilestones(server.AssetsDir);
            Tasks tasks = ReadTasks(server.AssetsDir);
            long lActivityStart = new DateTimeOffset(DateTime.Now.Date.AddDays(-1)).ToUnixTimeMilliseconds();

            web.On((int)PokerEProtocol.NOTICE_EFFECT, (user, data) => NoticeBoard(user));
            web.On((int)PokerEProtocol.FISH_LOGIN_GIFT, (user, data) => Milestone(user, milestones, XConvert.ToObject<UI_EverydayLoginGift.sendMsg>(data).num));
            web.On((int)PokerEProtocol.DAILY_GET, (user, data) => Relief(user));
            web.On((int)GD_Event_DefAll.GetDayTaskInfo, (user, data) => TaskAward(user, tasks, XConvert.ToObject<UI_DayTask.sendMsg>(data).num));
            web.On((int)GD_Event_DefAll.TaskProgress, (user, data) => TaskProgress(user, tasks));
            web.On(BY_LbMsgType.GET_JUMP_NOTICE, (user, data) => JumpNotices(user));
            web.On(BY_LbMsgType.GET_CUSTOM_ACTI_GET_INFO, (user, data) => Activities(user, lActivityStart));
            web.On(BY_LbMsgType.GET_CUSTOM_ACTI_GET_AWARD, (user, data) => ActivityAward(user, XConvert.ToObject<CustomizeActivityNetSender.MsgGetAwardReqDef>(data)));
            web.On(BY_LbMsgType.HANDLE_CUSTOM_ACTI_EXCHANGE, (user, data) => ActivityExchange(user, XConvert.ToObject<CustomizeActivityNetSender.MsgGetAwardReqDef>(data)));
            web.On(BY_LbMsgType.HANDLE_CUSTOM_ACTI_SHARE, (user, data) => ActivityShare(user, XConvert.ToObject<CustomizeActivityNetSender.MsgGetActivityShareStateReqDef>(data).iActType));
            web.On(BY_LbMsgType.HANDLE_DB_ACTI_GET_INFO, (user, data) => WishPool(user, XConvert.ToObject<CustomizeActivityNetSender.MsgDBGetInfoReqDef>(data).iActiId, lActivityStart));
            web.On(BY_LbMsgType.HANDLE_DB_ACTI_LOTTERY, (user, data) => WishDraw(user, XConvert.ToObject<CustomizeActivityNetSender.MsgDBLotteryReqDef>(data).iActiId, lActivityStart));
            web.On(BY_LbMsgType.GET_CUSTOM_ACTI_GET_AWARD_STATUS, (user, data) => ActivityAwardStatus(user, XConvert.ToObject<CustomizeActivityNetSender.MsgGetActivityAwardStatusReqDef>(data)));
            ConfFileReader exchange = ReadConfig(server.AssetsDir, "exchangeCof.xml");
            web.On((int)PokerEProtocol.FISH_GET_EXCHANGE_SHOP, (user, data) => ExchangeShop(user, exchange, XConvert.ToObject<UI_ExchangeShop.MsgSend_Exchange>(data).iGoodsID));
        }

        /// <summary> Gold (0), diamonds (1) or coupons (2). </summary>
        private static void Give(User user, int iGoodsId, int iNum)
        {
            if (iGoodsId == 0)
            {
                user.m_iMoney += iNum;
            }
            else if (iGoodsId == 1)
            {
                user.m_iIntegral += iNum;
            }
            else if (iGoodsId == 2)
            {
                user.m_iCoupon += iNum;
            }
        }

        private static ConfFileReader ReadConfig(string assetsDir, string file)
        {
            ConfFileReader reader = new ConfFileReader();
            reader.LoadStr(File.ReadAllText(Path.Combine(assetsDir, "Games_Resource/BY/Common/config", file)));
            return reader;
        }

        #region 公告
        /// <summary>
        /// Every notice; a pop-up notice carries how often it still pops up for this player, and
        /// this read uses one of those times up.
        /// </summary>
        private static byte[] NoticeBoard(User user)
        {
            List<object> parts = new List<object>();
            parts.Add(new NoticeResult { mCount = NOTICES.Length });
            parts.AddRange(NOTICES);
            for (int i = 0; i < NOTICES.Length; i++)
            {
                int iShown;
                user.m_dicNoticeShown.TryGetValue(NOTICES[i].id, out iShown);
                NoticeB b = NOTICE_EXTRAS[i];
                int iLeft = Math.Max(0, b.frequency - iShown);
                if (NOTICES[i].type == 2 && iLeft > 0)
                {
                    user.m_dicNoticeShown[NOTICES[i].id] = iShown + 1;
                }
                parts.Add(new NoticeB { frequency = iLeft, usePos = b.usePos, priority = b.priority, layout = b.layout, hyperlink = b.hyperlink });
            }
            return LobbyWeb.Join(parts.ToArray());
        }

        /// <summary> The first request of a day gets the jump notices, later ones that day none. </summary>
        private static byte[] JumpNotices(User user)
        {
            DateTime today = DateTime.Now.Date;
            List<object> parts = new List<object>();
            UI_ActivityAdvertisement.MsgGetNoticeqResDef head = new UI_ActivityAdvertisement.MsgGetNoticeqResDef();
            parts.Add(head);
            if (user.m_dtJumpNoticeDay != today)
            {
                user.m_dtJumpNoticeDay = today;
                head.iNoticeCount = JUMP_NOTICES.Length;
                parts.AddRange(JUMP_NOTICES);
            }
            return LobbyWeb.Join(parts.ToArray());
        }
        #endregion

        #region 每日登录
        /// <summary> The continuous-login milestones of the client's config (everydayLoginCof.xml). </summary>
        private static List<EDLoginTData> ReadMilestones(string assetsDir)
        {
            List<EDLoginTData> list = new List<EDLoginTData>();
            ConfFileReader reader = ReadConfig(assetsDir, "everydayLoginCof.xml");
            for (int i = 1; i <= 100; i++)
            {
                string line = reader.GetString("continuelogin", "index_" + i, string.Empty);
                if (!string.IsNullOrEmpty(line))
                {
                    EDLoginTData milestone = new EDLoginTData();
                    milestone.Init(new List<string>(line.Split('\t')));
                    list.Add(milestone);
                }
            }
            return list;
        }

        /// <summary>
        /// A continuous-login milestone (EDLoginTData.num) is given once, when the player has
        /// logged in on at least its days in a row; the login reply lists the ones given.
        /// </summary>
        private static byte[] Milestone(User user, List<EDLoginTData> milestones, int iNum)
        {
            EDLoginTData milestone = milestones.Find(m => m.num == iNum);
            if (milestone == null || user.m_iContinousLoginDays < milestone.day || user.m_listEverydayLoginCNum.Contains((byte)iNum)
                || user.m_listEverydayLoginCNum.Count >= MILESTONE_MAX)
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
            }
            user.m_listEverydayLoginCNum.Add((byte)iNum);
            Give(user, milestone.GetAwardNumId(), milestone.GetAwardCount());
            return BitConverter.GetBytes(0);
        }

        /// <summary> Relief gold while the player is poor and has uses left today (the login gives 3 a day). </summary>
        private static byte[] Relief(User user)
        {
            if (user.m_iRemainReceiveTimes <= 0 || user.m_iMoney > RELIEF_LINE)
            {
                return XConvert.ToByte(new DailyGetResDef { iResult = 1 });
            }
            user.m_iRemainReceiveTimes--;
            user.m_iMoney += RELIEF_GOLD;
            return XConvert.ToByte(new DailyGetResDef { iReceiveGoldMoney = RELIEF_GOLD });
        }
        #endregion

        #region 任务
        private class Tasks
        {
            public List<DTask> m_day = new List<DTask>();
            public List<WTask> m_week = new List<WTask>();
            public List<GTask> m_grow = new List<GTask>();
        }

        /// <summary> The day, week and grow tasks of the client's config (task.xml). </summary>
        private static Tasks ReadTasks(string assetsDir)
        {
            Tasks tasks = new Tasks();
            ConfFileReader reader = ReadConfig(assetsDir, "task.xml");
            for (int i = 1; i <= 100; i++)
            {
                string day = reader.GetString("daytaskdata", i.ToString(), string.Empty);
                if (!string.IsNullOrEmpty(day))
                {
                    DTask task = new DTask();
                    task.Init(new List<string>(day.Split('\t')));
                    tasks.m_day.Add(task);
                }
                string week = reader.GetString("weektaskdata", i.ToString(), string.Empty);
                if (!string.IsNullOrEmpty(week))
                {
                    WTask task = new WTask();
                    task.Init(new List<string>(week.Split('\t')));
                    tasks.m_week.Add(task);
                }
                string grow = reader.GetString("growtaskdata", i.ToString(), string.Empty);
                if (!string.IsNullOrEmpty(grow))
                {
                    GTask task = new GTask();
                    task.Init(new List<string>(grow.Split('\t')));
                    tasks.m_grow.Add(task);
                }
            }
            return tasks;
        }

        /// <summary>
        /// Where a task of a type stands for the player: the lobby knows the days logged in a row,
        /// the level, the cannon bet and the gold; the modes the golden miner levels entered today;
        /// the fishing room counts the shots, the catches of fish of at least the condition's
        /// multiple and the lottery draws of the task's period (room: the day's or the week's
        /// counts; none for the grow tasks). Other types stay at 0.
        /// </summary>
        private static int Progress(User user, int iType, int[] conditionArr, Dictionary<int, int> room)
        {
            int iCount = 0;
            switch (iType)
            {
                case Task.T_Shoot_times:
                case Task.T_Lottery_times:
                    if (room != null)
                    {
                        room.TryGetValue(iType * ROOM_KEY, out iCount);
                    }
                    return iCount;
                case Task.T_KillFish_Bei_amount:
                    foreach (KeyValuePair<int, int> count in room ?? new Dictionary<int, int>())
                    {
                        if (count.Key / ROOM_KEY == iType && count.Key % ROOM_KEY >= conditionArr[0])
                        {
                            iCount += count.Value;
                        }
                    }
                    return iCount;
                case Task.T_LoginContinue_Day:
                    return user.m_iContinousLoginDays;
                case Task.T_Lv:
                    return user.m_iLevel;
                case Task.T_ReachGun_Bei:
                    return user.m_iGunBetValue;
                case Task.T_ExceedMoney:
                    return user.m_iMoney;
                case Task.T_JoinAOGame_times:
                    return ModesApi.MinerPlayedToday(user);
                default:
                    return 0;
            }
        }

        /// <summary> Day tasks claimed (and the room's counts) count for today, week tasks for the week from Monday. </summary>
        private static void ResetTaskClaims(User user)
        {
            DateTime today = DateTime.Now.Date;
            if (user.m_dtTaskDay != today)
            {
                user.m_dtTaskDay = today;
                user.m_listDayTaskGain.Clear();
                user.m_dicRoomDay.Clear();
            }
            int iWeekDay = today.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)today.DayOfWeek;
            DateTime monday = today.AddDays(1 - iWeekDay);
            if (user.m_dtTaskWeek != monday)
            {
                user.m_dtTaskWeek = monday;
                user.m_listWeekTaskGain.Clear();
                user.m_dicRoomWeek.Clear();
            }
        }

        /// <summary> The newbie tasks of the client's config (task.xml), in their order. </summary>
        public static List<NTask> ReadNewbieTasks(string assetsDir)
        {
            List<NTask> tasks = new List<NTask>();
            ConfFileReader reader = ReadConfig(assetsDir, "task.xml");
            for (int i = 1; i <= 100; i++)
            {
                string line = reader.GetString("newbietaskdata", i.ToString(), string.Empty);
                if (!string.IsNullOrEmpty(line))
                {
                    NTask task = new NTask();
                    task.Init(new List<string>(line.Split('\t')));
                    tasks.Add(task);
                }
            }
            return tasks;
        }

        /// <summary>
        /// The newbie task the room's client counted finished pays its award (gold, diamonds,
        /// coupons or a prop; -1 none) when it is the one after the last the user finished; false
        /// for any other.
        /// </summary>
        public static bool NewbieTaskAward(User user, List<NTask> tasks, int iTaskID)
        {
            int iNext = tasks.FindIndex(t => t.num > user.m_iNewTaskDone);
            if (iNext < 0 || tasks[iNext].num != iTaskID)
            {
                return false;
            }
            int[] awardArr = tasks[iNext].awardArr;
            if (awardArr.Length > 1 && awardArr[0] <= 2)
            {
                Give(user, awardArr[0], awardArr[1]);
            }
            else if (awardArr.Length > 1)
            {
                int iHave;
                user.m_dicProps.TryGetValue(awardArr[0], out iHave);
                user.m_dicProps[awardArr[0]] = iHave + awardArr[1];
            }
            user.m_iNewTaskDone = iTaskID;
            return true;
        }

        /// <summary> A room count's key: the task type times this, plus the fish's multiple for a catch. </summary>
        private const int ROOM_KEY = 10000;

        /// <summary>
        /// The fishing room counts a shot, a catch (iMultiple the fish's) or a lottery draw (Task
        /// types) towards the day's and the week's tasks.
        /// </summary>
        public static void CountRoomPlay(User user, int iType, int iMultiple = 0)
        {
            ResetTaskClaims(user);
            int iKey = iType * ROOM_KEY + iMultiple;
            int iCount;
            user.m_dicRoomDay.TryGetValue(iKey, out iCount);
            user.m_dicRoomDay[iKey] = iCount + 1;
            user.m_dicRoomWeek.TryGetValue(iKey, out iCount);
            user.m_dicRoomWeek[iKey] = iCount + 1;
        }

        private static int Target(int[] conditionArr)
        {
            return conditionArr[conditionArr.Length - 1];
        }

        /// <summary>
        /// A finished task's award, once: a day task a day, a week task a week; a grow task goes
        /// through its stages (condition2Arr[1..]) one claim at a time, its award the goods and then
        /// each stage's count (awardArr).
        /// </summary>
        private static byte[] TaskAward(User user, Tasks tasks, int iNum)
        {
            ResetTaskClaims(user);
            DTask day = tasks.m_day.Find(t => t.num == iNum);
            WTask week = tasks.m_week.Find(t => t.num == iNum);
            GTask grow = tasks.m_grow.Find(t => t.num == iNum);
            if (day != null && !user.m_listDayTaskGain.Contains(iNum) && Progress(user, day.type, day.conditionArr, user.m_dicRoomDay) >= Target(day.conditionArr))
            {
                user.m_listDayTaskGain.Add(iNum);
                Give(user, day.awardArr[0], day.awardArr[1]);
                return BitConverter.GetBytes(0);
            }
            if (week != null && !user.m_listWeekTaskGain.Contains(iNum) && Progress(user, week.type, week.conditionArr, user.m_dicRoomWeek) >= Target(week.conditionArr))
            {
                user.m_listWeekTaskGain.Add(iNum);
                Give(user, week.awardArr[0], week.awardArr[1]);
                return BitConverter.GetBytes(0);
            }
            if (grow != null)
            {
                int iClaimed;
                user.m_dicGrowTaskStage.TryGetValue(iNum, out iClaimed);
                int iStage = iClaimed + 1;
                if (iStage < grow.condition2Arr.Length && Progress(user, grow.type, null, null) >= Target(grow.condition2Arr[iStage]))
                {
                    user.m_dicGrowTaskStage[iNum] = iStage;
                    Give(user, grow.awardArr[0], grow.awardArr[iStage]);
                    return BitConverter.GetBytes(0);
                }
            }
            return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
        }

        /// <summary>
        /// After the result: each day task's progress (an int count of num and progress), the
        /// day's cannon bet, the day tasks claimed (a byte count of byte nums); the week tasks the
        /// same way (their claimed nums ints); each grow task's progress, then the grow tasks'
        /// stages claimed (a byte count of num and stage); last the newbie task finished last,
        /// which the fishing room pays (NewbieTaskAward).
        /// </summary>
        private static byte[] TaskProgress(User user, Tasks tasks)
        {
            ResetTaskClaims(user);
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(0);
            w.Write(tasks.m_day.Count);
            foreach (DTask task in tasks.m_day)
            {
                w.Write(task.num);
                w.Write(Progress(user, task.type, task.conditionArr, user.m_dicRoomDay));
            }
            w.Write(user.m_iGunBetValue);
            w.Write((byte)user.m_listDayTaskGain.Count);
            foreach (int iNum in user.m_listDayTaskGain)
            {
                w.Write((byte)iNum);
            }
            w.Write(tasks.m_week.Count);
            foreach (WTask task in tasks.m_week)
            {
                w.Write(task.num);
                w.Write(Progress(user, task.type, task.conditionArr, user.m_dicRoomWeek));
            }
            w.Write((byte)user.m_listWeekTaskGain.Count);
            foreach (int iNum in user.m_listWeekTaskGain)
            {
                w.Write(iNum);
            }
            w.Write(tasks.m_grow.Count);
            foreach (GTask task in tasks.m_grow)
            {
                w.Write(task.num);
                w.Write(Progress(user, task.type, null, null));
            }
            w.Write((byte)user.m_dicGrowTaskStage.Count);
            foreach (KeyValuePair<int, int> stage in user.m_dicGrowTaskStage)
            {
                w.Write(stage.Key);
                w.Write(stage.Value);
            }
            w.Write(user.m_iNewTaskDone);
            w.Flush();
            return ms.ToArray();
        }
        #endregion

        #region 自定义活动
        private static int ActivityProgress(User user, Activity activity)
        {
            if (activity.m_type == CustomizeActivity.ActivityType.CA_AccumulativeLogin)
            {
                return user.m_iLoginDay;
            }
            if (activity.m_type == CustomizeActivity.ActivityType.CA_ContinuousLogin)
            {
                return user.m_iContinousLoginDays;
            }
            if (activity.m_type == CustomizeActivity.ActivityType.CA_LotteryExchange)
            {
                return Tickets(user);
            }
            if (activity.m_type == CustomizeActivity.ActivityType.CA_Comment || activity.m_type == CustomizeActivity.ActivityType.CA_LotteryLuck)
            {
                int iDone;
                user.m_dicActivityDone.TryGetValue(activity.m_iId, out iDone);
                return iDone;
            }
            return user.m_iGunBetValue;
        }

        /// <summary> The lottery tickets (prop 51) the player holds </summary>
        private static int Tickets(User user)
        {
            int iNum;
            user.m_dicProps.TryGetValue(51, out iNum);
            return iNum;
        }

        /// <summary> Gold, diamonds, coupons (0-2) or a prop. </summary>
        private static void GiveGoods(User user, string goods)
        {
            foreach (string one in goods.Split('|'))
            {
                string[] pair = one.Split(',');
                int iId = int.Parse(pair[0]);
                if (iId <= 2)
                {
                    Give(user, iId, int.Parse(pair[1]));
                }
                else
                {
                    int iNum;
                    user.m_dicProps.TryGetValue(iId, out iNum);
                    user.m_dicProps[iId] = iNum + int.Parse(pair[1]);
                }
            }
        }

        private static List<int> ActivityGain(User user, int iId)
        {
            List<int> list;
            if (!user.m_dicActivityGain.TryGetValue(iId, out list))
            {
                list = new List<int>();
                user.m_dicActivityGain[iId] = list;
            }
            return list;
        }

        /// <summary>
        /// The running activities, each with its items ("##" between them), the player's progress
        /// and which items were claimed (comma lists, one value an item). Times are Java (Unix)
        /// milliseconds.
        /// </summary>
        private static byte[] Activities(User user, long lStart)
        {
            List<object> parts = new List<object>();
            parts.Add(new CustomizeActivityNetSender.MsgGetActivityInfoResDef { iActivityCount = ACTIVITIES.Length });
            foreach (Activity activity in ACTIVITIES)
            {
                List<int> gain = ActivityGain(user, activity.m_iId);
                int iProgress = ActivityProgress(user, activity);
                string[] progress = new string[activity.m_items.Length];
                string[] got = new string[activity.m_items.Length];
                for (int i = 0; i < activity.m_items.Length; i++)
                {
                    progress[i] = iProgress.ToString();
                    got[i] = gain.Contains(i) ? "1" : "0";
                }
                parts.Add(new CustomizeActivityNetSender.MsgActivityInfoResDef
                {
                    iId = activity.m_iId,
                    iName = activity.m_szName,
                    iType = (int)activity.m_type,
                    iShowTime = lStart,
                    iStartTime = lStart,
                    iEndTime = lStart + ACTIVITY_DAYS * 24L * 3600 * 1000,
                    iNote = activity.m_szNote,
                    iParam = string.Join("##", activity.m_items),
                    iMainPic = activity.m_szMainPic,
                    iTitlePic = activity.m_szTitlePic,
                    iProgress = string.Join(",", progress),
                    iGetAward = string.Join(",", got),
                    iGoNum = activity.m_iGoNum,
                });
            }
            return LobbyWeb.Join(parts.ToArray());
        }

        /// <summary> An item's goods, once, when the player's progress has reached its condition. </summary>
        private static byte[] ActivityAward(User user, CustomizeActivityNetSender.MsgGetAwardReqDef req)
        {
            Activity activity = Array.Find(ACTIVITIES, a => a.m_iId == req.iId);
            if (activity == null || req.iIndex < 0 || req.iIndex >= activity.m_items.Length)
            {
                return XConvert.ToByte(new CustomizeActivityNetSender.MsgGetAwardResDef { iResult = 1 });
            }
            string[] item = activity.m_items[req.iIndex].Split('#');
            List<int> gain = ActivityGain(user, activity.m_iId);
            bool bExchange = activity.m_type == CustomizeActivity.ActivityType.CA_LotteryExchange;
            if (gain.Contains(req.iIndex) || ActivityProgress(user, activity) < int.Parse(item[0]) || (bExchange && item.Length < 5))
            {
                return XConvert.ToByte(new CustomizeActivityNetSender.MsgGetAwardResDef { iResult = 1 });
            }
            gain.Add(req.iIndex);
            // A lottery exchange's claim only books it: the exchange shop (60) that follows pays.
            if (!bExchange)
            {
                GiveGoods(user, item[1]);
            }
            return XConvert.ToByte(new CustomizeActivityNetSender.MsgGetAwardResDef());
        }

        /// <summary> An item's state for the player: 0 not reached, 1 can be claimed, 2 claimed. </summary>
        private static byte[] ActivityAwardStatus(User user, CustomizeActivityNetSender.MsgGetActivityAwardStatusReqDef req)
        {
            Activity activity = Array.Find(ACTIVITIES, a => a.m_iId == req.iId);
            if (activity == null || req.iIndex < 0 || req.iIndex >= activity.m_items.Length)
            {
                return XConvert.ToByte(new CustomizeActivityNetSender.MsgGetActivityAwardStateResDef { iResult = 1, sNote = string.Empty });
            }
            int iState = ActivityGain(user, activity.m_iId).Contains(req.iIndex) ? 2 : ActivityProgress(user, activity) >= int.Parse(activity.m_items[req.iIndex].Split('#')[0]) ? 1 : 0;
            return XConvert.ToByte(new CustomizeActivityNetSender.MsgGetActivityAwardStateResDef { iState = iState, sNote = iState == 2 ? "Claimed" : "One a player", iAmount = iState == 2 ? 0 : 1 });
        }

        /// <summary> A prop exchange: the item's cost in its prop is taken and its goods given, while the player holds enough. </summary>
        private static byte[] ActivityExchange(User user, CustomizeActivityNetSender.MsgGetAwardReqDef req)
        {
            Activity activity = Array.Find(ACTIVITIES, a => a.m_iId == req.iId && a.m_type == CustomizeActivity.ActivityType.CA_ActivityPropExchange);
            string[] item = activity != null && req.iIndex >= 0 && req.iIndex < activity.m_items.Length ? activity.m_items[req.iIndex].Split('#') : null;
            int iHave = 0;
            if (item != null)
            {
                user.m_dicProps.TryGetValue(int.Parse(item[2]), out iHave);
            }
            if (item == null || iHave < int.Parse(item[0]))
            {
                return XConvert.ToByte(new CustomizeActivityNetSender.MsgGetAwardResDef { iResult = 1 });
            }
            user.m_dicProps[int.Parse(item[2])] = iHave - int.Parse(item[0]);
            GiveGoods(user, item[1]);
            return XConvert.ToByte(new CustomizeActivityNetSender.MsgGetAwardResDef());
        }

        /// <summary> The player came back from the store page (13) or a share (15): the activity of that type counts it. </summary>
        private static byte[] ActivityShare(User user, int iActType)
        {
            Activity activity = Array.Find(ACTIVITIES, a => (int)a.m_type == iActType);
            if (activity == null)
            {
                return XConvert.ToByte(new CustomizeActivityNetSender.MsgGetAwardResDef { iResult = 1 });
            }
            user.m_dicActivityDone[activity.m_iId] = ActivityProgress(user, activity) + 1;
            return XConvert.ToByte(new CustomizeActivityNetSender.MsgGetAwardResDef());
        }

        /// <summary> The wish pool's state: its time (the draw at its end), quota, what a draw costs; no winner yet. </summary>
        private static byte[] WishPool(User user, int iActiId, long lStart)
        {
            Activity activity = Array.Find(ACTIVITIES, a => a.m_iId == iActiId && a.m_type == CustomizeActivity.ActivityType.CA_LotteryLuck);
            if (activity == null)
            {
                return XConvert.ToByte(new CustomizeActivityNetSender.MsgDBGetInfoResDef { iResult = 1 });
            }
            long lEnd = lStart + ACTIVITY_DAYS * 24L * 3600 * 1000;
            return XConvert.ToByte(new CustomizeActivityNetSender.MsgDBGetInfoResDef
            {
                iActiId = iActiId,
                iStartTime = lStart,
                iEndTime = lEnd,
                iLotteryTime = lEnd,
                iQuota = WISH_QUOTA,
                iLaveQuota = WISH_QUOTA - s_iWishDraws,
                iIntegral = WISH_COST,
            });
        }

        /// <summary> A draw: while the player has draws left (the item's count), the tickets and the pool's quota. </summary>
        private static byte[] WishDraw(User user, int iActiId, long lStart)
        {
            Activity activity = Array.Find(ACTIVITIES, a => a.m_iId == iActiId && a.m_type == CustomizeActivity.ActivityType.CA_LotteryLuck);
            if (activity == null || ActivityProgress(user, activity) >= int.Parse(activity.m_items[activity.m_items.Length - 1]) || Tickets(user) < WISH_COST || s_iWishDraws >= WISH_QUOTA)
            {
                return XConvert.ToByte(new CustomizeActivityNetSender.MsgDBLotteryResDef { iResult = 1 });
            }
            user.m_dicProps[51] = Tickets(user) - WISH_COST;
            user.m_dicActivityDone[iActiId] = ActivityProgress(user, activity) + 1;
            s_iWishDraws++;
            CustomizeActivityNetSender.MsgDBGetInfoResDef info = XConvert.ToObject<CustomizeActivityNetSender.MsgDBGetInfoResDef>(WishPool(user, iActiId, lStart));
            return XConvert.ToByte(new CustomizeActivityNetSender.MsgDBLotteryResDef
            {
                iActiId = iActiId,
                iStartTime = info.iStartTime,
                iEndTime = info.iEndTime,
                iLotteryTime = info.iLotteryTime,
                iQuota = info.iQuota,
                iLaveQuota = info.iLaveQuota,
                iIntegral = WISH_COST,
            });
        }

        /// <summary> The exchange shop (exchangeCof.xml: goods, price in tickets, number given). </summary>
        private static byte[] ExchangeShop(User user, ConfFileReader exchange, int iGoodsId)
        {
            for (int i = 1; i <= 100; i++)
            {
                string[] row = exchange.GetString("info", "index_" + i, string.Empty).Split('\t');
                if (row.Length >= 3 && int.Parse(row[0]) == iGoodsId && Tickets(user) >= int.Parse(row[1]))
                {
                    user.m_dicProps[51] = Tickets(user) - int.Parse(row[1]);
                    GiveGoods(user, row[0] + "," + row[2]);
                    return XConvert.ToByte(new UI_ExchangeShop.MsgResult());
                }
            }
            return XConvert.ToByte(new UI_ExchangeShop.MsgResult { iResult = 1 });
        }
        #endregion
    }
}
