/*
 * Holds one activity as received from the server and turns its packed strings into a list of
 * sub-activity objects. SetData copies the message fields and splits the title string. It then
 * splits mParam on "##" and pairs each piece, by index, with the progress and award-state arrays
 * parsed from mProgress and mGetAward. The activity type decides which sub-activity class is
 * built: exchange, prop exchange, lucky wheel, or the progress class for every other type. Calling
 * SetData again updates existing items in place by position, so the same object can absorb later
 * server messages.
 */
using UnityEngine;
using System.Collections.Generic;
using Happy_BuYu.CustomActivity;
using Sdk;

namespace Happy_BuYu.CustomActivity
{
public class CustomizeActivity
{
    /// <summary>
    ///     活动类型
    /// </summary>
    public enum ActivityType
    {
        /// <summary>
        /// SetData casts the raw server iType straight to this enum, so these numbers must match
        /// the server's values. The numbering jumps from 16 to 51 and from 52 to 101.
        /// </summary>
        CA_LoginAward = 1,//登陆 礼包
        CA_AccumulativeLogin = 2,//累计登录
        CA_ContinuousLogin = 3,//连续登陆
        CA_KillBonusFish = 4,//击杀红包鱼
        CA_AdvancePassLevel = 5,//通关金币场关卡
        CA_FastMatchFinish = 6,//完成快速赛
        CA_FastMatchChampion = 7,//快速赛前几名
        CA_ActivityFish = 8,//限时活动鱼
        CA_ActivityPropExchange = 9,//道具兑换
        CA_RechargeRebate = 10,//首充返利
        CA_ConsumerRebate = 11,//消费返利
        CA_LotteryExchange = 12,//抽奖兑换
        CA_Comment = 13,//点赞任务
        CA_LotteryLuck = 14,//幸运转盘任务
        CA_Share = 15,//分享任务
        CA_BraveReachThreeStarLevelAmount = 16,//勇者寻途通过3星关卡任务
        CA_GunRatioRise = 51,//炮倍成长
        CA_CompleteNoviceTask = 52,//完成新手任务

        CA_FastMatchRaceRank = 101,//快速赛赛车榜
    }

    private const string TAG = "CustomizeActivity";

    public int mId;//id
    public string mName;//活动名
    public ActivityType mType;//活动类型
    /// <summary>
    /// All three times go through Tools.JavaTimeToUnityTime and are compared elsewhere with
    /// BY_GlobalData.GetServerTime(). Showing an activity depends on mShowTime; progress updates
    /// depend on the window from mStartTime to mEndTime.
    /// </summary>
    public long mShowTime;//开始显示时间
    public long mStartTime;//开始时间
    public long mEndTime;//结束时间
    public string mNote;//文本框内容
    public string mTitlePic;//标题图片链接
    public string mTitleName;//标题图片内容
    public string mMainPic;//主图片链接
    public int mResetType;//重置类型
    public int mGoNum;//子活动显示数量

    /// <summary>
    /// Created on the first SetData and kept afterwards. Entries are cast back to their concrete
    /// class by position, so all items of one activity share a single class.
    /// </summary>
    public List<CustomizeActivityItemBase> list_ActivityItem;//子活动

    #region 子活动信息
    /// <summary>
    /// The value "0" means the activity has no sub-activities. Otherwise items are separated by
    /// "##", and each item's fields by "#" in a layout that depends on the item class.
    /// </summary>
    public string mParam;
    /// <summary>
    /// mProgress and mGetAward are parsed into int arrays indexed like mParam's items.
    /// </summary>
    public string mProgress;
    public string mGetAward;
    #endregion

    /// <summary>
    /// Set by CustomizeActivityManage.Init for a comment activity whose last item was already
    /// received; GetCanShowCustomizeActivity then leaves the activity out.
    /// </summary>
    public bool mHideActivity;//是否隐藏活动


    /// <summary>
    ///     载入
    /// </summary>
    /// <param name="activityInfo">活动消息</param>
    public CustomizeActivity(CustomizeActivityNetSender.MsgActivityInfoResDef activityInfo)
    {
        SetData(activityInfo);
    }

    /// <summary>
    ///     初始化设置
    /// </summary>
    /// <param name="activityInfo">活动消息</param>
    public void SetData(CustomizeActivityNetSender.MsgActivityInfoResDef activityInfo)
    {
        mId = activityInfo.iId;
        mType  = (ActivityType)activityInfo.iType;
        mShowTime = Tools.JavaTimeToUnityTime(activityInfo.iShowTime);
        mStartTime = Tools.JavaTimeToUnityTime(activityInfo.iStartTime);
        mEndTime = Tools.JavaTimeToUnityTime(activityInfo.iEndTime);
        mName = activityInfo.iName;
        mNote = activityInfo.iNote;
        // iTitlePic is packed as picture#name. With fewer than two parts, both fields become empty
        // strings.
        string[] sArr = Tools.splitStr(activityInfo.iTitlePic, "#");
        if (sArr.Length > 1)
        {
            mTitlePic = sArr[0];
            mTitleName = sArr[1];
        }
        else
        {
            mTitlePic = string.Empty;
            mTitleName = string.Empty;
        }

        mMainPic = activityInfo.iMainPic;
        mResetType = activityInfo.iResetType;
        mParam = activityInfo.iParam;
        mProgress = activityInfo.iProgress;
        mGetAward = activityInfo.iGetAward;
        mGoNum = activityInfo.iGoNum;

        
        // The list is kept across calls, so a repeat SetData updates the same item objects. Any
        // row still holding one of those items sees the new values.
        if (list_ActivityItem == null)//是否为空 空就初始化 
        {
            list_ActivityItem = new List<CustomizeActivityItemBase>();
        }
        if (!mParam.Equals("0"))//param不等于0 子活动
        {
            string[] paramArr = Tools.splitStr(mParam, "##");

            // Both arrays are indexed with i for every entry of paramArr, so each must hold at
            // least as many values as there are items.
            int[] progressArr = Tools.splitStrToIntArr(mProgress);
            int[] getAwardArr = Tools.splitStrToIntArr(mGetAward);

            if (paramArr != null)//是否为空
            {
                for (int i = 0; i < paramArr.Length; i++)//对子活动进行初始化/更新
                {
                    // The award state at i goes to every item class; the progress value goes only
                    // to lucky-wheel and progress items.
                    int mGet = getAwardArr[i];
                    int mProg = progressArr[i];
                    if (mType == ActivityType.CA_LotteryExchange)//抽奖兑换
                    {
                        // Position decides reuse: an item already at index i gets SetData,
                        // otherwise a new item is appended. Items past paramArr.Length stay in the
                        // list untouched.
                        if (i < list_ActivityItem.Count)//已初始化放到list里 则直接更新
                        {
                            ((CustomizeActivityItemExChange)list_ActivityItem[i]).SetData(paramArr[i], mGet, i, this);
                        }
                        else//未则新建
                        {
                            CustomizeActivityItemExChange item = new CustomizeActivityItemExChange(paramArr[i], mGet, i, this);
                            list_ActivityItem.Add(item);
                        }
                    }
                    else if (mType == ActivityType.CA_ActivityPropExchange)//道具兑换
                    {
                        if (i < list_ActivityItem.Count)
                        {
                            ((CustomizeActivityItemPropExchange)list_ActivityItem[i]).SetData(paramArr[i], mGet, i, this);
                        }
                        else
                        {
                            CustomizeActivityItemPropExchange item = new CustomizeActivityItemPropExchange(paramArr[i], mGet, i, this);
                            list_ActivityItem.Add(item);
                        }
                    }
                    else if (mType == ActivityType.CA_LotteryLuck)//幸运转盘
                    {
                        if (i < list_ActivityItem.Count)
                        {
                            ((CustomizeActivityItemLotteryLuck)list_ActivityItem[i]).SetData(paramArr[i], mProg, mGet, i, this);
                        }
                        else
                        {
                            CustomizeActivityItemLotteryLuck item = new CustomizeActivityItemLotteryLuck(paramArr[i], mProg, mGet, i, this);
                            list_ActivityItem.Add(item);
                        }
                    }
                    else //累计登陆/连续登陆/击杀红包鱼/通关金币场9/完成快速赛/快速赛前几名/点赞赢砖石
                    {
                        // Every type not named in the branches above, including any future type,
                        // is built as a CustomizeActivityItemProgress.
                        if (i < list_ActivityItem.Count)//已初始化放到list里 则直接更新
                        {
                            ((CustomizeActivityItemProgress)list_ActivityItem[i]).SetData(paramArr[i], mProg, mGet, i, this);
                        }
                        else//未则新建
                        {
                            CustomizeActivityItemProgress item = new CustomizeActivityItemProgress(paramArr[i], mProg, mGet, i, this);
                            list_ActivityItem.Add(item);
                        }
                    }

                }  
            }
        }
    }
}
}
