/*
 * Shows the lobby's custom activities and type-2 notices in one panel, with a tab list on the left
 * and the selected entry's content on the right. ShowUI either asks the server for activity info
 * or builds the tabs directly. InitTabList (activities) and InitTabList2 (notices) reuse or clone
 * tab objects, then SelectTab opens the first tab and routes on the tab's linked object to
 * SetContentShow, SetNewContentShow or a LotteryLuck info request. Each tab and row carries a Link
 * component whose LinkObject holds its data or item wrapper, and OnClick reads it back by
 * button-name prefix. Static sendActivityItem* slots remember the item behind the last request,
 * and DestroyUI resets them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

using PokerCommon.Util;
using Happy_BuYus;
using Happy_BuYus.Util;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYu.UITool;
using Happy_BuYu.CustomActivity;

namespace Happy_BuYu.CustomActivity
{
    /// <summary>
    /// 自定义活动界面
    /// </summary>
    public class UI_CustomizeActivity : BY_BasePanel
    {
        /// <summary>
        /// 类名标签
        /// </summary>
        const string TAG = "UI_CustomizeActivity";

        /// <summary>
        /// 唯一对象
        /// </summary>
        public static UI_CustomizeActivity self = null;

        /// <summary>
        /// 静态游戏图片地址地址
        /// </summary>
        public static string staticUrl = "https://static.game-cdn.example/images";
        
        /// <summary>
        /// true：显示活动界面 false：显示公告界面
        /// </summary>
        public static bool isOpenActivity = true;

        /// <summary>
        /// 公告按钮
        /// </summary>
        public UIButton btn_New = null;

        /// <summary>
        /// 活动按钮
        /// </summary>
        public UIButton btn_Activity = null;

        /// <summary>
        /// 公告文字精灵
        /// </summary>
        public UISprite spr_new_word = null;

        /// <summary>
        /// 公告背景精灵
        /// </summary>
        public UISprite spr_new_bg = null;

        /// <summary>
        /// 活动文字精灵
        /// </summary>
        public UISprite spr_activity_word = null;

        /// <summary>
        /// 活动背景精灵
        /// </summary>
        public UISprite spr_activity_bg = null;

        /// <summary>
        /// 关闭按钮
        /// </summary>
        public UIButton btn_Close = null;
        
        /// <summary>
        /// 标签列表滚动视图(左边列表)
        /// </summary>
        public UIScrollView scroll_List_Tab = null;

        /// <summary>
        /// 标签grid
        /// </summary>
        public UIGrid grid_Tab = null;

        /// <summary>
        /// 标签列表
        /// </summary>
        public List<GameObject> list_Tab = null;
        
        /// <summary>
        /// 配额(垂直布局)列表滚动视图(活动列表)
        /// </summary>
        public UIScrollView scroll_List_Vertical = null;
        
        /// <summary>
        /// 垂直布局渲染(主要)
        /// </summary>
        public UITable table_Vertical = null;

        /// <summary>
        /// 配额(垂直布局)列表
        /// </summary>
        public List<GameObject> list_Vertical = null;

        /// <summary>
        /// 活动列表滚动视图(兑换列表)
        /// </summary>
        public UIScrollView scroll_List_Exchange = null;

        /// <summary>
        /// 活动布局渲染
        /// </summary>
        public UITable table_Exchange = null;

        /// <summary>
        /// 活动列表
        /// </summary>
        public List<GameObject> list_Exchange = null;

        /// <summary>
        /// 分享根节点
        /// </summary>
        public Transform root_Comment = null;

        /// <summary>
        /// 许愿池抽奖根节点
        /// </summary>
        public Transform root_LotteryLuck = null;

        /// <summary>
        /// 公告根节点
        /// </summary>
        public Transform root_Notice = null;

        /// <summary>
        /// 活动说明根节点
        /// </summary>
        public Transform root_Note = null;

        /// <summary>
        /// 活动描述
        /// </summary>
        public UILabel lb_ActivityNote = null;

        /// <summary>
        /// 活动时间标签
        /// </summary>
        public UILabel lb_ActivityTime = null;

        /// <summary>
        /// 克隆标签
        /// </summary>
        public GameObject clone_ActivityTab = null;

        /// <summary>
        /// 克隆礼券(垂直)
        /// </summary>
        public GameObject clone_Goods = null;

        /// <summary>
        /// 克隆配额(垂直)
        /// </summary>
        public GameObject clone_QuotaVertical = null;

        /// <summary>
        /// 道具兑换
        /// </summary>
        public GameObject clone_Exchange = null;

        /// <summary>
        /// 可显示的活动集合
        /// </summary>
        public List<CustomizeActivity> list_ShowActivity = null;

        /// <summary>
        /// 发送的活动项目
        /// </summary>
        public static ActivityItem_Comment sendActivityItemComment = null;

        /// <summary>
        /// 发送的活动项目，这是用来保证抽奖时直接调用领取回调函数的奖励展示正确
        /// </summary>
        public static ActivityItem_Ordinary sendActivityItemOrdinary = null;

        /// <summary>
        /// 发送的活动项目
        /// </summary>
        public static ActivityItem_Lottery sendActivityItemLottery = null;

        /// <summary>
        /// 发送的活动项目
        /// </summary>
        public static ActivityItem_Exchange sendActivityItemExchange = null;

        /// <summary>
        /// 发送的活动项目
        /// </summary>
        public static ActivityItem_LotteryLuck sendActivityItemLotteryLuck = null;

        /// <summary>
        /// 发送的活动项目
        /// </summary>
        public static ActivityItem_Notice sendActivityItemNotice = null;

        /// <summary>
        /// 当前标签
        /// </summary>
        public GameObject curActivityTab = null;

        /// <summary>
        /// 下载文件数计数
        /// </summary>
        public static int downIndex = 0;

        /// <summary>
        /// 可显示的活动数
        /// </summary>
        public static int showActivityCount = 0;

        /// <summary>
        /// 大厅玩家节点
        /// </summary>
        private BY_LbPlayerNode lobbyPlayerNode;

        /// <summary>
        /// 打开来源
        /// </summary>
        public int from;

        /// <summary>
        /// Opening entry point. objEx, when given, must be a boxed int; it is stored in from, and
        /// InitTabList treats from == 2 specially.
        /// </summary>
        public override void ShowUI(object objEx)
        {
            // A null argument leaves from as it was, which is 0 after HideUI.
            if (objEx!=null)
            {
                from = (int)objEx;
            }
            // Title sprites are set first so the two header buttons match isOpenActivity before
            // any content is built.
            SetCustomizeActivityTitle();
            // The image base address is refreshed on every open; the static default is only used
            // if nothing has replaced it.
            staticUrl = BY_CenterServerManage.GetDownLoadImageUrl();
            // Cached for prop counts in the exchange and LotteryLuck checks; the as-cast gives
            // null if the current player node is of another type.
            lobbyPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
            long t1 = Sdk.Tools.GetTime_TodaySomeTime(BY_GlobalData.GetServerDateTime(), 0, 0, 0);
            // The remembered value is multiplied by 10000 and passed to DateTime(long ticks), so
            // it is read as milliseconds (one millisecond is 10000 ticks). Both times go through
            // the same call with hour, minute and second 0, so t1 > t2 means the server clock is
            // on a later point than the remembered one.
            long t2 = Sdk.Tools.GetTime_TodaySomeTime(new DateTime(CustomizeActivityManage.self.rememberLast_SendActivityInfo * 10000L), 0, 0, 0);

            if (t1 > t2)//跟上次断线记录时间想比较、如果晚1天了、就要发包罗~
            {
                // On this path no tabs are built here; the panel only sends the info request.
                CustomizeActivityNetSender.SendGetActivityInfo();
            }
            else
            {
                // A same-day open with an empty activity list still sends the request instead of
                // trying to show nothing.
                if (CustomizeActivityManage.self.list_CustomizeActivity.Count <= 0)//修复2016.09.05前端补发活动信息包时服务器没给返回，前端又进不了界面的bug
                {
                    CustomizeActivityNetSender.SendGetActivityInfo();
                }
                else
                {
                    // Activities are already cached, so the tabs are built at once and the lobby
                    // bottom bar's activity marker is set from CheckRedDot.
                    InitTabList();
                    UI_Lb_Bottom.self.SetActivityGanAwardTag(CheckRedDot());
                }
            }
        }

        /// <summary>
        /// The panel object is deactivated before base.Awake, so it starts hidden until ShowUI
        /// runs. self is the static handle other code uses to reach this panel.
        /// </summary>
        public override void Awake()
        {
            gameObject.SetActive(false);
            self = this;
            base.Awake();
            
            // These lists are created once here. DestroyUI only empties them, so tab and row
            // objects are reused across InitTabList calls.
            list_Tab = new List<GameObject>();
            list_Vertical = new List<GameObject>();
            list_Exchange = new List<GameObject>();
            list_ShowActivity = new List<CustomizeActivity>();

            // Child lookups depend on these exact names. The Clone lookups below dereference
            // .gameObject at once, so a renamed child fails here.
            root_Comment = transform.FindChild("trans_Comment");
            root_LotteryLuck = transform.FindChild("trans_LotteryLuck");
            root_Notice = transform.FindChild("trans_Notice");

            root_Note = transform.FindChild("trans_Note");
            // The templates under "Clone" are only copied with Sdk.Tools.Instantiate; the copies
            // become tabs and rows.
            Transform trans_Clone = transform.FindChild("Clone");
            clone_ActivityTab = trans_Clone.FindChild("ActivityTab").gameObject;
            clone_Goods = trans_Clone.FindChild("Goods").gameObject;
            clone_QuotaVertical = trans_Clone.FindChild("QuotaVertical").gameObject;
            clone_Exchange = trans_Clone.FindChild("Exchange").gameObject;
        }

        
        /// <summary>
        /// 设置活动标题
        /// </summary>
        private void SetCustomizeActivityTitle()
        {
            // Exactly one of the two header buttons gets the "by_lobby_btn_light" background. The
            // word sprite of each button also switches between its two variants.
            if (isOpenActivity)
            {
                //打开的是活动
                PicLib.SetUISpriteByNum(spr_activity_word, "by_lobby_hd", true, 0, 0);
                PicLib.SetUISpriteName(spr_activity_bg, "by_lobby_btn_light", true, 0, 0);

                PicLib.SetUISpriteByNum(spr_new_word, "by_lobby_gg_title02", true, 0, 0);
                PicLib.SetUISpriteName(spr_new_bg, "by_lobby_btn_bg", true, 0, 0);
            }
            else
            {
                //打开的是公告
                PicLib.SetUISpriteByNum(spr_activity_word, "by_lobby_hd02", true, 0, 0);
                PicLib.SetUISpriteName(spr_activity_bg, "by_lobby_btn_bg", true, 0, 0);

                PicLib.SetUISpriteByNum(spr_new_word, "by_lobby_gg_title", true, 0, 0);
                PicLib.SetUISpriteName(spr_new_bg, "by_lobby_btn_light", true, 0, 0);
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void HideUI()
        {
            // Resetting from and isOpenActivity makes the next open start in the activity view
            // with no special source.
            from = 0;
            isOpenActivity = true;
            base.HideUI();

            // root_Note goes back to (100, 118, 0), the same spot InitQuotaList uses when an
            // activity has exactly four items.
            Vector3 localPosition = Vector3.zero;
            localPosition.x = 100;
            localPosition.y = 118;
            root_Note.localPosition = localPosition;
        }

        public override void DestroyUI()
        {
            // The static fields outlive this instance, so they are reset here. Otherwise a later
            // panel would see the counters and the items of earlier requests.
            base.DestroyUI();
            downIndex = 0;
            showActivityCount = 0;
            sendActivityItemComment = null;
            sendActivityItemOrdinary = null;
            sendActivityItemLottery = null;
            sendActivityItemExchange = null;
            sendActivityItemLotteryLuck = null;
            // The lists are emptied but keep their instances; Awake is the only place they are
            // created.
            list_Tab.Clear();
            list_Vertical.Clear();
            list_Exchange.Clear();
            list_ShowActivity.Clear();
            self = null;
        }

        /// <summary>
        /// Dispatches first on object identity (close and the two header buttons), then on the
        /// clicked object's name prefix. Each branch returns, except the two LotteryLuck branches
        /// at the end.
        /// </summary>
        protected override void OnClick(GameObject go)
        {
            CPrint.printString("UI_CustomizeActivity click:" + go.name + " isSendBill：" + CustomizeActivityManage.self.isSendBill);
            /////////////////////////////
            //点击事件
            /////////////////////////////
            if (CustomizeActivityManage.self.isSendBill)//防止快速点击
            {
                return;
            }
            // Closing hides UI id "196". If the login open sequence is waiting on the
            // SendGainJiuJiJin step, it is resumed.
            if (go == btn_Close.gameObject)
            {
                //关闭自定义活动界面
                UIManager.HideUI("196");

                //如果是打开界面自动禁用、关闭时打开商城界面
                if (LoginGameOpenUI.openSortUI == LoginGameOpenUI.SendGainJiuJiJin)
                {
                    LoginGameOpenUI.OpenSortUI();
                }
                return;
            }

            /////////////////////////////
            //活动和公告界面切换
            /////////////////////////////
            if (go==btn_Activity.gameObject)
            {
                // Switching is done only on a real change, so clicking the view that is already
                // shown does not rebuild the tabs.
                if (!isOpenActivity)
                {
                    isOpenActivity = true;
                    SetCustomizeActivityTitle();
                    InitTabList();
                }
                return;
            }

            if (go == btn_New.gameObject)
            {
                if (isOpenActivity)
                {
                    isOpenActivity = false;
                    SetCustomizeActivityTitle();
                    // InitTabList2 can switch back to the activity view by itself when no type-2
                    // notice exists.
                    InitTabList2();
                }
                return;
            }

            //分享开关打开分享列表点击判断
            if (go.name.StartsWith("comment_btn"))
            {
                // Guests cannot share. The alert passes UI_Lb_Bottom's back-to-login callback as
                // both the confirm and the cancel handler.
                if (BY_GlobalData.IsGuest())
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_645"), TextLib.GetText("alert_035"), UI_Lb_Bottom.self.CallBack_BackLogin, true, null, 0, UI_Lb_Bottom.self.CallBack_BackLogin);
                    return;
                }

                // sendActivityItemComment is set by SetContentShow when a comment activity is
                // opened. Default state starts the comment flow and Finish claims the award; any
                // other state does nothing.
                if (sendActivityItemComment.mState == CustomizeActivityItemBase.ActivityState.State_Default)
                {
                    UI_ModeSelect.self.OnClick_Comment();
                }
                else if (sendActivityItemComment.mState == CustomizeActivityItemBase.ActivityState.State_Finish)
                {
                    CustomizeActivityNetSender.SendGetActivityAward(sendActivityItemComment.mId, sendActivityItemComment.mIndex);
                }
                return;
            }

            // Tab objects are named "ActivityTab_0" + index by the tab builders, which is what
            // this prefix matches. Re-clicking the current tab does nothing.
            if (go.name.StartsWith("ActivityTab_"))//标签很众多、想象使用固定字段
            {
                if (curActivityTab == go)
                {
                    return;
                }
                // Both content scroll views are reset before the switch, so the new content starts
                // at the top whichever list it uses.
                scroll_List_Vertical.ResetPosition();
                scroll_List_Exchange.ResetPosition();
                SelectTab(go);
                return;
            }

            if (go.name.StartsWith("btn_Get"))//特定命名开头吧
            {
                // The button's parent row holds the wrapper in its Link. Only a Finish item sends
                // a claim, and it is remembered so the award reply can find the row.
                ActivityItem_Ordinary activity_Ordinary = (ActivityItem_Ordinary)go.transform.parent.GetComponent<Link>().LinkObject;
                if (activity_Ordinary.itemProgress.mState == CustomizeActivityItemBase.ActivityState.State_Finish)
                {
                    sendActivityItemOrdinary = activity_Ordinary;
                    CustomizeActivityNetSender.SendGetActivityAward(activity_Ordinary.itemProgress.mBelongActivity.mId, activity_Ordinary.itemProgress.mIndex);
                }
                return;
            }
            //配额前往按钮点击
            if (go.name.StartsWith("btn_Go"))//特定命名开头吧
            {
                // The same "btn_Go" name is used in notice content and in progress rows; the type
                // of the parent's LinkObject tells them apart.
                if (go.transform.parent.GetComponent<Link>().LinkObject is UI_LoginNotice.NoticeSend)
                {
                    UI_LoginNotice.NoticeSend activity_Breve = (UI_LoginNotice.NoticeSend)go.transform.parent.GetComponent<Link>().LinkObject;

                    //getHttpTextItem[1]为W时用浏览器打开链接，为N时打开内嵌网页
                    string[] getHttpTextItem = Sdk.Tools.splitStr(activity_Breve.hyperlink, "|", false);
                    if (getHttpTextItem != null && getHttpTextItem.Length >= 3)
                    {
                        if (getHttpTextItem[1].StartsWith("W"))
                        {
                            PlatformAPI.OpenBrowser(getHttpTextItem[2]);
                        }
                        else if (getHttpTextItem[1].StartsWith("N"))
                        {
                            PlatformAPI.OpenWebView(getHttpTextItem[2], activity_Breve.title, true, "|1");
                        }
                    }
                    else
                    {
                        // A hyperlink with fewer than three parts hides its button. A part 1
                        // starting with neither W nor N leaves the button alone and does nothing.
                        go.SetActive(false);
                    }
                    return;
                }

                UIManager.isAllowClickOpenUI = false;
                // From here the row is a progress row, and its activity's mGoNum picks where to go
                // after this panel (id "196") hides.
                ActivityItem_Ordinary activity_Ordinary = (ActivityItem_Ordinary)go.transform.parent.GetComponent<Link>().LinkObject;

                UIManager.HideUI("196");
                CPrint.printString("跳转编号：" + activity_Ordinary.itemProgress.mBelongActivity.mGoNum);

                // In the common mode the view first returns to mode selection, so each target
                // below opens from there.
                if (UI_ModeSelect.index_ModeSelected == UI_ModeSelect.ModeIndex.Index_Common)
                {
                    UI_ModeSelect.BackToModeSelect();
                }

                // mGoNum is compared as a string. A few values get dedicated handling, and any
                // other value is passed straight to UIManager.OpenUI as a UI id.
                if (activity_Ordinary.itemProgress.mBelongActivity.mGoNum.ToString() == "203")
                {
                    BY_GameRecord.getInstance().SendGameNode(BY_GlobalData.m_iUserId, 131, "UI_CustomizeActivity点经典模式");
                    UI_ModeSelect.self.Logic_ClickModeBtn(UI_ModeSelect.ModeIndex.Index_Common, 1);
                }
                else if (activity_Ordinary.itemProgress.mBelongActivity.mGoNum.ToString() == "155")
                {
                    //去微信qq分享过来的
                    string displayPicName = GameSet.resFullPath + "CustomizeActivity/" + 2 + ".png";
                    DownloadPicture.DownloadPic("http://pp.myapp.com/ma_icon/0/icon_12257750_1465377920/96", displayPicName, false, null, CallBack, true);
                    Invoke("SendShare", 3f);
                    return;
                }
                else if (activity_Ordinary.itemProgress.mBelongActivity.mGoNum.ToString() == "158")
                {
                    UI_ModeSelect.self.Logic_ClickModeBtn(UI_ModeSelect.ModeIndex.Index_Match, 1);
                }
                else if (activity_Ordinary.itemProgress.mBelongActivity.mGoNum.ToString() == "103")
                {
                    // This value opens the pay panel through UI_Pay.OpenUI instead of the generic
                    // UIManager.OpenUI.
                    UI_Pay.OpenUI("103", null);
                }
                else
                {
                    UIManager.OpenUI(activity_Ordinary.itemProgress.mBelongActivity.mGoNum.ToString());
                }
                return;
            }

            //兑换按钮点击
            if (go.name.StartsWith("btn_Exchange"))//特定命名开头吧
            {
                // Exchange buttons occur in two row kinds, told apart by the Link object's type.
                if (go.transform.parent.GetComponent<Link>().LinkObject is ActivityItem_Exchange)
                {
                    ActivityItem_Exchange activity_Ordinary = (ActivityItem_Exchange)go.transform.parent.GetComponent<Link>().LinkObject;
                    // mExchangeProp[0] is passed to GetPropNum as a prop id and mExchangeProp[1]
                    // is the amount needed. For example, needing 5 while holding 3 shows alert_658
                    // and sends nothing; holding 5 goes on.
                    if (activity_Ordinary.itemPropExchange.mExchangeProp[1] > lobbyPlayerNode.GetPropNum(activity_Ordinary.itemPropExchange.mExchangeProp[0]))
                    {
                        //提示道具不足
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_658"), null, null, true, null, 0, null);
                        return;
                    }
                    // Stored before sending so the exchange reply can find the row it belongs to.
                    sendActivityItemExchange = activity_Ordinary;
                    CustomizeActivityNetSender.SendActivityExchange(activity_Ordinary.itemPropExchange.mBelongActivity.mId, activity_Ordinary.itemPropExchange.mIndex);
                }
                else if (go.transform.parent.GetComponent<Link>().LinkObject is ActivityItem_Lottery)
                {
                    // A lottery-exchange row: its exchange goes through LotteryExchangeCallBack.
                    sendActivityItemLottery = (ActivityItem_Lottery)go.transform.parent.GetComponent<Link>().LinkObject;
                    // The lottery row is stored first because LotteryExchangeCallBack and
                    // ExChangeGoods read it from the static slot.
                    LotteryExchangeCallBack();
                }
                return;
            }

            ///////////////////////////////
            //许愿池抽奖
            //////////////////////////////
            if (go.name.StartsWith("btn_Luck"))
            {
                // sendActivityItemLotteryLuck is set by SetContentShow for a LotteryLuck activity.
                // Only its Default state can draw.
                if (sendActivityItemLotteryLuck.itemLotteryLuck.mState != CustomizeActivityItemBase.ActivityState.State_Default)
                {
                    return;
                }
                // The checks run in a fixed order: not started, already ended, no quota left, not
                // enough of prop 51. Each failure shows its own alert and stops.
                if (CustomizeActivityNetSender.dbActivityInfo.iStartTime > BY_GlobalData.GetServerTime())
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_663"), null, null, true, null, 0, null);
                    return;
                }

                if (CustomizeActivityNetSender.dbActivityInfo.iEndTime < BY_GlobalData.GetServerTime())
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_664"), null, null, true, null, 0, null);
                    return;
                }

                if (CustomizeActivityNetSender.dbActivityInfo.iLaveQuota <= 0)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_662"), null, null, true, null, 0, null);
                    return;
                }


                // The count of prop 51 must be at least iIntegral. For example, with iIntegral
                // 100, holding 99 is refused and holding 100 passes.
                int integral = lobbyPlayerNode.GetPropNum(51);

                if (integral < CustomizeActivityNetSender.dbActivityInfo.iIntegral)//积分必须大于等于可抽奖积分
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_081", CustomizeActivityNetSender.dbActivityInfo.iIntegral), null, null, true, null, 0, null);
                    return;
                }

                // No request is sent yet; the confirm button of this alert calls
                // SendDBActivityLotteryCallBack.
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_673", CustomizeActivityNetSender.dbActivityInfo.iIntegral), null, SendDBActivityLotteryCallBack, false, null, 0, null, true);
            }

            ///////////////////////////////
            //许愿池领取奖励
            //////////////////////////////
            if (go.name.StartsWith("btn_Receive"))
            {
                // A claim is offered only when the recorded last winner is this user (a positive
                // id) and iLastWinStatus is still 0.
                if (CustomizeActivityNetSender.dbActivityInfo.iLastWinUserId > 0 && CustomizeActivityNetSender.dbActivityInfo.iLastWinUserId == BY_GlobalData.m_iUserId && CustomizeActivityNetSender.dbActivityInfo.iLastWinStatus == 0)
                {
                    UI_ModeSelect.self.OnClick_ActivityLottery(CustomizeActivityNetSender.dbActivityInfo.iLastWinActiId);
                }
            }
        }
        /// <summary>
        /// 许愿池抽奖回调
        /// </summary>
        void SendDBActivityLotteryCallBack()
        {
            // The id is read from curActivity when the alert is confirmed, not when the draw
            // button was pressed.
            CustomizeActivityNetSender.SendDBActivityLottery(CustomizeActivityManage.self.curActivity.mId);
        }
        /// <summary>
        /// 发送许愿池获取活动信息
        /// </summary>
        public void SendGetDBActivityInfo()
        {
            // SelectTab calls this in place of SetContentShow for LotteryLuck activities, so that
            // content is not built during tab selection.
            CustomizeActivityNetSender.SendGetDBActivityInfo(CustomizeActivityManage.self.curActivity.mId);
        }

        /// <summary>
        /// 清理评论数据
        /// </summary>
        public void CleanCommentData()
        {
            // Marks the comment activity as hidden and then rebuilds the tabs only if the panel is
            // on screen. sendActivityItemComment must be set when this runs.
            sendActivityItemComment.mHideActivity = true;
            if (gameObject.activeSelf)
            {
                InitTabList();
            }
        }

        /// <summary>
        /// 发送评论
        /// </summary>
        public void SendComment()
        {
            // Reports share state 13 through the net sender.
            CustomizeActivityNetSender.SendActivityShareState(13);
        }

        /// <summary>
        /// 发送从微信或qq分享
        /// </summary>
        public void SendShare()
        {
            // Reached through Invoke("SendShare", 3f) in OnClick and reports share state 15.
            CustomizeActivityNetSender.SendActivityShareState(15);
        }

        /// <summary>
        /// 抽奖奖励兑换回调函数
        /// </summary>
        void LotteryExchangeCallBack()
        {

            // Lottery rows follow two paths. If isBill is set, the award is claimed through
            // SendGetActivityAward, and only from the Default state; otherwise the goods go
            // through the exchange shop in ExChangeGoods.
            if (sendActivityItemLottery.itemExChange.isBill)//状态为可领取
            {
                if (sendActivityItemLottery.itemExChange.mState == CustomizeActivityItemBase.ActivityState.State_Default)
                {
                    // Cleared so that a progress row remembered from an earlier btn_Get click is
                    // not taken as the source of this award.
                    sendActivityItemOrdinary = null;
                    CustomizeActivityNetSender.SendGetActivityAward(sendActivityItemLottery.itemExChange.mBelongActivity.mId, sendActivityItemLottery.itemExChange.mIndex);
                }
            }
            else
            {
                ExChangeGoods();
            }
        }

        /// <summary>
        /// 兑换奖励物品（奖励，非抽奖）
        /// </summary>
        public void ExChangeGoods()
        {
            // Only the first award entry is used. Its element [0] picks the left or the right
            // exchange slot (1 goes left, any other value right), and its element [1] is the group
            // count.
            if (sendActivityItemLottery.itemExChange.mGainAward[0][0] == 1)
            {
                UI_ExchangeShop.leftExAttri = new SysExchangeAttribute();
                UI_ExchangeShop.leftExAttri.m_iGoodsID = sendActivityItemLottery.itemExChange.mExChangeId;
                UI_ExchangeShop.leftExAttri.m_iExPrice = sendActivityItemLottery.itemExChange.mCond;
                UI_ExchangeShop.leftExAttri.m_iExGroupNum = sendActivityItemLottery.itemExChange.mGainAward[0][1];
            }
            else
            {
                UI_ExchangeShop.rightExAttri = new SysExchangeAttribute();
                UI_ExchangeShop.rightExAttri.m_iGoodsID = sendActivityItemLottery.itemExChange.mExChangeId;
                UI_ExchangeShop.rightExAttri.m_iExPrice = sendActivityItemLottery.itemExChange.mCond;
                UI_ExchangeShop.rightExAttri.m_iExGroupNum = sendActivityItemLottery.itemExChange.mGainAward[0][1];
            }

            // The award kind is queued in sendNums before the exchange message is sent with the
            // exchange id.
            UI_ExchangeShop.sendNums.Add(sendActivityItemLottery.itemExChange.mGainAward[0][0]);
            UI_ExchangeShop.SendMsg(sendActivityItemLottery.itemExChange.mExChangeId);
        }
        /// <summary>
        /// 回调函数
        /// </summary>
        /// <param name="str"></param>
        /// <param name="data"></param>
        void CallBack(string str, byte[] data)
        {
            // Download callback for the share image; it only logs the byte count and the string.
            CPrint.printString("UI_CustomizeActivitydata=" + data.Length);
            CPrint.printString("UI_CustomizeActivitystr=" + str);
        }

        /// <summary>
        /// 选中标签
        /// </summary>
        /// <param name="go"></param>
        void SelectTab(GameObject go)
        {
            // Tabs show their blue background when idle and their red one when selected. The
            // previous tab is restored before the new one is marked.
            if (curActivityTab != null)
            {
                curActivityTab.transform.FindChild("spr_BlueBg").gameObject.SetActive(true);
                curActivityTab.transform.FindChild("spr_RedBg").gameObject.SetActive(false);
            }
            go.transform.FindChild("spr_BlueBg").gameObject.SetActive(false);
            go.transform.FindChild("spr_RedBg").gameObject.SetActive(true);
            // curActivityTab must be set before the content builders run, because
            // SetNewContentShow reads the Link from it.
            curActivityTab = go;
            //显示活动
            if (curActivityTab.GetComponent<Link>().LinkObject is CustomizeActivity)
            {
                // The manager's current activity is set first; every content method below reads
                // CustomizeActivityManage.self.curActivity.
                CustomizeActivityManage.self.SetCurActivity((CustomizeActivity)curActivityTab.GetComponent<Link>().LinkObject);
                if (CustomizeActivityManage.self.curActivity.mType == CustomizeActivity.ActivityType.CA_LotteryLuck)
                {
                    SendGetDBActivityInfo();
                }
                else
                {
                    SetContentShow();
                }
            }
            else if (curActivityTab.GetComponent<Link>().LinkObject is UI_LoginNotice.NoticeSend)//显示公告
            {
                SetNewContentShow();
            }
        }

        /// <summary>
        /// 专注于点击按钮时初始化(或者说、区分公告)
        /// </summary>
        public void InitTabList2()
        {
            // With no notices at all, the notice button falls back to the activity view. If there
            // are no activities either, the panel destroys itself by its own Num.
            if (UI_LoginNotice.list_NoticeSend == null || UI_LoginNotice.list_NoticeSend.Count <= 0)
            {
                //直接显示出来活动显示列表
                list_ShowActivity = CustomizeActivityManage.self.GetCanShowCustomizeActivity();
                if (list_ShowActivity.Count > 0)
                {
                    isOpenActivity = true;
                    SetCustomizeActivityTitle();
                    InitTabList();

                }
                else
                {
                    UIManager.DestroyUI(Num);
                }
            }
            else
            {
                //背景::按钮上提示有新通知、可是我们没有获取列表、没法知道有多少种，只能显示打开之后告诉玩家木有活动、
                //希望同时也获得、以便告知玩家，以免玩家疑问为什么按钮有新活动但是没有。
                List<UI_LoginNotice.NoticeSend> list_just02 = new List<UI_LoginNotice.NoticeSend>();
                // Only notices whose type is 2 get tabs here; other types are skipped.
                for (int i = 0; i < UI_LoginNotice.list_NoticeSend.Count; i++)
                {
                    if (UI_LoginNotice.list_NoticeSend[i].type == 2)
                    {
                        list_just02.Add(UI_LoginNotice.list_NoticeSend[i]);
                    }
                }

                if (list_just02.Count <= 0)
                {
                    //没有类型02的公告、显示活动列表
                    list_ShowActivity = CustomizeActivityManage.self.GetCanShowCustomizeActivity();
                    if (list_ShowActivity.Count > 0)
                    {
                        isOpenActivity = true;
                        SetCustomizeActivityTitle();
                        InitTabList();
                    }
                    else
                    {
                        UIManager.DestroyUI(Num);
                    }
                    return;
                }

                CPrint.printWarning("UI_CustomizeActivity当前可以显示的公告数量=" + list_just02.Count);
                // Tabs are reused by index. For example, with 3 existing tabs and 5 notices, tabs
                // 0 to 2 are refilled and two clones named ActivityTab_03 and ActivityTab_04 are
                // added. AddClick registers each clone so OnClick receives its clicks.
                if (list_just02.Count > list_Tab.Count)//新公告比之前大
                {
                    for (int i = 0; i < list_just02.Count; i++)
                    {
                        if (i < list_Tab.Count)
                        {
                            SetTab(i, list_just02[i]);
                        }
                        else
                        {
                            GameObject cloneTab = Sdk.Tools.Instantiate(clone_ActivityTab, grid_Tab.transform);
                            cloneTab.name = "ActivityTab_0" + i;
                            AddClick(cloneTab);
                            list_Tab.Add(cloneTab);
                            SetTab(i, list_just02[i]);
                        }
                    }
                }
                else//新公告按之前小
                {
                    // An equal or smaller count refills the first tabs and hides the rest. Hidden
                    // tabs stay in list_Tab for later reuse.
                    for (int i = 0; i < list_Tab.Count; i++)
                    {
                        if (i < list_just02.Count)
                        {
                            SetTab(i, list_just02[i]);
                        }
                        else
                        {
                            list_Tab[i].SetActive(false);
                        }
                    }
                }
                // Asks the grid to lay out again, since tabs were shown, hidden or added.
                grid_Tab.repositionNow = true;
                if (list_Tab.Count > 0)
                {
                    // The first tab is selected, which also builds the right-hand content.
                    SelectTab(list_Tab[0]);
                }
                scroll_List_Tab.ResetPosition();
            }
        }


        /// <summary>
        /// 初始化标签列表
        /// </summary>
        public void InitTabList()
        {
            //直接显示出来活动显示列表
            list_ShowActivity = CustomizeActivityManage.self.GetCanShowCustomizeActivity();
            // Rebuilds the activity tabs from the manager's show list. With an empty list it
            // either turns to notices or closes the panel.
            CPrint.printWarning("UI_CustomizeActivity当前可以显示的活动数量=" + list_ShowActivity.Count);
            if (list_ShowActivity.Count <= 0)
            {
                // from == 2 is the value ShowUI stored from its argument.
                if (from == 2)//类型02的新公告按钮的事件处理
                {
                    //由公告界面弹出飘进来的活动界面tag有消息
                    if (gameObject.activeSelf && root_Notice.gameObject.activeSelf)
                    {
                        isOpenActivity = false;
                        SetCustomizeActivityTitle();
                        InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_575"));
                        return;
                    }
                    else
                    {
                        List<UI_LoginNotice.NoticeSend> list_just02 = new List<UI_LoginNotice.NoticeSend>();
                        for (int i = 0; i < UI_LoginNotice.list_NoticeSend.Count; i++)
                        {
                            if (UI_LoginNotice.list_NoticeSend[i].type == 2)
                            {
                                list_just02.Add(UI_LoginNotice.list_NoticeSend[i]);
                            }
                        }

                        if (list_just02.Count > 0)//点开打开活动界面之前判断有木有活动、有的话跳公告
                        {
                            // base.ShowUI is called rather than this class's override, so the
                            // panel becomes visible without the server-time check and request
                            // logic of ShowUI.
                            base.ShowUI(null);//先把这个打开
                            isOpenActivity = false;
                            SetCustomizeActivityTitle();
                            InitTabList2();
                            return;
                        }
                        else
                        {
                            InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_575"));
                        }
                    }
                }

                // Reached with no activities and no notice view to turn to: the panel is destroyed
                // and the login open sequence continues.
                UIManager.DestroyUI(Num);
                LoginGameOpenUI.OpenSortUI();
            }
            else
            {
                // Made visible through base.ShowUI so that tab building does not loop back into
                // the override.
                base.ShowUI(null);

                // Same reuse scheme as in InitTabList2: tabs are refilled by index, missing ones
                // are cloned as "ActivityTab_0" + index, and extra ones are hidden.
                if (list_ShowActivity.Count > list_Tab.Count)//新活动比之前大
                {
                    for (int i = 0; i < list_ShowActivity.Count; i++)
                    {
                        if (i < list_Tab.Count)
                        {
                            SetTab(i, list_ShowActivity[i]);
                        }
                        else
                        {
                            GameObject cloneTab = Sdk.Tools.Instantiate(clone_ActivityTab, grid_Tab.transform);
                            cloneTab.name = "ActivityTab_0" + i;
                            AddClick(cloneTab);
                            list_Tab.Add(cloneTab);
                            SetTab(i, list_ShowActivity[i]);
                        }
                    }
                }
                else//新活动按之前小
                {
                    for (int i = 0; i < list_Tab.Count; i++)
                    {
                        if (i < list_ShowActivity.Count)
                        {
                            SetTab(i, list_ShowActivity[i]);
                        }
                        else
                        {
                            list_Tab[i].SetActive(false);
                        }
                    }
                }
                grid_Tab.repositionNow = true;
                if (list_Tab.Count > 0)
                {
                    SelectTab(list_Tab[0]);
                }
                scroll_List_Tab.ResetPosition();
            }
        }

        /// <summary>
        /// 设置标签
        /// </summary>
        /// <param name="index"></param>
        /// <param name="noticeSend"></param>
        void SetTab(int index, UI_LoginNotice.NoticeSend noticeSend)
        {
            // The Link component is added on a tab's first use and overwritten afterwards. A tab
            // can therefore switch between linking a notice and an activity as the view changes.
            if (list_Tab[index].GetComponent<Link>() == null)
            {
                list_Tab[index].AddComponent<Link>().LinkObject = noticeSend;
            }
            else
            {
                list_Tab[index].GetComponent<Link>().LinkObject = noticeSend;
            }
            list_Tab[index].gameObject.SetActive(true);

            UILabel lb_Name = list_Tab[index].transform.FindChild("lb_ActivityName").GetComponent<UILabel>();
            lb_Name.text = noticeSend.title;

            UISprite spr_Pic = list_Tab[index].transform.FindChild("spr_TabPic").GetComponent<UISprite>();
            // Notice tabs always use one fixed sprite and never show the red dot.
            PicLib.SetUISpriteName(spr_Pic, "by_hd_new2222", true, 0, 0);

            GameObject spr_RedDot = list_Tab[index].transform.FindChild("spr_RedDot").gameObject;
            spr_RedDot.SetActive(false);
        }
        /// <summary>
        /// 设置标签
        /// </summary>
        /// <param name="index"></param>
        /// <param name="activity"></param>
        void SetTab(int index, CustomizeActivity activity)
        {
            // Activity tabs take their name and sprite from the activity, and their red dot from
            // CheckSingleActivityRedDot.
            if (list_Tab[index].GetComponent<Link>() == null)
            {
                list_Tab[index].AddComponent<Link>().LinkObject = activity;
            }
            else
            {
                list_Tab[index].GetComponent<Link>().LinkObject = activity;
            }
            // A reused tab may have been hidden by a shorter list, so it is re-activated.
            list_Tab[index].gameObject.SetActive(true);

            UILabel lb_Name = list_Tab[index].transform.FindChild("lb_ActivityName").GetComponent<UILabel>();
            lb_Name.text = activity.mName;

            UISprite spr_Pic = list_Tab[index].transform.FindChild("spr_TabPic").GetComponent<UISprite>();
            PicLib.SetUISpriteName(spr_Pic, activity.mTitlePic, true, 0, 0);

            GameObject spr_RedDot = list_Tab[index].transform.FindChild("spr_RedDot").gameObject;
            spr_RedDot.SetActive(CheckSingleActivityRedDot(activity));
        }

        /// <summary>
        /// 下载活动图片
        /// </summary>
        public static void DownLoadPic()
        {
            // Static, so it can run without a panel instance. It reads the show list from the
            // manager directly.
            List<CustomizeActivity> list_ShowActivity = CustomizeActivityManage.self.GetCanShowCustomizeActivity();

            // These must be set before any download starts, because DownLoadPicCallBack compares
            // its running count against showActivityCount * 2.
            showActivityCount = list_ShowActivity.Count;
            downIndex = 0;
            // One UITexture object is shared by every download started below.
            UITexture tex = new UITexture();
            if (list_ShowActivity.Count > 0)
            {
                // Each activity fetches two images, mTitleName and mTitlePic. Each address is
                // staticUrl, then the integer language type, then the name plus ".png". For
                // example, with language value 1 and name "a", it fetches staticUrl + "/1/a.png"
                // and saves it as activityTex/a.png under the resource path.
                staticUrl = BY_CenterServerManage.GetDownLoadImageUrl();

                for (int i = 0; i < list_ShowActivity.Count; i++)
                {
                    CustomizeActivity activity = list_ShowActivity[i];
                    DownloadPicture.DownloadPic(staticUrl + "/" + (int)BY_CenterServerManage.languageType + "/" + activity.mTitleName + ".png", GameSet.resFullPath + "activityTex/" + activity.mTitleName + ".png", false, tex, DownLoadPicCallBack, true);
                    DownloadPicture.DownloadPic(staticUrl + "/" + (int)BY_CenterServerManage.languageType + "/" + activity.mTitlePic + ".png", GameSet.resFullPath + "activityTex/" + activity.mTitlePic + ".png", false, tex, DownLoadPicCallBack, true);
                }
            }
            else
            {
                // With nothing to download, no callback will come, so the wait flag is cleared at
                // once.
                RemoveWaitFlag();
            }
        }

        /// <summary>
        /// 下载图片回调函数
        /// </summary>
        /// <param name="str"></param>
        /// <param name="data"></param>
        public static void DownLoadPicCallBack(string str, byte[] data)
        {
            downIndex++;
            // Each shown activity starts two downloads, the title image and the tab picture, so
            // the wait flag clears only once all of them have called back. With 3 activities that
            // happens on the 6th callback. DownLoadPic starts each round's count from 0.
            if (downIndex == showActivityCount * 2)
            {
                RemoveWaitFlag();
            }
        }

        /// <summary>
        /// 移除等待
        /// </summary>
        public static void RemoveWaitFlag()
        {
            // Both ends of the picture download, the last callback and the empty list, clear the
            // UI_Loading flag with this key.
            UI_Loading.RemoveWaitFlag("WaitFlag_GetCustomizeActivity");
        }

        /// <summary>
        /// 更新活动进度（许愿池）
        /// </summary>
        public void UpdateActivityProgress()
        {
            // Does nothing unless a LotteryLuck item wrapper exists. Otherwise it advances its
            // progress by 1 and redraws it from the current activity.
            if (sendActivityItemLotteryLuck != null)
            {
                sendActivityItemLotteryLuck.itemLotteryLuck.UpdateProgress(1);
                sendActivityItemLotteryLuck.SetDBShow(CustomizeActivityManage.self.curActivity);
            }
        }

        /// <summary>
        /// 公告显示内容
        /// </summary>
        public void SetNewContentShow()
        {
            // Every other content root is hidden so only the notice root shows.
            table_Vertical.gameObject.SetActive(false);
            table_Exchange.gameObject.SetActive(false);
            lb_ActivityNote.gameObject.SetActive(false);
            root_Comment.gameObject.SetActive(false);
            root_LotteryLuck.gameObject.SetActive(false);
            root_Notice.gameObject.SetActive(true);
            root_Note.gameObject.SetActive(false);

            // A new notice wrapper is made on every selection, fed with the tab's linked
            // NoticeSend.
            sendActivityItemNotice = new ActivityItem_Notice(root_Notice.gameObject, curActivityTab.GetComponent<Link>().LinkObject);
        }

        /// <summary>
        /// 正文显示内容
        /// </summary>
        public void SetContentShow()
        {
            //时间
            string startTime = Sdk.Tools.UnityTimeToFormat(CustomizeActivityManage.self.curActivity.mStartTime, "yyyy/M/d HH:mm");
            string endTime = Sdk.Tools.UnityTimeToFormat(CustomizeActivityManage.self.curActivity.mEndTime, "yyyy/M/d HH:mm");
            lb_ActivityTime.text = startTime + " — " + endTime;
            lb_ActivityNote.text = CustomizeActivityManage.self.curActivity.mNote;


            CPrint.printString("主图：" + CustomizeActivityManage.self.curActivity.mMainPic);
            CPrint.printString("标题图：" + CustomizeActivityManage.self.curActivity.mTitlePic);

            // The activity type picks one content root. Comment and LotteryLuck get their own root
            // and wrapper; every other type uses the row lists built by InitQuotaList.
            if (CustomizeActivityManage.self.curActivity.mType == CustomizeActivity.ActivityType.CA_Comment)//分享评论活动
            {
                table_Vertical.gameObject.SetActive(false);
                table_Exchange.gameObject.SetActive(false);
                lb_ActivityNote.gameObject.SetActive(false);
                root_Comment.gameObject.SetActive(true);
                root_LotteryLuck.gameObject.SetActive(false);
                root_Notice.gameObject.SetActive(false);
                root_Note.gameObject.SetActive(false);
                // OnClick's comment branch reads this static slot later.
                sendActivityItemComment = new ActivityItem_Comment(root_Comment.gameObject, CustomizeActivityManage.self.curActivity);
            }
            else if (CustomizeActivityManage.self.curActivity.mType == CustomizeActivity.ActivityType.CA_LotteryLuck)
            {
                //许愿池
                table_Vertical.gameObject.SetActive(false);
                table_Exchange.gameObject.SetActive(false);
                lb_ActivityNote.gameObject.SetActive(false);
                root_Comment.gameObject.SetActive(false);
                root_LotteryLuck.gameObject.SetActive(true);
                root_Notice.gameObject.SetActive(false);
                root_Note.gameObject.SetActive(false);
                // The comment slot is cleared for non-comment activities.
                sendActivityItemComment = null;
                sendActivityItemLotteryLuck = new ActivityItem_LotteryLuck(root_LotteryLuck.gameObject, CustomizeActivityManage.self.curActivity);
            }
            else
            {
                // For row-based activities the tables stay as they were; InitQuotaList decides
                // which of the two to show.
                lb_ActivityNote.gameObject.SetActive(true);
                root_Comment.gameObject.SetActive(false);
                root_LotteryLuck.gameObject.SetActive(false);
                root_Notice.gameObject.SetActive(false);
                root_Note.gameObject.SetActive(true);
                sendActivityItemComment = null;
                InitQuotaList();
            }
        }

        /// <summary>
        /// 初始化配额列表
        /// </summary>
        void InitQuotaList()
        {
            // Picks one of two row sets by type. Prop exchanges use table_Exchange, clone_Exchange
            // and list_Exchange; every other type uses the vertical table, template and list.
            List<GameObject> list;
            GameObject hostClone;
            string perfixName;
            Transform trans_Parent;
            UIScrollView scroll;


            if (CustomizeActivityManage.self.curActivity.mType == CustomizeActivity.ActivityType.CA_ActivityPropExchange)
            {
                table_Vertical.gameObject.SetActive(false);
                table_Exchange.gameObject.SetActive(true);
                perfixName = "ExchangeItem_";//前缀名
                // With exactly four items, root_Note is put back at (100, 118, 0), the same spot
                // HideUI uses.
                if (CustomizeActivityManage.self.curActivity.list_ActivityItem.Count == 4)
                {
                    Vector3 localPosition = Vector3.zero;
                    localPosition.x = 100;
                    localPosition.y = 118;
                    root_Note.localPosition = localPosition;
                }
                // The description block moves into the chosen table and gets the row prefix with
                // "00". In name order it then comes before the first row "…_01".
                root_Note.parent = table_Exchange.transform;
                root_Note.name = "ExchangeItem_00";
                scroll = scroll_List_Exchange;
                // The block's drag handler is pointed at the same scroll view, so dragging the
                // description scrolls the list with it.
                root_Note.GetComponent<UIDragScrollView>().scrollView = scroll;
                list = list_Exchange;
                hostClone = clone_Exchange;
                trans_Parent = table_Exchange.transform;
            }
            else
            {
                table_Vertical.gameObject.SetActive(true);
                table_Exchange.gameObject.SetActive(false);
                perfixName = "VerticalItem_";//前缀名
                if (CustomizeActivityManage.self.curActivity.list_ActivityItem.Count == 4)
                {
                    Vector3 localPosition = Vector3.zero;
                    localPosition.x = 100;
                    localPosition.y = 118;
                    root_Note.localPosition = localPosition;
                }
                root_Note.parent = table_Vertical.transform;
                root_Note.name = "VerticalItem_00";
                scroll = scroll_List_Vertical;
                root_Note.GetComponent<UIDragScrollView>().scrollView = scroll;
                list = list_Vertical;
                hostClone = clone_QuotaVertical;
                trans_Parent = table_Vertical.transform;
            }
            if (CustomizeActivityManage.self.curActivity.list_ActivityItem.Count > 0)
            {
                // Rows are reused by index and new ones are cloned as needed. Names are padded to
                // two digits: index 0 gives "_01", index 8 gives "_09" and index 9 gives "_10".
                // Name order matches index order up to 99 rows.
                if (CustomizeActivityManage.self.curActivity.list_ActivityItem.Count > list.Count)//新活动比list大
                {
                    for (int i = 0; i < CustomizeActivityManage.self.curActivity.list_ActivityItem.Count; i++)
                    {
                        if (i < list.Count)
                        {
                            SetQuota(list[i], CustomizeActivityManage.self.curActivity.list_ActivityItem[i]);
                        }
                        else
                        {
                            GameObject go = Sdk.Tools.Instantiate(hostClone, trans_Parent);
                            if (i < 9)
                            {
                                go.name = perfixName + "0" + (i + 1);
                            }
                            else
                            {
                                go.name = perfixName + (i + 1);
                            }

                            list.Add(go);
                            SetQuota(list[i], CustomizeActivityManage.self.curActivity.list_ActivityItem[i]);
                        }
                    }
                }
                else//新活动没有list大
                {
                    // When there are no more items than rows, the extra rows are hidden but kept
                    // in the list.
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (i < CustomizeActivityManage.self.curActivity.list_ActivityItem.Count)
                        {
                            SetQuota(list[i], CustomizeActivityManage.self.curActivity.list_ActivityItem[i]);
                        }
                        else
                        {
                            list[i].SetActive(false);
                        }
                    }
                }
            }

            // Turning root_Note off and on again makes Unity call OnDisable and then OnEnable on
            // its components.
            root_Note.gameObject.SetActive(false);
            root_Note.gameObject.SetActive(true);
            // Only progress lists are re-sorted; both exchange types keep the server's item order.
            if (CustomizeActivityManage.self.curActivity.mType != CustomizeActivity.ActivityType.CA_LotteryExchange && CustomizeActivityManage.self.curActivity.mType != CustomizeActivity.ActivityType.CA_ActivityPropExchange)
            {
                SortActivityList();
            }
            // Both tables are flagged for layout, since the note block may have moved from one to
            // the other.
            table_Vertical.repositionNow = true;
            table_Exchange.repositionNow = true;
            scroll.ResetPosition();
        }

        /// <summary>
        /// 设置配额
        /// </summary>
        /// <param name="go"></param>
        /// <param name="activityItem"></param>
        void SetQuota(GameObject go, CustomizeActivityItemBase activityItem)
        {
            // The row wrapper is reused through SetShow when the Link already holds the right
            // type. Otherwise a new wrapper is built and linked in its place.
            if (CustomizeActivityManage.self.curActivity.mType == CustomizeActivity.ActivityType.CA_LotteryExchange)
            {
                if (go.GetComponent<Link>() != null && go.GetComponent<Link>().LinkObject is ActivityItem_Lottery)
                {
                    ((ActivityItem_Lottery)go.GetComponent<Link>().LinkObject).SetShow((CustomizeActivityItemExChange)activityItem);
                }
                else
                {
                    // The vertical rows are shared with the progress activities, so a row may hold one of theirs.
                    ShowRowKind(go, true);
                    ActivityItem_Lottery actItem_Ordinary = new ActivityItem_Lottery(go, (CustomizeActivityItemExChange)activityItem);
                    (go.GetComponent<Link>() ?? go.AddComponent<Link>()).LinkObject = actItem_Ordinary;
                }
            }
            else if (CustomizeActivityManage.self.curActivity.mType == CustomizeActivity.ActivityType.CA_ActivityPropExchange)
            {
                // InitQuotaList passes list_Exchange rows only for this type, so any Link on these
                // rows is taken to hold an exchange wrapper.
                CustomizeActivityItemPropExchange ActivityItemPropExchange = (CustomizeActivityItemPropExchange)activityItem;
                if (go.GetComponent<Link>() != null)
                {
                    ((ActivityItem_Exchange)go.GetComponent<Link>().LinkObject).SetShow(ActivityItemPropExchange, lobbyPlayerNode.GetPropNum(ActivityItemPropExchange.mExchangeProp[0]));
                }
                else
                {
                    // The current count of the prop being exchanged is passed in so the row can
                    // show it.
                    ActivityItem_Exchange actItem_Exchange = new ActivityItem_Exchange(go, ActivityItemPropExchange, lobbyPlayerNode.GetPropNum(ActivityItemPropExchange.mExchangeProp[0]));
                    go.AddComponent<Link>().LinkObject = actItem_Exchange;
                }
            }
            else
            {
                if (go.GetComponent<Link>() != null && go.GetComponent<Link>().LinkObject is ActivityItem_Ordinary)
                {
                    ((ActivityItem_Ordinary)go.GetComponent<Link>().LinkObject).SetShow((CustomizeActivityItemProgress)activityItem);
                }
                else
                {
                    ShowRowKind(go, false);
                    ActivityItem_Ordinary actItem_Ordinary = new ActivityItem_Ordinary(go, (CustomizeActivityItemProgress)activityItem);
                    (go.GetComponent<Link>() ?? go.AddComponent<Link>()).LinkObject = actItem_Ordinary;
                }
            }
            // Rows hidden earlier by a shorter list are shown again once refilled.
            go.SetActive(true);
        }

        /// <summary>
        /// A vertical row holds a progress item or a lottery exchange: only the nodes of that kind show.
        /// </summary>
        static void ShowRowKind(GameObject go, bool bLottery)
        {
            // Each child named in these two arrays must exist on the row, or FindChild returns
            // null and .gameObject throws.
            foreach (string name in new[] { "lb_Progress", "lb_ProgressNote", "spr_ProgressBar", "spr_Tick", "list_Goods", "btn_Get", "btn_Go" })
            {
                go.transform.FindChild(name).gameObject.SetActive(!bLottery);
            }
            foreach (string name in new[] { "lb_NeedCount", "spr_MoneyIcon", "spr_AwardIcon", "tex_AwardIcon", "lb_ExchangeValue", "lb_Tips", "btn_Exchange" })
            {
                go.transform.FindChild(name).gameObject.SetActive(bLottery);
            }
        }

        /// <summary>
        /// 抽奖领奖后重排序
        /// </summary>
        public void GetAwardSortList()
        {
            // Runs after a claim. Progress lists are re-sorted and laid out again, while exchange
            // types stay in item order.
            if (CustomizeActivityManage.self.curActivity.mType != CustomizeActivity.ActivityType.CA_LotteryExchange && CustomizeActivityManage.self.curActivity.mType != CustomizeActivity.ActivityType.CA_ActivityPropExchange)
            {
                SortActivityList();
                table_Vertical.repositionNow = true;
                scroll_List_Vertical.ResetPosition();
            }
        }

        /// <summary>
        /// 活动列表重排序(垂直布局)
        /// </summary>
        void SortActivityList()
        {
            // The list is reordered by GetSortValue, highest first. LINQ ordering is stable, so
            // rows with equal values keep their relative order.
            if (list_Vertical.Count > 0)
            {
                list_Vertical = list_Vertical
                           .OrderByDescending(a =>
                           {
                               return GetSortValue(a);
                           })
                           .ToList();
            }
            // The rows are renamed in their new order with the same two-digit padding as
            // InitQuotaList, so name order follows the sort.
            for (int i = 0; i < list_Vertical.Count; i++)
            {
                if (i < 9)
                {
                    list_Vertical[i].name = "VerticalItem_0" + (i + 1);
                }
                else
                {
                    list_Vertical[i].name = "VerticalItem_" + (i + 1);
                }
            }
        }

        /// <summary>
        /// 获取排序值（越大越前）
        /// </summary>
        public static int GetSortValue(GameObject go)
        {
            // Rows without a progress wrapper score 0. A progress item scores -10 times its index,
            // and -500 is added once it has been received. For example, an open index 2 gives -20,
            // while a received index 0 gives -500. Open items therefore come first by index and
            // received ones after, as long as indices stay below 50.
            int sortValue = 0;
            if (go.gameObject.GetComponent<Link>() != null && go.GetComponent<Link>().LinkObject is ActivityItem_Ordinary)
            {
                ActivityItem_Ordinary actItem_Ordinary = (ActivityItem_Ordinary)go.GetComponent<Link>().LinkObject;

                if (actItem_Ordinary != null && actItem_Ordinary.itemProgress.mState == CustomizeActivityItemBase.ActivityState.State_AlreadyReceive)
                {
                    sortValue = -500;
                }
                sortValue += -10 * actItem_Ordinary.itemProgress.mIndex;//按升序排列
            }

            return sortValue;
        }

        /// <summary>
        /// 检测许愿池活动，确定需不需要默认打开此界面
        /// </summary>
        public static bool CheckDBActivity()
        {
            // True if any activity in the show list is LotteryLuck; the loop stops at the first
            // one.
            List<CustomizeActivity> list_CustomizeActivity = CustomizeActivityManage.self.GetCanShowCustomizeActivity();
            bool flag = false;
            if (list_CustomizeActivity != null)
            {
                for (int i = 0; i < list_CustomizeActivity.Count; i++)
                {
                    flag = list_CustomizeActivity[i].mType == CustomizeActivity.ActivityType.CA_LotteryLuck;
                    if (flag)
                    {
                        break;
                    }
                }
            }

            return flag;
        }

        /// <summary>
        /// 检测红点
        /// </summary>
        public static bool CheckRedDot()
        {
            // True as soon as one activity in the show list would show a red dot.
            List<CustomizeActivity> list_CustomizeActivity = CustomizeActivityManage.self.GetCanShowCustomizeActivity();
            bool flag = false;
            if (list_CustomizeActivity != null)
            {
                for (int i = 0; i < list_CustomizeActivity.Count; i++)
                {
                    flag = CheckSingleActivityRedDot(list_CustomizeActivity[i]);
                    if (flag)
                    {
                        break;
                    }
                }
            }

            return flag;
        }

        /// <summary>
        /// 检测单个活动红点
        /// </summary>
        public static bool CheckSingleActivityRedDot(CustomizeActivity activity)
        {
            bool redFlag = false;//默认无红点显示

            // Only an activity whose window includes the server time, bounds inclusive, can show a
            // dot. Outside it the result is false.
            if (activity.mStartTime <= BY_GlobalData.GetServerTime() && activity.mEndTime >= BY_GlobalData.GetServerTime())
            {
                for (int j = 0; j < activity.list_ActivityItem.Count; j++)
                {
                    // This local variable shadows the static field of the same name; the static is
                    // not touched.
                    CustomizeActivityItemBase sendActivityItemOrdinary = activity.list_ActivityItem[j];

                    if (activity.mType == CustomizeActivity.ActivityType.CA_LotteryExchange)
                    {
                        BY_LbPlayerNode lobbyPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
                        // The count of prop 51 must be strictly greater than the item's mCond. An
                        // item whose first award id is 401 also must not be received yet.
                        if (lobbyPlayerNode.GetPropNum(51) > sendActivityItemOrdinary.mCond)
                        {
                            if (sendActivityItemOrdinary.mGainAward[0][0] == 401)
                            {
                                if (sendActivityItemOrdinary.mState != CustomizeActivityItemBase.ActivityState.State_AlreadyReceive)//道具奖励已领过一次
                                {
                                    redFlag = true;
                                }
                            }
                            else
                            {
                                redFlag = true;
                            }
                        }
                    }
                    else if (activity.mType == CustomizeActivity.ActivityType.CA_ActivityPropExchange)
                    {
                        BY_LbPlayerNode lobbyPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
                        // The owned count must be strictly greater than the amount needed. For
                        // example, needing 5, holding 5 gives no dot and holding 6 gives one.
                        if (lobbyPlayerNode.GetPropNum(((CustomizeActivityItemPropExchange)sendActivityItemOrdinary).mExchangeProp[0]) > ((CustomizeActivityItemPropExchange)sendActivityItemOrdinary).mExchangeProp[1])
                        {
                            redFlag = true;
                        }
                    }
                    else if (activity.mType == CustomizeActivity.ActivityType.CA_LotteryLuck)
                    {
                        // LotteryLuck activities never show a dot.
                        redFlag = false;
                    }
                    else if (sendActivityItemOrdinary.mState == CustomizeActivityItemBase.ActivityState.State_Finish)
                    {
                        // The flag is only set to true outside the LotteryLuck branch, so one
                        // qualifying item is enough.
                        redFlag = true;
                    }
                }
            }

            return redFlag;
        }

        /// <summary>
        /// 刷新活动红点
        /// </summary>
        public bool RefreshSingleActivityRedDot(int activityId)
        {
            // Looks for the tab linked to the given activity id, including hidden tabs, and
            // recomputes only that tab's red dot when the activity is within its time window.
            bool redFlag = false;//默认无红点显示
            for (int i = 0; i < list_Tab.Count; i++)
            {
                if (list_Tab[i].GetComponent<Link>() != null)
                {
                    // The cast assumes the tab links a CustomizeActivity, as tabs built by
                    // InitTabList do.
                    CustomizeActivity activity = (CustomizeActivity)list_Tab[i].GetComponent<Link>().LinkObject;
                    if (activity.mId == activityId && activity.mStartTime <= BY_GlobalData.GetServerTime() && activity.mEndTime >= BY_GlobalData.GetServerTime())
                    {
                        GameObject spr_RedDot = list_Tab[i].transform.FindChild("spr_RedDot").gameObject;
                        spr_RedDot.SetActive(CheckSingleActivityRedDot(activity));
                        break;
                    }
                }
            }

            return redFlag;
        }

        /// <summary>
        /// 刷新道具兑换
        /// </summary>
        public void RefreshActivityItemExchange()
        {
            // Redraws every exchange row by index so the owned counts are current. list_Exchange
            // must already hold a row for each item, as InitQuotaList provides.
            if (CustomizeActivityManage.self.curActivity.list_ActivityItem.Count > 0)
            {
                for (int i = 0; i < CustomizeActivityManage.self.curActivity.list_ActivityItem.Count; i++)
                {
                    SetQuota(list_Exchange[i], CustomizeActivityManage.self.curActivity.list_ActivityItem[i]);
                }
            }
        }

        /// <summary>
        /// 发送刷新抽奖的领取状态
        /// </summary>
        public void SendGetActivityAwardStatus()
        {
            // Asks for the award status of the lottery item last stored by an exchange click.
            CustomizeActivityNetSender.SendGetActivityAwardStatus(sendActivityItemLottery.itemExChange.mBelongActivity.mId, sendActivityItemLottery.itemExChange.mIndex);
        }
    }
}
