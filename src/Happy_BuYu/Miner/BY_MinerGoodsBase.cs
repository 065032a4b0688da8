/*
 * Base type for Golden Miner goods, holding the number, name, icon, note, count and type.
 * CreateMinerGoods maps a goods type to its concrete class, and BY_MinerPropGoods is the only one
 * here.
 */
using UnityEngine;
namespace Happy_BuYu.Miner
{
    public class BY_MinerGoodsBase
    {

        public enum MinerGoodsType
        {
            MINER_GOODSTYPE_PROP = 0//道具
        }

        private const string TAG = "BY_MinerGoodsBase ";
        //主要成员变量
        public int m_GoodsNum = 0;
        public string m_GoodsName = string.Empty;
        public string m_GoodsIcon = string.Empty;
        public string m_GoodsNote = string.Empty;
        public string m_MultinationalName = string.Empty;
        /// <summary>
        /// Starts at 1; creators such as the goods manager overwrite it with the real amount.
        /// </summary>
        public int m_GoodsCount = 1;//道具数量

        public MinerGoodsType m_GoodsType;//道具类型


        public BY_MinerGoodsBase()
        {

        }


        /// <summary>
        /// 创建物品模型（factory）
        /// </summary>
        /// <param name="goodsType">物品类型</param>
        /// <param name="goodsNum">物品模型表中编号</param>
        /// <returns></returns>
        public BY_MinerGoodsBase CreateMinerGoods(MinerGoodsType goodsType, int goodsNum)
        {
            // Any type with no matching case returns null.
            BY_MinerGoodsBase goods = null;
            switch (goodsType)
            {
                case MinerGoodsType.MINER_GOODSTYPE_PROP://道具
                    // The prop constructor loads its own table data from goodsNum.
                    goods = new BY_MinerPropGoods(goodsNum);
                    break;

            }
            return goods;
        }
    }
}
