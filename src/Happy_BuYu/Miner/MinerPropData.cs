/*
 * Holds one golden-miner prop's settings as plain serializable fields, with no behaviour of its
 * own.
 */
using System;

namespace Happy_BuYu.Miner
{
    /// <summary>
    /// One row of the golden-miner prop table; BY_MinerPropGoods.SetGoodsData copies it.
    /// </summary>
    [Serializable]
    public class MinerPropData
    {
        public int num;//道具编号
        /// <summary>
        /// Text fields start empty rather than null, so a row that omits them still gives usable
        /// strings.
        /// </summary>
        public string name = string.Empty;//名字
        public string icon = string.Empty;//图标
        public string note = string.Empty;//说明
        public string multinationalName = string.Empty;//多语言名字
        public BY_MinerPropGoods.PropEffectType effectType;//效果类型
        public int LimitCycle;//使用次数类型
        public byte goldHandPierce;//0 炸药|1 激光
        public BY_MinerPropGoods.PropUseType useType;//使用类型
        public float[][] effectParam;//效果参数
    }
}
