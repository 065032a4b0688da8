/*
 * Keeps the daily task list as shared static state and defines the daily task entry. ParseConfig
 * adopts the list loaded from configuration. CheckIsHaveDayTaskAwardGain reports whether any
 * finished task still has an unclaimed reward, and shows that on the daily-task red point.
 * SortDayTask reorders the list in place by each task's sort value. DTask builds its fields from
 * one tab-split config row and caps progress at its last condition value.
 */
using Happy_BuYu.Data;
using Happy_BuYu.Lobby;
using Sdk;
using System.Collections.Generic;

namespace Happy_BuYu.GlobalVO
{
    public class DayTask
    {
        static public int curDayPaoBeiLv = 0;           //用于显示，大于这个数才显示

        static public List<DTask> m_listDayTask = new List<DTask>();

        public static bool ParseConfig(BY_ConfGameData data)
        {
            // Keeps the config's own list object rather than a copy, so sorting and progress
            // changes made here are seen through both references.
            m_listDayTask = data.m_listDayTaskAttri;
            return true;
        }

        /// <summary>
        /// 每日任务完成标志
        /// </summary>
        /// <returns></returns>
        public static bool CheckIsHaveDayTaskAwardGain()
        {
            for (int j = 0; j < m_listDayTask.Count; j++)
            {
                DTask wTask = m_listDayTask[j];
                // Stops at the first finished, unclaimed task and turns the red point on; the
                // point is turned off only when no task qualifies.
                if (wTask.isFinish && (wTask.isGain == false))
                {
                    UI_DayTask.SetPoint(UI_DayTask.ETYPE.DAYTASK, true);
                    return true;
                }
            }

            UI_DayTask.SetPoint(UI_DayTask.ETYPE.DAYTASK, false);
            return false;
        }

        /// <summary>
        /// 任务排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static int CompareDayTask(DTask x, DTask y)
        {
            // A lower sort value goes first, so finished unclaimed tasks lead, then open ones,
            // then claimed ones.
            if (x.GetSortValue() < y.GetSortValue())
            {
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// 每日任务排序
        /// </summary>
        public static void SortDayTask()
        {
            m_listDayTask.Sort(CompareDayTask);
        }

        public static void Clear()
        {
            for (int i = 0; i < m_listDayTask.Count; i++)
            {
                m_listDayTask[i].Clear();
            }
        }
    }

    ///每日任务
    [System.Serializable]
    public class DTask : Task
    {
        public void Init(List<string> list_Info)
        {
            if (list_Info == null || list_Info.Count <= 0)
                return;
            // Columns are taken by position: 0 num, 1 comma-separated conditions, 2 goType, 3
            // info, 4 comma-separated awards, 5 taskType, 6 text key.
            num = System.Int32.Parse(list_Info[0]);
            conditionArr = Tools.splitStrToIntArr(list_Info[1], ",");
            goType = System.Int32.Parse(list_Info[2]);
            info = list_Info[3];
            awardArr = Tools.splitStrToIntArr(list_Info[4], ",");
            // The condition type is the first condition number, and AddTaskTimes matches events
            // against it.
            type = conditionArr[0];
            taskType = System.Int32.Parse(list_Info[5]);
			infoStrNum = list_Info[6];
        }

        public new string GetInfo()
        {
            return TextLib.GetText(infoStrNum, conditionArr[conditionArr.Length - 1]);
        }

        public void SetProgress(int times)
        {
            progress = times;
            // The goal is the last condition value; for example, conditions 4,10,5 with times 7
            // cap progress at 5 and mark the task finished.
            if (progress >= conditionArr[conditionArr.Length - 1])
            {
                progress = conditionArr[conditionArr.Length - 1];
                isFinish = true;
            }
        }
    }
}
