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
            AQ_FishData.m_listFishCofAttri = data.m_listAQ_FishCof;
            AQ_ShopData.ParseConfig(data.m_listAQ_ShopCof);
            AQ_UpgradeData.m_listUpgrade = data.m_listAQ_Upgrade;
            return true;
        }
    }
}
