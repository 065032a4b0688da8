/*
 * Binds one CustomizeActivityItemProgress to a row of UI widgets inside the customize-activity
 * panel. The constructor wires the fields and click handlers once and then draws. SetShow can be
 * called again whenever the item's data changes. It stores the item, redraws the progress text and
 * bar, rebuilds the reward icons through SetGoodsAward and SetGoodsShow, and chooses which of the
 * get button, go button and tick is visible. Reward icon objects are pooled in list_goods and
 * reused across refreshes: surplus ones are hidden, never destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using Happy_BuYu.CustomActivity;
using Sdk;
using Happy_BuYu.GlobalVO;


namespace Happy_BuYu.CustomActivity
{
/// <summary>
///     关于自定义活动 的脚本。处理一些豆豆活动 或本地活动
/// </summary>
public class ActivityItem_Ordinary 
{
    public UIButton btn_Get;
    public UILabel lab_Get_libpub;
    public UIButton btn_Go;
    public UILabel lab_Go_libpub;
    public UILabel lb_Progress;
    public UILabel lb_ProgressNote;
    public UISprite spr_ProgressBar;
    public UISprite spr_Tick;
    public Transform good_parent;//容器父对象
    /// <summary>
    /// Grows to the largest award count this row has shown and never shrinks; SetGoodsAward decides
    /// which entries are visible.
    /// </summary>
    public List<GameObject> list_goods;//容器子对象
    /// <summary>
    /// Set by SetShow and read by SetGoodsAward and SetGoodsShow, so it must be assigned before
    /// either of them runs.
    /// </summary>
    public CustomizeActivityItemProgress itemProgress;// 子活动item

    /// <summary>
    ///     构造函数，初始化子活动到容器类里
    /// </summary>
    /// <param name="go">子活动父对象</param>
    /// <param name="item">子活动item</param>
    public ActivityItem_Ordinary(GameObject go, CustomizeActivityItemProgress item)
    {
        // Must run first. The buttons and labels used just below are assigned nowhere else in this
        // class, so this call is expected to fill them from go.
        Tools.SetUIFieldValue(go, this);
        // Reward icons created later are instantiated under this child object.
        good_parent = go.transform.FindChild("list_Goods");
        list_goods = new List<GameObject>();

        lab_Get_libpub.text = TextLib.GetText("button_text_001");
        lab_Go_libpub.text = TextLib.GetText("button_text_007");

        // Both buttons register with the panel singleton, so UI_CustomizeActivity.self must exist
        // when a row is built.
        UI_CustomizeActivity.self.AddClick(btn_Get.gameObject);
        UI_CustomizeActivity.self.AddClick(btn_Go.gameObject);
        // The constructor draws the row once; later data changes call SetShow directly with the
        // same row.
        SetShow(item);
    }

    /// <summary>
    ///     更新子活动
    /// </summary>
    /// <param name="item">子活动item</param>
    public void SetShow(CustomizeActivityItemProgress item)
    {
        // Stored first because SetGoodsAward and SetGoodsShow read the item from this field, not
        // from a parameter.
        itemProgress = item;
        /***************************进度条相关  开始***************************/
        lb_Progress.text = item.mProgress + "/" + item.mCond;//显示进度
        // For example, mProgress 3 and mCond 5 show "3/5" and fill the bar to 0.6. The cast to
        // float keeps the division from truncating to 0.
        spr_ProgressBar.fillAmount = item.mProgress / (float)item.mCond;//进度条填充值
        /***************************进度条相关  结束***************************/

        SetGoodsAward();//设置奖励物品显示

        /***************************按钮显示  开始***************************/
        if (itemProgress.mBelongActivity.mStartTime > BY_GlobalData.GetServerTime())//未开始
        {
            //所有按钮全关
            btn_Get.gameObject.SetActive(false);
            // The start-time check runs before any state check, so an activity that has not
            // started shows no button and no tick, whatever the item's state is.
            spr_Tick.gameObject.SetActive(false);
            btn_Go.gameObject.SetActive(false);
        }
        else if (item.mState == CustomizeActivityItemBase.ActivityState.State_ToFinish)//未完成
        {
            //全关
            btn_Get.gameObject.SetActive(false);
            spr_Tick.gameObject.SetActive(false);
            //显示前往按钮
            if (item.mBelongActivity.mType == CustomizeActivity.ActivityType.CA_AccumulativeLogin)
            {
                // Accumulative-login items never get a go button while unfinished; every other
                // type shows one.
                btn_Go.gameObject.SetActive(false);
            }
            else
            {
                btn_Go.gameObject.SetActive(true);
            }

        }
        else if (item.mState == CustomizeActivityItemBase.ActivityState.State_Finish)//已完成  没领
        {
            //显示领取
            btn_Get.gameObject.SetActive(true);
            //其他关
            spr_Tick.gameObject.SetActive(false);
            // Finished but not yet claimed: only the get button is visible.
            btn_Go.gameObject.SetActive(false);
        }
        else//已完成 已领
        {
            //显示勾
            btn_Get.gameObject.SetActive(false);
            // The remaining state, State_AlreadyReceive, shows only the tick.
            spr_Tick.gameObject.SetActive(true);
            //其他关
            btn_Go.gameObject.SetActive(false);
        }
        /***************************按钮显示  结束***************************/

        /***************************进度string显示  开始***************************/
        if (item.mBelongActivity.mType == CustomizeActivity.ActivityType.CA_AccumulativeLogin)//累计登陆
        {
            // Each listed type has its own text key, and most are formatted with mCond. Continuous
            // login takes no argument. Types not listed here leave lb_ProgressNote with whatever
            // text it already had.
            lb_ProgressNote.text = TextLib.GetText("alert_524", item.mCond);
        }
        else if (item.mBelongActivity.mType == CustomizeActivity.ActivityType.CA_ContinuousLogin)//连续登陆
        {
            lb_ProgressNote.text = TextLib.GetText("alert_508");
        }
        else if (item.mBelongActivity.mType == CustomizeActivity.ActivityType.CA_KillBonusFish)//击杀红包鱼
        {
            lb_ProgressNote.text = TextLib.GetText("alert_506", item.mCond);
        }
        else if (item.mBelongActivity.mType == CustomizeActivity.ActivityType.CA_AdvancePassLevel)//通过金币场
        {
            lb_ProgressNote.text = TextLib.GetText("alert_510", item.mCond);
        }
        else if (item.mBelongActivity.mType == CustomizeActivity.ActivityType.CA_FastMatchFinish)//参加快速赛
        {
            lb_ProgressNote.text = TextLib.GetText("alert_514", item.mCond);
        }
        else if (item.mBelongActivity.mType == CustomizeActivity.ActivityType.CA_FastMatchChampion)//快速赛夺冠
        {
            lb_ProgressNote.text = TextLib.GetText("alert_515", item.mCond);
        }
        else if (item.mBelongActivity.mType == CustomizeActivity.ActivityType.CA_RechargeRebate)//今日首充返利
        {
            lb_ProgressNote.text = TextLib.GetText("alert_502", item.mCond);
        }
        else if (item.mBelongActivity.mType == CustomizeActivity.ActivityType.CA_ConsumerRebate)//消费返利
        {
            lb_ProgressNote.text = TextLib.GetText("alert_507", item.mCond);
        }
        else if (item.mBelongActivity.mType == CustomizeActivity.ActivityType.CA_Share)//分享任务
        {
            lb_ProgressNote.text = TextLib.GetText("alert_521", item.mCond);
        }
        else if (item.mBelongActivity.mType == CustomizeActivity.ActivityType.CA_BraveReachThreeStarLevelAmount)//勇者寻途三星奖励
        {
            lb_ProgressNote.text = TextLib.GetText("alert_543", item.mCond);
        }
        else if (item.mBelongActivity.mType == CustomizeActivity.ActivityType.CA_GunRatioRise)//炮倍上升
        {
            lb_ProgressNote.text = TextLib.GetText("alert_523", item.mCond);
        }
        /***************************进度string显示  结束***************************/

    }

    /// <summary>
    ///     设置关联的物品
    /// </summary>
    public void SetGoodsAward()
    {
        // Example: 2 icons already loaded and 4 awards configured. Icons 0 and 1 are reused, and
        // icons 2 and 3 are created and added to the pool.
        if (itemProgress.mGainAward.Length > list_goods.Count)//如果配置里物品数量大于已加载好的
        {
            for (int i = 0; i < itemProgress.mGainAward.Length; i++)
            {
                if (i < list_goods.Count)//已加载好的
                {
                    SetGoodsShow(list_goods[i], i);
                }
                else//未加载好的 则新增
                {
                    // A new icon is cloned from the panel's clone_Goods template under good_parent
                    // and kept in list_goods, so later refreshes reuse it.
                    GameObject good = Tools.Instantiate(UI_CustomizeActivity.self.clone_Goods, good_parent, Vector3.zero, Vector3.one);
                    list_goods.Add(good);
                    SetGoodsShow(good, i);
                }
            }
        }
        else//如果配置里物品数量不大于已加载好的  则留几个显示的剩下的都隐藏
        {
            // Example: 4 icons loaded and 2 awards configured. Icons 0 and 1 are redrawn and icons
            // 2 and 3 are hidden. Equal counts also take this branch, and then every icon is
            // shown.
            for (int i = 0; i < list_goods.Count; i++)
            {
                if (i < itemProgress.mGainAward.Length)
                {
                    SetGoodsShow(list_goods[i], i);
                }
                else
                {
                    // Hidden rather than destroyed, so a later item with more awards can show it
                    // again.
                    list_goods[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    ///     设置子物品
    /// </summary>
    /// <param name="go">子物品（道具）</param>
    /// <param name="index">索引值</param>
    public void SetGoodsShow(GameObject go, int index)
    {
        //设置相对于父对象的位置
        Vector3 pos = Vector3.zero;
        // Centres the icons 90 apart around x = 0. With 3 awards, indices 0, 1 and 2 land at -90,
        // 0 and 90; a single award sits at 0.
        pos.x = (itemProgress.mGainAward.Length - 1) * -45 + index * 90;
        go.transform.localPosition = pos;

        //赋值
        UILabel lb_num = go.transform.FindChild("lb_Count").GetComponent<UILabel>();
        UISprite spr_icon = go.transform.FindChild("spr_Icon").GetComponent<UISprite>();
        UITexture text_icon = go.transform.FindChild("spr_Icon").GetComponent<UITexture>();
        GameObject plusIcon = go.transform.FindChild("spr_Plus").gameObject;
        // Each award entry is a pair: element 0 is the goods id looked up below, and element 1 is
        // the count shown on the label.
        lb_num.text = itemProgress.mGainAward[index][1].ToString();

        // goodsInfo[1] is used below as the picture name, for both the downloaded texture and the
        // sprite.
        string[] goodsInfo = GameTools.GetGoodsInfoStrArrByNumId(itemProgress.mGainAward[index][0]);//取到物品信息

        if (BY_PropManage.IsDynamic(itemProgress.mGainAward[index][0]))//如果是动态物品（如皮肤）
        {
            // The texture component is added lazily to the spr_Icon object the first time a
            // dynamic award lands on this pooled icon. It copies the sprite's depth and is sized
            // 88 by 88, and later refreshes find and reuse it.
            if (text_icon == null)
            {
                text_icon = go.transform.FindChild("spr_Icon").gameObject.AddComponent<UITexture>();
                text_icon.depth = spr_icon.depth;
                text_icon.SetDimensions(88, 88);
            }

            text_icon.enabled = true;
            spr_icon.enabled = false;

            // The remote URL is built from staticUrl, the numeric language type and the picture
            // name, and the local path goes under resFullPath/activityTex. The picture is loaded
            // into text_icon.
            DownloadPicture.DownloadPic(UI_CustomizeActivity.staticUrl + "/" + (int)BY_CenterServerManage.languageType + "/" + goodsInfo[1] + ".png", GameSet.resFullPath + "activityTex/" + goodsInfo[1] + ".png", false, text_icon, null, true);
        }
        else
        {

            // This pooled icon may still carry a texture from an earlier dynamic award, so the
            // texture is disabled when present rather than assumed absent.
            if (text_icon != null)
            {
                text_icon.enabled = false;
            }

            spr_icon.enabled = true;
            PicLib.SetUISpriteByNum(spr_icon, goodsInfo[1], true, 88, 88);
        }
        // The sprite and the texture sit on the same spr_Icon object, so this scale applies to
        // both kinds of icon.
        spr_icon.transform.localScale = Vector3.one * 0.7f;//统一缩小

        //如果物品不是最后一个  则加上+号
        if (index + 1 == itemProgress.mGainAward.Length)
        {
            // With 3 awards, indices 0 and 1 show the plus sign and index 2 hides it, so plus
            // signs appear only between icons.
            plusIcon.SetActive(false);
        }
        else
        {
            plusIcon.SetActive(true);
        }
        //显示
        go.SetActive(true);
    }
}
}
