/*
 * Runs the beginner task chain: a static list of NTask entries in configured order, completed one
 * at a time. The current task is the entry after the one whose num equals
 * BY_GlobalData.newTaskFinishMaxNum, or the first entry when that value is zero or less.
 * AddProgress applies kill events or a reached multiplier to the current task, refreshes the
 * beginner panel, requests the reward on completion and saves num and progress to PlayerPrefs. The
 * other static methods map nums to entries, or to the entry before them.
 */
using Happy_BuYu.Data;
using Happy_BuYu.Lobby;
using Sdk;
using System.Collections.Generic;
using UnityEngine;

namespace Happy_BuYu.GlobalVO
{
    public class NewTask
    {
        public static List<NTask> m_listNewTask = new List<NTask>();

        /// <summary>
        /// Key prefixes for PlayerPrefs; the user id is appended to each, so every account keeps
        /// its own saved task and count.
        /// </summary>
        public static string save_NewTask_num = "NewTask_num";
        public static string save_NewTask_count = "NewTask_count";

        public static bool ParseConfig(BY_ConfGameData data)
        {
            m_listNewTask = data.m_listNewTaskAttri;
            for (int i = 0; i < m_listNewTask.Count; i++)
            {
                m_listNewTask[i].condition2Arr = Tools.splitStrToIntArr2(m_listNewTask[i].conditionStr, "|", ",");
                // Records each entry's position plus one, so the first entry gets 1.
                m_listNewTask[i].index = i + 1;
            }
            return true;
        }

        /// <summary>
        /// 获取新手任务的完成最大num
        /// </summary>
        /// <returns></returns>
        public static int GetTaskMaxNum()
        {
            if (m_listNewTask.Count <= 0)
                return 0;
            // Relies on the configured order, so the last entry's num counts as the final beginner
            // task.
            return m_listNewTask[m_listNewTask.Count - 1].num;
        }

        /// <summary>
        /// 通过本地的最后num获取新手任务完成最大num
        /// </summary>
        public static int GetNewTaskFinishMaxNumByReadLocalNum(int num)
        {
            // Returns the num of the entry before the matching one; e.g. nums 101,102,103 with num
            // 103 give 102. A match on the first entry, or no match, gives 0, which GetCurNTask
            // reads as nothing finished.
            for (int i = 0; i < m_listNewTask.Count; i++)
            {
                if (m_listNewTask[i].num == num)
                {
                    if (i > 0)
                    {
                        return m_listNewTask[i - 1].num;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 获取当前新手任务
        /// </summary>
        public static NTask GetCurNTask()
        {
            // Zero or less means nothing is finished yet, so the first entry is current; this
            // indexes [0] directly and so needs a non-empty list.
            if (BY_GlobalData.newTaskFinishMaxNum <= 0)
            {
                return m_listNewTask[0];
            }
            for (int i = 0; i < m_listNewTask.Count; i++)
            {
                if (m_listNewTask[i].num == BY_GlobalData.newTaskFinishMaxNum)
                {
                    if (i < m_listNewTask.Count - 1)
                    {
                        return m_listNewTask[i + 1];
                    }
                }
            }
            // Returns null when the finished num is the last entry, meaning the chain is complete,
            // or when it matches no entry.
            return null;
        }

        /// <summary>
        /// 增加任务
        /// </summary>
        /// <param name="fishNum"></param>
		/// <param name="type">0为杀死鱼类型 1为多少积分类型</param>
        public static void AddProgress(int fishNum, int type)
        {
            // Returns without doing anything unless UI_NewTask.isOpen_newTask() returns true.
            if (!UI_NewTask.isOpen_newTask())
                return;
            NTask nTask = GetCurNTask();
            // For type 0, each kill of a fish listed in group 1 adds exactly 1. Only
            // kill-by-fish-num tasks can match, because CheckIsHaveFishNum checks the condition
            // type.
            if (nTask.CheckIsHaveFishNum(fishNum) && !nTask.isFinish && type == 0)
            {
                nTask.progress += 1;
                if (UI_NewTask.self != null)
                {
                    UI_NewTask.self.UpdateInfo(true);
                }

                // On reaching the target, progress is capped and the reward request is sent at
                // once, even when the panel is closed.
                if (nTask.progress >= nTask.GetMaxProgress())
                {
                    nTask.progress = nTask.GetMaxProgress();
                    nTask.isFinish = true;
                    int[] arr = nTask.awardArr;
                    UI_NewTask.SendGetNewPlayerTaskAward();
                }

                //增加本地缓存
                PlayerPrefs.SetInt(NewTask.save_NewTask_num + BY_GlobalData.m_iUserId, nTask.num);
                PlayerPrefs.SetInt(NewTask.save_NewTask_count + BY_GlobalData.m_iUserId, nTask.progress);
                PlayerPrefs.Save();
            }
            else if (nTask.GetConditionType() == Task.T_ReachGun_Bei && !nTask.isFinish && type == 1)
            {
                nTask.progress = fishNum;
                if (UI_NewTask.self != null)
                {
                    UI_NewTask.self.UpdateInfo(true);
                }
                if (nTask.progress >= nTask.GetMaxProgress())
                {
                    nTask.progress = nTask.GetMaxProgress();
                    nTask.isFinish = true;
                    if (UI_NewTask.self != null)
                        UI_NewTask.self.InvokeAddProgress();
                }

                //增加本地缓存
                PlayerPrefs.SetInt(NewTask.save_NewTask_num + BY_GlobalData.m_iUserId, nTask.num);
                PlayerPrefs.SetInt(NewTask.save_NewTask_count + BY_GlobalData.m_iUserId, nTask.progress);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// 检查新手任务是否完成
        /// </summary>
        public static bool CheckNewTaskIsFinishByNum(int num)
        {
            for (int i = 0; i < m_listNewTask.Count; i++)
            {
                NTask nTask = m_listNewTask[i];
                if (nTask.num == num)
                {
                    // A claimed task counts as done even when isFinish is false. An unknown num
                    // logs an error and returns false.
                    if (nTask.isFinish || nTask.isGain)
                        return true;
                    return false;
                }
            }
            CPrint.printError("无此编号的新手任务---num:" + num);
            return false;
        }

        /// <summary>
        /// 获取制定编号的新手任务
        /// </summary>
        public static NTask GetNTaskByNum(int num)
        {
            for (int i = 0; i < m_listNewTask.Count; i++)
            {
                NTask nTask = m_listNewTask[i];
                if (nTask.num == num)
                {
                    return nTask;
                }
            }
            return null;
        }

        /// <summary>
        /// 我传一个编号 然后如果它不是第一个编号的新手任务 那我就返回前一个新手任务
        /// </summary>
        public static NTask GetLastNTaskByNum(int num)
        {
            // Starts at 1, so the first entry has no predecessor and yields null, as does an
            // unknown num.
            for (int i = 1; i < m_listNewTask.Count; i++)
            {
                NTask nTask = m_listNewTask[i];
                if (nTask.num == num)
                {
                    return m_listNewTask[i - 1];
                }
            }
            return null;
        }

        public static void Clear()
        {
            for (int i = 0; i < m_listNewTask.Count; i++)
            {
                m_listNewTask[i].Clear();
            }
        }
    }

    ///新手任务
    [System.Serializable]
    public class NTask : Task
    {
        public string conditionStr;
        public void Init(List<string> list_Info)
        {
            if (list_Info == null || list_Info.Count <= 0)
                return;
            num = System.Int32.Parse(list_Info[0]);
            conditionStr = list_Info[1];
            condition2Arr = Tools.splitStrToIntArr2(list_Info[1], "|", ",");
            goType = System.Int32.Parse(list_Info[2]);
            info = list_Info[3];
            awardArr = Tools.splitStrToIntArr(list_Info[4], ",");
            // The type is the first number of group 0, the same value GetConditionType returns.
            type = condition2Arr[0][0];
            taskType = System.Int32.Parse(list_Info[5]);
            infoStrNum = list_Info[6];
            
        }

        public override int GetMaxProgress()
        {
            // The target is the last number of the last group; e.g. "23|1001,1002|10" gives groups
            // [[23],[1001,1002],[10]] and a target of 10.
            int[] arr = condition2Arr[condition2Arr.Length - 1];
            return arr[arr.Length - 1];
        }

        /// <summary>
        /// 获取需要捕获的鱼编号
        /// </summary>
        public int GetFirstFishNum()
        {
            int[] arr = condition2Arr[1];
            return arr[0];
        }

        /// <summary>
        /// 是否属于此编号的鱼类
        /// </summary>
        /// <param name="fishNum"></param>
        /// <returns></returns>
        public bool CheckIsHaveFishNum(int fishNum)
        {
            int[] arr = condition2Arr[1];
            // Group 1 lists the fish nums. A task whose type is not kill-by-fish-num never
            // matches, whatever group 1 holds.
            if (arr == null)
                return false;
            if (condition2Arr[0][0] != Task.T_KillFish_num_amount)//这个是刷鱼类型的任务情况，不是，才返回
                return false;
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == fishNum)
                {
                    return true;
                }
            }
            return false;
        }

        public int GetConditionType()
        {
            return condition2Arr[0][0];
        }

        public override string GetInfo()
        {
            int[] arr = condition2Arr[condition2Arr.Length - 1];
            info = TextLib.GetText(infoStrNum, arr[arr.Length - 1]);

            return info;
        }
    }
}
