using System;
using System.Collections.Generic;
using Sdk;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// One AdvanceOn skill (frozen, lock, violent, triple gun): its rage cost, the custom that
    /// opens it, and its duration per learned level. lv is what the player has learned.
    /// </summary>
    [Serializable]
    public class AO_Skill
    {
        public const int TYPE_FROZEN = 1;
        public const int TYPE_LOCK = 2;
        public const int TYPE_VIOLENT = 3;
        public const int TYPE_MORE = 4;

        public int type;//技能类型
        public string name = string.Empty;//名字
        public int anger;//消耗怒气
        public int openCustomNum;//开放需要通过的关卡编号
        public string openConditionStr = string.Empty;//未开放提示（文字编号）
        public int[] timeArr;//每级持续时间（毫秒）

        /// <summary>
        /// 已学等级
        /// </summary>
        public int lv;

        /// <summary>
        /// Row: type, name, anger, open custom, open tip, durations "ms,ms,...".
        /// </summary>
        public void InitByConfig(List<string> list_Info)
        {
            type = int.Parse(list_Info[0]);
            name = list_Info[1];
            anger = int.Parse(list_Info[2]);
            openCustomNum = int.Parse(list_Info[3]);
            openConditionStr = list_Info[4];
            timeArr = Tools.splitStrToIntArr(list_Info[5], ",", false);
        }

        /// <summary>
        /// Empty when the skill can be used; otherwise the tip saying why not.
        /// </summary>
        public string GetOpenConditionStr()
        {
            if (lv > 0 && AO_Param.passMaxCustomNum >= openCustomNum)
            {
                return string.Empty;
            }
            return TextLib.GetText(openConditionStr, openCustomNum);
        }

        /// <summary>
        /// Duration in seconds at the learned level (level 1 before any is learned).
        /// </summary>
        public float GetFloatCurTime()
        {
            if (timeArr == null || timeArr.Length == 0)
            {
                return 0f;
            }
            int index = lv <= 0 ? 0 : Math.Min(lv, timeArr.Length) - 1;
            return timeArr[index] / 1000f;
        }
    }
}
