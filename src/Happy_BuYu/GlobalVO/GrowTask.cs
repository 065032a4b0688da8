/*
 * Holds the main-line task list as shared static state and defines the main-line entry, which
 * moves through stages. Each GTask splits its condition string into groups by '|' and then ','.
 * The inherited index picks the current group, and targets, info text and awards are all read for
 * that index. SetNextIndex moves to the next stage, clears the finish and claim flags and
 * reapplies curMaxProgress, so progress counted earlier applies at once. The static side adopts
 * config, sorts by sort value and sets the main-line red point.
 */
using Happy_BuYu.Data;
using Happy_BuYu.Lobby;
using Sdk;
using System.Collections.Generic;

namespace Happy_BuYu.GlobalVO
{
    //主线任务
    public class GrowTask
    {
        static public int curDayPaoBeiLv = 0;           //用于显示，大于这个数才显示

        static public List<GTask> m_listGrowTask = new List<GTask>();

        public static bool ParseConfig(BY_ConfGameData data)
        {
            m_listGrowTask = data.m_listGrowTaskAttri;
            for (int i = 0; i < m_listGrowTask.Count; i++)
            {
                // Rebuilds the stage groups from the raw condition string, so every listed task
                // has condition2Arr before progress or info code indexes into it.
                m_listGrowTask[i].condition2Arr = Tools.splitStrToIntArr2(m_listGrowTask[i].conditionStr, "|", ",");
                m_listGrowTask[i].awardStr = m_listGrowTask[i].awardStr;
            }
            return true;
        }

        /// <summary>
        /// 主线任务完成标志
        /// </summary>
        /// <returns></returns>
        public static bool CheckIsHaveGrowTaskAwardGain()
        {
            for (int j = 0; j < m_listGrowTask.Count; j++)
            {
                GTask wTask = m_listGrowTask[j];
                // The first finished, unclaimed main-line task turns the main-line red point on
                // and ends the scan.
                if (wTask.isFinish && (wTask.isGain == false))
                {
                    UI_DayTask.SetPoint(UI_DayTask.ETYPE.GROWTASK, true);
                    return true;
                }
            }

            UI_DayTask.SetPoint(UI_DayTask.ETYPE.GROWTASK, false);
            return false;
        }

        /// <summary>
        /// 任务排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static int CompareGrowTask(GTask x, GTask y)
        {
            // Uses the same ordering as the daily list, based on GetSortValue.
            if (x.GetSortValue() < y.GetSortValue())
            {
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// 主线任务排序
        /// </summary>
        public static void SortGrowTask()
        {
            m_listGrowTask.Sort(CompareGrowTask);
        }

        public static void RemoveAllHideTask()
        {
        }

        public static void Clear()
        {
            for (int i = 0; i < m_listGrowTask.Count; i++)
            {
                m_listGrowTask[i].Clear();
            }
        }
    }

    ///主线任务
    [System.Serializable]
    public class GTask : Task
    {
        public string conditionStr;
        public string awardStr;
        /// <summary>
        /// Award pairs, filled by GetAwardArr only when the award string contains '|'.
        /// </summary>
        int[][] award2Arr;
        public void Init(List<string> list_Info)
        {
            if (list_Info == null || list_Info.Count <= 0)
                return;
            num = System.Int32.Parse(list_Info[0]);
            conditionStr = list_Info[1];
            condition2Arr = Tools.splitStrToIntArr2(list_Info[1], "|", ",");
            goType = System.Int32.Parse(list_Info[2]);
            info = list_Info[3];
            awardStr = list_Info[4];
            awardArr = Tools.splitStrToIntArr(list_Info[4], ",");
            // Group 0 holds only the condition type, so stage groups start at 1, matching the
            // default index; e.g. "20|1000|5000" gives type 20 and a first-stage target of 1000.
            type = condition2Arr[0][0];
            taskType = System.Int32.Parse(list_Info[5]);
            infoStrNum = list_Info[6];
        }

        public void SetProgress(int times)
        {
            progress = times;
            // The target is the last number of the current group; e.g. group [1001,50] with times
            // 60 caps progress at 50 and marks the task finished.
            if (progress >= condition2Arr[index][condition2Arr[index].Length - 1])
            {
                progress = condition2Arr[index][condition2Arr[index].Length - 1];
                isFinish = true;
            }
        }

        public override int GetMaxProgress()
        {
            int[] arr = condition2Arr[index];
            return arr[arr.Length - 1];
        }

        public override int[] GetAwardArr()
        {
            // With '|' present, the award string is split with the separators in the reverse order
            // used for conditions, and stage index picks group index-1 because index starts at 1.
            // Without '|', awardArr[0] is paired with awardArr[index]; e.g. "3,100,200" at index 2
            // gives {3,200}.
            if (awardStr != null && awardStr.IndexOf("|") != -1)
            {
                award2Arr = Tools.splitStrToIntArr2(awardStr, ",", "|");
                return new int[] { award2Arr[index - 1][0], award2Arr[index - 1][1] };
            }

            return new int[] { awardArr[0], awardArr[index] };
        }

        public override string GetInfo()
        {
            int[] arr = condition2Arr[index];

            // Money targets for main-line tasks are formatted through Tools.TranslateValueToStr02
            // before they go into the text; other types insert the raw number. Both paths also
            // overwrite the info field.
            if (taskType == Task.t_gTask && type == Task.T_ExceedMoney)
            {
                info = TextLib.GetText(infoStrNum, Tools.TranslateValueToStr02(arr[arr.Length - 1]));
                return info;
            }

            info = TextLib.GetText(infoStrNum, arr[arr.Length - 1]);

            return info;
        }

        public void SetNextIndex()
        {
            // At the last group the call returns without change, so a completed final stage stays
            // finished and claimed as it was.
            if (index >= condition2Arr.Length - 1)
                return;
            index++;
            isGain = false;
            isFinish = false;
            // curMaxProgress holds the total that AddProgress counted across stages, so the new
            // stage can finish at once. SetState then refreshes the buttons, but only while the
            // daily task panel is active.
            SetProgress(this.curMaxProgress);
            SetState();
        }
    }
}
