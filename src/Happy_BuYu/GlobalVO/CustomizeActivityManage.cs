/*
 * Keeps the client's list of customize activities, exposed through the static self; other code
 * uses it to load, query and advance activities. Init merges a server message list into
 * list_CustomizeActivity, matching entries by activity type. The update methods walk the list,
 * filter by type and by the server-time window, and push changes into the sub-activity objects.
 * CleanAllData drops both the list and the instance, after which GetInstance returns null until
 * self is assigned again.
 */
using UnityEngine;
using System.Collections.Generic;
using Happy_BuYu.CustomActivity;
using System.Linq;


namespace Happy_BuYu.GlobalVO
{
/// <summary>
/// 关于活动管理类
/// </summary>
public class CustomizeActivityManage
{
    public static CustomizeActivityManage self;// 自定义活动管理类 
    private const string TAG = "CustomizeActivityManage";

    #region 活动信息
        public List<CustomizeActivity> list_CustomizeActivity = new List<CustomizeActivity>();// 活动组
        public CustomizeActivity curActivity;// 当前的活动
    #endregion
        public long rememberLast_SendActivityInfo;//记录上一次发送拉取活动请求的时间
        public bool isSendBill;//是否发送SHRECT请求
    #region 方法
        /// <summary>
        /// 获取自定义活动管理类
        /// </summary>
        /// <returns></returns>
        public static CustomizeActivityManage GetInstance()
        {
            return self;
        }

        /// <summary>
        /// 清空活动数据
        /// </summary>
        public static void CleanAllData()
        {
            if (self != null)
            {
                // The list is cleared before the reference is dropped, so code still holding the
                // old instance also sees it empty.
                self.list_CustomizeActivity.Clear();
                self = null;
            }
        }
        /// <summary>
        /// 初始化活动管理
        /// </summary>
        /// <param name="list_ActivityMsg">活动消息</param>
        public void Init(List<CustomizeActivityNetSender.MsgActivityInfoResDef> list_ActivityMsg)
        {
            // OrderByDescending is stable, so only type 2 moves to the front and every other
            // message keeps its server order. The order matters only for activities appended
            // further down.
            list_ActivityMsg = list_ActivityMsg.OrderByDescending(a => GetSortValue(a)).ToList();//按排序值排序活动

            if (list_ActivityMsg.Count > 0)
            {
                for (int i = 0; i < list_ActivityMsg.Count; i++)
                {
                    bool isInList = false;

                    for (int j = 0; j < list_CustomizeActivity.Count; j++)
                    {
                        // Matching is by type, not by id. A message refreshes every existing
                        // activity of the same type, and a new activity is created only when no
                        // type matches.
                        if (list_ActivityMsg[i].iType == (int)list_CustomizeActivity[j].mType)//有则更新
                        {
                            list_CustomizeActivity[j].SetData(list_ActivityMsg[i]);
                            isInList = true;
                        }
                    }
                    if (!isInList)//没有则初始化 并添加
                    {
                        CustomizeActivity activity = new CustomizeActivity(list_ActivityMsg[i]);
                        if (activity.mType == CustomizeActivity.ActivityType.CA_Comment)//检测是否为点赞
                        {
                            // Requires at least one sub-activity. The hide check runs only when
                            // the activity is first created, not on later refreshes through
                            // SetData.
                            if (activity.list_ActivityItem[activity.list_ActivityItem.Count-1].mState == CustomizeActivityItemBase.ActivityState.State_AlreadyReceive)
                            {
                                activity.mHideActivity = true;
                            }
                        }
                        list_CustomizeActivity.Add(activity);
                    }
                }
            }
        }

        public static int GetSortValue(CustomizeActivityNetSender.MsgActivityInfoResDef msg)
        {
            int sortValue = 0;

            //跨天登陆活动永远在第一 以下这行 要放在最后
            if (msg.iType == 2)
            {
                // Type 2 is CA_AccumulativeLogin. Every other type scores 0, so with the
                // descending sort it comes first.
                sortValue += 5000;
            }

            return sortValue;
        }

        /// <summary>
        ///     添加自定义活动
        /// </summary>
        /// <param name="activityInfo">活动信息</param>
        public void AddCustomizeActivity(CustomizeActivityNetSender.MsgActivityInfoResDef activityInfo)
        {
            // Unlike Init, this appends without looking for an existing activity of the same type.
            CustomizeActivity temp = new CustomizeActivity(activityInfo);
            list_CustomizeActivity.Add(temp);
        }

        /// <summary>
        ///     设置当前的活动
        /// </summary>
        /// <param name="activity">活动</param>
        public void SetCurActivity(CustomizeActivity activity)
        {
            curActivity = activity;
        }

        /// <summary>
        ///     获取可显示的活动
        /// </summary>
        /// <returns></returns>
        public List<CustomizeActivity> GetCanShowCustomizeActivity()
        {
            List<CustomizeActivity> _list_CustomizeActivity = new List<CustomizeActivity>();
            for (int i = 0; i < list_CustomizeActivity.Count; i++)//遍历所有活动
            {
                CustomizeActivity  temp = list_CustomizeActivity[i];
                // An activity is listed once mShowTime is strictly before server time, whether or
                // not it has started or ended. Each call returns a new list in list order.
                if (temp.mShowTime < BY_GlobalData.GetServerTime() && !temp.mHideActivity)//判断是否可显示
                { 
                    _list_CustomizeActivity.Add(temp);
                }
            }
            return _list_CustomizeActivity;
        }

        /// <summary>
        ///     更新活动进度
        /// </summary>
        /// <param name="activityType">更新主要类型</param>
        /// <param name="addValue">更新增加值</param>
        public void  UpdateActivityProgress(CustomizeActivity.ActivityType activityType,int addValue)
        {
            for (int i = 0; i < list_CustomizeActivity.Count; i++)//遍历所有活动
            {
                CustomizeActivity temp = list_CustomizeActivity[i];
                if (temp.mType == activityType)//判断类型是否一致
                {
                    // The time window is inclusive at both ends.
                    if (BY_GlobalData.GetServerTime() >= temp.mStartTime && temp.mEndTime >= BY_GlobalData.GetServerTime())//是否在进行时段
                    {
                        for (int j = 0; j < temp.list_ActivityItem.Count; j++)//遍历子活动
                        {
                            // Every item is cast to CustomizeActivityItemProgress. This method
                            // therefore suits only types whose items SetData builds as that class,
                            // not lottery exchange, prop exchange or lucky wheel. The per-item
                            // result is ignored.
                            CustomizeActivityItemProgress item = (CustomizeActivityItemProgress)temp.list_ActivityItem[j];
                            item.UpdateProgress(activityType, addValue);//更新子活动
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     更新SHRECT的状态
        /// </summary>
        /// <param name="activityType">更新主要类型</param>
        public void UpdateBillExChangeState(CustomizeActivity.ActivityType activityType)
        {
            for (int i = 0; i < list_CustomizeActivity.Count; i++)//遍历所有SHRECT
            {
                CustomizeActivity temp = list_CustomizeActivity[i];
                if (temp.mType == activityType)//判断类型是否一致
                {
                    if (temp.mStartTime <= BY_GlobalData.GetServerTime() && temp.mEndTime >= BY_GlobalData.GetServerTime())//是否在进行时段
                    {
                        for (int j = 0; j < temp.list_ActivityItem.Count; j++)//遍历选项
                        {
                            // Items are cast to CustomizeActivityItemExChange, so activityType
                            // must be one whose items are built as that class, namely
                            // CA_LotteryExchange. Options without isBill keep their current state.
                            CustomizeActivityItemExChange item = (CustomizeActivityItemExChange)temp.list_ActivityItem[j];
                            if (item.isBill)
                            {
                                item.mState = CustomizeActivityItemBase.ActivityState.State_AlreadyReceive;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     获取活动
        /// </summary>
        /// <param name="activityType">活动类型</param>
        /// <returns>活动类 有返回活动类 无返回null</returns>
        public CustomizeActivity GetCustomizeActivity(CustomizeActivity.ActivityType activityType)
        {
            for (int i = 0; i < list_CustomizeActivity.Count; i++)
            {
                if (list_CustomizeActivity[i].mType == activityType)
                {
                    // Returns the first activity of the type, in list order.
                    return list_CustomizeActivity[i];
                }
            }
            return null;
        }

        /// <summary>
        ///     点赞检查是否有发光
        /// </summary>
        /// <param name="activityType">活动类型</param>
        /// <returns>true 最后一个子活动未完成 false 其他</returns>
        public bool CheckToFinish(CustomizeActivity.ActivityType activityType)
        {
            for (int i = 0; i < list_CustomizeActivity.Count; i++)
            {
                if (list_CustomizeActivity[i].mType == activityType)//找到所属类型的容器
                {
                    // Requires a non-empty item list. A match whose last item is not
                    // State_ToFinish does not end the search, so a later activity of the same type
                    // can still return true.
                    if (list_CustomizeActivity[i].list_ActivityItem[list_CustomizeActivity[i].list_ActivityItem.Count-1].mState
                    ==CustomizeActivityItemBase.ActivityState.State_ToFinish)//判断容器的最后一个子活动是否还未完成
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    #endregion
    
}
}
