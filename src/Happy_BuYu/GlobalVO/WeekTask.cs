/*
 * Holds the weekly task list, taken from parsed config data, along with each task's progress
 * rules. WeekTask keeps the shared static list. CheckIsHaveWeekTaskAwardGain scans the list and
 * sets or clears the day-task panel's point 1, SortWeekTask orders it by WTask.GetSortValue, and
 * Clear resets every entry. WTask fills itself from one row of config strings, caps progress at
 * the last condition value and builds its display text from a text-library key.
 */
using System.Collections.Generic;
using Happy_BuYu.Data;
using Happy_BuYu.GlobalVO;
using System;
using Happy_BuYu.Lobby;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// 周任务
    /// </summary>
    public class WeekTask
    {
        public static List<WTask> m_listWeekTask = new List<WTask>();//周任务列表

        public static int curDayPaoBeiLv = 0;   //玩家今日获取的酷酷鱼实现的炮倍

        /// <summary>
        /// 解析并初始化周任务数据
        /// </summary>
        public static bool ParseConfig(BY_ConfGameData data)
        {
            // The field now refers to the config's own list, so later sorting and resets act on
            // that same list.
            m_listWeekTask = data.m_listWeekTaskAttri;
            return true;
        }
        /// <summary>
        /// 是否有可领取的周任务
        /// </summary>
        public static bool CheckIsHaveWeekTaskAwardGain()
        {
            for (int j = 0; j < m_listWeekTask.Count; j++)
            {
                WTask t = m_listWeekTask[j];
                if (t.isFinish && t.isGain == false)
                {
                    // Point 1 is set on the first task that is finished but not yet claimed. It is
                    // cleared when no such task is found, which includes an empty list.
                    UI_DayTask.SetPoint(1, true);
                    return true;
                }
            }
            UI_DayTask.SetPoint(1, false);
            return false;
        }

        //按类型排序
        public static int CompareWeekTask(WTask x, WTask y)
        {
            // Lower sort values come first. Equal values also return 1, since no case returns 0.
            if (x.GetSortValue() < y.GetSortValue())
            {
                return -1;
            }
            return 1;
        }
        /// <summary>
        /// 对客户端显示 的周任务排序
        /// </summary>
        public static void SortWeekTask()
        {
            m_listWeekTask.Sort(CompareWeekTask);
        }

        /// <summary>
        /// 重置周任务
        /// </summary>
        public static void Clear()
        {
            for (int i = 0; i < m_listWeekTask.Count; i++)
            {
                m_listWeekTask[i].Clear();
            }
        }
    }
    /// <summary>
    /// 周任务
    /// </summary>
    [Serializable]
    public class WTask : Task
    {
        /// <param name="list_Info">从配置文件解析数据到LISt 然后封装</param>
        public void Init(List<string> list_Info)
        {
            if (list_Info == null)
            {
                return;
            }
            if (list_Info.Count <= 0)
            {
                return;
            }
            // The row must hold at least seven entries: number, a comma-separated condition list,
            // go type, info, a comma-separated award list, task type and text key. type is the
            // first condition value.
            this.num = int.Parse(list_Info[0]);
            this.conditionArr = Sdk.Tools.splitStrToIntArr(list_Info[1], "," , false);
            this.goType = int.Parse(list_Info[2]);
            this.info = list_Info[3];
            this.awardArr = Sdk.Tools.splitStrToIntArr(list_Info[4], "," , false);
            this.type = conditionArr[0];
            this.taskType = int.Parse(list_Info[5]);
            this.infoStrNum = list_Info[6];            
        }
        /// <summary>
        /// 设置进度
        /// </summary>
        /// <param name="times"></param>
        public void SetProgress(int times)
        {
            this.progress = times;
            // The target is the last condition value. For example, conditions {3, 50} with times
            // 60 give progress 50 and isFinish true. A lower times leaves isFinish as it was.
            if (this.progress >= this.conditionArr[this.conditionArr.Length - 1])
            {
                this.progress = this.conditionArr[this.conditionArr.Length - 1];
                this.isFinish = true;
            }
        }


        public int GetMaxProgress()
        {
            return this.conditionArr[this.conditionArr.Length - 1];
        }

        /// <summary>
        /// 得到周任务显示的文本
        /// </summary>
        public string GetInfo()
        {
            info = TextLib.GetText(infoStrNum);

            // The text is reread on each call, and the target (the last condition value) replaces
            // {0}.
            return info.Replace("{0}", this.conditionArr[this.conditionArr.Length - 1].ToString());
        }
        /// <summary>
        /// 转向任务
        /// </summary>
        public void GoToTask()
        {
            // goType 1 returns to mode selection and picks the match mode. Any other value sends
            // the player into a room through the scene panel.
            if (goType == 1) //GO_TO_MATCH
            {
                UI_ModeSelect.BackToModeSelect();
                UI_ModeSelect.self.Logic_ClickModeBtn(UI_ModeSelect.ModeIndex.Index_Match, 1);
            }
            else//去指定的房间中
            {
                BY_LbChooseScenePanel.self.GotoRoom_GoPlay(true);
            }
        }
        /// <summary>
        /// 排序,当前任务且未领取放最前面,任务未完成且已领取的放最后面,
        /// </summary>
        public int GetSortValue()
        {
            // For example, num 5 gives 10000005. A finished but unclaimed task gives 9990005 and a
            // claimed one gives 10001005. Unclaimed finished tasks therefore sort first and
            // claimed ones last, ordered by num within each group.
            int svalue = 10000000;
            svalue += this.num;
            if (this.isGain)
            {
                svalue += 1000;
            }
            else if (this.isFinish)
            {
                svalue -= 10000;
            }
            return svalue;
        }
        /// <summary>
        /// 重置任务
        /// </summary>
        public void Clear()
        {
            this.progress = 0;
            this.isFinish = false;
            this.isGain = false;
        }
    }

}
