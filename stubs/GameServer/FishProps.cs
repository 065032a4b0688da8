// Stand-in for the game's servers: what the fishing room sells, what its skills cost and how long a
// broke player waits for relief, read from the client's own config (shopCof.xml: a prop's price in
// diamonds and how many one buy gives; skillCof.xml: an active skill's diamond price;
// operationCof.xml [relief]: the seconds before each relief of the day; lotteryCof.xml: the six
// prizes of each free lottery level), so the server keeps to what the client shows.
using System.Collections.Generic;
using System.IO;
using Utilities;

namespace GameServer
{
    public class FishProps
    {
        /// <summary> In-room props (BY_PropManage): lock fish, ice, gourd, n-bomb </summary>
        public const int LOCK = 310;
        public const int ICE = 309;
        public const int GOURD = 364;
        public const int NBOMB = 368;
        /// <summary> VIP level the n-bomb needs (BY_GamePlayerNode.JudgeUseProp) </summary>
        public const int NBOMB_VIP = 2;

        /// <summary> Prop id -> { price, number a buy gives } </summary>
        private readonly Dictionary<int, int[]> m_dicShop = new Dictionary<int, int[]>();
        /// <summary> Skill type -> price </summary>
        private readonly Dictionary<int, int> m_dicSkillPrice = new Dictionary<int, int>();
        /// <summary> Seconds before the first, second … relief of the day </summary>
        private readonly List<int> m_listReliefWait = new List<int>();
        /// <summary> Lottery level -> its prizes { prop id (0 gold, 1 diamonds), number } </summary>
        private readonly Dictionary<int, List<int[]>> m_dicLottery = new Dictionary<int, List<int[]>>();

        public FishProps(string assetsDir)
        {
            string dir = Path.Combine(assetsDir, "Games_Resource/BY/Common/config");
            foreach (string[] v in Rows(Path.Combine(dir, "shopCof.xml"), "info", 100))
            {
                m_dicShop[int.Parse(v[0])] = new[] { int.Parse(v[1]), int.Parse(v[2]) };
            }
            foreach (string[] v in Rows(Path.Combine(dir, "skillCof.xml"), "active", 20))
            {
                m_dicSkillPrice[int.Parse(v[0])] = int.Parse(v[3]);
            }
            foreach (string[] v in Rows(Path.Combine(dir, "operationCof.xml"), "relief", 10))
            {
                m_listReliefWait.Add(int.Parse(v[0]));
            }
            for (int iLvl = 1; iLvl <= 10; iLvl++)
            {
                foreach (string[] v in Rows(Path.Combine(dir, "lotteryCof.xml"), "level_" + iLvl, 6))
                {
                    if (!m_dicLottery.ContainsKey(iLvl))
                    {
                        m_dicLottery[iLvl] = new List<int[]>();
                    }
                    m_dicLottery[iLvl].Add(new[] { int.Parse(v[0]), int.Parse(v[1]) });
                }
            }
        }

        private static IEnumerable<string[]> Rows(string path, string section, int iMax)
        {
            ConfFileReader reader = new ConfFileReader();
            reader.LoadStr(File.ReadAllText(path));
            for (int i = 1; i <= iMax; i++)
            {
                string row = reader.GetString(section, "index_" + i, string.Empty);
                if (!string.IsNullOrEmpty(row))
                {
                    yield return row.Split('\t');
                }
            }
        }

        /// <summary> Price and number of one buy of the prop, or null when the room doesn't sell it. </summary>
        public int[] Shop(int iPropId)
        {
            int[] entry;
            return m_dicShop.TryGetValue(iPropId, out entry) ? entry : null;
        }

        /// <summary> The skill's price, -1 for no such skill. </summary>
        public int SkillPrice(int iSkillType)
        {
            int iPrice;
            return m_dicSkillPrice.TryGetValue(iSkillType, out iPrice) ? iPrice : -1;
        }

        /// <summary> Seconds before the iIndex-th relief of the day (from 1); 0 beyond the configured ones. </summary>
        public int ReliefWait(int iIndex)
        {
            return iIndex >= 1 && iIndex <= m_listReliefWait.Count ? m_listReliefWait[iIndex - 1] : 0;
        }

        /// <summary> The prizes of the lottery level, or null for no such level. </summary>
        public List<int[]> Lottery(int iLvl)
        {
            List<int[]> list;
            return m_dicLottery.TryGetValue(iLvl, out list) ? list : null;
        }

        /// <summary> The violent skill VIP level gives (BY_GamePlayerNode.GetViolent), 0 none. </summary>
        public static int Violent(int iVip)
        {
            return iVip >= 5 ? 107 : iVip >= 2 ? 106 : 0;
        }

        /// <summary> The avatar skill VIP level gives (BY_GamePlayerNode.GetAvatar), 0 none. </summary>
        public static int Avatar(int iVip)
        {
            return iVip >= 6 ? 105 : iVip >= 4 ? 104 : 0;
        }
    }
}
