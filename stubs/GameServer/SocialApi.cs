// Stand-in for the game's lobby web API, the social requests: the world and friend rankings (69,
// 71), friends (recommendations 112, search 115, friend request 116, gift 114, LINE invite 119), mail (system mails
// 64 and their awards 68, gift records 67, club invitations accepted 149 or refused 150) and the
// timeline share (9).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Happy_BuYu.Game;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using PokerCommon.Model.Msg;
using PokerUtil;
using Utilities;

namespace GameServer
{
    public static class SocialApi
    {
        /// <summary> Entries a page of the world ranking lists (the client shows the last ten it holds) </summary>
        private const int RANK_PAGE = 10;
        /// <summary> Players one recommendation offers at most </summary>
        private const int RECOMMEND_MAX = 5;
        /// <summary> Gifts a player may send a day (the client's limit, UI_Friend.isHaveCount) </summary>
        public const int GIFT_MAX_DAY = 5;
        /// <summary> Gold a friend gift gives the friend; the sender pays nothing </summary>
        public const int GIFT_GOLD = 500;
        /// <summary> Text key of the gift's name in the gift records </summary>
        private const string GIFT_ITEM_NAME = "friend_gift_gold";
        /// <summary> mailType of a club invitation (SystemMsg) </summary>
        public const int MAIL_CLUB = 1;
        /// <summary> Days a LINE invite of one friend counts (the client's, UI_Friend.IsHaveInvited) </summary>
        private const int INVITE_DAYS = 30;

        private static int m_iNextMailId = 0;

        /// <summary> A friend request waiting for its receiver's answer. </summary>
        public class FriendApply
        {
            public int m_iUserId;
            public string m_szNote;
            public DateTime m_dtTime;
        }

        /// <summary> One friend gift, kept by both its sender and its receiver. </summary>
        public class Gift
        {
            public int m_iSendId;
            public string m_szSendName;
            public string m_szReceiveName;
            public int m_iCount;
            public DateTime m_dtTime;
        }

        /// <summary>
        /// A system mail, with an award (goods id: 0 gold, 1 diamonds, 2 coupons, else a prop) or
        /// not, or a club invitation.
        /// </summary>
        public class Mail
        {
            public int m_iId = Interlocked.Increment(ref m_iNextMailId);
            public int m_iType;
            public string m_szName = string.Empty;
            public string m_szInfo = string.Empty;
            public DateTime m_dtTime = DateTime.Now;
            /// <summary> -1: no award </summary>
            public int m_iAwardId = -1;
            public int m_iAwardNum;
            public int m_iClubId;

            /// <summary> The invitation a club's member sends: its text carries the club's id and name. </summary>
            public static Mail ClubInvite(Club club, User from, string text)
            {
                return new Mail { m_iType = MAIL_CLUB, m_szName = from.m_szNickName, m_szInfo = text + "," + club.m_iId + "," + club.m_szName, m_iClubId = club.m_iId };
            }
        }

        /// <summary> A club, kept by its president. </summary>
        public class Club
        {
            public int m_iId;
            public string m_szName = string.Empty;
            public int m_iLevel = 1;
            public List<int> m_listMembers = new List<int>();
            public FactionApi.Setting m_faction = new FactionApi.Setting();
        }

        public static void Register(Server server, LobbyWeb web)
        {
            Dictionary<int, int> clubSizes = ReadClubSizes(server.AssetsDir);
            // Requests that change two players are done one at a time.
            object social = new object();
            web.On((int)PokerEProtocol.CLIENT_RANK_INFO, (user, data) => Ranking(server, XConvert.ToObject<UI_RankingPanel.sendRank>(data).page));
            web.On((int)PokerEProtocol.CLIENT_UPDATE_TOP_10, (user, data) => FriendRanking(server, user));
            web.On((int)PokerEProtocol.FUND_FRIEND_MATE_LIST, (user, data) => Recommend(server, user));
            web.On((int)PokerEProtocol.FUND_FRIEND_CANABLE_SEND_FUND_LIST, (user, data) => Search(server, user, data));
            web.On((int)COMMON_PROTOCOL.Akt_ApplyAddFriend, (user, data) => { lock (social) { return ApplyFriend(server, user, data); } });
            web.On((int)COMMON_PROTOCOL.Akt_Present, (user, data) => { lock (social) { return Present(server, user, data); } });
            web.On((int)COMMON_PROTOCOL.Akt_SendInviteInfo, (user, data) => Invite(server, user, data));
            web.On((int)PokerEProtocol.MSG_PERSONALMSG, (user, data) => MailList(user));
            web.On((int)PokerEProtocol.MSG_RECEIPT, (user, data) => ClaimMail(user, data));
            web.On((int)PokerEProtocol.MSG_DELETE, (user, data) => { lock (social) { return GiftList(user); } });
            web.On((int)GD_Event_DefAll.Fish_Faction_InviteAgreeOpti, (user, data) => { lock (social) { return AgreeInvite(server, user, data, clubSizes); } });
            web.On((int)GD_Event_DefAll.Fish_Faction_InviteRefuseOpti, (user, data) => RefuseInvite(user, data));
            web.On((int)PokerEProtocol.GET_SHAREGIFT, (user, data) => Share(user, data));
        }

        /// <summary> Members a club of each level may have (factionCof.xml [level]: level, members). </summary>
        private static Dictionary<int, int> ReadClubSizes(string assetsDir)
        {
            Dictionary<int, int> sizes = new Dictionary<int, int>();
            ConfFileReader reader = new ConfFileReader();
            reader.LoadStr(File.ReadAllText(Path.Combine(assetsDir, "Games_Resource/BY/Common/config/factionCof.xml")));
            for (int i = 1; i <= 100; i++)
            {
                string[] cols = reader.GetString("level", "index_" + i, string.Empty).Split('\t');
                if (cols.Length >= 2)
                {
                    sizes[int.Parse(cols[0])] = int.Parse(cols[1]);
                }
            }
            return sizes;
        }

        private static User FindUser(Server server, int iUserId)
        {
            return server.m_users.All().Find(u => u.m_iUserId == iUserId);
        }

        /// <summary> A time as the client reads Java times: milliseconds since 1970 (UTC). </summary>
        public static long JavaTime(DateTime time)
        {
            return new DateTimeOffset(time).ToUnixTimeMilliseconds();
        }

        private static byte[] Result(int iResult)
        {
            return XConvert.ToByte(new SystemMsg.MsgResult { iResult = iResult });
        }

        /// <summary> A request whose class the client keeps private, read with XConvert; its fields by name. </summary>
        public static Dictionary<string, object> ReadPrivate(Type owner, string name, byte[] data)
        {
            Type type = owner.GetNestedType(name, BindingFlags.Public | BindingFlags.NonPublic);
            MethodInfo toObject = typeof(XConvert).GetMethod("ToObject", new[] { typeof(byte[]) }).MakeGenericMethod(type);
            object msg = toObject.Invoke(null, new object[] { data });
            Dictionary<string, object> fields = new Dictionary<string, object>();
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                fields[field.Name] = field.GetValue(msg);
            }
            return fields;
        }

        #region rankings
        /// <summary>
        /// The richest players, page p (from 1) the ranks 10(p-1)+1 .. 10p: the header, the
        /// records, then each record's sex byte, then each record's VIP byte and head-url length.
        /// </summary>
        private static byte[] Ranking(Server server, int iPage)
        {
            List<User> users = server.m_users.All();
            users.Sort((a, b) => b.m_iMoney != a.m_iMoney ? b.m_iMoney.CompareTo(a.m_iMoney) : a.m_iUserId.CompareTo(b.m_iUserId));
            int iFirst = Math.Min(users.Count, Math.Max(0, (iPage - 1) * RANK_PAGE));
            users = users.GetRange(iFirst, Math.Min(RANK_PAGE, users.Count - iFirst));
            List<object> parts = new List<object>();
            parts.Add(new UI_RankingPanel.Msg_result { mCount = users.Count });
            for (int i = 0; i < users.Count; i++)
            {
                parts.Add(new UI_RankingPanel.Ranking { rankNum = iFirst + i + 1, money = users[i].m_iMoney, lv = users[i].m_iLevel, nameAndSex = users[i].m_szNickName });
            }
            MemoryStream ms = new MemoryStream();
            byte[] head = LobbyWeb.Join(parts.ToArray());
            ms.Write(head, 0, head.Length);
            ms.Write(new byte[users.Count], 0, users.Count);
            for (int i = 0; i < users.Count; i++)
            {
                ms.WriteByte((byte)ShopApi.VipLevel(users[i].m_iTotalInfullNum));
                ms.Write(BitConverter.GetBytes(0), 0, 4);
            }
            return ms.ToArray();
        }

        /// <summary> The player's friends, richest first. </summary>
        private static byte[] FriendRanking(Server server, User user)
        {
            List<User> friends = server.m_users.All().FindAll(u => user.m_listFriendIds.Contains(u.m_iUserId));
            friends.Sort((a, b) => b.m_iMoney != a.m_iMoney ? b.m_iMoney.CompareTo(a.m_iMoney) : a.m_iUserId.CompareTo(b.m_iUserId));
            List<object> parts = new List<object>();
            parts.Add(new UI_RankingPanel.Msg_result { mCount = friends.Count });
            for (int i = 0; i < friends.Count; i++)
            {
                parts.Add(new UI_RankingPanel.FriendRanking
                {
                    userId = friends[i].m_iUserId,
                    rankNum = i + 1,
                    money = friends[i].m_iMoney,
                    lv = friends[i].m_iLevel,
                    vipLev = ShopApi.VipLevel(friends[i].m_iTotalInfullNum),
                    openId = friends[i].m_szOpenId,
                    nickName = friends[i].m_szNickName,
                });
            }
            return LobbyWeb.Join(parts.ToArray());
        }
        #endregion

        #region friends
        /// <summary>
        /// Players who are not the player nor the player's friends, a few at a time: each request
        /// offers the next ones.
        /// </summary>
        private static byte[] Recommend(Server server, User user)
        {
            List<User> others = server.m_users.All().FindAll(u => u != user && !user.m_listFriendIds.Contains(u.m_iUserId));
            others.Sort((a, b) => a.m_iUserId.CompareTo(b.m_iUserId));
            List<object> parts = new List<object>();
            int count = Math.Min(RECOMMEND_MAX, others.Count);
            parts.Add(new UI_Friend_SceondInfoUI.Msg_result { mCount = count });
            for (int i = 0; i < count; i++)
            {
                User other = others[(user.m_iRecommendFrom + i) % others.Count];
                parts.Add(new UI_Friend_SceondInfoUI.FriendObj2 { userID = other.m_iUserId, nickName = other.m_szNickName, lv = other.m_iLevel });
            }
            user.m_iRecommendFrom = others.Count == 0 ? 0 : (user.m_iRecommendFrom + count) % others.Count;
            return LobbyWeb.Join(parts.ToArray());
        }

        /// <summary> The player of the number searched for; result 1 when there is none. </summary>
        private static byte[] Search(Server server, User user, byte[] data)
        {
            int iUserId = (int)ReadPrivate(typeof(UI_Friend_SceondInfoUI), "sendMsg_Search", data)["userid"];
            User found = FindUser(server, iUserId);
            if (found == null)
            {
                return XConvert.ToByte(new UI_Friend_SceondInfoUI.Msg_result_search { iResult = 1 });
            }
            return XConvert.ToByte(new UI_Friend_SceondInfoUI.Msg_result_search { userID = found.m_iUserId, nickName = found.m_szNickName, lv = found.m_iLevel });
        }

        /// <summary>
        /// A friend request with its note, kept by the player asked until answered. Refused for
        /// the player's own number, an unknown player, a friend or a request already waiting.
        /// </summary>
        private static byte[] ApplyFriend(Server server, User user, byte[] data)
        {
            Dictionary<string, object> msg = ReadPrivate(typeof(UI_Friend), "sendMsg_Apply", data);
            User target = FindUser(server, (int)msg["playerID"]);
            if (target == null || target == user || user.m_listFriendIds.Contains(target.m_iUserId)
                || target.m_listFriendApplies.Exists(a => a.m_iUserId == user.m_iUserId))
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
            }
            target.m_listFriendApplies.Add(new FriendApply { m_iUserId = user.m_iUserId, m_szNote = (string)msg["yanzheng"], m_dtTime = DateTime.Now });
            return Result(0);
        }

        /// <summary>
        /// A gift of gold to a friend, free for the sender: once a day for each friend and
        /// GIFT_MAX_DAY a day in all. Both keep the record.
        /// </summary>
        private static byte[] Present(Server server, User user, byte[] data)
        {
            User friend = FindUser(server, (int)ReadPrivate(typeof(UI_Friend), "sendMsg", data)["pid"]);
            if (user.m_dtGiveDay != DateTime.Now.Date)
            {
                user.m_dtGiveDay = DateTime.Now.Date;
                user.m_listGivenToday.Clear();
            }
            if (friend == null || !user.m_listFriendIds.Contains(friend.m_iUserId)
                || user.m_listGivenToday.Contains(friend.m_iUserId) || user.m_listGivenToday.Count >= GIFT_MAX_DAY)
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
            }
            user.m_listGivenToday.Add(friend.m_iUserId);
            friend.m_iMoney += GIFT_GOLD;
            Gift gift = new Gift { m_iSendId = user.m_iUserId, m_szSendName = user.m_szNickName, m_szReceiveName = friend.m_szNickName, m_iCount = GIFT_GOLD, m_dtTime = DateTime.Now };
            user.m_listGifts.Insert(0, gift);
            friend.m_listGifts.Insert(0, gift);
            return Result(0);
        }

        /// <summary>
        /// A LINE invite of a friend (by open id) who has not played yet: counted; result 1 for a
        /// player who is not the user's friend or was invited in the last INVITE_DAYS days.
        /// </summary>
        private static byte[] Invite(Server server, User user, byte[] data)
        {
            string szOpenId = (string)ReadPrivate(typeof(UI_Friend), "sendMsg_SendInviteInfo", data)["friendId"];
            DateTime dtLast;
            if (!server.m_users.All().Exists(u => u.m_szOpenId == szOpenId && user.m_listFriendIds.Contains(u.m_iUserId))
                || user.m_dicInvited.TryGetValue(szOpenId, out dtLast) && dtLast.AddDays(INVITE_DAYS) > DateTime.Now)
            {
                return Result(1);
            }
            user.m_dicInvited[szOpenId] = DateTime.Now;
            return Result(0);
        }
        #endregion

        #region mail
        /// <summary> The player's mails: the club invitations and the system mails. </summary>
        private static byte[] MailList(User user)
        {
            List<object> parts = new List<object>();
            parts.Add(new SystemMsg.MsgResult_List { iCount = user.m_listMails.Count });
            foreach (Mail mail in user.m_listMails)
            {
                parts.Add(new SystemMsg.MailInfo
                {
                    id = mail.m_iId,
                    mailType = mail.m_iType,
                    name = mail.m_szName,
                    info = mail.m_szInfo,
                    time = JavaTime(mail.m_dtTime),
                    awardId = mail.m_iAwardId < 0 ? string.Empty : mail.m_iAwardId.ToString(),
                    awardNum = mail.m_iAwardId < 0 ? string.Empty : mail.m_iAwardNum.ToString(),
                });
            }
            return LobbyWeb.Join(parts.ToArray());
        }

        /// <summary>
        /// Gives a system mail's award (gold, diamonds, coupons or props, the bag's) and drops the
        /// mail; refused for a mail without one.
        /// </summary>
        private static byte[] ClaimMail(User user, byte[] data)
        {
            int iMailId = XConvert.ToObject<SystemMsg.MsgSend_GetAward>(data).mail_id;
            Mail mail = user.m_listMails.Find(m => m.m_iId == iMailId && m.m_iType != MAIL_CLUB && m.m_iAwardId >= 0);
            if (mail == null)
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
            }
            user.m_listMails.Remove(mail);
            if (mail.m_iAwardId == 0)
            {
                user.m_iMoney += mail.m_iAwardNum;
            }
            else if (mail.m_iAwardId == 1)
            {
                user.m_iIntegral += mail.m_iAwardNum;
            }
            else if (mail.m_iAwardId == 2)
            {
                user.m_iCoupon += mail.m_iAwardNum;
            }
            else
            {
                int num;
                user.m_dicProps.TryGetValue(mail.m_iAwardId, out num);
                user.m_dicProps[mail.m_iAwardId] = num + mail.m_iAwardNum;
            }
            return Result(0);
        }

        /// <summary> The gifts the player sent and received, newest first. </summary>
        private static byte[] GiftList(User user)
        {
            List<object> parts = new List<object>();
            parts.Add(new GiveMsg.MsgResult_List { iCount = user.m_listGifts.Count });
            foreach (Gift gift in user.m_listGifts)
            {
                parts.Add(new GiveMsg.GiveInfo
                {
                    sendUserID = gift.m_iSendId,
                    sendName = gift.m_szSendName,
                    receiveName = gift.m_szReceiveName,
                    itemName = GIFT_ITEM_NAME,
                    itemCount = gift.m_iCount,
                    time = JavaTime(gift.m_dtTime),
                });
            }
            return LobbyWeb.Join(parts.ToArray());
        }

        /// <summary>
        /// Joins the club of an invitation. Refused when the player is in a club already, the
        /// invitation or the club is gone, or the club is full for its level. Joining drops every
        /// club invitation.
        /// </summary>
        private static byte[] AgreeInvite(Server server, User user, byte[] data, Dictionary<int, int> clubSizes)
        {
            UI_MGMessage.AgreeSend msg = XConvert.ToObject<UI_MGMessage.AgreeSend>(data);
            Mail mail = user.m_listMails.Find(m => m.m_iId == msg.mail_id && m.m_iType == MAIL_CLUB && m.m_iClubId == msg.info_id);
            User president = server.m_users.All().Find(u => u.m_club != null && u.m_club.m_iId == msg.info_id);
            if (mail == null || president == null || user.m_iClubId != 0)
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
            }
            Club club = president.m_club;
            int size;
            if (!clubSizes.TryGetValue(club.m_iLevel, out size) || club.m_listMembers.Count >= size)
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
            }
            club.m_listMembers.Add(user.m_iUserId);
            user.m_iClubId = club.m_iId;
            user.m_listMails.RemoveAll(m => m.m_iType == MAIL_CLUB);
            return Result(0);
        }

        /// <summary> Drops a club invitation. </summary>
        private static byte[] RefuseInvite(User user, byte[] data)
        {
            int iMailId = XConvert.ToObject<UI_MGMessage.RefuseSend>(data).mail_id;
            if (user.m_listMails.RemoveAll(m => m.m_iId == iMailId && m.m_iType == MAIL_CLUB) == 0)
            {
                return LobbyWeb.Refuse((int)BY_LBGlobalParam.BaseErrorCode.COMMON_ERROR);
            }
            return Result(0);
        }
        #endregion

        /// <summary> A timeline share: counted, with the text shared last. </summary>
        private static byte[] Share(User user, byte[] data)
        {
            user.m_iShareCount++;
            user.m_szLastShare = XConvert.ToObject<TimelineShareReqDef>(data).szContent;
            return XConvert.ToByte(new ShareNetSender.MsgResult());
        }
    }
}
