/*
 * Parses one prop-exchange option from three #-separated fields. mExchangeProp stores the third
 * field at index 0 and the first field at index 1. The middle field becomes mGainAward, in the
 * same award-list format the other item classes use.
 */
using UnityEngine;
using Happy_BuYu.CustomActivity;
using Sdk;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.CustomActivity
{
/// <summary>
///     关于道具兑换的子活动
/// </summary>
public class CustomizeActivityItemPropExchange : CustomizeActivityItemBase
{
    private const string TAG = "CustomizeActivityItemPropExchange";

    public int[] mExchangeProp;//兑换道具
    public CustomizeActivityItemPropExchange(string str, int state, int index,CustomizeActivity activity)
    {
        SetData(str, state, index , activity);
    }

    public void SetData(string str, int state, int index,CustomizeActivity activity)
    {
        mBelongActivity = activity;
        string[] sArr = Tools.splitStr(str, "#");
        mExchangeProp = new int[2];
        mExchangeProp[0] = int.Parse(sArr[2]);//获得道具
        mExchangeProp[1] = int.Parse(sArr[0]);//消费道具
        mGainAward = Tools.splitStrToIntArr2(sArr[1], "|", ",");//奖励道具
        mIndex = index;
    }
}
}
