/*
 * ParseConfig sorts the aquarium shop rows into four static lists by their page value, keeping the
 * config order inside each list. A row whose page is none of the four constants is dropped.
 */
using System.Collections.Generic;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// The aquarium shop split by tab, filled by AQ_Data.ParseConfig.
    /// </summary>
    public class AQ_ShopData
    {
        public const int PAGE_FISH = 1;
        public const int PAGE_ITEM = 2;
        public const int PAGE_EXCHANGE = 3;
        public const int PAGE_POKEDEX = 4;

        public static List<AQ_ShopCof> m_lisShopFish = new List<AQ_ShopCof>();
        public static List<AQ_ShopCof> m_lisShopItem = new List<AQ_ShopCof>();
        public static List<AQ_ShopCof> m_lisShopExchange = new List<AQ_ShopCof>();
        public static List<AQ_ShopCof> m_lisShopPokedex = new List<AQ_ShopCof>();

        public static void ParseConfig(List<AQ_ShopCof> listShopCof)
        {
            // New lists are made on each call, so parsing again replaces the rows rather than
            // appending. Anyone holding the old lists keeps the old rows.
            m_lisShopFish = new List<AQ_ShopCof>();
            m_lisShopItem = new List<AQ_ShopCof>();
            m_lisShopExchange = new List<AQ_ShopCof>();
            m_lisShopPokedex = new List<AQ_ShopCof>();
            for (int i = 0; i < listShopCof.Count; i++)
            {
                AQ_ShopCof cof = listShopCof[i];
                // A row goes into one list only, chosen by its page.
                if (cof.page == PAGE_FISH)
                {
                    m_lisShopFish.Add(cof);
                }
                else if (cof.page == PAGE_ITEM)
                {
                    m_lisShopItem.Add(cof);
                }
                else if (cof.page == PAGE_EXCHANGE)
                {
                    m_lisShopExchange.Add(cof);
                }
                else if (cof.page == PAGE_POKEDEX)
                {
                    m_lisShopPokedex.Add(cof);
                }
            }
        }
    }
}
