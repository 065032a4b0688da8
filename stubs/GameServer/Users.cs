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
    }

    public class Users
    {
        private const int GUEST_PID = 3;
        private readonly object m_lock = new object();
        private readonly Dictionary<int, User> m_byId = new Dictionary<int, User>();
        private readonly Dictionary<string, User> m_byOpenId = new Dictionary<string, User>();
        private int m_iNextId = 10000;

        /// <summary>
        /// A guest comes back with the id the device kept (0 the first time); any other platform
        /// user by its open id. Each login gets a new token.
        /// </summary>
        public User Login(int iPid, string szOpenId, int guestUserId)
        {
            lock (m_lock)
            {
                User user;
                if (iPid == GUEST_PID)
                {
                    if (guestUserId == 0 || !m_byId.TryGetValue(guestUserId, out user) || user.m_iPid != GUEST_PID)
                    {
                        user = Create(iPid, string.Empty, "Guest");
                    }
                }
                else if (!m_byOpenId.TryGetValue(iPid + ":" + szOpenId, out user))
                {
                    user = Create(iPid, szOpenId, "Player");
                    m_byOpenId[iPid + ":" + szOpenId] = user;
                }
                user.m_szToken = Guid.NewGuid().ToString("N");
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

        private User Create(int iPid, string szOpenId, string name)
        {
            User user = new User { m_iUserId = ++m_iNextId, m_iPid = iPid, m_szOpenId = szOpenId };
            user.m_szNickName = name + user.m_iUserId;
            m_byId[user.m_iUserId] = user;
            return user;
        }
    }
}
