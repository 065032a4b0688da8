using System;
using System.Collections.Generic;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// One level of one AdvanceOn strengthening: what it adds and the pills (beans) it costs.
    /// </summary>
    [Serializable]
    public class AO_StrengthenData
    {
        public enum Type_AO_Strengthen
        {
            Type_1 = 1,//攻击力
            Type_2 = 2,//发射间隔减少（毫秒）
            Type_3 = 3,//分数加成（%）
            Type_4 = 4,//子弹数量
            Type_5 = 5,//暴击概率（%）
            Type_6 = 6//暴击伤害（%）
        }

        public Type_AO_Strengthen type;
        public int lv;//等级
        public float addValue;//增加值
        public int costBean;//升到本级需要的药丸

        /// <summary>
        /// Row: type, level, added value, bean cost.
        /// </summary>
        public void InitByConfig(List<string> list_Info)
        {
            type = (Type_AO_Strengthen)int.Parse(list_Info[0]);
            lv = int.Parse(list_Info[1]);
            addValue = float.Parse(list_Info[2]);
            costBean = int.Parse(list_Info[3]);
        }
    }
}
