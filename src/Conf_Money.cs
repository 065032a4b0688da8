/*
 * Turns the money configuration into purchase entries and tracks how often each has been bought.
 * LoadConfig must run first: it reads the XML text, splits each tab-separated row into a
 * ConfInfo_Money and appends it to the game data list. ParseConf then takes that list, works out
 * each entry's numeric price, and sorts entries into the coupon, gold and diamond lists or the two
 * single-entry fields. SetBuyTimes writes purchase counts into the shared entries, the IsHave
 * queries read them back, and Clear_logout resets them while keeping the configuration.
 */
using System.Collections.Generic;
using System.IO;
using Utilities;
using Happy_BuYu.Data;

/**
 * 配置文件读取类，业务相关
 * 该类在系统启动时会加载，并常驻内存
 */
public class Conf_Money
{
    private const string TAG = "Conf_Money ";
    /** 配置数据 */
    private static List<ConfInfo_Money> confDataArr_Money = new List<ConfInfo_Money>();
    public static List<ConfInfo_Money> confDataArr_Coupon = new List<ConfInfo_Money>();
    public static List<ConfInfo_Money> confDataArr_Gold = new List<ConfInfo_Money>();
    public static List<ConfInfo_Money> confDataArr_Diamond = new List<ConfInfo_Money>();

    public static ConfInfo_Money confData_FirstPay;
    public static ConfInfo_Money confData_Month;
  
    /**
     *	解析配置
     */
    static public bool ParseConf(BY_ConfGameData data)
    {
        // This is the same list object the loader filled, so buy counts set later are visible
        // through m_ConfGameData as well.
        confDataArr_Money = data.confDataArr_Money;
        for (int i = 0; i < confDataArr_Money.Count; i++)
        {
            ConfInfo_Money _info = confDataArr_Money[i];
            _info.Clear();
            if (_info.typeBuy == ConfInfo_Money.Type_Buy.Type_0)
            {
                // Type_0 prices are a '|'-separated list indexed by the current language, e.g.
                // prices "6|0.99" with language index 1 gives price 0.99.
                string[] _arrPices = _info.prices.Split('|');
                _info.price = float.Parse(_arrPices[(int)Happy_BuYu.GlobalVO.BY_CenterServerManage.languageType]);
            }
            else
            {
                // Every other type holds a single number in prices.
                _info.price = float.Parse(_info.prices);
            }

            if (_info.typeBuy == ConfInfo_Money.Type_Buy.Type_0)
            {
                confDataArr_Coupon.Add(_info);
            }
            else if (_info.typeBuy == ConfInfo_Money.Type_Buy.Type_1)
            {
                confDataArr_Gold.Add(_info);
            }
            else if (_info.typeBuy == ConfInfo_Money.Type_Buy.Type_2)
            {
                confDataArr_Diamond.Add(_info);
            }
            else if (_info.typeBuy == ConfInfo_Money.Type_Buy.Type_3)
            {
                // Of the Type_3 entries, only ids 49 and 50 are kept in a field of their own; any
                // other Type_3 entry is reachable only through confDataArr_Money.
                if (_info.id == 49)
                {
                    confData_FirstPay = _info;
                }
                else if (_info.id == 50)
                {
                    confData_Month = _info;
                }
            }
        }
      
        return true;
    }

    /// <summary>
    /// Searches by id and stops at the first match; an id that is not configured changes nothing.
    /// </summary>
    public static void SetBuyTimes(int propId, int _times_Buy)
    {
        for (int i = 0; i < confDataArr_Money.Count; i++)
        {
            if (propId == confDataArr_Money[i].id)
            {
                confDataArr_Money[i].times_Buy = _times_Buy;
                break;
            }
        }

    }

    public static bool IsHaveBuy_Gold()
    {
        for (int i = 0; i < confDataArr_Gold.Count; i++)
        {
            if (confDataArr_Gold[i].times_Buy > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true as soon as any gold entry, diamond entry or either of the two single entries
    /// has a buy count above zero.
    /// </summary>
    public static bool IsHaveCouponExchange()
    {
        if (IsHaveBuy_Gold())
        {
            return true;
        }

        for (int i = 0; i < confDataArr_Diamond.Count; i++)
        {
            if (confDataArr_Diamond[i].times_Buy > 0)
            {
                return true;
            }
        }

        if (confData_FirstPay.times_Buy > 0)
        {
            return true;
        }

        if (confData_Month.times_Buy > 0)
        {
            return true;
        }

        return false;
    }

    public static void LoadConfig(ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
    {
        string strFileText = string.Empty;

        strFileText = File.ReadAllText(UnityEngine.Application.dataPath + "/Games_Resource/BY/Common/config/moneyCof.xml");

        m_pConfReader.LoadStr(strFileText);

        // Probes the keys index_1 to index_100 in the "info" section, so gaps in the numbering are
        // allowed and keys past index_100 are never read.
        for (int i = 0; i < 100; i++)
        {
            string strInfo = m_pConfReader.GetString("info", string.Format("index_{0}", i + 1), string.Empty);
            if (string.IsNullOrEmpty(strInfo))
            {
                continue;
            }

            // Init reads fields 0 and 3 to 9, so each row needs at least ten tab-separated fields;
            // fields 1 and 2 are not read.
            List<string> _list_Info = Sdk.Tools.SplitToStrArr(strInfo, '\t');
            if (_list_Info == null)
            {
                continue;
            }

            ConfInfo_Money _confInfo = new ConfInfo_Money();
            _confInfo.Init(_list_Info);
            m_ConfGameData.confDataArr_Money.Add(_confInfo);
        }
    }

    /// <summary>
    /// Only the buy counts are reset; prices and the per-type lists stay as ParseConf left them.
    /// </summary>
    public static void Clear_logout()
    {
        if (confDataArr_Money != null)
        {
            for (int i = 0; i < confDataArr_Money.Count; i++)
            {
                ConfInfo_Money _confInfo = confDataArr_Money[i];
                if (_confInfo != null)
                {
                    _confInfo.Clear();
                }
            }

        }
    }
}
