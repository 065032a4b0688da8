// Stand-in for the game's servers: the world file (`--world FILE`), the state the users start
// from and what the version check and the login refuse, read before the server listens.
// One line each, `#` a comment:
//   user ID [openid=X] [guest] [token=T] [name=N] [gold=N] [diamonds=N] [coupons=N] [level=N]
//        [exp=N] [gunbet=N] [props=ID:N,…] [topup=FEN] [monthcard=DAYS] [loginrow=N]
//        [lastlogin=YYYY-MM-DD] [registered=YYYY-MM-DD]
//        [skillpoints=N]
//   friends ID ID
//   mail ID gold=N|diamonds=N|coupons=N|prop=ID:N [name=FROM] [text=the rest of the line]
//   club ID NAME OWNER [members=ID,…] [joinway=N] [packets=GOLD,…] [fire=ID,…]
//        (the members joined before today; yesterday's red packets and who may draw one today)
//   invite ID CLUB [text=the rest of the line]
//   version min=X.Y   maintenance   ban ID
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace GameServer
{
    public static class World
    {
        /// <summary> Reads the file's lines into the server's users and answers; a line it cannot read stops the server. </summary>
        public static void Load(Server server, string file)
        {
            int iLine = 0;
            foreach (string raw in File.ReadAllLines(file))
            {
                iLine++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                try
                {
                    Apply(server, line);
                }
                catch (Exception e)
                {
                    throw new FormatException(file + ":" + iLine + ": " + e.Message, e);
                }
            }
        }

        private static void Apply(Server server, string line)
        {
            string text = null;
            int iText = line.IndexOf(" text=");
            if (iText >= 0)
            {
                text = line.Substring(iText + 6);
                line = line.Substring(0, iText);
            }
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            Dictionary<string, string> keys = new Dictionary<string, string>();
            for (int i = 1; i < words.Length; i++)
            {
                int eq = words[i].IndexOf('=');
                keys[eq < 0 ? words[i] : words[i].Substring(0, eq)] = eq < 0 ? string.Empty : words[i].Substring(eq + 1);
            }
            Users users = server.m_users;
            switch (words[0])
            {
                case "user":
                    SetUser(users.Add(int.Parse(words[1]), Get(keys, "openid"), keys.ContainsKey("guest")), keys);
                    break;
                case "friends":
                    User a = Find(users, words[1]), b = Find(users, words[2]);
                    a.m_listFriendIds.Add(b.m_iUserId);
                    b.m_listFriendIds.Add(a.m_iUserId);
                    break;
                case "mail":
                    Find(users, words[1]).m_listMails.Add(Mail(keys, text));
                    break;
                case "club":
                    User owner = Find(users, words[3]);
                    owner.m_club = new SocialApi.Club { m_iId = int.Parse(words[1]), m_szName = words[2] };
                    owner.m_club.m_listMembers.Add(owner.m_iUserId);
                    owner.m_iClubId = owner.m_club.m_iId;
                    foreach (string id in (Get(keys, "members") ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        Find(users, id).m_iClubId = owner.m_club.m_iId;
                        owner.m_club.m_listMembers.Add(int.Parse(id));
                    }
                    owner.m_club.m_faction.m_iJoinWay = Int(keys, "joinway", 0);
                    owner.m_club.m_faction.m_listPackets.AddRange(Ints(Get(keys, "packets")));
                    owner.m_club.m_faction.m_listFire.AddRange(Ints(Get(keys, "fire")));
                    break;
                case "invite":
                    User president = users.All().Find(u => u.m_club != null && u.m_club.m_iId == int.Parse(words[2]));
                    if (president == null)
                    {
                        throw new FormatException("no club " + words[2]);
                    }
                    Find(users, words[1]).m_listMails.Add(SocialApi.Mail.ClubInvite(president.m_club, president, text ?? president.m_club.m_szName));
                    break;
                case "version":
                    server.m_szMinVersion = keys["min"];
                    break;
                case "maintenance":
                    server.m_bMaintenance = true;
                    break;
                case "ban":
                    users.m_setBanned.Add(int.Parse(words[1]));
                    break;
                default:
                    throw new FormatException("unknown line " + words[0]);
            }
        }

        /// <summary> A list of numbers joined by commas (none for null). </summary>
        private static List<int> Ints(string list)
        {
            List<int> ints = new List<int>();
            foreach (string n in (list ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                ints.Add(int.Parse(n));
            }
            return ints;
        }

        private static void SetUser(User user, Dictionary<string, string> keys)
        {
            user.m_szToken = Get(keys, "token");
            user.m_szNickName = Get(keys, "name") ?? user.m_szNickName;
            user.m_iMoney = Int(keys, "gold", user.m_iMoney);
            user.m_iIntegral = Int(keys, "diamonds", user.m_iIntegral);
            user.m_iCoupon = Int(keys, "coupons", user.m_iCoupon);
            user.m_iLevel = Int(keys, "level", user.m_iLevel);
            user.m_iExp = Int(keys, "exp", user.m_iExp);
            user.m_iGunBetValue = Int(keys, "gunbet", user.m_iGunBetValue);
            user.m_iTotalInfullNum = Int(keys, "topup", user.m_iTotalInfullNum);
            user.m_iMonthCardDays = Int(keys, "monthcard", user.m_iMonthCardDays);
            user.m_iContinousLoginDays = Int(keys, "loginrow", user.m_iContinousLoginDays);
            // The logins in all are at least those in a row.
            user.m_iLoginDay = Math.Max(user.m_iLoginDay, user.m_iContinousLoginDays);
            user.m_iAOSkillPoint = Int(keys, "skillpoints", user.m_iAOSkillPoint);
            if (keys.ContainsKey("registered"))
            {
                user.m_dtRegistered = DateTime.ParseExact(keys["registered"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            if (keys.ContainsKey("lastlogin"))
            {
                user.m_dtLastAuthen = DateTime.ParseExact(keys["lastlogin"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            foreach (string prop in (Get(keys, "props") ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] idNum = prop.Split(':');
                user.m_dicProps[int.Parse(idNum[0])] = int.Parse(idNum[1]);
            }
        }

        /// <summary> An award mail: its goods id (0 gold, 1 diamonds, 2 coupons, else a prop) and count. </summary>
        private static SocialApi.Mail Mail(Dictionary<string, string> keys, string text)
        {
            SocialApi.Mail mail = new SocialApi.Mail { m_szName = Get(keys, "name") ?? "System", m_szInfo = text ?? string.Empty };
            string[] goods = { "gold", "diamonds", "coupons" };
            for (int i = 0; i < goods.Length; i++)
            {
                if (keys.ContainsKey(goods[i]))
                {
                    mail.m_iAwardId = i;
                    mail.m_iAwardNum = int.Parse(keys[goods[i]]);
                }
            }
            if (keys.ContainsKey("prop"))
            {
                string[] idNum = keys["prop"].Split(':');
                mail.m_iAwardId = int.Parse(idNum[0]);
                mail.m_iAwardNum = int.Parse(idNum[1]);
            }
            return mail;
        }

        private static User Find(Users users, string id)
        {
            User user = users.All().Find(u => u.m_iUserId == int.Parse(id));
            if (user == null)
            {
                throw new FormatException("no user " + id + " (a user line comes first)");
            }
            return user;
        }

        private static string Get(Dictionary<string, string> keys, string key)
        {
            string value;
            return keys.TryGetValue(key, out value) ? value : null;
        }

        private static int Int(Dictionary<string, string> keys, string key, int iDefault)
        {
            string value = Get(keys, key);
            return value == null ? iDefault : int.Parse(value);
        }
    }
}
