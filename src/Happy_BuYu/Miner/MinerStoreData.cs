using System;

namespace Happy_BuYu.Miner
{
    /// <summary>
    /// One golden-miner shop entry: price is {currency, amount}, includeItemsArr is {item, count}.
    /// </summary>
    [Serializable]
    public class MinerStoreData
    {
        public int num;//编号
        public BY_MinerStoreItem.StoreType type;//商品类型
        public int[] price;//价格：货币类型，数量
        public int[] includeItemsArr;//包含物品：编号，数量
        public int[] showType;//显示条件：1 一直显示，2 关卡编号大于showType[1]
        public string icon = string.Empty;//图标
        public string note = string.Empty;//说明（文字编号）
    }
}
