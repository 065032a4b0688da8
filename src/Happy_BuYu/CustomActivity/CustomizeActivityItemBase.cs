using UnityEngine;
using Happy_BuYu.CustomActivity;

namespace Happy_BuYu.CustomActivity
{
/// <summary>
///     子活动基类
/// </summary>
public class CustomizeActivityItemBase 
{
    /// <summary>
    ///     子活动状态枚举
    /// </summary>
    public enum ActivityState
    { 
        /// <summary>
        /// The numbers are the wire values; only 1 is read directly from the server as an award
        /// state.
        /// </summary>
        State_ToFinish = 0,//未完成
        State_Finish = 1,// 已完成 未领取
        State_AlreadyReceive = 2,//已经领取
        State_Default = State_ToFinish,//未完成: 可评论/可抽奖/可领取
        State_Going = State_ToFinish,//进行中
    }

    private const string TAG = "CustomizeActivityItem";

    public int mCond;//条件
    /// <summary>
    /// Each row is [item id, count].
    /// </summary>
    public int[][] mGainAward;//奖励物品
    public int mIndex;//索引值

    public ActivityState mState;//子活动状态
    public CustomizeActivity mBelongActivity;//所属活动

    public CustomizeActivityItemBase(){

    }
}
}
