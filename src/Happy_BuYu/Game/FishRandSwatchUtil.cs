using System.Collections.Generic;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Random samples: extra fish a level sends in, chosen by the server (sample id in the level
    /// notice). Loaded from "Game/fishData/randSwatch", same line format as FishTollGateUtil.
    /// </summary>
    public class FishRandSwatchUtil
    {
        public const string RANDSWATCH_DATA_PATH = "Game/fishData/randSwatch";

        private static Dictionary<int, List<LogicSpeFishCreateInfo>> m_dicRandSwatch = new Dictionary<int, List<LogicSpeFishCreateInfo>>();

        public static void LoadAllRandSwatchData()
        {
            m_dicRandSwatch = FishTollGateUtil.LoadCreateInfos(RANDSWATCH_DATA_PATH);
        }

        public static List<LogicSpeFishCreateInfo> GetRandSwatch(int iRandSwatchId)
        {
            List<LogicSpeFishCreateInfo> lis = null;
            if (!m_dicRandSwatch.TryGetValue(iRandSwatchId, out lis))
            {
                lis = new List<LogicSpeFishCreateInfo>();
            }
            return lis;
        }
    }
}
