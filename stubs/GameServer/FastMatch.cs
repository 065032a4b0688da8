// Stand-in for the game's servers: the fast match in the fishing room. Players the lobby signed
// up (HTTP 63) for a tier's room type wait on the game port, which counts them to each other,
// until the match is full; then it starts, they sit down and fire its shots on the fish child
// port: a shot costs no gold, a catch scores the fish's gold as points, and the bet is the
// one the client's turn rule gives for the shots left (BY_SpeedMatchProfile). The match ends
// when its time (speedMatchCof.xml time_FastMatch) is up or every player has fired its shots,
// and pays the tier's prizes by rank to the players who scored (the game port sends the new
// account).
using System;
using System.Collections.Generic;
using System.IO;
using Happy_BuYu.Game;
using Happy_BuYu.GlobalDefine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Util;
using PokerCommon.Model.Msg;
using PokerUtil;

namespace GameServer
{
    public class FastMatch
    {
        /// <summary> Players a match takes: it starts when full (the wait panel's n/8) </summary>
        public const int PLAYERS = 8;
        private const int HEAD_URL_LEN = 256;

        // Game port: the match starts, the players signed up so far.
        private const int MATCH_READY = 9;
        private const int PLAYER_NUM = 10;
        // Fish child port: a player's shots and points, new ranks, the match's result.
        private const int EXTRA_INFO = (int)UdpMsgDef.UdpMsgNoteDef.QUICK_MATCH_EXTRA_INFO_NOTICE;
        private const int RANK = CMDDef.UDP_SPEED_MATCH_NOWRANK;
        private const int RESULT = CMDDef.UDP_SPEED_MATCH_RESULT;
        /// <summary> The prize ids of the config: gold, diamonds </summary>
        private const int PRIZE_GOLD = 0;
        private const int PRIZE_GEM = 1;

        /// <summary> One match of a tier: its players in sign-up order, and once started their shots left and points. </summary>
        public class Match
        {
            public int m_iRoomType;
            public readonly List<User> m_lisPlayers = new List<User>();
            /// <summary> When it started, MinValue while it waits </summary>
            public DateTime m_dtStart = DateTime.MinValue;
            public readonly Dictionary<User, int> m_dicShots = new Dictionary<User, int>();
            public readonly Dictionary<User, int> m_dicPoints = new Dictionary<User, int>();
        }

        private readonly FishRooms m_rooms;
        private readonly ModesApi.FastMatchConf m_conf;
        /// <summary> Seconds a match runs (time_FastMatch) </summary>
        public int m_iSeconds;
        public readonly List<Match> m_lisMatch = new List<Match>();
        /// <summary> The waiting players' game-port links (null for one not linked) </summary>
        private readonly Dictionary<User, TcpFrameServer.Connection> m_dicMain = new Dictionary<User, TcpFrameServer.Connection>();

        public FastMatch(FishRooms rooms, string assetsDir)
        {
            m_rooms = rooms;
            m_conf = new ModesApi.FastMatchConf(assetsDir);
            m_iSeconds = m_conf.m_iSeconds;
        }

        /// <summary> The started match the user plays in, or null. </summary>
        public Match Of(User user)
        {
            return m_lisMatch.Find(m => m.m_dtStart != DateTime.MinValue && m.m_lisPlayers.Contains(user));
        }

        /// <summary>
        /// A signed-up player is in the room: it joins the waiting match of its tier (a new one
        /// when none waits), everyone waiting is told how many they are, and a full match starts.
        /// </summary>
        public void Join(User user, TcpFrameServer.Connection main)
        {
            Match match = m_lisMatch.Find(m => m.m_iRoomType == user.m_iFastMatchType && m.m_dtStart == DateTime.MinValue);
            if (match == null)
            {
                match = new Match { m_iRoomType = user.m_iFastMatchType };
                m_lisMatch.Add(match);
            }
            if (!match.m_lisPlayers.Contains(user))
            {
                match.m_lisPlayers.Add(user);
            }
            m_dicMain[user] = main;
            Console.WriteLine("FastMatch user " + user.m_iUserId + " waits for match " + match.m_iRoomType + ": " + match.m_lisPlayers.Count + "/" + PLAYERS);
            byte[] count = PlayerNum(match);
            foreach (User player in match.m_lisPlayers)
            {
                if (m_dicMain[player] != null)
                {
                    m_dicMain[player].SendBytes(PLAYER_NUM, (byte[])count.Clone());
                }
            }
            if (match.m_lisPlayers.Count < PLAYERS)
            {
                return;
            }
            match.m_dtStart = DateTime.UtcNow;
            foreach (User player in match.m_lisPlayers)
            {
                match.m_dicShots[player] = BY_SpeedMatchProfile.m_iTurnLeftShotNum[0];
                match.m_dicPoints[player] = 0;
                if (m_dicMain[player] != null)
                {
                    m_dicMain[player].SendBytes(MATCH_READY, XConvert.ToByte(new MsgHeadDef()));
                }
                m_dicMain.Remove(player);
            }
            Console.WriteLine("FastMatch match " + match.m_iRoomType + " starts");
        }

        /// <summary> A waiting player's link ended: it leaves the match it waited for. </summary>
        public void Leave(TcpFrameServer.Connection main)
        {
            User user = main.m_user;
            if (user == null || !m_dicMain.ContainsKey(user) || m_dicMain[user] != main)
            {
                return;
            }
            m_dicMain.Remove(user);
            foreach (Match match in m_lisMatch)
            {
                if (match.m_dtStart == DateTime.MinValue)
                {
                    match.m_lisPlayers.Remove(user);
                }
            }
        }

        /// <summary> The count, then the players' ids and head urls, eight of each. </summary>
        private static byte[] PlayerNum(Match match)
        {
            MemoryStream ms = new MemoryStream();
            byte[] head = XConvert.ToByte(new QuickMatchPlayerNumMsg { uiPlayerNum = (uint)match.m_lisPlayers.Count });
            ms.Write(head, 0, head.Length);
            for (int i = 0; i < PLAYERS; i++)
            {
                ms.Write(BitConverter.GetBytes(i < match.m_lisPlayers.Count ? match.m_lisPlayers[i].m_iUserId : 0), 0, 4);
            }
            ms.Write(new byte[PLAYERS * HEAD_URL_LEN], 0, PLAYERS * HEAD_URL_LEN);
            return ms.ToArray();
        }

        /// <summary> The bet of the turn the player's shots left are in (the client's rule), 0 outside a match. </summary>
        public int TurnBet(User user)
        {
            Match match = Of(user);
            if (match == null)
            {
                return 0;
            }
            for (int i = 2; i >= 0; i--)
            {
                if (match.m_dicShots[user] <= BY_SpeedMatchProfile.m_iTurnLeftShotNum[i])
                {
                    return BY_SpeedMatchProfile.m_iTurnBet[i];
                }
            }
            return BY_SpeedMatchProfile.m_iTurnBet[0];
        }

        /// <summary> The player fires one of its match's shots: false when it has none left. </summary>
        public bool Fire(User user)
        {
            Match match = Of(user);
            if (match.m_dicShots[user] <= 0)
            {
                return false;
            }
            match.m_dicShots[user]--;
            return true;
        }

        /// <summary> A catch in a match scores its gold as points: false outside a match. </summary>
        public bool Score(User user, int iPoints)
        {
            Match match = Of(user);
            if (match == null)
            {
                return false;
            }
            match.m_dicPoints[user] += iPoints;
            return true;
        }

        /// <summary> A player's shots left and points. </summary>
        public QuickMatchExtraInfoNotice Extra(FishTable.Seat seat)
        {
            Match match = Of(seat.m_user);
            return new QuickMatchExtraInfoNotice { cPos = (byte)seat.m_iPos, usQuickMatchShotNum = (ushort)match.m_dicShots[seat.m_user], uiQuickMatchPoint = (uint)match.m_dicPoints[seat.m_user] };
        }

        /// <summary> A match player logged in at its table: it learns the shots and points of everyone there, they learn its. </summary>
        public void Seated(FishTable.Seat seat)
        {
            if (Of(seat.m_user) == null)
            {
                return;
            }
            foreach (FishTable.Seat other in seat.m_table.m_seats)
            {
                if (other != null && other != seat && other.m_child != null && Of(other.m_user) != null)
                {
                    seat.m_child.Send(EXTRA_INFO, Extra(other));
                    other.m_child.Send(EXTRA_INFO, Extra(seat));
                }
            }
            seat.m_child.Send(EXTRA_INFO, Extra(seat));
        }

        /// <summary> A catch changed the points: each of the match's players learns its rank among them. </summary>
        public void Ranks(Match match)
        {
            List<User> ranked = Ranked(match);
            for (int i = 0; i < ranked.Count; i++)
            {
                FishTable.Seat seat = m_rooms.SeatOf(ranked[i]);
                if (seat != null && seat.m_child != null)
                {
                    seat.m_child.Send(RANK, new FastMatchRankInfo { cRank = (byte)(i + 1), uiPoint = (uint)match.m_dicPoints[ranked[i]] });
                }
            }
        }

        /// <summary> The match's players by points, sign-up order among equals. </summary>
        private static List<User> Ranked(Match match)
        {
            List<User> ranked = new List<User>(match.m_lisPlayers);
            ranked.Sort((a, b) => match.m_dicPoints[b] != match.m_dicPoints[a]
                ? match.m_dicPoints[b].CompareTo(match.m_dicPoints[a])
                : match.m_lisPlayers.IndexOf(a).CompareTo(match.m_lisPlayers.IndexOf(b)));
            return ranked;
        }

        /// <summary>
        /// Ends each match whose time is up or whose players have fired all their shots: the
        /// players rank by points (sign-up order among equals), each who scored gets the prize of
        /// its rank, if the tier has one; the players in the room get the result and their
        /// account, and each must sign up again for another match.
        /// </summary>
        public void Tick()
        {
            foreach (Match match in m_lisMatch.ToArray())
            {
                if (match.m_dtStart == DateTime.MinValue)
                {
                    continue;
                }
                bool bShotsOut = match.m_lisPlayers.TrueForAll(u => match.m_dicShots[u] <= 0);
                if (!bShotsOut && (DateTime.UtcNow - match.m_dtStart).TotalSeconds < m_iSeconds)
                {
                    continue;
                }
                m_lisMatch.Remove(match);
                List<User> ranked = Ranked(match);
                speedMatchAttri tier = m_conf.m_dicMatch[match.m_iRoomType];
                for (int i = 0; i < ranked.Count; i++)
                {
                    User user = ranked[i];
                    user.m_iFastMatchType = 0;
                    user.m_iFastMatchPoint = match.m_dicPoints[user];
                    user.m_iFastMatchRank = i + 1;
                    FastMatchResultInfo result = new FastMatchResultInfo { cRank = (byte)(i + 1), uiPoint = (uint)user.m_iFastMatchPoint };
                    if (user.m_iFastMatchPoint > 0 && i < tier.lisAwardNums.Count)
                    {
                        result.iAwardID = tier.lisAwardIDs[i];
                        result.iAwardNum = tier.lisAwardNums[i];
                        if (tier.lisAwardIDs[i] == PRIZE_GOLD)
                        {
                            user.m_iMoney += tier.lisAwardNums[i];
                        }
                        else if (tier.lisAwardIDs[i] == PRIZE_GEM)
                        {
                            user.m_iIntegral += tier.lisAwardNums[i];
                        }
                    }
                    Console.WriteLine("FastMatch match " + match.m_iRoomType + " user " + user.m_iUserId + " rank " + user.m_iFastMatchRank + " points " + user.m_iFastMatchPoint);
                    FishTable.Seat seat = m_rooms.SeatOf(user);
                    if (seat != null)
                    {
                        // The match's bullets still flying catch nothing.
                        seat.m_dicShots.Clear();
                    }
                    if (seat != null && seat.m_child != null)
                    {
                        seat.m_child.Send(RESULT, result);
                    }
                }
            }
        }
    }
}
