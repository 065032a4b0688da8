// Stand-in for the game's lobby web API, the faction (club) requests: the player's own club (132),
// the club list (147), search by name (140) and by id (130), create (133), apply (134) and join
// directly (151), the members (135, 136), promote/demote (137), leave or hand over (138), kick
// (139), invite (141, 148), the notice (142), the ranking (146), the applications and their audit
// (152-156), the settings (157). A club is SocialApi.Club, held by its president (User.m_club);
// its members are the players whose User.m_iClubId is its id.
using System;
using System.Collections.Generic;
using System.Reflection;
using Happy_BuYu.Lobby;
using PokerCommon.Model.Msg;
using PokerUtil;

namespace GameServer
{
    public static class FactionApi
    {
        /// <summary> What a club keeps beside SocialApi.Club's id, name, level and members. </summary>
        public class Setting
        {
            public string m_szNotice = string.Empty;
            public int m_iFlag = 1;
            /// <summary> 0..2 free, minimum level, minimum gun bet with the leader's audit; 3..5 without </summary>
            public int m_iJoinWay;
            public int m_iJoinLimit;
            public List<int> m_listVices = new List<int>();
            public List<int> m_listApplies = new List<int>();
            /// <summary> When each member joined (a member without one joined before today) </summary>
            public Dictionary<int, DateTime> m_dicJoined = new Dictionary<int, DateTime>();
            /// <summary> Yesterday's red packets still to draw, the members who may draw one today, and today's draws </summary>
            public List<int> m_listPackets = new List<int>();
            public List<int> m_listFire = new List<int>();
            public List<KeyValuePair<int, int>> m_listDrawn = new List<KeyValuePair<int, int>>();
            public List<UI_FactionChat.ChatInfo> m_listChat = new List<UI_FactionChat.ChatInfo>();
        }

        /// <summary> Clubs one page of the list and of the ranking holds </summary>
        private const int PAGE_SIZE = 10;
        /// <summary> Chat lines a club keeps </summary>
        private const int CHAT_MAX = 50;
        /// <summary> The first id a created club gets </summary>
        private const int FIRST_CLUB_ID = 1001;
        private const int POS_VICE = (int)HomeBoy.HomeBoyPosition.Type_vice;
        private const int POS_ADMIN = (int)HomeBoy.HomeBoyPosition.Type_Admin;
        private const int POS_COMMON = (int)HomeBoy.HomeBoyPosition.Type_Common;

        public static void Register(Server server, LobbyWeb web)
        {
            // Requests that change a club or another player are done one at a time.
            object clubs = new object();
            web.On((int)GD_Event_DefAll.Faction_UserOpti, (user, data) => { lock (clubs) { return SelfClub(server, user); } });
            web.On((int)GD_Event_DefAll.Fish_Faction_ApplyJoinListOpti, (user, data) => { lock (clubs) { return ClubList(server, Clubs(server), (int)SocialApi.ReadPrivate(typeof(UI_FactionList), "MsgSend_GetClubList", data)["page"]); } });
            web.On((int)GD_Event_DefAll.Fish_Faction_QueryOpti, (user, data) => { lock (clubs) { return SearchName(server, (string)SocialApi.ReadPrivate(typeof(UI_FactionList), "MsgSend_SearchClub", data)["clubName"]); } });
            web.On((int)GD_Event_DefAll.Fish_Faction_ApplyInfoMessage, (user, data) => { lock (clubs) { return ClubInfo(server, XConvert.ToObject<UI_Faction.sendMsg>(data).clubId); } });
            web.On((int)GD_Event_DefAll.Fish_Faction_ConfirmCreateOpti, (user, data) => { lock (clubs) { return Create(server, user, XConvert.ToObject<UI_CreatFaction.MsgSend_Creat>(data).clubName); } });
            web.On((int)GD_Event_DefAll.Fish_Faction_InfoOpti, (user, data) => { lock (clubs) { return Apply(server, user, (int)SocialApi.ReadPrivate(typeof(UI_FactionList), "MsgSend_SendApply", data)["clubId"], false); } });
            web.On((int)GD_Event_DefAll.Fish_FactionMarqueeQuery, (user, data) => { lock (clubs) { return Apply(server, user, (int)SocialApi.ReadPrivate(typeof(UI_FactionList), "MsgSend_SendApply", data)["clubId"], true); } });
            web.On((int)ExitClubProtocol.Msg_GetMemberList, (user, data) => { lock (clubs) { return MemberList(server, (int)SocialApi.ReadPrivate(typeof(UI_FactionMember), "sendMsg", data)["clubID"]); } });
            web.On((int)ExitClubProtocol.Msg_GetMemberExtendList, (user, data) => { lock (clubs) { return MemberExtend(server, (string)SocialApi.ReadPrivate(typeof(UI_FactionMember), "sendMsg_Extend", data)["memberIDStr"]); } });
            web.On((int)ExitClubProtocol.Msg_ClubAdjustMem, (user, data) => { lock (clubs) { return Adjust(server, user, SocialApi.ReadPrivate(typeof(UI_FactionMember), "sendMsg_Adjust", data)); } });
            web.On((int)ExitClubProtocol.Msg_ExitClub, (user, data) => { lock (clubs) { return Leave(server, user); } });
            web.On((int)ExitClubProtocol.Msg_RemoveClubMember, (user, data) => { lock (clubs) { return Kick(server, user, (string)SocialApi.ReadPrivate(typeof(UI_FactionMember), "sendMsg_Remove", data)["MenberIdArr"]); } });
            web.On((int)ExitClubProtocol.Msg_ClubInvite, (user, data) => { lock (clubs) { return Invite(server, user, (int)SocialApi.ReadPrivate(typeof(UI_FactionMember), "sendMsg_Invite", data)["inviteID"], typeof(UI_FactionMember)); } });
            web.On((int)GD_Event_DefAll.Fish_Faction_AskExitJoinMessage, (user, data) => { lock (clubs) { return Invite(server, user, (int)SocialApi.ReadPrivate(typeof(UI_Faction), "sendMsg_Invite", data)["inviteID"], typeof(UI_Faction)); } });
            web.On((int)ExitClubProtocol.Msg_ClubChange, (user, data) => { lock (clubs) { return Notice(server, user, (string)SocialApi.ReadPrivate(typeof(UI_FactionMember), "sendMsg_Change", data)["notice"]); } });
            web.On((int)GD_Event_DefAll.Fish_FactionRankListOpti, (user, data) => { lock (clubs) { return Ranking(server, user, (int)SocialApi.ReadPrivate(typeof(UI_FactionRank), "MsgSend_GetClubRank", data)["page"]); } });
            web.On((int)CMD_LB_ADDTIONAL.LB_CLUB_APPLY_INFO, (user, data) => { lock (clubs) { return Applies(server, user); } });
            web.On((int)CMD_LB_ADDTIONAL.LB_CLUB_AGREE_APPLY, (user, data) => { lock (clubs) { return Audit(server, user, (int)SocialApi.ReadPrivate(typeof(UI_FactionAudit), "sendMsg", data)["clubID"], true); } });
            web.On((int)CMD_LB_ADDTIONAL.LB_CLUB_REFUSE_APPLY, (user, data) => { lock (clubs) { return Audit(server, user, (int)SocialApi.ReadPrivate(typeof(UI_FactionAudit), "sendMsg", data)["clubID"], false); } });
            web.On((int)CMD_LB_ADDTIONAL.LB_CLUB_ONEKEY_AGREE_APPLY, (user, data) => { lock (clubs) { return AuditAll(server, user, true); } });
            web.On((int)CMD_LB_ADDTIONAL.LB_CLUB_ONEKEY_REFUSE_APPLY, (user, data) => { lock (clubs) { return AuditAll(server, user, false); } });
            web.On((int)GD_Event_DefAll.ChatMessage, (user, data) => { lock (clubs) { return Chat(server, user, XConvert.ToObject<UI_FactionChat.MsgSend_Chat>(data).content); } });
            web.On((int)GD_Event_DefAll.ChatMessageCirculate, (user, data) => { lock (clubs) { return ChatLines(server, user, XConvert.ToObject<UI_FactionChat.MsgSend_GetChat>(data).lastChatID); } });
            web.On((int)GD_Event_DefAll.Fish_FactionRedPacketMessage, (user, data) => { lock (clubs) { return DrawPacket(server, user); } });
            web.On((int)CMD_LB_ADDTIONAL.LB_CLUB_EDIT, (user, data) => { lock (clubs) { return Edit(server, user, SocialApi.ReadPrivate(typeof(UI_FactionAudit), "sendMsg_Set", data)); } });
        }

        #region the client's private message classes
        /// <summary> A reply of a class the client keeps private: its fields in their order. </summary>
        private static object Make(Type owner, string name, params object[] values)
        {
            Type type = owner.GetNestedType(name, BindingFlags.Public | BindingFlags.NonPublic);
            object msg = Activator.CreateInstance(type, true);
            FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
            for (int i = 0; i < values.Length; i++)
            {
                fields[i].SetValue(msg, values[i]);
            }
            return msg;
        }
        #endregion

        #region clubs and members
        private static List<SocialApi.Club> Clubs(Server server)
        {
            List<SocialApi.Club> clubs = new List<SocialApi.Club>();
            foreach (User u in server.m_users.All())
            {
                if (u.m_club != null)
                {
                    clubs.Add(u.m_club);
                }
            }
            clubs.Sort((a, b) => a.m_iId.CompareTo(b.m_iId));
            return clubs;
        }

        private static SocialApi.Club FindClub(Server server, int iClubId)
        {
            return Clubs(server).Find(c => c.m_iId == iClubId);
        }

        private static User President(Server server, SocialApi.Club club)
        {
            return server.m_users.All().Find(u => u.m_club == club);
        }

        /// <summary> The club's members, its president first. </summary>
        private static List<User> Members(Server server, SocialApi.Club club)
        {
            List<User> members = server.m_users.All().FindAll(u => u.m_club == club || (u.m_club == null && u.m_iClubId == club.m_iId));
            members.Sort((a, b) => (a.m_club == club) != (b.m_club == club) ? (a.m_club == club ? -1 : 1) : a.m_iUserId.CompareTo(b.m_iUserId));
            return members;
        }

        /// <summary> HomeBoy.HomeBoyPosition of a member </summary>
        private static int Position(SocialApi.Club club, User user)
        {
            if (user.m_club == club)
            {
                return POS_ADMIN;
            }
            return club.m_faction.m_listVices.Contains(user.m_iUserId) ? POS_VICE : POS_COMMON;
        }

        /// <summary> The club the player is in, or null. </summary>
        private static SocialApi.Club ClubOf(Server server, User user)
        {
            return user.m_club ?? (user.m_iClubId == 0 ? null : FindClub(server, user.m_iClubId));
        }

        /// <summary> Members a club of the level may have (factionCof.xml [level]). </summary>
        private static int Size(Server server, int iLevel)
        {
            Utilities.ConfFileReader reader = new Utilities.ConfFileReader();
            reader.LoadStr(System.IO.File.ReadAllText(System.IO.Path.Combine(server.AssetsDir, "Games_Resource/BY/Common/config/factionCof.xml")));
            string[] cols = reader.GetString("level", "index_" + iLevel, string.Empty).Split('\t');
            return cols.Length >= 2 ? int.Parse(cols[1]) : 0;
        }

        private static void Join(Server server, SocialApi.Club club, User user)
        {
            user.m_iClubId = club.m_iId;
            club.m_faction.m_dicJoined[user.m_iUserId] = DateTime.Now;
            if (!club.m_listMembers.Contains(user.m_iUserId))
            {
                club.m_listMembers.Add(user.m_iUserId);
            }
            user.m_listMails.RemoveAll(m => m.m_iType == SocialApi.MAIL_CLUB);
            foreach (SocialApi.Club other in Clubs(server))
            {
                other.m_faction.m_listApplies.Remove(user.m_iUserId);
            }
        }

        private static void Remove(SocialApi.Club club, User user)
        {
            user.m_iClubId = 0;
            club.m_listMembers.Remove(user.m_iUserId);
            club.m_faction.m_listVices.Remove(user.m_iUserId);
        }

        private static User FindUser(Server server, int iUserId)
        {
            return server.m_users.All().Find(u => u.m_iUserId == iUserId);
        }

        private static byte[] Result(Type owner, int iResult)
        {
            return XConvert.ToByte(Make(owner, "Msg_result", iResult, 0));
        }
        #endregion

        /// <summary> The player's club (0: none), position and join time. </summary>
        private static byte[] SelfClub(Server server, User user)
        {
            SocialApi.Club club = ClubOf(server, user);
            Faction.MsgResult_GetSelfClub msg = new Faction.MsgResult_GetSelfClub();
            if (club != null)
            {
                msg.clubID = club.m_iId;
                msg.position = Position(club, user);
                DateTime joined;
                if (!club.m_faction.m_dicJoined.TryGetValue(user.m_iUserId, out joined))
                {
                    joined = DateTime.Today.AddDays(-1);
                }
                msg.joinTime = new DateTimeOffset(joined).ToUnixTimeMilliseconds();
            }
            return XConvert.ToByte(msg);
        }

        private static UI_FactionList.MsgResult_ClubInfo Row(Server server, SocialApi.Club club)
        {
            return new UI_FactionList.MsgResult_ClubInfo { clubId = club.m_iId, clubName = club.m_szName, clubLv = club.m_iLevel, memberCount = Members(server, club).Count, flagNum = club.m_faction.m_iFlag };
        }

        /// <summary> Page p (from 1) of the clubs, by id. </summary>
        private static byte[] ClubList(Server server, List<SocialApi.Club> clubs, int iPage)
        {
            List<object> parts = new List<object>();
            for (int i = (Math.Max(iPage, 1) - 1) * PAGE_SIZE; i < clubs.Count && parts.Count < PAGE_SIZE; i++)
            {
                parts.Add(Row(server, clubs[i]));
            }
            parts.Insert(0, Make(typeof(UI_FactionList), "MsgResult_GetClubList", 0, parts.Count));
            return LobbyWeb.Join(parts.ToArray());
        }

        private static byte[] SearchName(Server server, string szName)
        {
            return ClubList(server, Clubs(server).FindAll(c => !string.IsNullOrEmpty(szName) && c.m_szName.Contains(szName)), 1);
        }

        /// <summary> One club in full, or result 1 when there is no such club. </summary>
        private static byte[] ClubInfo(Server server, int iClubId)
        {
            SocialApi.Club club = FindClub(server, iClubId);
            if (club == null)
            {
                return XConvert.ToByte(Make(typeof(UI_Faction), "Msg_result", 1));
            }
            User president = President(server, club);
            object info = Make(typeof(UI_Faction), "clubInfo", club.m_szName, club.m_iLevel, club.m_faction.m_iFlag, club.m_faction.m_iJoinWay,
                club.m_faction.m_iJoinLimit, club.m_faction.m_szNotice, Members(server, club).Count, president.m_szNickName, 0, 0,
                string.Join(",", club.m_faction.m_listPackets), string.Join(",", club.m_faction.m_listDrawn.ConvertAll(d => d.Key + "-" + d.Value)),
                string.Join(",", club.m_faction.m_listFire), 0, ShopApi.VipLevel(president.m_iTotalInfullNum), string.Empty);
            return LobbyWeb.Join(Make(typeof(UI_Faction), "Msg_result", 0), info);
        }

        /// <summary> A new club of level 1, led by the player, who must be in none. </summary>
        private static byte[] Create(Server server, User user, string szName)
        {
            if (ClubOf(server, user) != null || string.IsNullOrEmpty(szName) || Clubs(server).Exists(c => c.m_szName == szName))
            {
                return XConvert.ToByte(new UI_CreatFaction.MsgResult_Creat { iResult = 1 });
            }
            int iId = FIRST_CLUB_ID;
            foreach (SocialApi.Club c in Clubs(server))
            {
                iId = Math.Max(iId, c.m_iId + 1);
            }
            user.m_club = new SocialApi.Club { m_iId = iId, m_szName = szName };
            Join(server, user.m_club, user);
            return XConvert.ToByte(new UI_CreatFaction.MsgResult_Creat { clubID = iId });
        }

        /// <summary>
        /// An application, waiting for the president's or vice's audit; or, for a club whose join
        /// way needs no audit, joining it at once. Refused when the player is in a club, the club
        /// is full or the player below its minimum level or gun bet.
        /// </summary>
        private static byte[] Apply(Server server, User user, int iClubId, bool bDirect)
        {
            SocialApi.Club club = FindClub(server, iClubId);
            if (club == null || ClubOf(server, user) != null || Members(server, club).Count >= Size(server, club.m_iLevel)
                || bDirect != club.m_faction.m_iJoinWay >= 3)
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
            }
            int iWay = club.m_faction.m_iJoinWay % 3;
            if ((iWay == 1 && user.m_iLevel < club.m_faction.m_iJoinLimit) || (iWay == 2 && user.m_iGunBetValue < club.m_faction.m_iJoinLimit))
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
            }
            if (bDirect)
            {
                Join(server, club, user);
            }
            else if (!club.m_faction.m_listApplies.Contains(user.m_iUserId))
            {
                club.m_faction.m_listApplies.Add(user.m_iUserId);
            }
            return XConvert.ToByte(new UI_FactionList.MsgResult_SendApply());
        }

        /// <summary> The members: their records, then each one's contribution today. </summary>
        private static byte[] MemberList(Server server, int iClubId)
        {
            SocialApi.Club club = FindClub(server, iClubId);
            if (club == null)
            {
                return Result(typeof(UI_FactionMember), 1);
            }
            List<User> members = Members(server, club);
            List<object> parts = new List<object> { Make(typeof(UI_FactionMember), "Msg_result", 0, members.Count) };
            foreach (User u in members)
            {
                parts.Add(new UI_FactionMember.MemberInfo { userID = u.m_iUserId, nickName = u.m_szNickName, lv = u.m_iLevel, clubPosition = Position(club, u), loginTime = LoginTime(server, u), headiconurl = string.Empty, vip = ShopApi.VipLevel(u.m_iTotalInfullNum) });
            }
            foreach (User u in members)
            {
                parts.Add(new UI_FactionMember.MemberToday());
            }
            return LobbyWeb.Join(parts.ToArray());
        }

        /// <summary>
        /// A member's last login as the client reads it: the Java time (ms) of its day (a member
        /// who never logged in, the day of registering), or -1 while the member is online.
        /// </summary>
        private static string LoginTime(Server server, User u)
        {
            DateTime last = u.m_dtLastAuthen == DateTime.MinValue ? u.m_dtRegistered : u.m_dtLastAuthen;
            return (server.Message.IsOnline(u) ? -1 : SocialApi.JavaTime(last)).ToString();
        }

        /// <summary> Name, level, head and last login of the members the ids name. </summary>
        private static byte[] MemberExtend(Server server, string szIds)
        {
            List<object> parts = new List<object>();
            foreach (string id in (szIds ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                User u = FindUser(server, int.Parse(id));
                if (u != null)
                {
                    parts.Add(new UI_FactionMember.MemberExtendInfo { userID = u.m_iUserId, nickName = u.m_szNickName, lv = u.m_iLevel, headiconurl = string.Empty, loginTime = LoginTime(server, u), vip = ShopApi.VipLevel(u.m_iTotalInfullNum) });
                }
            }
            parts.Insert(0, Make(typeof(UI_FactionMember), "Msg_result", 0, parts.Count));
            return LobbyWeb.Join(parts.ToArray());
        }

        /// <summary> The president makes a common member vice (position 1) or a vice common again (0). </summary>
        private static byte[] Adjust(Server server, User user, Dictionary<string, object> msg)
        {
            SocialApi.Club club = user.m_club;
            User member = FindUser(server, (int)msg["memberID"]);
            if (club == null || member == null || member == user || ClubOf(server, member) != club)
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
            }
            club.m_faction.m_listVices.Remove(member.m_iUserId);
            if ((int)msg["position"] == 1)
            {
                club.m_faction.m_listVices.Add(member.m_iUserId);
            }
            return Result(typeof(UI_FactionMember), 0);
        }

        /// <summary>
        /// The player leaves the club. A president leaving hands the club to a vice; the last
        /// member leaving ends the club.
        /// </summary>
        private static byte[] Leave(Server server, User user)
        {
            SocialApi.Club club = ClubOf(server, user);
            if (club == null)
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
            }
            if (user.m_club == club)
            {
                User vice = Members(server, club).Find(u => Position(club, u) == POS_VICE);
                if (vice == null && Members(server, club).Count > 1)
                {
                    return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
                }
                user.m_club = null;
                if (vice != null)
                {
                    club.m_faction.m_listVices.Remove(vice.m_iUserId);
                    vice.m_club = club;
                }
            }
            Remove(club, user);
            return Result(typeof(UI_FactionMember), 0);
        }

        /// <summary> The president or a vice removes common members (ids joined by commas). </summary>
        private static byte[] Kick(Server server, User user, string szIds)
        {
            SocialApi.Club club = ClubOf(server, user);
            if (club == null || Position(club, user) == POS_COMMON)
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
            }
            foreach (string id in (szIds ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                User member = FindUser(server, int.Parse(id));
                if (member != null && member != user && ClubOf(server, member) == club && Position(club, member) != POS_ADMIN)
                {
                    Remove(club, member);
                }
            }
            return Result(typeof(UI_FactionMember), 0);
        }

        /// <summary> A club invitation mail to the player of that id, who must be in no club. </summary>
        private static byte[] Invite(Server server, User user, int iUserId, Type owner)
        {
            SocialApi.Club club = ClubOf(server, user);
            User target = FindUser(server, iUserId);
            if (club == null || target == null || ClubOf(server, target) != null)
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
            }
            target.m_listMails.Add(SocialApi.Mail.ClubInvite(club, user, club.m_szName));
            return owner == typeof(UI_Faction) ? XConvert.ToByte(Make(owner, "Msg_result", 0)) : Result(owner, 0);
        }

        /// <summary> The president or a vice sets the club's notice. </summary>
        private static byte[] Notice(Server server, User user, string szNotice)
        {
            SocialApi.Club club = ClubOf(server, user);
            if (club == null || Position(club, user) == POS_COMMON)
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
            }
            club.m_faction.m_szNotice = szNotice ?? string.Empty;
            return Result(typeof(UI_FactionMember), 0);
        }

        /// <summary> Page p of the clubs by members, then the rank of the player's club (0: none). </summary>
        private static byte[] Ranking(Server server, User user, int iPage)
        {
            List<SocialApi.Club> clubs = Clubs(server);
            clubs.Sort((a, b) => Members(server, b).Count != Members(server, a).Count ? Members(server, b).Count.CompareTo(Members(server, a).Count) : a.m_iId.CompareTo(b.m_iId));
            List<object> parts = new List<object>();
            for (int i = (Math.Max(iPage, 1) - 1) * PAGE_SIZE; i < clubs.Count && parts.Count < PAGE_SIZE; i++)
            {
                parts.Add(new UI_FactionRank.MsgResult_ClubInfo { clubId = clubs[i].m_iId, clubName = clubs[i].m_szName, clubLv = clubs[i].m_iLevel, memberCount = Members(server, clubs[i]).Count, flagNum = clubs[i].m_faction.m_iFlag });
            }
            parts.Insert(0, Make(typeof(UI_FactionRank), "MsgResult_GetClubList", 0, parts.Count));
            SocialApi.Club own = ClubOf(server, user);
            parts.Add(Make(typeof(UI_FactionRank), "MsgResult_GetSelfRank", own == null ? 0 : clubs.IndexOf(own) + 1));
            return LobbyWeb.Join(parts.ToArray());
        }

        /// <summary> The applications to the player's club, for its president or vice. </summary>
        private static byte[] Applies(Server server, User user)
        {
            SocialApi.Club club = ClubOf(server, user);
            List<object> parts = new List<object>();
            if (club != null && Position(club, user) != POS_COMMON)
            {
                foreach (int id in club.m_faction.m_listApplies)
                {
                    User u = FindUser(server, id);
                    parts.Add(new UI_FactionAudit.applyInfo { userID = u.m_iUserId, nickName = u.m_szNickName, lv = u.m_iLevel, lv_vip = ShopApi.VipLevel(u.m_iTotalInfullNum), headiconurl = string.Empty });
                }
            }
            parts.Insert(0, Make(typeof(UI_FactionAudit), "Msg_result", 0, parts.Count));
            return LobbyWeb.Join(parts.ToArray());
        }

        /// <summary>
        /// The president or a vice accepts (while the club has room and the applicant is in no
        /// club) or refuses one application.
        /// </summary>
        private static byte[] Audit(Server server, User user, int iUserId, bool bAgree)
        {
            SocialApi.Club club = ClubOf(server, user);
            User applicant = FindUser(server, iUserId);
            if (club == null || Position(club, user) == POS_COMMON || applicant == null || !club.m_faction.m_listApplies.Remove(iUserId))
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
            }
            if (bAgree)
            {
                if (ClubOf(server, applicant) != null || Members(server, club).Count >= Size(server, club.m_iLevel))
                {
                    return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
                }
                Join(server, club, applicant);
            }
            return Result(typeof(UI_FactionAudit), 0);
        }

        /// <summary> Every application accepted (as many as the club has room for) or refused; the count accepted. </summary>
        private static byte[] AuditAll(Server server, User user, bool bAgree)
        {
            SocialApi.Club club = ClubOf(server, user);
            if (club == null || Position(club, user) == POS_COMMON)
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
            }
            int iJoined = 0;
            foreach (int id in new List<int>(club.m_faction.m_listApplies))
            {
                User applicant = FindUser(server, id);
                club.m_faction.m_listApplies.Remove(id);
                if (bAgree && ClubOf(server, applicant) == null && Members(server, club).Count < Size(server, club.m_iLevel))
                {
                    Join(server, club, applicant);
                    iJoined++;
                }
            }
            return XConvert.ToByte(Make(typeof(UI_FactionAudit), "Msg_result", 0, iJoined));
        }

        /// <summary> The president or a vice sets the flag, the join way and its limit. </summary>
        private static byte[] Edit(Server server, User user, Dictionary<string, object> msg)
        {
            SocialApi.Club club = ClubOf(server, user);
            if (club == null || Position(club, user) == POS_COMMON || (int)msg["clubID"] != club.m_iId)
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
            }
            club.m_faction.m_iFlag = (int)msg["flagindex"];
            club.m_faction.m_iJoinWay = (int)msg["joinway"];
            club.m_faction.m_iJoinLimit = (int)msg["joinlv"];
            return Result(typeof(UI_FactionAudit), 0);
        }
    
        /// <summary> A line of the player's club chat; the club keeps the last ones. </summary>
        private static byte[] Chat(Server server, User user, string szContent)
        {
            SocialApi.Club club = ClubOf(server, user);
            if (club == null || string.IsNullOrEmpty(szContent))
            {
                return XConvert.ToByte(new UI_FactionChat.MsgResult { iResult = 1 });
            }
            List<UI_FactionChat.ChatInfo> chat = club.m_faction.m_listChat;
            int iId = chat.Count == 0 ? 1 : chat[chat.Count - 1].chatID + 1;
            chat.Add(new UI_FactionChat.ChatInfo { chatID = iId, userID = user.m_iUserId, nickName = user.m_szNickName, vip = ShopApi.VipLevel(user.m_iTotalInfullNum), headUrl = string.Empty, content = szContent });
            if (chat.Count > CHAT_MAX)
            {
                chat.RemoveAt(0);
            }
            return XConvert.ToByte(new UI_FactionChat.MsgResult());
        }

        /// <summary> The club chat's lines after the one the player has. </summary>
        private static byte[] ChatLines(Server server, User user, int iLastId)
        {
            SocialApi.Club club = ClubOf(server, user);
            List<object> parts = new List<object>();
            if (club != null)
            {
                parts.AddRange(club.m_faction.m_listChat.FindAll(c => c.chatID > iLastId).ToArray());
            }
            parts.Insert(0, new UI_FactionChat.MsgResult_List { iCount = parts.Count });
            return LobbyWeb.Join(parts.ToArray());
        }

        /// <summary>
        /// A member who may draw today, joined before today and has not drawn yet, draws one of
        /// yesterday's red packets (at least 10000 gold in all, as the client checks) at random;
        /// its gold is the player's.
        /// </summary>
        private static byte[] DrawPacket(Server server, User user)
        {
            SocialApi.Club club = ClubOf(server, user);
            DateTime joined;
            if (club == null || club.m_faction.m_listPackets.Count == 0 || !club.m_faction.m_listFire.Contains(user.m_iUserId)
                || club.m_faction.m_listDrawn.Exists(d => d.Key == user.m_iUserId)
                || (club.m_faction.m_dicJoined.TryGetValue(user.m_iUserId, out joined) && joined >= DateTime.Today))
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
            }
            int i = new Random().Next(club.m_faction.m_listPackets.Count);
            int iAward = club.m_faction.m_listPackets[i];
            club.m_faction.m_listPackets.RemoveAt(i);
            club.m_faction.m_listDrawn.Add(new KeyValuePair<int, int>(user.m_iUserId, iAward));
            user.m_iMoney += iAward;
            // The client has no class for the reply: it reads the award after the result.
            byte[] reply = new byte[8];
            BitConverter.GetBytes(iAward).CopyTo(reply, 4);
            return reply;
        }
    }
}
