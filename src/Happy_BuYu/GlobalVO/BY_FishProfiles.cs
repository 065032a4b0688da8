using System.Collections.Generic;
using Happy_BuYu.Data;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// Fish table, looked up by fish type.
    /// </summary>
    public class BY_FishProfiles
    {
        private static List<FishAttribute> m_listFishAttri = new List<FishAttribute>();

        public static bool ParseConf(BY_ConfGameData data)
        {
            m_listFishAttri = data.m_listFishAttri;
            return true;
        }

        /// <summary>
        /// The fish of this type; null when the table has none.
        /// </summary>
        public static FishAttribute GetFishAttri(int iFishType)
        {
            for (int i = 0; i < m_listFishAttri.Count; i++)
            {
                if (m_listFishAttri[i].m_iFishType == iFishType)
                {
                    return m_listFishAttri[i];
                }
            }
            return null;
        }

        /// <summary> Gold (multiple) of the fish </summary>
        public static int GetFishGoldNum(int iFishType)
        {
            FishAttribute attri = GetFishAttri(iFishType);
            return attri == null ? 0 : attri.m_iGoldNum;
        }

        /// <summary> Gold (multiple) of the fish before tax </summary>
        public static int GetFishGoldNumWithoutTax(int iFishType)
        {
            FishAttribute attri = GetFishAttri(iFishType);
            return attri == null ? 0 : attri.m_iGoldNumWithoutTax;
        }

        /// <summary> Tax in percent of a red-packet fish </summary>
        public static int GetRedFishTaxPercentNum(int iFishType)
        {
            FishAttribute attri = GetFishAttri(iFishType);
            return attri == null ? 0 : attri.m_iRedFishTaxPercent;
        }

        public static string GetFishName(int iFishType)
        {
            FishAttribute attri = GetFishAttri(iFishType);
            return attri == null ? string.Empty : attri.m_szName;
        }

        /// <summary> PicLib number of the fish's head picture </summary>
        public static string GetFishHeadCodeByFishType(int iFishType)
        {
            FishAttribute attri = GetFishAttri(iFishType);
            return attri == null ? string.Empty : attri.m_szHeadCode;
        }

        /// <summary> MusicLib number of the fish's death sound </summary>
        public static string GetFishMusicDead(int iFishType)
        {
            FishAttribute attri = GetFishAttri(iFishType);
            return attri == null ? string.Empty : attri.m_szMusicDead;
        }

        /// <summary> x offset of the fish's teleport (chuansong) effect </summary>
        public static float GetFishChuansong_OffX(int iFishType)
        {
            FishAttribute attri = GetFishAttri(iFishType);
            return attri == null ? 0f : attri.m_fChuansongOffX;
        }

        /// <summary> scale of the fish's teleport (chuansong) effect </summary>
        public static float GetFishChuansong_Scale(int iFishType)
        {
            FishAttribute attri = GetFishAttri(iFishType);
            return attri == null ? 1f : attri.m_fChuansongScale;
        }

        /// <summary>
        /// Reads the fish table (fishCof.xml [info] index_1.., "type TAB name TAB gold multiple
        /// TAB multiple before tax TAB red-packet tax percent TAB head picture TAB death sound").
        /// </summary>
        public static void LoadConfig(Utilities.ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
        {
            m_pConfReader.LoadStr(System.IO.File.ReadAllText(UnityEngine.Application.dataPath + "/Games_Resource/BY/Common/config/fishCof.xml"));
            for (int i = 1; i <= 200; i++)
            {
                string infoLine = m_pConfReader.GetString("info", "index_" + i, string.Empty);
                if (string.IsNullOrEmpty(infoLine))
                {
                    continue;
                }
                string[] arr = infoLine.Split('\t');
                FishAttribute attri = new FishAttribute();
                attri.m_iFishType = int.Parse(arr[0]);
                attri.m_szName = arr[1];
                attri.m_iGoldNum = int.Parse(arr[2]);
                attri.m_iGoldNumWithoutTax = int.Parse(arr[3]);
                attri.m_iRedFishTaxPercent = int.Parse(arr[4]);
                attri.m_szHeadCode = arr[5];
                attri.m_szMusicDead = arr[6];
                m_ConfGameData.m_listFishAttri.Add(attri);
            }
        }
    }
}
