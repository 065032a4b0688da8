// Stand-in for the game's lobby web API, the island lobby's part: the new player's sailing gift
// (起航礼包) that the authentication gives on the first login days, which the lobby shows being
// opened before the player sails to the islands' rooms. The game start the islands send (5) is
// RoomApi's.
using System.Collections.Generic;
using System.IO;
using Utilities;

namespace GameServer
{
    public static class IslandApi
    {
        /// <summary> Goods of the sailing gift a login day </summary>
        public const int GOODS_A_DAY = 3;

        /// <summary> The sailing gift's goods (prop id, number) of operationCof.xml, login day 1 first </summary>
        private static List<int[]> s_listSailGift = new List<int[]>();

        public static void Register(Server server, LobbyWeb web)
        {
            ConfFileReader reader = new ConfFileReader();
            reader.LoadStr(File.ReadAllText(Path.Combine(server.AssetsDir, "Games_Resource/BY/Common/config/operationCof.xml")));
            List<int[]> list = new List<int[]>();
            for (int i = 1; i <= 100; i++)
            {
                string[] row = reader.GetString("firstpackage", "index_" + i, string.Empty).Split('\t');
                if (row.Length >= 2)
                {
                    list.Add(new[] { int.Parse(row[0]), int.Parse(row[1]) });
                }
            }
            s_listSailGift = list;
        }

        /// <summary>
        /// An authentication: the day's first login of a new player (level 1, no experience yet)
        /// on one of the gift's login days gives that day's goods. The lobby takes them off its
        /// display until the player opens the gift (UI_SailShowAward).
        /// </summary>
        public static void SailGiftLogin(User user, bool bTodayFirstLogin)
        {
            int iStart = (user.m_iLoginDay - 1) * GOODS_A_DAY;
            if (!bTodayFirstLogin || user.m_iLevel != 1 || user.m_iExp != 0 || iStart < 0 || iStart + GOODS_A_DAY > s_listSailGift.Count)
            {
                return;
            }
            for (int i = iStart; i < iStart + GOODS_A_DAY; i++)
            {
                Give(user, s_listSailGift[i][0], s_listSailGift[i][1]);
            }
        }

        /// <summary> Gold (0), diamonds (1), coupons (2) or a prop. </summary>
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
            else
            {
                int iHave;
                user.m_dicProps.TryGetValue(iPropId, out iHave);
                user.m_dicProps[iPropId] = iHave + iNum;
            }
        }
    }
}
