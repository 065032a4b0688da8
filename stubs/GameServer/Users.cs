// Stand-in for the game's servers: the accounts and what each player owns, kept in memory.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class User
    {
        public int m_iUserId;
        public string m_szToken;
        public int m_iPid;
        public string m_szOpenId;
        public string m_szNickName;
        public int m_iMoney = 1000;
        public int m_iIntegral;
        public int m_iCoupon;
        public int m_iLevel = 1;
        public int m_iGunBetValue = 1;
        /// <summary> Days the user has logged in on (the newbie pack's day), and in a row </summary>
        public int m_iLoginDay;
        /// <summary> The day the user registered (a new user today; the world file's registered=) </summary>
        public DateTime m_dtRegistered = DateTime.Now.Date;
        public int m_iContinousLoginDays;
        /// <summary> Date of the last authentication, to tell the day's first login </summary>
        public DateTime m_dtLastAuthen;
        /// <summary> Number of today's daily login reward (EDLoginData.num), 0 before the day's first login </summary>
        public int m_iReceiveContinousLogin;
        /// <summary> Daily login rewards given this week (Monday first), and that week's Monday </summary>
        public List<byte> m_listEverydayLoginDNum = new List<byte>();
        public DateTime m_dtEverydayLoginWeek;
        /// <summary> Relief (daily alms) uses left today </summary>
        public int m_iRemainReceiveTimes = 3;
        /// <summary> Golden miner energy; full for a new player </summary>
        public int m_iMinerEnergy = 30;

        // Shop group (ShopApi): coupon orders waiting for their receipt (order number -> shop
        // entry), the pay platform's orders already credited, the total top-up in fen, the month
        // card's award days left and how often each shop entry was bought.
        public Dictionary<string, int> m_dicPayOrders = new Dictionary<string, int>();
        public HashSet<string> m_setPaidOrders = new HashSet<string>();
        public int m_iTotalInfullNum;
        public int m_iMonthCardDays;
        public Dictionary<int, int> m_dicBuyTimes = new Dictionary<int, int>();

        // Rewards group (RewardsApi): the continuous-login milestones given (EDLoginTData.num);
        // the login notices popped up (notice id, times); the day the jump notices were handed
        // out; the day tasks claimed today and the week tasks claimed this week (num, with the day
        // and the week's Monday they count for); the grow task stages claimed (num, stages); the
        // customized activity items claimed (activity id, item indexes).
        public List<byte> m_listEverydayLoginCNum = new List<byte>();
        public Dictionary<int, int> m_dicNoticeShown = new Dictionary<int, int>();
        public DateTime m_dtJumpNoticeDay;
        public List<int> m_listDayTaskGain = new List<int>();
        public DateTime m_dtTaskDay;
        public List<int> m_listWeekTaskGain = new List<int>();
        public DateTime m_dtTaskWeek;
        public Dictionary<int, int> m_dicGrowTaskStage = new Dictionary<int, int>();
        public Dictionary<int, List<int>> m_dicActivityGain = new Dictionary<int, List<int>>();
        /// <summary> Per activity: the comments or wish-pool draws the player has made </summary>
        public Dictionary<int, int> m_dicActivityDone = new Dictionary<int, int>();
        // The fishing room's play that the day's and the week's tasks count (RewardsApi.CountRoomPlay).
        public Dictionary<int, int> m_dicRoomDay = new Dictionary<int, int>();
        public Dictionary<int, int> m_dicRoomWeek = new Dictionary<int, int>();
        // The last newbie task (NTask.num) the fishing room paid, 0 none.
        public int m_iNewTaskDone;

        // Social group (SocialApi): friends and the friend requests waiting for an answer, the
        // gifts sent today (and their day), the gift records, the mails, the club the player is
        // in and the club the player leads, the recommendations offered next, the timeline shares,
        // the LINE invites sent (open id, time).
        public List<int> m_listFriendIds = new List<int>();
        public List<SocialApi.FriendApply> m_listFriendApplies = new List<SocialApi.FriendApply>();
        public List<int> m_listGivenToday = new List<int>();
        public DateTime m_dtGiveDay;
        public List<SocialApi.Gift> m_listGifts = new List<SocialApi.Gift>();
        public List<SocialApi.Mail> m_listMails = new List<SocialApi.Mail>();
        public int m_iClubId;
        public SocialApi.Club m_club;
        public int m_iRecommendFrom;
        public int m_iShareCount;
        public string m_szLastShare;
        public Dictionary<string, DateTime> m_dicInvited = new Dictionary<string, DateTime>();

        // Bag group (BagApi): props by id and count; cannons (prop id up to 2000, the default
        // cannon 1000 equipped) and fish scene skins (above 2000) by uuid; the equipped gun seat;
        // the chance of a forge without essence.
        public Dictionary<int, int> m_dicProps = new Dictionary<int, int>();
        public List<Happy_BuYu.Lobby.EquipmentInfoDef> m_listEquipment = new List<Happy_BuYu.Lobby.EquipmentInfoDef>
        {
            new Happy_BuYu.Lobby.EquipmentInfoDef { iUUID = 1, iPropID = 1000, iPropNum = 1, iLevel = 1, iIsEquiped = 1 },
        };
        /// <summary> The uuid the next cannon or skin the player gets is given </summary>
        public int m_iNextUUID = 2;
        public int m_iEquipGunSeatId;
        public Random m_rndForge = new Random();

        // Room group (RoomApi, FishRooms): the game start the game server takes once, the
        // experience of the player's level, the gun the last game ended with.
        public bool m_bGameStarted;
        public int m_iExp;
        public int m_iGameEndGunId;

        // Play group (FishChildServer, GameRoomServer): the award fish caught towards the free
        // lottery, the award pool's gold, the lottery level drawn and not chosen yet (0 none).
        public int m_iAwardFish;
        public int m_iAwardPool;
        public int m_iLotteryLvl;
        // ... the shouts paid for and not yet sent; the end of a chat ban (unix seconds, 0 none).
        public int m_iShoutsPaid;
        public long m_lBanMsgUntil;

        // Modes group (ModesApi): the fast match signed up for (room type, 0 none); the golden
        // miner's energy clock (unix ms of the last point back, the energy itself is
        // m_iMinerEnergy), the last level passed, each passed level's best score, the miner props
        // (prop id, count), the level being played (0 none) and the extensions bought in it.
        public int m_iFastMatchType;
        /// <summary> The last fast match's points and rank </summary>
        public int m_iFastMatchPoint;
        public int m_iFastMatchRank;
        public long m_lMinerEnergyStartTime;
        public int m_iMinerMaxRound;
        public Dictionary<int, int> m_dicMinerScore = new Dictionary<int, int>();
        public Dictionary<int, int> m_dicMinerProps = new Dictionary<int, int>();
        public int m_iMinerRound;
        public int m_iMinerAddTimes;
        // ... and the aquarium: its fish, the id of the last one, its experience and fish coins.
        public List<ModesApi.AquaFish> m_listAquaFish = new List<ModesApi.AquaFish>();
        public int m_iAquaFishNextId;
        public int m_iAquaExp;
        public int m_iFishCoin;
        // ... and the miner map's strengthening levels (type 1..6), skill levels (type 1..4) and
        // skill points (the beans are the bag prop 53).
        public int[] m_arrAOStrengthen = new int[6];
        public int[] m_arrAOSkill = new int[4];
        public int m_iAOSkillPoint;
        // ... and the day the golden miner levels were last entered, with that day's count.
        public DateTime m_dtMinerPlayDay;
        public int m_iMinerPlayToday;
    }

    public class Users
    {
        private const int GUEST_PID = 3;
        private readonly object m_lock = new object();
        private readonly Dictionary<int, User> m_byId = new Dictionary<int, User>();
        private readonly Dictionary<string, User> m_byOpenId = new Dictionary<string, User>();
        /// <summary> The world file's users not yet logged in: by the open id an SDK signs in, and the guests in turn </summary>
        private readonly Dictionary<string, User> m_worldByOpenId = new Dictionary<string, User>();
        private readonly List<User> m_listWorldGuests = new List<User>();
        /// <summary> The user ids whose login is refused (the world file's bans) </summary>
        public readonly HashSet<int> m_setBanned = new HashSet<int>();
        private int m_iNextId = 10000;

        /// <summary>
        /// A guest comes back with the id the device kept (0 the first time: the world file's next
        /// guest, or a new one); any other platform user by its open id (named by the login's name
        /// the first time). Each login gets a new token; a banned user gets null.
        /// </summary>
        public User Login(int iPid, string szOpenId, int guestUserId, string szName = null)
        {
            lock (m_lock)
            {
                User user;
                if (iPid == GUEST_PID)
                {
                    if (guestUserId == 0 || !m_byId.TryGetValue(guestUserId, out user) || user.m_iPid != GUEST_PID)
                    {
                        user = m_listWorldGuests.Count > 0 ? m_listWorldGuests[0] : Create(iPid, string.Empty);
                        user.m_szNickName = user.m_szNickName ?? "Guest" + user.m_iUserId;
                    }
                }
                else if (!m_byOpenId.TryGetValue(iPid + ":" + szOpenId, out user))
                {
                    if (!m_worldByOpenId.Remove(szOpenId, out user))
                    {
                        user = Create(iPid, szOpenId);
                    }
                    user.m_iPid = iPid;
                    user.m_szNickName = user.m_szNickName ?? szName ?? "Player" + user.m_iUserId;
                    m_byOpenId[iPid + ":" + szOpenId] = user;
                }
                if (m_setBanned.Contains(user.m_iUserId))
                {
                    return null;
                }
                m_listWorldGuests.Remove(user);
                user.m_szToken = Guid.NewGuid().ToString("N");
                return user;
            }
        }

        /// <summary> A user of the world file: signed in by that open id, or the next guest, or with its token alone. </summary>
        public User Add(int iUserId, string szOpenId, bool bGuest)
        {
            lock (m_lock)
            {
                User user = new User { m_iUserId = iUserId, m_iPid = bGuest ? GUEST_PID : 0, m_szOpenId = szOpenId ?? string.Empty };
                user.m_szNickName = szOpenId == null && !bGuest ? "Player" + iUserId : null;
                m_byId[iUserId] = user;
                m_iNextId = Math.Max(m_iNextId, iUserId);
                if (szOpenId != null)
                {
                    m_worldByOpenId[szOpenId] = user;
                }
                if (bGuest)
                {
                    m_listWorldGuests.Add(user);
                }
                return user;
            }
        }

        /// <summary> The user the request's id and token name, or null when the token is not the current one. </summary>
        public User Find(int iUserId, string szToken)
        {
            lock (m_lock)
            {
                User user;
                if (m_byId.TryGetValue(iUserId, out user) && user.m_szToken == szToken)
                {
                    return user;
                }
                return null;
            }
        }

        public List<User> All()
        {
            lock (m_lock)
            {
                return new List<User>(m_byId.Values);
            }
        }

        private User Create(int iPid, string szOpenId)
        {
            User user = new User { m_iUserId = ++m_iNextId, m_iPid = iPid, m_szOpenId = szOpenId };
            m_byId[user.m_iUserId] = user;
            return user;
        }
    }
}
