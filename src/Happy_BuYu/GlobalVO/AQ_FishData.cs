/*
 * Finds an aquarium fish row by its num in the list AQ_Data.ParseConfig supplies. It returns the
 * first match, or logs an error and returns null when no row has that num.
 */
using System.Collections.Generic;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// The aquarium fish table, filled by AQ_Data.ParseConfig.
    /// </summary>
    public class AQ_FishData
    {
        private const string TAG = "AQ_FishData ";

        public static List<AQ_FishCof> m_listFishCofAttri = new List<AQ_FishCof>();

        public static AQ_FishCof GetAQ_FishCofByNum(int num)
        {
            for (int i = 0; i < m_listFishCofAttri.Count; i++)
            {
                if (m_listFishCofAttri[i].num == num)
                {
                    return m_listFishCofAttri[i];
                }
            }
            // A missing num is logged as an error, and the caller still has to handle null.
            CPrint.printError(TAG + "没有编号为：" + num + " 的鱼数据");
            return null;
        }
    }
}
