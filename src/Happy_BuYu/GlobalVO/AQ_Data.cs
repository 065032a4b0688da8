/*
 * LoadConfig fills the fish, shop and upgrade lists of BY_ConfGameData from aquariumCof.xml.
 * ParseConfig then hands them to AQ_FishData, AQ_ShopData and AQ_UpgradeData, so it must run after
 * LoadConfig.
 */
using Happy_BuYu.Data;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// Aquarium profile: hands the fish, shop and level tables of the game config to their holders.
    /// </summary>
    public class AQ_Data
    {
        public static bool ParseConfig(BY_ConfGameData data)
        {
            // The fish and upgrade lists are shared as they are. The shop list is sorted into
            // pages by AQ_ShopData.
            AQ_FishData.m_listFishCofAttri = data.m_listAQ_FishCof;
            AQ_ShopData.ParseConfig(data.m_listAQ_ShopCof);
            AQ_UpgradeData.m_listUpgrade = data.m_listAQ_Upgrade;
            return true;
        }

        /// <summary>
        /// aquariumCof.xml: one TAB-separated row a record in [fish], [shop] and [upgrade]
        /// (index_1 up); lists inside a column are "a,b", groups of lists "a,b|c,d".
        /// </summary>
        public static void LoadConfig(Utilities.ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
        {
            m_pConfReader.LoadStr(System.IO.File.ReadAllText(UnityEngine.Application.dataPath + "/Games_Resource/BY/Common/config/aquariumCof.xml"));
            // All three sections are read with the same index, up to index_500. Each section skips
            // its own missing entries, so the sections may have different lengths.
            for (int i = 1; i <= 500; i++)
            {
                // A missing key gives an empty string, which Split turns into one empty column, so
                // the length check below skips it.
                string[] r = m_pConfReader.GetString("fish", "index_" + i, string.Empty).Split('\t');
                // Rows with fewer than 15 columns are skipped and extra columns are ignored. A
                // non-numeric value makes int.Parse throw, which stops the whole load.
                if (r.Length >= 15)
                {
                    AQ_FishCof fish = new AQ_FishCof();
                    fish.num = int.Parse(r[0]);
                    fish.fishNum = int.Parse(r[1]);
                    fish.fishName = r[2];
                    fish.growName = r[3];
                    fish.iconName = r[4];
                    // InvariantCulture reads the '.' decimal point the same on every device
                    // locale.
                    fish.scale = float.Parse(r[5], System.Globalization.CultureInfo.InvariantCulture);
                    fish.half_w = int.Parse(r[6]);
                    fish.half_h = int.Parse(r[7]);
                    // An empty array stands in when the helper returns null, so growNeedArr is
                    // never null.
                    fish.growNeedArr = Sdk.Tools.splitStrToIntArr(r[8], ",", true) ?? new int[0];
                    fish.nextNum = int.Parse(r[9]);
                    fish.productionTime = int.Parse(r[10]);
                    fish.productionFishCoin = int.Parse(r[11]);
                    fish.productionExp = int.Parse(r[12]);
                    fish.sellPriceArr = Sdk.Tools.splitStrToIntArr(r[13], ",", true) ?? new int[0];
                    fish.population = int.Parse(r[14]);
                    m_ConfGameData.m_listAQ_FishCof.Add(fish);
                }
                r = m_pConfReader.GetString("shop", "index_" + i, string.Empty).Split('\t');
                if (r.Length >= 6)
                {
                    AQ_ShopCof shop = new AQ_ShopCof();
                    shop.num = int.Parse(r[0]);
                    shop.page = int.Parse(r[1]);
                    shop.type = int.Parse(r[2]);
                    shop.itemNum = int.Parse(r[3]);
                    // The result is jagged: one inner int array for each '|' group.
                    shop.buyPriceArr = Sdk.Tools.splitStrToIntArr2(r[4], "|", ",", true) ?? new int[0][];
                    shop.cardList = Sdk.Tools.splitStrToIntArr(r[5], ",", true) ?? new int[0];
                    m_ConfGameData.m_listAQ_ShopCof.Add(shop);
                }
                r = m_pConfReader.GetString("upgrade", "index_" + i, string.Empty).Split('\t');
                // An upgrade row needs only three columns: level, experience needed and capacity.
                if (r.Length >= 3)
                {
                    AQ_Upgrade upgrade = new AQ_Upgrade();
                    upgrade.lv = int.Parse(r[0]);
                    upgrade.needExp = int.Parse(r[1]);
                    upgrade.capacity = int.Parse(r[2]);
                    m_ConfGameData.m_listAQ_Upgrade.Add(upgrade);
                }
            }
        }
    }
}
