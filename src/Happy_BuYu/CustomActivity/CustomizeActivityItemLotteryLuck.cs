/*
 * Tracks one threshold of a lucky-wheel activity, with mCond read from the first #-field. SetData
 * derives the state from the award flag and the server progress, keeping mProgress no higher than
 * mCond. UpdateProgress then advances it locally until it finishes.
 */
using UnityEngine;
using Happy_BuYu.CustomActivity;
using Sdk;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.CustomActivity
{
/// <summary>
///     关于幸运转盘的子活动
/// </summary>
public class CustomizeActivityItemLotteryLuck : CustomizeActivityItemBase
{
    private const string TAG = "CustomizeActivityItemLotteryLuck";
    public int mProgress;

    public CustomizeActivityItemLotteryLuck(string str,int progress, int state, int index,CustomizeActivity activity)
    {
        SetData(str, progress, state, index ,activity);
    }

    public void SetData(string str,int progress , int state, int index,CustomizeActivity activity)
    {
        mBelongActivity = activity;
        string[] sArr = Tools.splitStr(str, "#");
        mIndex = index;
        mCond = int.Parse(sArr[0]);

        if (state == 1)
        {
            mProgress = mCond;
            mState = ActivityState.State_AlreadyReceive;
        }
        else
        {
            // Example: with mCond 5, a progress of 7 loads as 5/5 with State_Finish, and a
            // progress of 3 loads as 3/5 with State_ToFinish.
            if (progress >= mCond)
            {
                mProgress = mCond;
                mState = ActivityState.State_Finish;
            }
            else
            {
                mProgress = progress;
                mState = ActivityState.State_ToFinish;
            }
        }
    }
    /// <summary>
    ///     对进度进行增加  
    /// </summary>
    /// <param name="addValue"> 增加值</param>
    public void UpdateProgress(int addValue)
    {
        if (mState == ActivityState.State_ToFinish)
        { 
            // The addition is not capped. With mCond 5, mProgress 4 and addValue 3, progress
            // becomes 7 and the state turns to State_Finish; later calls then change nothing.
            if (mProgress < mCond){
                mProgress += addValue;
            }
            if (mProgress >= mCond)
            {
                mState = ActivityState.State_Finish;
            }
        }
    }
}
}
