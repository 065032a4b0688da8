/*
 * Holds the system exchange goods. LoadConfig builds the list from exchangeCof.xml into a
 * BY_ConfGameData object, and ParseConfig adopts that object's list so GetSysBuyAttri can look up
 * goods by id.
 */
using System.Collections.Generic;

namespace Happy_BuYu.GlobalVO
{
/// <summary>
/// 系统兑换属性
/// </summary>
[System.Serializable]
public class SysExchangeAttribute
{
    public int m_iGoodsID;//商品id
    public int m_iExPrice;//兑换物品所需价格
    public int m_iExGroupNum;//兑换组数
}
/// <summary>
/// 兑换配置信息
/// </summary>
public class BY_ExchangeProfiles
{
    private static List<SysExchangeAttribute> m_listSysExchangeAttri = new List<SysExchangeAttribute>();
    // 解析可注射资源
    public static bool ParseConfig(Happy_BuYu.Data.BY_ConfGameData data)
    {
        // Takes the configuration's list by reference, so lookups see entries added to it later.
        m_listSysExchangeAttri = data.m_listSysExchangeAttri;
        return true;
    }
    /// <summary>
    /// 获取商品属性
    /// </summary>
    /// <param name="iGoodsID">商品id</param>
    /// <returns>系统商品属性</returns>
    public static SysExchangeAttribute GetSysBuyAttri(int iGoodsID)
    {
        // Linear scan: with duplicate goods ids the first entry wins, and a missing id returns
        // null.
        for (int i = 0; i < m_listSysExchangeAttri.Count; i++)
        {
            if (m_listSysExchangeAttri[i].m_iGoodsID == iGoodsID)
            {
                return m_listSysExchangeAttri[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The goods of exchangeCof.xml: goods id, price, number given.
    /// </summary>
    public static void LoadConfig(Utilities.ConfFileReader m_pConfReader, Happy_BuYu.Data.BY_ConfGameData m_ConfGameData)
    {
        // Reads the file from the project data folder with File.ReadAllText, so the file must
        // exist on disk at that path.
        m_pConfReader.LoadStr(System.IO.File.ReadAllText(UnityEngine.Application.dataPath + "/Games_Resource/BY/Common/config/exchangeCof.xml"));
        // Scans the keys index_1 to index_100 in the info section. Missing keys and lines with
        // fewer than three tab-separated fields are skipped and extra fields are ignored, while a
        // non-numeric field makes int.Parse throw.
        for (int i = 1; i <= 100; i++)
        {
            List<string> list_Info = Sdk.Tools.SplitToStrArr(m_pConfReader.GetString("info", "index_" + i, string.Empty), '\t');
            if (list_Info == null || list_Info.Count < 3)
            {
                continue;
            }
            SysExchangeAttribute attri = new SysExchangeAttribute();
            attri.m_iGoodsID = int.Parse(list_Info[0]);
            attri.m_iExPrice = int.Parse(list_Info[1]);
            attri.m_iExGroupNum = int.Parse(list_Info[2]);
            // Appends without clearing, so calling this twice on the same data doubles the
            // entries.
            m_ConfGameData.m_listSysExchangeAttri.Add(attri);
        }
    }

}
}
