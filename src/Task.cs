/*
 * The base task entry shared by the daily, weekly, main-line and beginner kinds, plus static code
 * that loads, routes and reports them. LoadTaskData reads up to 100 rows per section into the
 * config lists that each kind's ParseConfig adopts. AddTaskTimes sends an event of one condition
 * type to matching daily, weekly and main-line tasks, whose AddProgress combines it through
 * AddProgress_sub. The static sub_type selects the list that the count, lookup and sort helpers
 * act on. SetState, GoToTask and GetSortValue drive the task panel.
 */
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using System.IO;
using UnityEngine;
using Utilities;

using System.Collections.Generic;
using Sdk;
using Happy_BuYu.Data;

public class Task
{
    private const string TAG = "Task ";

    public const int t_dTask = 1;           //每日任务
    public const int t_wTask = 2;           //每周任务
    public const int t_gTask = 3;           //主线任务
    public const int t_nTask = 5;           //新手任务

    /// <summary>
    /// Values of taskType by kind; the same numbers as t_dTask, t_wTask and t_gTask.
    /// </summary>
    public static class TaskType
    {
        public const int TYPE_DAY = t_dTask;
        public const int TYPE_WEEK = t_wTask;
        public const int TYPE_GROW = t_gTask;
    }

    /// <summary>
    /// Condition type codes, stored in type from the first condition number; AddTaskTimes and the
    /// AddProgress_sub rules switch on them.
    /// </summary>
    public const int T_FastMatch_Join = 1;          //通过随机快速匹配加入房间num
    public const int T_FastMatch_No = 2;            //开启随机快速匹配房间num
    public const int T_Shoot_times = 3;             //射击炮弹次数
    public const int T_KillFish_Bei_amount = 4;     //击杀XX倍鱼数量
    public const int T_KillBomb_times = 5;          //击杀炸弹数量
    public const int T_MaxGun_GoldProfitBei = 6;    //获取积分盈利倍数是否超过XX倍
    public const int T_UserItem_times = 7;          //使用道具次数
    public const int T_Lottery_times = 8;           //抽奖次数
    public const int T_LoginContinue_Day = 9;       //连续登录天数达到
    public const int T_FastMatch_NoOneTimes = 10;   //开启XXX快速匹配次数
    public const int T_ForgeGun_times = 11;         //强化炮台次数
    public const int T_Share_Friends = 12;           //分享次数
    public const int T_UseBomb_times = 13;           //使用炸弹次数
    public const int T_JoinAOGame_times = 14;        //参与渔场次数
    public const int T_Lv = 15;                       //等级到达
    public const int T_HaveForeveryGun_amount = 16;  //拥有XX种炮台
    public const int T_ReachGun_Bei = 17;             //达到XX倍场
    public const int T_BYHaveItem_NumCount = 18;      //拥有XXX道具数量
    public const int T_HaveFriend_Count = 19;         //拥有好友数量
    public const int T_ExceedMoney = 20;              //超过XXX金币
    public const int T_GiveItem_times = 21;                //赠送道具（出售道具）
    public const int T_HaveItem_NumCount = 22;               //达到指定的数量（目前仅限炮台）
    public const int T_KillFish_num_amount = 23;               //击杀XXX编号鱼的数量
    public const int T_Invite_Friend = 24;               //邀请好友

    public int num;
    public int[] conditionArr;
    public int goType;
    public string info;
    public int[] awardArr;
    public string infoStrNum;
    public int type;
    public int progress;     //完成进度
    public bool isFinish;    //是否完成标志
    public bool isGain;       //是否已经领取标志
    public int taskType;     //任务类型
	
    public GameObject btn_gain;        //领取按钮
    public GameObject btn_go;          //前往按钮
    public GameObject spr_havegain;      //已经领取的标志
    /// <summary>
    /// A running total that AddProgress keeps updating even after the task finishes, so stages
    /// opened later by SetNextIndex start from it.
    /// </summary>
    public int curMaxProgress;      //当前最大的进度

    /// <summary>
    /// Condition groups for main-line and beginner tasks; daily tasks read the flat conditionArr
    /// instead.
    /// </summary>
    public int[][] condition2Arr;   //2维

    /// <summary>
    /// The stage number into condition2Arr; it starts at 1 because group 0 holds the condition
    /// type.
    /// </summary>
    public int index = 1;  //主线和周任务编号，用于判定到第几个任务了
    /// <summary>
    /// Chooses the list the static helpers use: 1 daily, 2 weekly, 3 main-line. Any other value
    /// gives a count of 0, a null task and no sort.
    /// </summary>
    public static int sub_type = 1;  //每日、主线、每周

    /// <summary>
    /// 显示任务情况
    /// </summary>
    /// <returns></returns>
    public virtual string GetInfo()
    {
        info = TextLib.GetText(infoStrNum, conditionArr[conditionArr.Length - 1]);

        return info;
    }

    public virtual int[] GetAwardArr()
    {
        return awardArr;
    }

    /// <summary>
    /// 设置受到任务奖励状态
    /// </summary>
    public void SetState()
    {
        // The button fields are touched only while the daily task panel exists and is active;
        // otherwise the call does nothing.
        if (UI_DayTask.self == null || UI_DayTask.self.gameObject == null || UI_DayTask.self.gameObject.activeSelf == false)
        {
            return;
        }
        // All three objects are hidden first, then exactly one is shown, in this priority: claimed
        // mark, then claim button, then go button.
        btn_gain.SetActive(false);
        btn_go.SetActive(false);
        spr_havegain.SetActive(false);
        if (isGain)
        {
            spr_havegain.SetActive(true);
        }
        else if (isFinish)
        {
            btn_gain.SetActive(true);
        }
        else
        {
            btn_go.SetActive(true);
        }
    }

    /// <summary>
    /// 获取当前最大进度
    /// </summary>
    /// <returns></returns>
    public virtual int GetMaxProgress()
    {
        return conditionArr[conditionArr.Length - 1];
    }

    /// <summary>
    /// 增加进度
    /// </summary>
    /// <param name="times"></param>
    public void AddProgress(int times, object exObj)
    {

        // The running total is updated before the finished check, so it keeps growing after
        // completion.
        curMaxProgress = AddProgress_sub(times, curMaxProgress);

        if (isFinish)
            return;

        if (taskType == Task.t_gTask)
        {
            // In a main-line stage group with two or more numbers and a non-null exObj, the first
            // number is a qualifier that exObj must equal and the second is the target. Otherwise
            // the first number is the target. For example, group [1001,10] with exObj 1001 and
            // times 1 adds 1 toward 10.
            int[] arr = condition2Arr[index];
            if (arr.Length > 1 && exObj != null)
            {
                //加这个是因为有些类型加进度不是一个固定值，比如一共获取了1000金币的总积分
                if ((int)exObj == arr[0])
                {
                    progress = AddProgress_sub(times, progress);

                    if (progress >= arr[1])
                    {
                        progress = arr[1];
                        isFinish = true;
                    }
                }
            }
            else
            {
                progress = AddProgress_sub(times, progress);

                if (progress >= arr[0])
                {
                    progress = arr[0];
                    isFinish = true;
                }
            }
        }
        else
        {
            // Flat conditions start with the type. With more than two numbers and an exObj, [1] is
            // the qualifier and [2] the target; otherwise [1] is the target. For example, 4,10,5
            // needs five events that carry exObj 10.
            if (conditionArr.Length > 2 && exObj != null)
            {
                if ((int)exObj == conditionArr[1])
                {
                    progress = AddProgress_sub(times, progress);

                    if (progress >= conditionArr[2])
                    {
                        progress = conditionArr[2];
                        isFinish = true;
                    }
                }
            }
            else
            {
                progress = AddProgress_sub(times, progress);

                if (progress >= conditionArr[1])
                {
                    progress = conditionArr[1];
                    isFinish = true;
                }
            }
        }

        // A completion turns on the bottom bar's task reward tag; this method never turns it off.
        if (isFinish)
            UI_Lb_Bottom.self.SetTaskGanAwardTag(true);
    }

    /// <summary>
    /// 第几个进度
    /// 这个是用来计算有多少个进度的，要看情况而定
    /// 击杀了10次某个鱼型就是第一个进度，比如需要杀50次，  1⁄50 2/50 ... 50/50
    /// 但是拥有几种炮台类型的，一共有10个，那么只是会有一个进度，拥有2种的时候为第二个进度
    /// 周任务（每周任务只给自己的好友发送点心)   主线任务是累积的
    /// </summary>
    public int AddProgress_sub(int times, int progress)
    {
        // Types that describe a state replace progress instead of adding to it. Level and reached
        // multiplier take times as is, the owned-gun count takes times + 1, and money keeps the
        // highest value seen. For example, money events 500 then 300 leave 500, while shot counts
        // simply add up.
        if (type == T_Lv
            || type == T_HaveForeveryGun_amount
             || type == T_ReachGun_Bei
             || type == T_ExceedMoney)
        {
            if (type == T_HaveForeveryGun_amount)
            {
                progress = times + 1;
            }
            else if (type == T_ExceedMoney)
            {
                if (times > progress)
                {
                    progress = times;
                }
            }
            else
            {
                progress = times;
            }
        }
        else
        {
            progress += times;
        }
        return progress;
    }

    /// <summary>
    /// 去做任务type
    /// </summary>
    public void GoToTask()
    {
        // goType from config picks the destination. 1 returns to mode select and opens match mode,
        // and 2 enters a room through the scene panel. 3, 5, 6 and 7 hide one UIManager panel and
        // open another, and 8 opens friends. Values outside 1 to 8 do nothing.
        if (goType == 1)
        {
            UI_ModeSelect.BackToModeSelect();
            UI_ModeSelect.self.Logic_ClickModeBtn(UI_ModeSelect.ModeIndex.Index_Match, 1);
        }
        else if (goType == 2)
        {
            BY_LbChooseScenePanel.self.GotoRoom_GoPlay(true);
        }
        else if (goType == 3)
        {
            UIManager.HideUI("162");
            UIManager.OpenUI("131");
        }
        else if (goType == 4)
        {
        }
        else if (goType == 5)
        {
            UIManager.HideUI("162");
            UIManager.OpenUI("144");
        }
        else if (goType == 6)
        {
            UIManager.HideUI("162");
            UIManager.OpenUI("113");
        }
        else if (goType == 7)
        {
            UIManager.HideUI("162");
            UIManager.OpenUI("132");
        }
        else if (goType == 8)
        {
            UIManager.HideUI("162");
            UI_Lb_Bottom.self.OpenUIFriend();
        }
    }

    /// <summary>
    /// 任务排序值
    /// </summary>
    public int GetSortValue()
    {
        // A base of 10000000 plus num orders tasks by num. Claimed adds 1000, and finished but
        // unclaimed subtracts 10000. For example, num 5 gives 9990005 when finished, 10000005 when
        // open and 10001005 when claimed, so an ascending sort puts claimable tasks first.
        int val = 10000000;

        val += num;

        if (isGain)
        {
            val += 1000;
        } 
        else if(isFinish)
        {
            val -= 10000;
        }

        return val;
    }

    public void Clear()
    {
        // Resets only progress and the two flags; index, curMaxProgress and the parsed conditions
        // stay as they are.
        progress = 0;
        isFinish = false;
        isGain = false;
    }

    /// <summary>
    /// 获取List的数量
    /// </summary>
    /// <returns></returns>
    public static int GetTaskListCount()
    {
        if (sub_type == 1)
        {
            return DayTask.m_listDayTask.Count;
        }
        else if (sub_type == 2)
        {
            return WeekTask.m_listWeekTask.Count;
        }
        else if(sub_type == 3)
        {
            return GrowTask.m_listGrowTask.Count;
        }
        return 0;
    }

    /// <summary>
    /// 通过index获取Task 每日任务 每周任务 主线任务
    /// </summary>
    public static Task GetTaskByIndex(int index)
    {
        if (sub_type == 1)
        {
            return DayTask.m_listDayTask[index];
        }
        else if (sub_type == 2)
        {
            return WeekTask.m_listWeekTask[index];
        }
        else if(sub_type == 3)
        {
            return GrowTask.m_listGrowTask[index];
        }
        return null;
    }

    public static void GetSortTaskList()
    {
        if (sub_type == 1)
        {
            DayTask.SortDayTask();
        }
        else if (sub_type == 2)
        {
            WeekTask.SortWeekTask();
        }
        else if (sub_type == 3)
        {
            GrowTask.SortGrowTask();
        }
    }

    public static bool CheckIsHaveTaskAwardGain_All()
    {
        // All three kinds are always checked, even after a hit, because each check also sets its
        // own red point. The result is whether any kind has a claimable reward.
        bool isHave = false;
        isHave = DayTask.CheckIsHaveDayTaskAwardGain();

        if (!isHave)
        {
            isHave = WeekTask.CheckIsHaveWeekTaskAwardGain();

            if (!isHave)
            {
                isHave = GrowTask.CheckIsHaveGrowTaskAwardGain();
            }
            else
            {
                GrowTask.CheckIsHaveGrowTaskAwardGain();
            }
        } 
        else
        {
            WeekTask.CheckIsHaveWeekTaskAwardGain();
            GrowTask.CheckIsHaveGrowTaskAwardGain();
        }

        //完成标志底部
        UI_Lb_Bottom.self.SetTaskGanAwardTag(isHave);
        return isHave;
    }

    public static void AddTaskTimes(int type, int times, object exObj = null)
    {

        // Every daily, weekly and main-line task whose type equals the event type receives the
        // same times and exObj; beginner tasks go through NewTask.AddProgress instead.
        for (int i = 0; i < DayTask.m_listDayTask.Count; i++)
        {
            DTask dTask = DayTask.m_listDayTask[i];
            if (dTask.type == type)
            {
                dTask.AddProgress(times, exObj);
            }
        }

        for (int i = 0; i < WeekTask.m_listWeekTask.Count; i++)
        {
            WTask wTask = WeekTask.m_listWeekTask[i];
            if (wTask.type == type)
            {
                wTask.AddProgress(times, exObj);
            }
        }


        for (int i = 0; i < GrowTask.m_listGrowTask.Count; i++)
        {
            GTask wTask = GrowTask.m_listGrowTask[i];
            if (wTask.type == type)
            {
                wTask.AddProgress(times, exObj);
            }
        }

    }

    public static void ClearAll()
    {
        DayTask.Clear();
        WeekTask.Clear();
        GrowTask.Clear();
        NewTask.Clear();
    }

    public static void LoadTaskData(ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
    {
        // Reads the whole file synchronously from under the application's data path; a missing
        // file makes File.ReadAllText throw.
        string filellocPath = Application.dataPath + "/Games_Resource/BY/Common/config/task.xml";
        string fileFullPath = filellocPath;
        string AttriString = File.ReadAllText(fileFullPath);
        m_pConfReader.LoadStr(AttriString);
        int unitAttriIndex = 0;
        // Because of the post-increment, keys 1 to 100 are tried in order. Missing keys are
        // skipped, so gaps in the numbering are allowed, but keys above 100 are never read.
        while (unitAttriIndex++ < 100)
        {
            string unitAttri_conf_str = m_pConfReader.GetString("daytaskdata", unitAttriIndex.ToString(), string.Empty);
            if (string.IsNullOrEmpty(unitAttri_conf_str))
                continue;
            //id     condition  goType  des   awardValue
            //1   1001,10,3,飞来时10门金币，并射击10门1倍数鱼类  0   3,500019,3000
            List<string> unitAttri_Contant = Sdk.Tools.SplitToStrArr(unitAttri_conf_str, new char[] { '\t' });
            if (unitAttri_Contant == null)
                continue;
            DTask pDTask = new DTask();
            pDTask.Init(unitAttri_Contant);
            m_ConfGameData.m_listDayTaskAttri.Add(pDTask);
        }

        // The index is reset before each section, so every section gets its own 1 to 100 key
        // range.
        unitAttriIndex = 0;
        while (unitAttriIndex++ < 100)
        {
            string unitAttri_conf_str = m_pConfReader.GetString("weektaskdata", unitAttriIndex.ToString(), string.Empty);
            if (string.IsNullOrEmpty(unitAttri_conf_str))
                continue;
            //id     condition  goType  des   awardValue
            //1   1001,10,3,飞来时10门金币，并射击10门1倍数鱼类  0   3,500019,3000
            List<string> unitAttri_Contant = Sdk.Tools.SplitToStrArr(unitAttri_conf_str, new char[] { '\t' });
            if (unitAttri_Contant == null)
                continue;
            WTask pNewWTask = new WTask();
            pNewWTask.Init(unitAttri_Contant);
            m_ConfGameData.m_listWeekTaskAttri.Add(pNewWTask);
        }

        unitAttriIndex = 0;
        while (unitAttriIndex++ < 100)
        {
            string unitAttri_conf_str = m_pConfReader.GetString("growtaskdata", unitAttriIndex.ToString(), string.Empty);
            if (string.IsNullOrEmpty(unitAttri_conf_str))
                continue;
            //id     condition  goType  des   awardValue
            //1   1001,10,3,飞来时10门金币，并射击10门1倍数鱼类  0   3,500019,3000
            List<string> unitAttri_Contant = Sdk.Tools.SplitToStrArr(unitAttri_conf_str, new char[] { '\t' });
            if (unitAttri_Contant == null)
                continue;
            GTask pGTask = new GTask();
            pGTask.Init(unitAttri_Contant);
            m_ConfGameData.m_listGrowTaskAttri.Add(pGTask);
        }

        unitAttriIndex = 0;
        while (unitAttriIndex++ < 100)
        {
            // Beginner rows fill m_listNewTaskAttri, which NewTask.ParseConfig later adopts and
            // numbers by position.
            string unitAttri_conf_str = m_pConfReader.GetString("newbietaskdata", unitAttriIndex.ToString(), string.Empty);
            if (string.IsNullOrEmpty(unitAttri_conf_str))
                continue;
            List<string> unitAttri_Contant = Sdk.Tools.SplitToStrArr(unitAttri_conf_str, new char[] { '\t' });
            if (unitAttri_Contant == null)
                continue;
            NTask pNTask = new NTask();
            pNTask.Init(unitAttri_Contant);
            m_ConfGameData.m_listNewTaskAttri.Add(pNTask);
        }
    }

}
