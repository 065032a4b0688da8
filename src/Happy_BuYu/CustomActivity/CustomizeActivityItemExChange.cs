/*
 * Parses one option of a CA_LotteryExchange activity from cond#exchangeId#awards, optionally
 * followed by #personalLimit#dayLimit. CustomizeActivityManage.UpdateBillExChangeState later marks
 * the isBill options as received.
 */
using UnityEngine;
using Happy_BuYu.CustomActivity;
using Sdk;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.CustomActivity
{
/// <summary>
///    关于SHRECT 的 子活动
/// </summary>
public class CustomizeActivityItemExChange : CustomizeActivityItemBase
{
    private const string TAG = "CustomizeActivityItemExChange";

    public int mExChangeId;//兑换id
    public int mPersonalLimit;//个人单次购买上限
    public int mDayLimit;//每天购买上限
    public bool isBill;//是否为SHRECT

    public CustomizeActivityItemExChange(string str, int state, int index,CustomizeActivity activity)
    {
        SetData(str, state, index, activity);
    }

    public void SetData(string str, int state, int index,CustomizeActivity activity)
    {
        mBelongActivity = activity;
        string[] sArr = Tools.splitStr(str, "#");
        mCond = int.Parse(sArr[0]);
        mExChangeId = int.Parse(sArr[1]);
        mGainAward = Tools.splitStrToIntArr2(sArr[2], "|", ",");
        mIndex = index;

        isBill = false;

        // Any field beyond the third switches isBill on, and then both sArr[3] and sArr[4] must be
        // present and numeric.
        if (sArr.Length > 3)
        {
            isBill = true;
            mPersonalLimit = int.Parse(sArr[3]);
            mDayLimit = int.Parse(sArr[4]);
        }

        // Only 1 means received. Every other value leaves the option at State_ToFinish, so this
        // class never produces State_Finish.
        if (state == 1)
        {
            mState = ActivityState.State_AlreadyReceive;
        }
        else
        {
            mState = ActivityState.State_ToFinish;
        }
    }
}
}
