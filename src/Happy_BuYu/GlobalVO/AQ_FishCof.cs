using System;
using System.Collections.Generic;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// One row of the aquarium fish table: a fish at one growth stage. nextNum is the row it grows
    /// into.
    /// </summary>
    [Serializable]
    public class AQ_FishCof
    {
        public int num;//编号
        public int fishNum;//模型编号
        public string fishName = string.Empty;//名字
        public string growName = string.Empty;//成长阶段名字
        public string iconName = string.Empty;//图标
        public float scale = 1f;//模型缩放
        public int half_w;//点击区域半宽
        public int half_h;//点击区域半高
        public int[] growNeedArr;//成长条件：类型（1 时间，2 价格），数值
        public int nextNum;//成长后的编号
        public int productionTime;//产出周期（分钟）
        public int productionFishCoin;//产出鱼币
        public int productionExp;//产出经验
        public int[] sellPriceArr;//出售价格，[1] 放生价格
        public int population;//占用鱼缸容量

        public List<int> GetGrowNeedArr()
        {
            List<int> list = new List<int>();
            if (growNeedArr != null)
            {
                list.AddRange(growNeedArr);
            }
            return list;
        }

        /// <summary>
        /// 0 when the fish does not grow.
        /// </summary>
        public int GetGrowNeedType()
        {
            if (growNeedArr == null || growNeedArr.Length <= 0)
            {
                return 0;
            }
            return growNeedArr[0];
        }

        /// <summary>
        /// Minutes needed to grow; only meaningful for grow type 1.
        /// </summary>
        public int GetGrowNeedTime()
        {
            if (growNeedArr == null || growNeedArr.Length < 2)
            {
                return 0;
            }
            return growNeedArr[1];
        }

        public string GetFishIconName()
        {
            return iconName;
        }

        public string GetFishName()
        {
            return TextLib.GetText(fishName);
        }

        public string GetFishGrowName()
        {
            return TextLib.GetText(growName);
        }
    }
}
