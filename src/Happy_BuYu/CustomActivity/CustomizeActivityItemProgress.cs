/*
 * Holds one progress-based sub-activity parsed from cond#awards; CustomizeActivity uses this class
 * for every type without a dedicated class. SetData takes the server progress, replaces it with
 * live game data for the pass-level, gun-ratio and novice-task types, and then calls CheckFinish.
 * UpdateProgress applies game events of the matching type. CheckFinish clamps progress, moves the
 * state to State_Finish and refreshes the panel's red dot when the panel exists. In this class the
 * state only moves forward, and State_AlreadyReceive comes only from the server flag.
 */
using UnityEngine;
using Happy_BuYu.CustomActivity;
using Sdk;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYu.Miner;

namespace Happy_BuYu.CustomActivity
{
/// <summary>
///     关于累计登陆的子活动
/// </summary>
public class CustomizeActivityItemProgress : CustomizeActivityItemBase
{
    private const string TAG = "CustomizeActivityItemProgress";
    public int mProgress;
    
    public CustomizeActivityItemProgress(string str, int progress, int state, int index, CustomizeActivity activity)
    {
        SetData(str, progress, state, index, activity);
    }

    public void SetData(string str, int progress, int state, int index, CustomizeActivity activity)
    {
            mBelongActivity = activity;
            string[] sArr = Tools.splitStr(str, "#");
            mIndex = index;
            mCond = int.Parse(sArr[0]);
            mGainAward = Tools.splitStrToIntArr2(sArr[1], "|", ",");

            // Award state 1 means the reward was taken. Progress is then shown as full and the
            // live-data overrides below are skipped.
            if (state == 1)
            {
                mProgress = mCond;
                mState = ActivityState.State_AlreadyReceive;
            }
            else
            {
                if (activity.mType == CustomizeActivity.ActivityType.CA_AdvancePassLevel)//通关金币场
                {
                    // The server's progress is ignored for this type; the highest passed level
                    // from BY_GoldenMinerData is used instead.
                    progress = BY_GoldenMinerData.m_MinerPassMaxLevelNum;
                }

                if (activity.mType == CustomizeActivity.ActivityType.CA_GunRatioRise)//炮倍
                {
                    // Progress becomes the local player's m_iGunBetValue, read through
                    // GDUtil.myPlay as a BY_LbPlayerNode.
                    BY_LbPlayerNode my = PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode;//获取自己的信息 
                    progress = my.m_iGunBetValue;
                }

                if (activity.mType == CustomizeActivity.ActivityType.CA_CompleteNoviceTask)//完成新手引导
                { 
                    // For this type mCond is a novice task number, not a count. Progress becomes 1
                    // or 0 depending on whether that task is finished.
                    bool  isFinish = GlobalVO.NewTask.CheckNewTaskIsFinishByNum(mCond);

                    if (isFinish)
                    {
                        progress = 1;
                    }
                    else 
                        progress = 0;
                }

                mProgress = progress;
                mState = ActivityState.State_ToFinish;
                // Can move the item straight to State_Finish while loading and, if the panel is
                // open, refresh its red dot.
                CheckFinish();
            }
        
    }

    /// <summary>
    ///     更新进度
    /// </summary>
    /// <param name="condNum">更新类型</param>
    /// <param name="addValue">增加值</param>
    /// <returns>是否完成</returns>
    public bool UpdateProgress(CustomizeActivity.ActivityType condNum,int addValue)
    {
        CPrint.printString("CustomizeActivityItemProgressUpdateProgress  condNum=" + condNum + "addValue=" + addValue);
        if (mState != ActivityState.State_ToFinish || condNum!=mBelongActivity.mType)//如果子活动没完成 或 子活动类型和更新类型不一致则返回
        {
            return false;
        }
        CPrint.printString("CustomizeActivityItemProgressUpdateProgress Enter");
        bool mbUpdate = false;
        if (  mBelongActivity.mType == CustomizeActivity.ActivityType.CA_AccumulativeLogin ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_ContinuousLogin ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_KillBonusFish ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_AdvancePassLevel ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_FastMatchFinish ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_FastMatchChampion ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_RechargeRebate ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_ConsumerRebate ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_BraveReachThreeStarLevelAmount ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_GunRatioRise ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_Comment)
        {
            // Counter types add addValue while below mCond. Example: mCond 10, mProgress 8 and
            // addValue 5 give 13, which CheckFinish clamps to 10 before returning true.
            if (mProgress < mCond)
            {
                mProgress += addValue;
                mbUpdate = true;
            }
        }
        else if (mBelongActivity.mType == CustomizeActivity.ActivityType.CA_Share ||
                 mBelongActivity.mType == CustomizeActivity.ActivityType.CA_CompleteNoviceTask)
        {
            // For share and novice-task items, addValue must equal mCond. A match sets progress to
            // 1 instead of adding to it.
            if (addValue == mCond)
            {
                mProgress = 1;
                mbUpdate = true;
            }
        }
        

        // Types in neither list, such as CA_LoginAward, never set mbUpdate, so this method always
        // returns false for them.
        if (mbUpdate)
        {
           return CheckFinish();
        }

        return false;
    }

    /// <summary>
    ///     检查任务是否完成
    /// </summary>
    /// <returns>true 是 false 否</returns>
    public bool CheckFinish()
    {
        if (mState != ActivityState.State_ToFinish)//不是未完成返回
        {
            return false;
        }
        bool mChange = false;
        if (mBelongActivity.mType == CustomizeActivity.ActivityType.CA_AccumulativeLogin ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_ContinuousLogin ||// 下面部分很多时候跟部分系统是共用逻辑的
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_KillBonusFish ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_AdvancePassLevel ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_FastMatchFinish ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_FastMatchChampion ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_RechargeRebate ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_ConsumerRebate ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_BraveReachThreeStarLevelAmount ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_GunRatioRise ||
            mBelongActivity.mType == CustomizeActivity.ActivityType.CA_Comment)
        {
            // Counter types finish once progress reaches mCond and are clamped to it, so the row
            // shows 10/10 rather than 13/10.
            if (mProgress >= mCond)
            {
                mProgress = mCond;
                mChange = true;
            }
        }
        else if (mBelongActivity.mType == CustomizeActivity.ActivityType.CA_Share )
        {
           // A share item finishes at progress 1 and is then raised to mCond, so its progress bar
           // shows full.
           if (mProgress >= 1)
           {
               mProgress = mCond;
               mChange = true;
           }
        }
        else if (mBelongActivity.mType == CustomizeActivity.ActivityType.CA_CompleteNoviceTask)
        { 
            if( mProgress>=1  )
            { 
                // A novice-task item stays at 1 because its mCond is a task number rather than a
                // target count.
                mProgress = 1;
                mChange = true;
            }
        }

        if (mChange)
        {
            mState = ActivityState.State_Finish;//子活动状态更新为已完成
            // When the panel singleton is null, the red-dot refresh is skipped but the state
            // change still stands.
            if (UI_CustomizeActivity.self != null)//活动界面不为空的话更新活动红点
            {
                UI_CustomizeActivity.self.RefreshSingleActivityRedDot(mBelongActivity.mId);
            }
            return true;
        }
        return false;
    }
}
}
