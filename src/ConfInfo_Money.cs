using System.Collections.Generic;
using Happy_BuYu.Common;

/**
 * 某一条物品配置数据
 */
[System.Serializable]
public class ConfInfo_Money
{
    /// <summary> 
    /// 类型
    /// </summary>
    public enum Type_Buy
    {
        /// <summary> 
        /// 点卷
        /// </summary>
        Type_0 = 0,

        /// <summary> 
        /// 元宝
        /// </summary>
        Type_1 = 1,

        /// <summary> 
        /// 钻石
        /// </summary>
        Type_2 = 2,

        /// <summary> 
        /// 其他
        /// </summary>
        Type_3 = 3
    }

    /// <summary>
    /// Purchase kinds by meaning: MONEY is what is bought with real money (点卷, Type_0); gold and
    /// diamonds are exchanged for coupons.
    /// </summary>
    public static class TYPE
    {
        public const Type_Buy MONEY = Type_Buy.Type_0;
    }

    /// <summary> 
    /// ID
    /// </summary>
    public int id;

    /// <summary> 
    /// Name
    /// </summary>
    public string name;

    /// <summary> 
    /// 类型
    /// </summary>
    public Type_Buy typeBuy;

    /// <summary> 
    /// prices
    /// </summary>
    public string prices;

    /// <summary> 
    /// 购买价格
    /// </summary>
    public float price;

    /// <summary> 
    /// 点卷基础购买到手数量
    /// </summary>
    public int count_Get;

    /// <summary> 
    /// 赠送数量
    /// </summary>
    public int count_Ex;

    /// <summary> 
    /// Icon
    /// </summary>
    public string name_Icon;

    /// <summary> 
    /// 产品ID
    /// </summary>
    public string productId;

    /// <summary>
    /// 购买限制
    /// </summary>
    public int times_Buy;

    public ConfInfo_Money()
    {
        
    }

    public void Init(List<string> list_Info)
    {
        // A null or empty field list leaves every field at its default.
        if (list_Info == null || list_Info.Count <= 0)
        {
            return;
        }

        // Fields are read by position from the tab-split line; columns 1 and 2 are skipped and at
        // least 10 columns are needed.
        this.id = int.Parse(list_Info[0]);
        // Parsed as a byte first, so a value outside 0 to 255 throws instead of casting.
        this.typeBuy = (ConfInfo_Money.Type_Buy)byte.Parse(list_Info[3]);
        this.prices = list_Info[4];
        this.count_Get = int.Parse(list_Info[5]);
        this.count_Ex = int.Parse(list_Info[6]);
        this.name_Icon = list_Info[7];
        this.productId = list_Info[8];
        this.name = list_Info[9];
    }

    public string GetName() 
    {
        // The name is a text key, formatted with the base amount received.
        return TextLib.GetText(this.name, this.count_Get);
    }

    /// <summary>
    /// Only the purchase count is reset; configuration fields stay as loaded.
    /// </summary>
    public void Clear() 
    {
        this.times_Buy = 0;
    }
}
