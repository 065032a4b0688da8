using System.Collections.Generic;
using Happy_BuYu.Data;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// Lottery settings: the six prizes of each award level the card flip shows. Which card wins
    /// is the server's draw.
    /// </summary>
    public class BY_LotteryProfiles
    {
        private static List<LotteryAwardAttribute> m_listAward = new List<LotteryAwardAttribute>();

        public static bool ParseConf(BY_ConfGameData data)
        {
            m_listAward = data.m_listLotteryAward;
            return true;
        }

        /// <summary>
        /// The prizes of the level as the card flip (UI_ChooseLotteryPanel.ShowUI) takes them: the
        /// ids (ushort[]) and numbers (uint[]) in config order.
        /// </summary>
        public static object[] GetAwards(int iAwardLvl)
        {
            List<LotteryAwardAttribute> list = m_listAward.FindAll(a => a.iAwardLvl == iAwardLvl);
            ushort[] usAwardID = new ushort[list.Count];
            uint[] uiAwardNum = new uint[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                usAwardID[i] = (ushort)list[i].iPropID;
                uiAwardNum[i] = (uint)list[i].iPropNum;
            }
            return new object[] { usAwardID, uiAwardNum };
        }

        /// <summary>
        /// lotteryCof.xml: section level_N holds level N's prizes, index_1..index_6 "prop id TAB number".
        /// </summary>
        public static void LoadConfig(Utilities.ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
        {
            m_pConfReader.LoadStr(System.IO.File.ReadAllText(UnityEngine.Application.dataPath + "/Games_Resource/BY/Common/config/lotteryCof.xml"));
            for (int iLvl = 1; iLvl <= 10; iLvl++)
            {
                for (int i = 1; i <= 6; i++)
                {
                    string[] arr = m_pConfReader.GetString("level_" + iLvl, "index_" + i, string.Empty).Split('\t');
                    if (arr.Length < 2)
                    {
                        continue;
                    }
                    LotteryAwardAttribute attri = new LotteryAwardAttribute();
                    attri.iAwardLvl = iLvl;
                    attri.iPropID = int.Parse(arr[0]);
                    attri.iPropNum = int.Parse(arr[1]);
                    m_ConfGameData.m_listLotteryAward.Add(attri);
                }
            }
        }
    }
}
