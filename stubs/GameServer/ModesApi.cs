// Stand-in for the game's lobby web API: the game modes of the lobby's mode tabs. The fast match
// sign-up (63); the golden miner (100 info, 101 energy recovery, 102 enter a level, 103 settle it,
// 106 buy, 107 friends' scores, 108 level scores, 109 more time, 110 friends' profiles); the
// aquarium's summary (163) and fish lists (166); the strengthening and skills of the miner map's
// bottom bar (176 strengthen, 177 learn, 178 reset). The settings come from the client's config
// files (speedMatchCof.xml, roomCof.xml, minerCof.xml, aquariumCof.xml, AO_strengthenCof.xml,
// AO_skillCof.xml).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYu.Login;
using Happy_BuYu.Miner;
using PokerCommon.Model.Msg;
using PokerUtil;
using Utilities;

namespace GameServer
{
    public static class ModesApi
    {
        /// <summary> Fast match sign-up results: 0 signed up, otherwise why not. </summary>
        public const int SIGNUP_OK = 0;
        public const int SIGNUP_NO_MATCH = 1;
        public const int SIGNUP_CLOSED = 2;
        public const int SIGNUP_GUN_BET = 3;
        public const int SIGNUP_NO_MONEY = 4;

        /// <summary> Result of a refused miner, strengthening or skill request (the client only tells 0 from the rest). </summary>
        public const int REFUSED = 1;

        public static void Register(Server server, LobbyWeb web)
        {
            FastMatchConf fastMatch = new FastMatchConf(server.AssetsDir);
            web.On((int)PokerEProtocol.FISH_SPEED_MATCH, (user, data) => XConvert.ToByte(new SignUpFastMtchResDef
            {
                iResult = SignUpFastMatch(fastMatch, user, XConvert.ToObject<SignUpFastMtchReqDef>(data).iMatchType, DateTime.Now),
            }));

            MinerConf miner = new MinerConf(server.AssetsDir);
            web.On(BY_LbMsgType.HANDLE_MINER_GET_INFO, (user, data) => MinerInfo(miner, user, Now()));
            web.On(BY_LbMsgType.HANDLE_MINER_RECOVER_ENERGY, (user, data) => MinerRecoverEnergy(miner, user, Now()));
            web.On(BY_LbMsgType.HANDLE_MINER_ENTER_ROUND, (user, data) => XConvert.ToByte(new BY_MinerNetSender.MsgMinerEnterRoundResDef
            {
                iResult = MinerEnterRound(miner, user, XConvert.ToObject<BY_MinerNetSender.MsgMinerEnterRoundReqDef>(data).num, Now()),
            }));
            web.On(BY_LbMsgType.HANDLE_MINER_PASS_ROUND, (user, data) => MinerPassRound(miner, user, XConvert.ToObject<BY_MinerNetSender.MsgMinerPassRoundReqDef>(data)));
            web.On(BY_LbMsgType.HANDLE_MINER_BUY_PROPS, (user, data) => XConvert.ToByte(new BY_MinerNetSender.MsgMinerBuyItemResDef
            {
                iResult = MinerBuy(miner, user, XConvert.ToObject<BY_MinerNetSender.MsgMinerBuyItemReqDef>(data).iPropId, Now()),
            }));
            web.On(BY_LbMsgType.HANDLE_MINER_GET_FRIEND_RANK, (user, data) => MinerFriendRank(server, user, XConvert.ToObject<BY_MinerNetSender.MsgGetMinerRoundFriendRankReqDef>(data).iRoundNum));
            web.On(BY_LbMsgType.HANDLE_MINER_GET_ROUNDINFO, (user, data) => XConvert.ToByte(new BY_MinerNetSender.MsgGetMinerRoundScoreResDef
            {
                iRoundScore = MinerAreaScores(miner, user, XConvert.ToObject<BY_MinerNetSender.MsgGetMinerRoundScoreReqDef>(data).iAreaNum),
            }));
            web.On(BY_LbMsgType.HANDLE_MINER_ADD_TIME, (user, data) => XConvert.ToByte(new BY_MinerNetSender.MsgGetMinerAddTimeResDef
            {
                iResult = MinerAddTime(miner, user),
            }));
            web.On(BY_LbMsgType.HANDLE_MINER_GET_FRIEND_INFO, (user, data) => MinerFriendInfo(server, user, XConvert.ToObject<BY_MinerNetSender.MsgMinerGetFriendInfoReqDef>(data).sId));

            AquaConf aqua = new AquaConf(server.AssetsDir);
            web.On((int)GD_Event_DefAll.GetAquaSummary, (user, data) => AquaSummary(user));
            web.On((int)GD_Event_DefAll.GetFish, (user, data) => AquaFishList(aqua, user, XConvert.ToObject<AQ_Aquarium.ReqGetFish>(data).pos, Now() / 1000));

            AOConf ao = new AOConf(server.AssetsDir);
            web.On((int)PokerEProtocol.FISH_STRENGTHEN, (user, data) => AOStrengthen(ao, user, XConvert.ToObject<AO_StrengthenUI.MsgStrengthenReqDef>(data).iType));
            web.On((int)PokerEProtocol.FISH_SKILL_CENTER, (user, data) => AOSkillLearn(ao, user, XConvert.ToObject<AO_SkillUI.MsgSkillLearnReqDef>(data).iSkillType));
            web.On((int)PokerEProtocol.FISH_SKILL_RESET, (user, data) => AOSkillReset(user));
        }

        /// <summary> Unix milliseconds, as the client's Java time fields hold them. </summary>
        private static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        /// <summary> Takes an amount of gold (0), diamonds (1) or coupons (2); false when the player has too little. </summary>
        private static bool Pay(User user, int iKind, int iAmount)
        {
            if (iKind == 0 && user.m_iMoney >= iAmount)
            {
                user.m_iMoney -= iAmount;
                return true;
            }
            if (iKind == 1 && user.m_iIntegral >= iAmount)
            {
                user.m_iIntegral -= iAmount;
                return true;
            }
            if (iKind == 2 && user.m_iCoupon >= iAmount)
            {
                user.m_iCoupon -= iAmount;
                return true;
            }
            return false;
        }

        #region 快速赛
        /// <summary> The fast match tiers and opening hours of the client's config. </summary>
        public class FastMatchConf
        {
            public readonly Dictionary<int, speedMatchAttri> m_dicMatch = new Dictionary<int, speedMatchAttri>();
            public readonly List<TimeIntervalAttri> m_lisTime = new List<TimeIntervalAttri>();
            /// <summary> Room types the room table marks open </summary>
            public readonly List<int> m_lisOpenRoom = new List<int>();
            /// <summary> Seconds a match runs (time_FastMatch) </summary>
            public int m_iSeconds;

            public FastMatchConf(string assetsDir)
            {
                string dir = Path.Combine(assetsDir, "Games_Resource/BY/Common/config");
                ConfFileReader reader = new ConfFileReader();
                reader.LoadStr(File.ReadAllText(Path.Combine(dir, "speedMatchCof.xml")));
                m_iSeconds = reader.GetInt("info", "time_FastMatch", 300);
                for (int i = 1; i <= 20; i++)
                {
                    string[] time = reader.GetString("time", "index_" + i, string.Empty).Split('\t');
                    if (time.Length >= 2)
                    {
                        m_lisTime.Add(new TimeIntervalAttri { szStartTime = time[0], szEndTime = time[1] });
                    }
                    string[] match = reader.GetString("match", "index_" + i, string.Empty).Split('\t');
                    if (match.Length >= 4)
                    {
                        speedMatchAttri attri = new speedMatchAttri
                        {
                            iRoomType = int.Parse(match[0]),
                            iTicketPropId = int.Parse(match[1]),
                            iTicketPrice = int.Parse(match[2]),
                            iGunMinBet = int.Parse(match[3]),
                        };
                        if (match.Length >= 6)
                        {
                            attri.lisAwardIDs.AddRange(Array.ConvertAll(match[4].Split('|'), int.Parse));
                            attri.lisAwardNums.AddRange(Array.ConvertAll(match[5].Split('|'), int.Parse));
                        }
                        m_dicMatch[attri.iRoomType] = attri;
                    }
                }
                reader.LoadStr(File.ReadAllText(Path.Combine(dir, "roomCof.xml")));
                for (int i = 1; i <= 100; i++)
                {
                    string[] room = reader.GetString("info", "index_" + i, string.Empty).Split('\t');
                    if (room.Length >= 9 && room[8] == "1")
                    {
                        m_lisOpenRoom.Add(int.Parse(room[0]));
                    }
                }
            }

            /// <summary> Inside one of the day's windows, both ends excluded (as the client tells it). </summary>
            public bool IsOpenTime(DateTime now)
            {
                foreach (TimeIntervalAttri time in m_lisTime)
                {
                    TimeSpan begin = TimeSpan.Parse(time.szStartTime);
                    TimeSpan end = TimeSpan.Parse(time.szEndTime);
                    if (now.TimeOfDay > begin && now.TimeOfDay < end)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Signs the player up for the fast match of that room type (the room server seats the
        /// player there next): an open tier, inside the opening hours, with the tier's cannon; the
        /// entry fee is paid in gold, once: signing up again for the same match costs nothing.
        /// </summary>
        public static int SignUpFastMatch(FastMatchConf conf, User user, int iMatchType, DateTime now)
        {
            speedMatchAttri match;
            if (!conf.m_dicMatch.TryGetValue(iMatchType, out match))
            {
                return SIGNUP_NO_MATCH;
            }
            if (!conf.m_lisOpenRoom.Contains(iMatchType) || !conf.IsOpenTime(now))
            {
                return SIGNUP_CLOSED;
            }
            if (user.m_iFastMatchType == iMatchType)
            {
                return SIGNUP_OK;
            }
            if (user.m_iGunBetValue < match.iGunMinBet)
            {
                return SIGNUP_GUN_BET;
            }
            if (user.m_iMoney < match.iTicketPrice)
            {
                return SIGNUP_NO_MONEY;
            }
            user.m_iMoney -= match.iTicketPrice;
            user.m_iFastMatchType = iMatchType;
            Console.WriteLine("LobbyWeb fast match sign-up user " + user.m_iUserId + " type " + iMatchType);
            return SIGNUP_OK;
        }
        #endregion

        #region 黄金矿工
        /// <summary> What the server needs of the golden miner's config. </summary>
        public class MinerConf
        {
            public class Level
            {
                public int num;
                public int openCondition;
                public int[] starRating;
                public int consumeEnergy;
            }

            public class Store
            {
                public int num;
                public int type;
                public int[] price;
                public int[] items;
            }

            /// <summary> Levels in config order (the map's order) </summary>
            public readonly List<Level> m_lisLevel = new List<Level>();
            public readonly List<Store> m_lisStore = new List<Store>();
            /// <summary> Award of a level by its stars ("level,stars"): the props won, the box of its first pass </summary>
            public readonly Dictionary<string, string[]> m_dicAward = new Dictionary<string, string[]>();
            /// <summary> Price (kind, amount) of the n-th extension of a level, the last one for later ones </summary>
            public readonly List<int[]> m_lisAddTimePrice = new List<int[]>();
            public int m_iEnergyMax;
            public int m_iBuyEnergyMax;
            /// <summary> Milliseconds for one energy point to come back </summary>
            public long m_lRecoverTime;

            public MinerConf(string assetsDir)
            {
                ConfFileReader reader = new ConfFileReader();
                reader.LoadStr(File.ReadAllText(Path.Combine(assetsDir, "Games_Resource/BY/Common/config/minerCof.xml")));
                m_iEnergyMax = reader.GetInt("param", "energyLimitMax", 0);
                m_iBuyEnergyMax = reader.GetInt("param", "buyEnergyLimitMax", 0);
                m_lRecoverTime = reader.GetInt("param", "energyRecoverTime", 0);
                for (int i = 1; i <= 500; i++)
                {
                    string[] level = reader.GetString("level", "index_" + i, string.Empty).Split('\t');
                    if (level.Length >= 5)
                    {
                        m_lisLevel.Add(new Level
                        {
                            num = int.Parse(level[0]),
                            openCondition = int.Parse(level[1]),
                            starRating = Ints(level[3]),
                            consumeEnergy = int.Parse(level[4]),
                        });
                    }
                    string[] store = reader.GetString("store", "index_" + i, string.Empty).Split('\t');
                    if (store.Length >= 4)
                    {
                        m_lisStore.Add(new Store { num = int.Parse(store[0]), type = int.Parse(store[1]), price = Ints(store[2]), items = Ints(store[3]) });
                    }
                    string[] addTime = reader.GetString("addtime", "index_" + i, string.Empty).Split('\t');
                    if (addTime.Length >= 2)
                    {
                        m_lisAddTimePrice.Add(Ints(addTime[0]));
                    }
                    string[] award = reader.GetString("award", "index_" + i, string.Empty).Split('\t');
                    if (award.Length >= 4)
                    {
                        m_dicAward[award[0] + "," + award[1]] = new[] { award[2], award[3] };
                    }
                }
            }

            public Level FindLevel(int num)
            {
                return m_lisLevel.Find(l => l.num == num);
            }

            /// <summary> Stars a score earns on a level: one for each threshold it reaches. </summary>
            public int Stars(Level level, int iScore)
            {
                int stars = 0;
                for (int i = 0; i < level.starRating.Length; i++)
                {
                    if (iScore >= level.starRating[i])
                    {
                        stars = i + 1;
                    }
                }
                return stars;
            }

            private static int[] Ints(string str)
            {
                return Array.ConvertAll(str.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries), int.Parse);
            }
        }

        /// <summary>
        /// Energy comes back one point each recovery period while it is below the cap; a full
        /// player's clock starts when the energy drops below it.
        /// </summary>
        public static void MinerRecover(MinerConf conf, User user, long lNow)
        {
            if (user.m_iMinerEnergy >= conf.m_iEnergyMax)
            {
                user.m_lMinerEnergyStartTime = lNow;
                return;
            }
            if (conf.m_lRecoverTime <= 0)
            {
                return;
            }
            long points = (lNow - user.m_lMinerEnergyStartTime) / conf.m_lRecoverTime;
            if (points <= 0)
            {
                return;
            }
            if (user.m_iMinerEnergy + points >= conf.m_iEnergyMax)
            {
                user.m_iMinerEnergy = conf.m_iEnergyMax;
                user.m_lMinerEnergyStartTime = lNow;
            }
            else
            {
                user.m_iMinerEnergy += (int)points;
                user.m_lMinerEnergyStartTime += points * conf.m_lRecoverTime;
            }
        }

        /// <summary> Stars of all levels: each level's best score rated by its thresholds. </summary>
        public static int MinerStars(MinerConf conf, User user)
        {
            int stars = 0;
            foreach (KeyValuePair<int, int> score in user.m_dicMinerScore)
            {
                MinerConf.Level level = conf.FindLevel(score.Key);
                if (level != null)
                {
                    stars += conf.Stars(level, score.Value);
                }
            }
            return stars;
        }

        /// <summary> Energy and its clock, the last level passed and the stars, then the miner props. </summary>
        private static byte[] MinerInfo(MinerConf conf, User user, long lNow)
        {
            MinerRecover(conf, user, lNow);
            List<object> parts = new List<object>();
            parts.Add(new BY_MinerNetSender.MsgGetMinerInfoResDef
            {
                iEnergy = user.m_iMinerEnergy,
                iMaxRound = user.m_iMinerMaxRound,
                iEnergyStartTime = user.m_lMinerEnergyStartTime,
                iAccumulateStar = MinerStars(conf, user),
            });
            List<int> props = new List<int>(user.m_dicMinerProps.Keys).FindAll(id => user.m_dicMinerProps[id] > 0);
            parts.Add(new BY_MinerNetSender.MsgGetMinerPropTypeResDef { iPropType = (byte)props.Count });
            foreach (int id in props)
            {
                parts.Add(new BY_MinerNetSender.MsgGetMinerPropInfoResDef { iPropId = id, iPropAmount = user.m_dicMinerProps[id] });
            }
            return LobbyWeb.Join(parts.ToArray());
        }

        private static byte[] MinerRecoverEnergy(MinerConf conf, User user, long lNow)
        {
            MinerRecover(conf, user, lNow);
            return XConvert.ToByte(new BY_MinerNetSender.MsgMinerRecoverEnergyResDef { iEnergy = user.m_iMinerEnergy, iEnergyStartTime = user.m_lMinerEnergyStartTime });
        }

        /// <summary>
        /// Starts a level: an open one (every earlier level passed, enough stars) that the player
        /// has the energy for, which it takes.
        /// </summary>
        public static int MinerEnterRound(MinerConf conf, User user, int num, long lNow)
        {
            MinerRecover(conf, user, lNow);
            int index = conf.m_lisLevel.FindIndex(l => l.num == num);
            if (index < 0)
            {
                return REFUSED;
            }
            MinerConf.Level level = conf.m_lisLevel[index];
            bool bOpen = index == 0 || user.m_dicMinerScore.ContainsKey(conf.m_lisLevel[index - 1].num);
            if (!bOpen || MinerStars(conf, user) < level.openCondition || user.m_iMinerEnergy < level.consumeEnergy)
            {
                return REFUSED;
            }
            if (user.m_iMinerEnergy >= conf.m_iEnergyMax)
            {
                user.m_lMinerEnergyStartTime = lNow;
            }
            user.m_iMinerEnergy -= level.consumeEnergy;
            user.m_iMinerRound = num;
            user.m_iMinerAddTimes = 0;
            user.m_iMinerPlayToday = MinerPlayedToday(user) + 1;
            user.m_dtMinerPlayDay = DateTime.Now.Date;
            return 0;
        }

        /// <summary> The golden miner levels entered today (what a day task of type 14 counts). </summary>
        public static int MinerPlayedToday(User user)
        {
            return user.m_dtMinerPlayDay == DateTime.Now.Date ? user.m_iMinerPlayToday : 0;
        }

        /// <summary>
        /// Settles the level being played: the props used are taken, the ones found in the level
        /// given; a score that earns a star passes the level and is kept when it is the best.
        /// Then: the props won, the params and the box award, both from the config's award of
        /// the level and its stars (the box on the first pass only), given here.
        /// </summary>
        private static byte[] MinerPassRound(MinerConf conf, User user, BY_MinerNetSender.MsgMinerPassRoundReqDef req)
        {
            MinerConf.Level level = conf.FindLevel(user.m_iMinerRound);
            bool bFirst = level != null && !user.m_dicMinerScore.ContainsKey(level.num);
            if (!MinerSettle(conf, user, req.iScore, req.iConsumeProps, req.iAddProps))
            {
                return BitConverter.GetBytes(REFUSED);
            }
            string[] award;
            if (!conf.m_dicAward.TryGetValue(level.num + "," + conf.Stars(level, req.iScore), out award))
            {
                award = new[] { string.Empty, string.Empty };
            }
            List<int[]> props = PropList(award[0]);
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(0);
            w.Write((byte)props.Count);
            foreach (int[] prop in props)
            {
                GiveMiner(user, prop[0], prop[1]);
                w.Write(prop[0]);
                w.Write(prop[1]);
            }
            w.Write(Encoding.UTF8.GetBytes("{}"));
            w.Write(new byte[256 - 2]);
            string box = bFirst ? award[1] : string.Empty;
            foreach (int[] prop in PropList(box))
            {
                GiveMiner(user, prop[0], prop[1], user.m_dicProps);
            }
            w.Write(Fixed(box, 64));
            w.Flush();
            return ms.ToArray();
        }

        public static bool MinerSettle(MinerConf conf, User user, int iScore, string szConsumeProps, string szAddProps)
        {
            MinerConf.Level level = conf.FindLevel(user.m_iMinerRound);
            if (level == null)
            {
                return false;
            }
            List<int[]> used = PropList(szConsumeProps);
            foreach (int[] prop in used)
            {
                int have;
                if (!user.m_dicMinerProps.TryGetValue(prop[0], out have) || have < prop[1])
                {
                    return false;
                }
            }
            foreach (int[] prop in used)
            {
                user.m_dicMinerProps[prop[0]] -= prop[1];
            }
            foreach (int[] prop in PropList(szAddProps))
            {
                GiveMiner(user, prop[0], prop[1]);
            }
            if (conf.Stars(level, iScore) > 0)
            {
                int best;
                if (!user.m_dicMinerScore.TryGetValue(level.num, out best) || iScore > best)
                {
                    user.m_dicMinerScore[level.num] = iScore;
                }
                int index = conf.m_lisLevel.IndexOf(level);
                if (index >= conf.m_lisLevel.FindIndex(l => l.num == user.m_iMinerMaxRound) + 1)
                {
                    user.m_iMinerMaxRound = level.num;
                }
            }
            user.m_iMinerRound = 0;
            return true;
        }

        /// <summary> "id,count|id,count" as the client writes the props of a level. </summary>
        private static List<int[]> PropList(string str)
        {
            List<int[]> list = new List<int[]>();
            foreach (string item in (str ?? string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = item.Split(',');
                int id, count;
                if (pair.Length == 2 && int.TryParse(pair[0], out id) && int.TryParse(pair[1], out count) && count > 0)
                {
                    list.Add(new[] { id, count });
                }
            }
            return list;
        }

        /// <summary> Gold (0), diamonds (1), coupons (2), otherwise a miner prop (or a prop of the given bag). </summary>
        private static void GiveMiner(User user, int id, int count, Dictionary<int, int> dicProps = null)
        {
            if (id == 0)
            {
                user.m_iMoney += count;
            }
            else if (id == 1)
            {
                user.m_iIntegral += count;
            }
            else if (id == 2)
            {
                user.m_iCoupon += count;
            }
            else
            {
                dicProps = dicProps ?? user.m_dicMinerProps;
                int have;
                dicProps.TryGetValue(id, out have);
                dicProps[id] = have + count;
            }
        }

        /// <summary>
        /// Buys a shop entry (by its number): a prop goes to the miner props, energy to the
        /// energy (while below the buying cap). The price is paid in its kind.
        /// </summary>
        public static int MinerBuy(MinerConf conf, User user, int num, long lNow)
        {
            MinerConf.Store store = conf.m_lisStore.Find(s => s.num == num);
            if (store == null)
            {
                return REFUSED;
            }
            MinerRecover(conf, user, lNow);
            if (store.type == (int)BY_MinerStoreItem.StoreType.Type_Energy && user.m_iMinerEnergy >= conf.m_iBuyEnergyMax)
            {
                return REFUSED;
            }
            if (!Pay(user, store.price[0], store.price[1]))
            {
                return REFUSED;
            }
            if (store.type == (int)BY_MinerStoreItem.StoreType.Type_Energy)
            {
                user.m_iMinerEnergy += store.items[1];
            }
            else
            {
                GiveMiner(user, store.items[0], store.items[1]);
            }
            return 0;
        }

        /// <summary> Best scores of one area's levels (100 a area), in map order, comma separated. </summary>
        public static string MinerAreaScores(MinerConf conf, User user, int iArea)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = (iArea - 1) * 100; i < iArea * 100 && i < conf.m_lisLevel.Count; i++)
            {
                int score;
                user.m_dicMinerScore.TryGetValue(conf.m_lisLevel[i].num, out score);
                if (sb.Length > 0)
                {
                    sb.Append(',');
                }
                sb.Append(score);
            }
            return sb.ToString();
        }

        /// <summary> The extension of the level being played: the n-th one costs the n-th price. </summary>
        public static int MinerAddTime(MinerConf conf, User user)
        {
            if (user.m_iMinerRound == 0 || conf.m_lisAddTimePrice.Count == 0)
            {
                return REFUSED;
            }
            int[] price = conf.m_lisAddTimePrice[Math.Min(user.m_iMinerAddTimes, conf.m_lisAddTimePrice.Count - 1)];
            if (!Pay(user, price[0], price[1]))
            {
                return REFUSED;
            }
            user.m_iMinerAddTimes++;
            return 0;
        }

        /// <summary> The player's friends with their best score on that level. </summary>
        private static byte[] MinerFriendRank(Server server, User user, int iRoundNum)
        {
            List<User> friends = server.m_users.All().FindAll(u => user.m_listFriendIds.Contains(u.m_iUserId));
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(0);
            w.Write(friends.Count);
            foreach (User friend in friends)
            {
                int score;
                friend.m_dicMinerScore.TryGetValue(iRoundNum, out score);
                w.Write(friend.m_iUserId);
                w.Write(score);
            }
            w.Flush();
            return ms.ToArray();
        }

        /// <summary> Name, level, sex and head of the players asked for ("id,id"), friends only. </summary>
        private static byte[] MinerFriendInfo(Server server, User user, string szIds)
        {
            List<User> found = new List<User>();
            foreach (string id in (szIds ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int iId;
                if (int.TryParse(id, out iId) && user.m_listFriendIds.Contains(iId))
                {
                    User friend = server.m_users.All().Find(u => u.m_iUserId == iId);
                    if (friend != null)
                    {
                        found.Add(friend);
                    }
                }
            }
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(0);
            w.Write(found.Count);
            foreach (User friend in found)
            {
                w.Write(friend.m_iUserId);
                w.Write(Fixed(friend.m_szNickName, 32));
                w.Write(friend.m_iLevel);
                w.Write(0);
                w.Write(new byte[256]);
            }
            w.Flush();
            return ms.ToArray();
        }

        /// <summary> A string as a fixed-size zero-padded UTF-8 field. </summary>
        private static byte[] Fixed(string str, int size)
        {
            byte[] field = new byte[size];
            byte[] bytes = Encoding.UTF8.GetBytes(str ?? string.Empty);
            Array.Copy(bytes, field, Math.Min(bytes.Length, size));
            return field;
        }
        #endregion

        #region 水族箱
        /// <summary> A fish of the player's aquarium. </summary>
        public class AquaFish
        {
            public int id;
            /// <summary> Row of the aquarium fish table (AQ_FishCof.num) </summary>
            public int cofNum;
            /// <summary> 1 the tank, 2 the storage </summary>
            public int pos;
            /// <summary> Minutes grown before it last came into the tank </summary>
            public int growMinutes;
            /// <summary> Unix seconds: into the tank, next produce, next sickness </summary>
            public long enterTime;
            public long nextProduceTime;
            public long nextSickTime;
        }

        /// <summary> Production period (minutes) of each fish row of the client's aquarium config. </summary>
        public class AquaConf
        {
            public readonly Dictionary<int, int> m_dicProductionTime = new Dictionary<int, int>();

            public AquaConf(string assetsDir)
            {
                ConfFileReader reader = new ConfFileReader();
                reader.LoadStr(File.ReadAllText(Path.Combine(assetsDir, "Games_Resource/BY/Common/config/aquariumCof.xml")));
                for (int i = 1; i <= 500; i++)
                {
                    string[] fish = reader.GetString("fish", "index_" + i, string.Empty).Split('\t');
                    if (fish.Length >= 15)
                    {
                        m_dicProductionTime[int.Parse(fish[0])] = int.Parse(fish[10]);
                    }
                }
            }
        }

        /// <summary> Puts a fish of that row into the tank (1) or the storage (2); it produces one period later. </summary>
        public static AquaFish AddAquaFish(AquaConf conf, User user, int cofNum, int pos, long lNowSec)
        {
            int minutes;
            conf.m_dicProductionTime.TryGetValue(cofNum, out minutes);
            AquaFish fish = new AquaFish
            {
                id = ++user.m_iAquaFishNextId,
                cofNum = cofNum,
                pos = pos,
                enterTime = lNowSec,
                nextProduceTime = lNowSec + minutes * 60L,
                nextSickTime = lNowSec + 24 * 3600L,
            };
            user.m_listAquaFish.Add(fish);
            return fish;
        }

        /// <summary> The aquarium's experience and fish coins. </summary>
        private static byte[] AquaSummary(User user)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(0);
            w.Write(user.m_iAquaExp);
            w.Write(user.m_iFishCoin);
            w.Flush();
            return ms.ToArray();
        }

        /// <summary>
        /// The fish of one place: id, table row, minutes grown (a tank fish grows while it is
        /// there), then the enter, next-produce and next-sick times.
        /// </summary>
        public static byte[] AquaFishList(AquaConf conf, User user, int pos, long lNowSec)
        {
            List<AquaFish> list = user.m_listAquaFish.FindAll(f => f.pos == pos);
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(0);
            w.Write(pos);
            w.Write(list.Count);
            foreach (AquaFish fish in list)
            {
                w.Write(fish.id);
                w.Write(fish.cofNum);
                w.Write(fish.growMinutes + (pos == 1 ? (int)((lNowSec - fish.enterTime) / 60) : 0));
                w.Write((int)fish.enterTime);
                w.Write((int)fish.nextProduceTime);
                w.Write((int)fish.nextSickTime);
            }
            w.Flush();
            return ms.ToArray();
        }
        #endregion

        #region 强化与技能
        /// <summary> Bag prop id of the beans (pills) strengthening costs (BY_PropManage.g_Bean) </summary>
        public const int PROP_BEAN = 53;

        /// <summary> The strengthening costs and the skills' levels of the client's config. </summary>
        public class AOConf
        {
            /// <summary> Beans to reach a level: [type - 1][level - 1] </summary>
            public readonly List<int>[] m_arrStrengthenCost = new List<int>[6];
            /// <summary> Levels each skill (type 1..4) has </summary>
            public readonly int[] m_arrSkillMaxLv = new int[4];

            public AOConf(string assetsDir)
            {
                string dir = Path.Combine(assetsDir, "Games_Resource/BY/Common/config");
                ConfFileReader reader = new ConfFileReader();
                reader.LoadStr(File.ReadAllText(Path.Combine(dir, "AO_strengthenCof.xml")));
                SortedDictionary<int, int>[] costs = new SortedDictionary<int, int>[6];
                for (int t = 0; t < 6; t++)
                {
                    costs[t] = new SortedDictionary<int, int>();
                }
                for (int i = 1; i <= 200; i++)
                {
                    string[] r = reader.GetString("info", "index_" + i, string.Empty).Split('\t');
                    int type;
                    if (r.Length >= 4 && int.TryParse(r[0], out type) && type >= 1 && type <= 6)
                    {
                        costs[type - 1][int.Parse(r[1])] = int.Parse(r[3]);
                    }
                }
                for (int t = 0; t < 6; t++)
                {
                    m_arrStrengthenCost[t] = new List<int>(costs[t].Values);
                }
                reader.LoadStr(File.ReadAllText(Path.Combine(dir, "AO_skillCof.xml")));
                for (int i = 1; i <= 20; i++)
                {
                    string[] r = reader.GetString("info", "index_" + i, string.Empty).Split('\t');
                    int type;
                    if (r.Length >= 6 && int.TryParse(r[0], out type) && type >= 1 && type <= 4)
                    {
                        m_arrSkillMaxLv[type - 1] = r[5].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length;
                    }
                }
            }
        }

        /// <summary> Raises one strengthening (type 1..6) a level for that level's beans. </summary>
        public static byte[] AOStrengthen(AOConf conf, User user, int iType)
        {
            AO_StrengthenUI.MsgStrengthenResDef res = new AO_StrengthenUI.MsgStrengthenResDef { iResult = REFUSED, iType = iType };
            if (iType >= 1 && iType <= 6)
            {
                int lv = user.m_arrAOStrengthen[iType - 1];
                int bean;
                user.m_dicProps.TryGetValue(PROP_BEAN, out bean);
                List<int> costs = conf.m_arrStrengthenCost[iType - 1];
                if (lv < costs.Count && bean >= costs[lv])
                {
                    user.m_dicProps[PROP_BEAN] = bean - costs[lv];
                    user.m_arrAOStrengthen[iType - 1] = lv + 1;
                    res.iResult = 0;
                }
                res.iLv = user.m_arrAOStrengthen[iType - 1];
                user.m_dicProps.TryGetValue(PROP_BEAN, out res.iBean);
            }
            return XConvert.ToByte(res);
        }

        /// <summary> Learns the next level of a skill (type 1..4) for one skill point. </summary>
        public static byte[] AOSkillLearn(AOConf conf, User user, int iSkillType)
        {
            AO_SkillUI.MsgSkillLearnResDef res = new AO_SkillUI.MsgSkillLearnResDef { iResult = REFUSED, iSkillType = iSkillType, iSkillPoint = user.m_iAOSkillPoint };
            if (iSkillType >= 1 && iSkillType <= 4)
            {
                int lv = user.m_arrAOSkill[iSkillType - 1];
                if (lv < conf.m_arrSkillMaxLv[iSkillType - 1] && user.m_iAOSkillPoint > 0)
                {
                    user.m_arrAOSkill[iSkillType - 1] = lv + 1;
                    user.m_iAOSkillPoint--;
                    res.iResult = 0;
                }
                res.iLv = user.m_arrAOSkill[iSkillType - 1];
                res.iSkillPoint = user.m_iAOSkillPoint;
            }
            return XConvert.ToByte(res);
        }

        /// <summary> Gives every learned skill level back as points, for the reset's diamonds. </summary>
        public static byte[] AOSkillReset(User user)
        {
            AO_SkillUI.MsgSkillResetResDef res = new AO_SkillUI.MsgSkillResetResDef { iResult = REFUSED };
            if (Pay(user, 1, AO_Param.skillWashSpendDiamond))
            {
                for (int i = 0; i < user.m_arrAOSkill.Length; i++)
                {
                    user.m_iAOSkillPoint += user.m_arrAOSkill[i];
                    user.m_arrAOSkill[i] = 0;
                }
                res.iResult = 0;
            }
            res.iSkillPoint = user.m_iAOSkillPoint;
            res.iDiamond = user.m_iIntegral;
            return XConvert.ToByte(res);
        }
        #endregion
    }
}
