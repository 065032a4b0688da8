using System.Collections.Generic;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Fixed lineups (fish formations) a level can send in; 0 means none. Loaded from
    /// "Game/fishData/lineup", same line format as FishTollGateUtil.
    /// </summary>
    public class FishLineupUtil
    {
        public const string LINEUP_DATA_PATH = "Game/fishData/lineup";

        private static Dictionary<int, List<LogicSpeFishCreateInfo>> m_dicLineup = new Dictionary<int, List<LogicSpeFishCreateInfo>>();

        public static void LoadAllFishLieupData()
        {
            m_dicLineup = FishTollGateUtil.LoadCreateInfos(LINEUP_DATA_PATH);
        }

        public static List<LogicSpeFishCreateInfo> GetLineup(int iLineupId)
        {
            List<LogicSpeFishCreateInfo> lis = null;
            if (!m_dicLineup.TryGetValue(iLineupId, out lis))
            {
                lis = new List<LogicSpeFishCreateInfo>();
            }
            return lis;
        }
    }
}
