using System;
using UnityEngine;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// One aquarium shop entry. page picks the shop tab; the button fields are set by AQ_Shop to
    /// the slot that currently shows this entry.
    /// </summary>
    [Serializable]
    public class AQ_ShopCof
    {
        public int num;//编号
        public int page;//标签页：1 市场，2 道具，3 兑换，4 图鉴
        public int type;//商品类型：1 鱼
        public int itemNum;//物品（鱼）编号
        public int[][] buyPriceArr;//价格：货币类型（1 钻石，2 红宝石，6 鱼币），数量
        public int[] cardList;//兑换：卡片道具编号，数量

        [NonSerialized]
        public GameObject btn_coupon;
        [NonSerialized]
        public GameObject btn_diamond;
        [NonSerialized]
        public GameObject btn_fishcoin;
        [NonSerialized]
        public GameObject btn_info;
        [NonSerialized]
        public GameObject btn_exchange;

        /// <summary>
        /// Price in the given currency, or 0 when it cannot be bought with it.
        /// </summary>
        public int GetBuyCountByType(int buyType)
        {
            if (buyPriceArr == null)
            {
                return 0;
            }
            for (int i = 0; i < buyPriceArr.Length; i++)
            {
                if (buyPriceArr[i] != null && buyPriceArr[i].Length > 1 && buyPriceArr[i][0] == buyType)
                {
                    return buyPriceArr[i][1];
                }
            }
            return 0;
        }
    }
}
