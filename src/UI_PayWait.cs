/*
 * Runs the recharge waiting panel and the steps around a purchase. StartPay picks the origin
 * (lobby or fish scene) from the game state. OnInfullAlert applies its gates and then OnInfull
 * starts the payment and opens panel "301". A countdown then ticks every second while a balance
 * query repeats every two seconds. The server reply in NetResultDo_CheckToAccount detects arrival
 * and calls OnInfullSuccess, which closes the panel through OnInfullQuit and shows the tips. The
 * static payFrom and confInfo_CurBuy, plus the countdown field, carry state between these calls,
 * and PayWayBase chooses the concrete payment channel by recharge type.
 */
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Game;
using Happy_BuYu.UITool;
using PokerCommon;
using PokerCommon.Util;
using PokerData;
using PokerUtil;
using Happy_BuYu.Lobby;
using System;
using Happy_BuYu.CustomActivity;
using Object = UnityEngine.Object;
using Sdk;

/// <summary>
/// 充值等待界面
/// </summary>
public class UI_PayWait : BY_BasePanel
{
    public const string TAG = "UI_PayWait ";

    private const string pfbName = "UI_PayWait";//预制字符串

    /// <summary>
    /// Apart from its role as a wait length, OnInfullSuccess also adds this value to the month-card
    /// remaining days when item id 50 is bought.
    /// </summary>
    public const int SUCCESS_WAIT_TIME = 30;//充值等待时间
    //随着时间推移,可能会因为支付系统的输入及速度因素,语SUCCESS_WAINT_TIME时间相对长一点,建议改此值(SUCCESS_WAIT_TIME>=FAIL_WAIT_TIME)
    public const int FAIL_WAIT_TIME = 5; //金额不足等待时间

    /// <summary>
    /// Every Sdk.Tools.writeLog call in this class appends to this file under GameSet.resFullPath.
    /// </summary>
    public const string fileName_Log = "log_pay.txt";
    /// <summary>
    /// 静态自身
    /// </summary>
	private static UI_PayWait self;

	public UISprite collision;
	/// <summary>
	/// Shows the status text; InvokeCountdown re-renders it each tick so its width is current when
	/// count_lab is placed.
	/// </summary>
	public UILabel wait_lab;
	/// <summary>
	/// Shows the remaining seconds and is placed to the right of wait_lab; OnInfull and OnExchange
	/// blank it.
	/// </summary>
	public UILabel count_lab; 

    /// <summary>
    /// 支付是从哪里开始使用
    /// </summary>
    public static PayFrom payFrom = PayFrom.From_Lobby;
    /// <summary>
    /// 当前要充值的充值信息
    /// </summary>
    public static ConfInfo_Money confInfo_CurBuy;
    /// <summary>
    /// 倒计时经过的时间
    /// </summary>
    int countdown;

    /// <summary>
    /// 充值前总充值金额
    /// </summary>
    int m_iBeforeTotalInfull = 0;
    /// <summary>
    /// 充值后总充值金额
    /// </summary>
    int m_iAfterTotalInfull = 0;

    /// <summary>
    /// These are kept static because ShowMoneyChargeDirct and ShowRedGemChargeDirct may run later
    /// as callbacks of panel "129" and must still reach the caller's callback.
    /// </summary>
    static MessageCallBack m_MoneyLeaveCallFunc = null;
    static MessageCallBack m_RedGemLeaveCallFunc = null;

    /// <summary>
    /// When true, OnInfullAlert shows alert_072 and starts nothing.
    /// </summary>
    public static bool isForbidPay = false;

    /// <summary>
    /// 获取静态UI
    /// </summary>
	public static UI_PayWait Self
	{
		// The first access opens panel "301" and hides it straight away, so callers get an
		// instance without the panel showing. HideUI also cancels any pending invokes.
		get
		{
			if (self == null)
			{
				self = (UI_PayWait)UIManager.OpenUI("301", null, 0f, 0f);
				self.HideUI();
			}
			return self;
		}
	}
    /// <summary>
    /// 界面加载完成后，所有场景都做的基本初始化头函数
    /// </summary>
    public override void Awake()
    {
        // Storing the instance here lets Self return it without opening the panel again.
        self = this;
        //执行基类的Awake()
        base.Awake();
    }
    /// <summary>
    /// 按钮点击响应
    /// </summary>
    /// <param name="go"></param>
    protected override void OnClick(GameObject go)
    {
        // Clicks are only logged; no button drives any payment step.
        CPrint.printString("UI_PayWait OnClick() go=" + go.name);
    }
    /// <summary>
    /// 隐藏UI
    /// </summary>
    public override void HideUI()
    {
        // Stopping the invokes keeps the countdown and query loops from running while the panel is
        // hidden.
        CancelInvoke();
        base.HideUI();
    }
    /// <summary>
    /// 销毁UI
    /// </summary>
    public override void DestroyUI()
    {
        base.DestroyUI();
        // Clearing the cache makes the next Self access open a fresh panel.
        self = null;
    }

    /// <summary>
    /// 显示UI
    /// </summary>
    /// <param name="objEx"></param>
    public override void ShowUI(object objEx)
    {
        base.ShowUI(objEx);
    }

    /// <summary>
    /// 开始充值
    /// </summary>
    /// <param name="confInfo"></param>
    public static void StartPay(ConfInfo_Money confInfo)
    {
        // The lobby is the default; only the in-game state switches the origin to the fish scene.
        PayFrom startPayFrom = PayFrom.From_Lobby;
        if (BY_GlobalData.GetGameState() == BY_GlobalData.State_Game.State_Game)
        {
            startPayFrom = PayFrom.From_FishScene;
        }
        // Self makes sure the panel exists before the instance method runs.
        Self.OnInfullAlert(confInfo,startPayFrom);
    }

    //--------------------------充值界面流程显示函数-------------------------------
    /// <summary>
    /// 充值 提示至玩家界面
    /// </summary>
    void OnInfullAlert(ConfInfo_Money confInfo,PayFrom _payFrom)
    {
        // The gates are checked in order: forbidden, today's recharge limit, guest alert. Any one
        // of them stops the purchase before confInfo_CurBuy or payFrom change.
        if (isForbidPay)
        {
            BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_072"), string.Empty, null, false, null, 10, null, false);
            return;
        }
        if (BY_GlobalData.IsOver_TodayUse(BY_GlobalData.CommonSystem_Type.Recharge))
        {
            return;
        }
        if (UI_Pay.IsGuestAlert()) return;
        // These are stored before any confirmation so that OnInfull, the countdown alert and
        // OnInfullSuccess all see the chosen item and origin.
        confInfo_CurBuy = confInfo;
        payFrom = _payFrom;
        bool isTencentNeedPrompt = false;
        // isInFullAlert starts true and is cleared on the first call that gets past the gates,
        // whatever the type. The TENCENT prompt can therefore appear at most once while the static
        // lives.
        if (isInFullAlert)
        {
            if (BY_CenterServerManage.m_infullType == BY_CenterServerManage.INFULL_TYPE.TENCENT)
            {
                isTencentNeedPrompt = true;
            }
            isInFullAlert = false;
        }
        if (isTencentNeedPrompt)
        {
            // OnInfull is handed to the alert as its callback, so the payment continues from there
            // rather than directly.
            BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_073"), TextLib.GetText("alert_001"), OnInfull, false, null, 0, null, false);
        }
        else
        {
            OnInfull();
        }
    }
    /// <summary>
    /// 开始充值并显示等待界面
    /// </summary>
    void OnInfull()
    {
        // In the fish scene, firing is paused and an account settlement is forced before payment
        // begins; OnInfullQuit later resumes firing.
        if (payFrom == PayFrom.From_FishScene)
        {
            FroceAccount();
        }
        Sdk.Tools.writeLog(GameSet.resFullPath, fileName_Log, "UI_PayWait 执行到OnInfull方法--------------------新支付",true);
        // This only starts the payment and shows the panel with an empty count. The countdown and
        // polling begin when StartCountdown_ToAccount or StartCountdown_ToAccount_FishScene is
        // called.
        PayWayBase.StartPay();
        wait_lab.text = TextLib.GetText("alert_143");
        UIManager.OpenUI("301", null, 0f, 0f);
        count_lab.text = string.Empty;
    }
    /// <summary>
    /// 点卷兑换Wait
    /// </summary>
    public void OnExchange(int _countdown)
    {
        Sdk.Tools.writeLog(GameSet.resFullPath, fileName_Log, "UI_PayWait 执行到OnExchange方法--------------------点券兑换", true);
        // The +1 offsets the first tick at 0.1 s, which decrements immediately. For example, 5
        // becomes 6, and zero is reached on the sixth tick at about 5.1 s.
        this.countdown = _countdown + 1;
        CancelInvoke();
        // Unlike the payment wait, this loop only counts down and then closes the panel; it sends
        // no queries and does not update the labels.
        InvokeRepeating("InvokeExchangeCountdown", 0.1f, 1f);
        wait_lab.text = TextLib.GetText("alert_143");
        UIManager.OpenUI("301", null, 0f, 0f);
        count_lab.text = string.Empty;
    }

    /// <summary>
    /// Stops the exchange countdown and hides panel "301".
    /// </summary>
    public void OnExchangeQuit()
    {
        Sdk.Tools.writeLog(GameSet.resFullPath, fileName_Log, "UI_PayWait 执行到OnExchangeQuit方法--------------------点券兑换", true);
        CancelInvoke();
        UIManager.HideUI("301");
    }

    void InvokeExchangeCountdown()
    {
        countdown--;
        if (countdown <= 0)
        {
            Sdk.Tools.writeLog(GameSet.resFullPath, fileName_Log, "UI_PayWait 执行到OnExchangeQuit方法--------------------点券兑换countdown:"+countdown, true);
            OnExchangeQuit();
        }
    }

    public static void FroceAccount()
    {
        // Assumes the player node is a game-scene node; the cast result is not checked.
        BY_GamePlayerNode gamePlayerNode = GDUtil.myPlay as BY_GamePlayerNode;

        // Firing is paused before the shots are cleared, so no new shots appear between the two
        // messages.
        InsideMsgUtil.SendInsideMsg("setPauseFire", true, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);
        //清理自身正在发射的子弹，否则背景用旧的纹理显示，非替换后的纹理
        InsideMsgUtil.SendInsideMsg("clearSelfShot", null, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);

        gamePlayerNode.FroceAccountReq();
    }

    /// <summary>
    /// 充值等待，倒计时函数
    /// </summary>
    void InvokeCountdown()
    {
        // Shared by the lobby and fish-scene waits. When it reaches zero, the panel closes and
        // alert_074 shows for money purchases, or alert_075 for anything else. The labels are
        // still written on that final tick.
        countdown--;
        if (countdown <= 0)
        {
            Sdk.Tools.writeLog(GameSet.resFullPath, fileName_Log, "UI_PayWait 执行到InvokeCountdown方法------1", true);
            OnInfullQuit();
            Sdk.Tools.writeLog(GameSet.resFullPath, fileName_Log, "UI_PayWait 执行到InvokeCountdown方法------2", true);
            // 充值时间结束，请重新登录游戏查看充值结果，你的充值随时会到账，请关注游戏信息
            Sdk.Tools.writeLog(GameSet.resFullPath, fileName_Log, "UI_PayWait 执行到InvokeCountdown方法------3", true);
            string showStr = TextLib.GetText("alert_074");
            // This reads confInfo_CurBuy without a null check; in every path shown it was set
            // earlier by OnInfullAlert or StartCountdown_ToAccount_FishScene.
            if (confInfo_CurBuy.typeBuy != ConfInfo_Money.TYPE.MONEY)
            {
                showStr = TextLib.GetText("alert_075");
            }
            BY_AlertPanel.m_instance.Display(showStr, null, null, false, null, 10, null, false);
            Sdk.Tools.writeLog(GameSet.resFullPath, fileName_Log, "UI_PayWait 执行到InvokeCountdown方法------4", true);
        }

        //显示充值中 与倒计时数
        wait_lab.text = TextLib.GetText("alert_143");
        wait_lab.MakePixelPerfect();
        count_lab.text = countdown.ToString();
        // MakePixelPerfect runs first so that width matches the new text. If wait_lab is 200 wide,
        // count_lab sits at x = 100 + 20 = 120.
        count_lab.transform.localPosition = new Vector3(wait_lab.width / 2 + 20, 0, 0);
    }
    /// <summary>
    /// 开始倒计时前做的事情
    /// </summary>
    public void DoSomething_StartCountdownToAccount()
    {
        // Only a lobby purchase sets m_bCanCloseWindow on the lobby player node; the fish scene
        // changes nothing here.
        if (payFrom == PayFrom.From_Lobby)
        {
            BY_LbPlayerNode lbPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
            lbPlayerNode.m_bCanCloseWindow = true;//退出窗口
        }
    }
    /// <summary>
    /// 开始倒计时
    /// </summary>
    /// <param name="_countdown"></param>
    public void StartCountdown_ToAccount(int _countdown)
    {
        // Same +1 offset as in OnExchange. For 30, the countdown becomes 31, so the first tick
        // shows 30 and the wait ends at about 30.1 s.
        countdown = _countdown + 1;

        // Cancelling first keeps a repeated start from doubling the countdown or query loops.
        CancelInvoke();
        InvokeRepeating("InvokeCountdown", 0.1f, 1f);
        // The first query goes out after 2 s and then every 2 s until CancelInvoke.
        InvokeRepeating("InvokeSend_CheckToAccount", 2f, 2f);
    }

    /// <summary>
    /// 充值时，发送查询请求
    /// </summary>
    void InvokeSend_CheckToAccount()
    {
        // The lobby sends m_iTotalInfullNum and the fish scene sends m_iInfullCount as the total
        // to check against.
        if (payFrom == PayFrom.From_Lobby)
        {
            BY_LbPlayerNode lbPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
            Send_CheckToAccount(lbPlayerNode.m_iTotalInfullNum, PayWayBase.CallFrom_CheckToAccount.From_Common);
        }
        else if (payFrom == PayFrom.From_FishScene)
        {
            BY_GamePlayerNode gamePlayerNode = GDUtil.myPlay as BY_GamePlayerNode;
            Send_CheckToAccount(gamePlayerNode.m_iInfullCount, PayWayBase.CallFrom_CheckToAccount.From_Common);
        }
    }
    /// <summary>
    /// 发送查询用户是否充值成功
    /// </summary>
    /// <param name="totalPayRMB">以人民币分为单位的充值总额</param>
    /// <param name="callFrom"></param>
    public void Send_CheckToAccount(int totalPayRMB, PayWayBase.CallFrom_CheckToAccount callFrom = PayWayBase.CallFrom_CheckToAccount.From_Common)
    {
        // Records the sent total as the pre-recharge baseline, then hands the request to the
        // channel from PayWayBase.Self.
        Sdk.Tools.writeLog(GameSet.resFullPath, fileName_Log, "UI_PayWait 执行到Send_CheckToAccount方法,totalPayRMB=" + totalPayRMB + ",callFrom=" + callFrom, true);
        UnityEngine.Debug.Log("UI_PayWait Send_CheckToAccount() 发送-查询我们游戏的金币或钻石等是否到账，totalPayRMB（单位：分）=" + totalPayRMB);
        m_iBeforeTotalInfull = totalPayRMB;
        PayWayBase.Self.Send_CheckToAccount(totalPayRMB, callFrom);
    }

    /// <summary>
    /// 查询充值结果后收到返回，处理数据
    /// </summary>
    /// <param name="pMsg"></param>
    public void NetResultDo_CheckToAccount(byte[] pMsg)
    {
        Sdk.Tools.writeLog(GameSet.resFullPath, fileName_Log, "UI_PayWait 执行到NetResultDo_CheckToAccount方法------1,payFrom="+payFrom, true);
        UnityEngine.Debug.Log("UI_PayWait NetResultDo_CheckToAccount() 查询充值结果返回，数据更新及刷新界面");
        int iStartOffset = 0;
        // The reply begins with a CheckInfullResDef header; in the lobby path, GunInfoDef records
        // follow it back to back.
        CheckInfullResDef msg = XConvert.ToObject<CheckInfullResDef>(pMsg, ref iStartOffset);
        // A nonzero result is only logged as a warning; the countdown keeps running and later
        // queries may still succeed.
        if (msg.iResult != 0)
        {
            CPrint.printWarning("UI_PayWait NetResultDo_CheckToAccount() msg.iResult=" + msg.iResult);
            return;
        }

        Sdk.Tools.writeLog(GameSet.resFullPath, fileName_Log, "UI_PayWait 执行到NetResultDo_CheckToAccount方法------2", true);
        if (BY_CenterServerManage.m_infullType == BY_CenterServerManage.INFULL_TYPE.Line)
        {

        }


        // In the fish scene, any successful reply restarts a FAIL_WAIT_TIME countdown with
        // fish-scene polling and keeps the current purchase. The balance comparison below is
        // lobby-only.
        if (payFrom == PayFrom.From_FishScene)
        {
            StartCountdown_ToAccount_FishScene(FAIL_WAIT_TIME, null);

            return;
        }

        int conInfullResDefSize = PokerUtil.XConvert.GetObjectSize<CheckInfullResDef>();
        int gunInfoDefSize = PokerUtil.XConvert.GetObjectSize<GunInfoDef>();

        // The gun records start right after the header. If the header were 40 bytes and each
        // record 12, they would begin at 40, 52, 64 and so on.
        int offset = conInfullResDefSize;

        BY_LbPlayerNode lbPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;

        string checkInfo1 = "msg.iTotalInfullNum=" + msg.iTotalInfullNum + ",pLBPlayerNode.m_iTotalInfullNum=" + lbPlayerNode.m_iTotalInfullNum;
        string checkInfo2 = "msg.iMoneyNum=" + msg.iMoneyNum + ",pLBPlayerNode.m_iMoney=" + lbPlayerNode.m_iMoney;
        string checkInfo3 = "msg.iRedGemNum=" + msg.iRedGemNum + ",pLBPlayerNode.m_iIntegral=" + lbPlayerNode.m_iIntegral;
        string checkInfo4 = "msg.coupon=" + msg.coupon + ",pLBPlayerNode.coupon=" + lbPlayerNode.coupon;
        UnityEngine.Debug.Log("UI_PayWait NetResultDo_CheckToAccount()1 " + checkInfo1);
        UnityEngine.Debug.Log("UI_PayWait NetResultDo_CheckToAccount()2 " + checkInfo2);
        UnityEngine.Debug.Log("UI_PayWait NetResultDo_CheckToAccount()3 " + checkInfo3);
        UnityEngine.Debug.Log("UI_PayWait NetResultDo_CheckToAccount()4 " + checkInfo4);

        string logStr = checkInfo1 + "|" + checkInfo2 + "|" + checkInfo3 + "|" + checkInfo4;
        Sdk.Tools.writeLog(GameSet.resFullPath, fileName_Log, "UI_PayWait 执行到NetResultDo_CheckToAccount方法------3,logStr="+logStr, true);
         // Arrival is detected only by the coupon value growing past the local one. Gold or
         // diamond changes alone leave every value as it is.
         if (msg.coupon <= lbPlayerNode.coupon)
        {
            return;
        }
        // The new total is written to the node and the global first, because OnInfullSuccess reads
        // the global as the after-recharge total.
        lbPlayerNode.m_iTotalInfullNum = msg.iTotalInfullNum;
        BY_GlobalData.g_iTotalInfullNum = lbPlayerNode.m_iTotalInfullNum;
        // The deltas are taken against local values before SetMoneyOrPropEtc overwrites them. With
        // local money 1000 and a reply of 6000, 5000 is added, then 6000 is set.
        OnInfullSuccess(msg.iMoneyNum - lbPlayerNode.m_iMoney, msg.iRedGemNum - lbPlayerNode.m_iIntegral, msg.coupon - lbPlayerNode.coupon);

        UI_Lb_Top.self.AddMoneyEtc(0, msg.iMoneyNum - lbPlayerNode.m_iMoney);
        lbPlayerNode.SetMoneyOrPropEtc(0, msg.iMoneyNum);
        UI_Lb_Top.self.AddMoneyEtc(1, msg.iRedGemNum - lbPlayerNode.m_iIntegral);
        lbPlayerNode.SetMoneyOrPropEtc(1, msg.iRedGemNum);
        UI_Lb_Top.self.AddMoneyEtc(2, msg.coupon - lbPlayerNode.coupon);
        lbPlayerNode.SetMoneyOrPropEtc(2, msg.coupon);
        //更新装备信息及炮台信息
        if (msg.iEquipmentNum > 0)
        {
            //先清空原来的装备信息
            lbPlayerNode.ClearEquipmentInfo();
            //加载新的装备信息
            for (int i = 0; i < msg.iEquipmentNum; ++i)
            {
                // The read offset is reset from offset on each pass, and offset grows by one
                // record size per loop.
                iStartOffset = offset;
                EquipmentInfoDef equipInfo = new EquipmentInfoDef();
                GunInfoDef gunInfo = XConvert.ToObject<GunInfoDef>(pMsg, ref iStartOffset);
                // Fields that GunInfoDef lacks get fixed values: no end time, level 0 and a count
                // of 1.
                equipInfo.iEndTimeStamp = 0;
                equipInfo.iIsEquiped = gunInfo.iIsEquiped;
                equipInfo.iLevel = 0;
                equipInfo.iPropID = gunInfo.iPropID;
                equipInfo.iPropNum = 1;
                equipInfo.iUUID = gunInfo.iUUID;

                lbPlayerNode.AddEquipmentInfo(equipInfo);
                // If several records are marked equipped, the last one becomes the current UUID.
                if (equipInfo.iIsEquiped == 1)
                {
                    lbPlayerNode.m_iCurrentEquipUUID = equipInfo.iUUID;
                }
                offset += gunInfoDefSize;
            }
            foreach (var node in lbPlayerNode.m_dicEquipment)
            {
                // The VIP gun is looked up from the total just updated. A matching gun that is not
                // equipped gets an equip request and is loaded locally.
                if (node.Value.iPropID == BY_VipProfiles.GetVipGunID(BY_VipProfiles.GetVipLevel(lbPlayerNode.m_iTotalInfullNum)))
                {
                    if (!lbPlayerNode.IsEquiped(node.Key))
                    {
                        BY_LbHttpMsgReq.SendEquipGunReq((int)node.Key);
                        lbPlayerNode.LoadEquipment(node.Key);
                    }
                }
            }
        }

        UI_Lb_Top.self.RefreshFirstPayBtn();
    }
    /// <summary>
    /// 充值成功
    /// </summary>
    public void OnInfullSuccess(int addGold, int addDiamond, int addCoupon)
    {
        Sdk.Tools.writeLog(GameSet.resFullPath, fileName_Log, "UI_PayWait 执行到OnInfullSuccess方法", true);
        CPrint.printString("UI_PayWait OnInfullSuccess()");
        // The panel closes first, which also stops the countdown and query loops.
        OnInfullQuit();

        if (confInfo_CurBuy.typeBuy == ConfInfo_Money.TYPE.MONEY)
        {
            // Only money purchases raise the global recharge count.
            BY_GlobalData.g_iInfullCount++;
        }
        // Item id 50 adds SUCCESS_WAIT_TIME days to the lobby node in the lobby state, or to the
        // global field in the game state.
        if (confInfo_CurBuy.id == 50)
        {
            if (BY_GlobalData.GetGameState() == BY_GlobalData.State_Game.State_Lobby)
            {
                var lbPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
                lbPlayerNode.m_iMonthCardRemainDays += UI_PayWait.SUCCESS_WAIT_TIME;

            }
            else if (BY_GlobalData.GetGameState() == BY_GlobalData.State_Game.State_Game)
            {
                BY_GlobalData.g_iMonthCardRemainDays += UI_PayWait.SUCCESS_WAIT_TIME;
            }
        }
        // A visible pay panel is reopened with its current Num so it reflects the new state.
        if (UI_Pay.self != null && UI_Pay.self.gameObject.activeSelf)
        {
            UI_Pay.OpenUI(UI_Pay.self.Num, null);
        }
        string tips = UI_PayWait.GetPaySuccessTips(addGold, addDiamond, addCoupon, confInfo_CurBuy);
        m_iAfterTotalInfull = BY_GlobalData.g_iTotalInfullNum;
        // Today's recharge usage grows by after minus before. For example, a baseline of 600 and a
        // new total of 1600 add 1000.
        BY_GlobalData.AddValue_TodayUse(BY_GlobalData.CommonSystem_Type.Recharge, m_iAfterTotalInfull - m_iBeforeTotalInfull);
        // Rebate activity progress advances by the coupons added, and only when some were added.
        if (CustomizeActivityManage.self != null && addCoupon>0)
        {
            CustomizeActivityManage.self.UpdateActivityProgress(CustomizeActivity.ActivityType.CA_RechargeRebate, addCoupon);
        }
        int oldVipLevel = BY_VipProfiles.GetVipLevel(m_iBeforeTotalInfull);
        int newVipLevel = BY_VipProfiles.GetVipLevel(m_iAfterTotalInfull);
        // VIP level-up handling happens only for money purchases. Every callback slot given to the
        // alert is OnVipLevUp, so the VIP panel opens when the tips alert completes.
        if(newVipLevel > oldVipLevel && confInfo_CurBuy.typeBuy==ConfInfo_Money.TYPE.MONEY)
        {
            Task.AddTaskTimes(16, newVipLevel, null);
            BY_AlertPanel.m_instance.Display(tips, null, OnVipLevUp, false, OnVipLevUp, 0, OnVipLevUp, false);
            return;
        }
        BY_AlertPanel.m_instance.Display(tips, null, null, false, null, 0, null, false);
    }
    /// <summary>
    /// vip等级升级
    /// </summary>
    void OnVipLevUp()
    {
        UnityEngine.Debug.Log("UI_PayWait OnVipLevUp() m_iBeforeTotalInfull:" + m_iBeforeTotalInfull);
        UnityEngine.Debug.Log("UI_PayWait OnVipLevUp() m_iAfterTotalInfull:" + m_iAfterTotalInfull);
        // UI_Vip reads both totals from its statics, so they are set before panel "132" opens.
        UI_Vip.m_iBeforeTotalInfull = m_iBeforeTotalInfull;
        UI_Vip.m_iAfterTotalInfull = m_iAfterTotalInfull;
        UIManager.OpenUI("132", UI_Vip.openByVipLevUp, 0f, 0f);

    }
    /// <summary>
    /// 获取充值成功后提示信息
    /// </summary>
    /// <param name="confInfo"></param>
    /// <param name="addGold"></param>
    /// <param name="addDiamond"></param>
    public static string GetPaySuccessTips(int addGold, int addDiamond, int addCoupon, ConfInfo_Money confInfo)
    {
        //充值成功 
        string strShow = TextLib.GetText("alert_144");
        // The base text starts as alert_144, becomes alert_145 for money, and becomes alert_146
        // for item id 50, which wins over money.
        if (confInfo.typeBuy == ConfInfo_Money.TYPE.MONEY)
        {
            //金币到账
            strShow = TextLib.GetText("alert_145");
        }

        if (confInfo.id == 50)
        {
            //月卡充值成功
            strShow = TextLib.GetText("alert_146");
        }
        // Amounts are appended in the order coupon, diamond, gold, each with an NGUI colour tag
        // and only when positive. A money purchase adding 5000 gold gives alert_145 +
        // "[ffff00]5000" + alert_149.
        if (addCoupon > 0)
        {
            strShow += ("[ffff00]");
            strShow += addCoupon;
            strShow += (TextLib.GetText("alert_147"));
        }
        if (addDiamond > 0)
        {
            strShow += ("[ffff00]");
            strShow += addDiamond;
            strShow += (TextLib.GetText("alert_148"));
        }
        if (addGold > 0)
        {
            strShow += ("[ffff00]");
            strShow += addGold;
            strShow += (TextLib.GetText("alert_149"));
        }
        // The month-card suffix always comes last.
        if (confInfo.id == 50)
        {
            strShow += (TextLib.GetText("alert_150"));
        }
        return strShow;
    }
    /// <summary>
    /// 退出充值界面
    /// </summary>
    public void OnInfullQuit(string alertStr = "")
    {
        Sdk.Tools.writeLog(GameSet.resFullPath, fileName_Log, "UI_PayWait 执行到OnInfullQuit方法------1 alertStr="+alertStr, true);
        // Cancelling here stops both the countdown and query loops, whichever start method set
        // them.
        CancelInvoke();//退出的时候关闭倒计时的Invoke函数
        Sdk.Tools.writeLog(GameSet.resFullPath, fileName_Log, "UI_PayWait 执行到OnInfullQuit方法------2", true);
        // The GameObject is deactivated directly and the panel is also hidden through UIManager.
        gameObject.SetActive(false);
        Sdk.Tools.writeLog(GameSet.resFullPath, fileName_Log, "UI_PayWait 执行到OnInfullQuit方法------3", true);
        UIManager.HideUI("301");
        Sdk.Tools.writeLog(GameSet.resFullPath, fileName_Log, "UI_PayWait 执行到OnInfullQuit方法------4", true);
        // In the fish scene or the game state, the game node is told the recharge was cancelled
        // and firing resumes, undoing the pause from FroceAccount.
        if (payFrom == PayFrom.From_FishScene || BY_GlobalData.GetGameState() == BY_GlobalData.State_Game.State_Game)
        {
            (GDUtil.myPlay as BY_GamePlayerNode).InfullCancelNotice();
            InsideMsgUtil.SendInsideMsg("setPauseFire", false, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);
        }
        // An alert shows only when a non-empty message is passed; the default empty string shows
        // none.
        if (!string.IsNullOrEmpty(alertStr))
        {
            BY_AlertPanel.m_instance.Display(alertStr, string.Empty, null, false, null, 6, null, false);
        }
    }
    #region 渔场界面的充值处理
    /// <summary>
    /// 捕鱼充值等待，倒计时函数
    /// </summary>
    public void StartCountdown_ToAccount_FishScene(int _countdown, ConfInfo_Money confInfo = null)
    {
        // Passing null keeps the current purchase, as NetResultDo_CheckToAccount does.
        if (confInfo != null) confInfo_CurBuy = confInfo;
        countdown = _countdown + 1;

        CancelInvoke();
        // Uses the same countdown tick as the lobby wait, but polls through a different sender.
        InvokeRepeating("InvokeCountdown", 0.1f, 1f);
        //计时查询
        InvokeRepeating("InvokeSend_CheckToAccount_FishScene", 2f, 2f);
    }

    /// <summary>
    /// 充值时，发送查询请求
    /// </summary>
    void InvokeSend_CheckToAccount_FishScene()
    {
        UnityEngine.Debug.Log("UI_PayWait InvokeSend_CheckToAccount_FishScene() 发送-查询我们游戏的金币或钻石等是否到账");
        // Sends an account-info request over the game connection keyed by m_strKey instead of
        // going through PayWayBase.
        AskAccountInfoReq msg = new AskAccountInfoReq();
        DispatcherUtil.SendMsg(PokerData.MessageType.MSG_C2G_ASK_ACCOUNT_INFO_REQ, msg, (GDUtil.globalParams as BY_GameGlobalParam).m_strKey);
    }
    #endregion

    /// <summary>
    /// vip充值
    /// </summary>
    public static void VipInfull()
    {
        // Opens pay panel "101" with no leave callback.
        UI_Pay.OpenUI("101", null);
    }
    /// <summary>
    /// 显示金币充值界面
    /// </summary>
    public static void ShowMoneyCharge(MessageCallBack leaveCallFunc = null)
    {
        // The callback is stored first because, when the first-pay panel "129" is shown,
        // ShowMoneyChargeDirct runs later as its callback.
        m_MoneyLeaveCallFunc = leaveCallFunc;
        if (BY_GlobalData.IsShowFirstPay())
        {
            UIManager.OpenUI("129", new MessageCallBack(ShowMoneyChargeDirct), 0f, 0f);
        }
        else
        {
            ShowMoneyChargeDirct();
        }
    }

    public static void ShowMoneyChargeDirct()
    {
        // Opens pay panel "101" with the callback stored by ShowMoneyCharge.
        UI_Pay.OpenUI("101",m_MoneyLeaveCallFunc);
    }

    /// <summary>
    /// 显示钻石充值
    /// </summary>
    public static void ShowRedGemCharge(MessageCallBack leaveCallFunc = null)
    {
        // Same flow as ShowMoneyCharge, but it leads to pay panel "102".
        m_RedGemLeaveCallFunc = leaveCallFunc;
        if (BY_GlobalData.IsShowFirstPay())
        {
            UIManager.OpenUI("129", new MessageCallBack(ShowRedGemChargeDirct), 0f, 0f);
        }
        else
        {
            ShowRedGemChargeDirct();
        }
    }

    public static void ShowRedGemChargeDirct()
    {
        BY_GamePlayerNode gamePlayerNode = GDUtil.myPlay as BY_GamePlayerNode;
        UI_Pay.OpenUI("102",m_RedGemLeaveCallFunc);
    }

    /// <summary>
    /// 使用新的炮台
    /// </summary>
    public static void UseNewGun()
    {
        // Requests a change to the VIP gun for the game node's current VIP level; this assumes the
        // game scene.
        BY_GamePlayerNode gamePlayerNode = GDUtil.myPlay as BY_GamePlayerNode;
        gamePlayerNode.ChangeGunReq(BY_VipProfiles.GetVipGunID(gamePlayerNode.m_iVipLev));

    }
    
    /// <summary>
    /// Decides which player node type the query, success and quit paths cast to.
    /// </summary>
    public enum PayFrom
    {
        /// <summary>
        /// 充值是从登录界面调用
        /// </summary>
        From_Lobby = 0,
        /// <summary>
        /// 充值是从渔场界面调用
        /// </summary>
        From_FishScene = 1
    }

    /// <summary>
    /// Cleared on the first purchase that passes OnInfullAlert's gates, so the TENCENT prompt is
    /// offered at most once.
    /// </summary>
    private static bool isInFullAlert = true;
}

/// <summary>
/// 充值页面到游戏服务器获取交易单号
/// </summary>
public abstract class PayWayBase
{
    private const string TAG = "PayWayBase ";

    public const int SUCCESS = 0;
    public const int FAIL = 1;
    public const int CANCEL = 2;
    public const int ING = 3;

    /// <summary>
    /// 静态自身
    /// </summary>
    private static PayWayBase self;

    /// <summary>
    /// 中心服平台分配的交易单号
    /// </summary>
    public static string centerOrderNum;

    /// <summary>
    /// 三方平台分配的交易单号
    /// </summary>
    public static string platformOrderNum;

    /// <summary>
    /// 获取静态UI
    /// </summary>
    public static PayWayBase Self
    {
        get
        {
            if (self == null)
            {
                if (BY_CenterServerManage.m_infullType == BY_CenterServerManage.INFULL_TYPE.TENCENT)
                {
                }
                else if (BY_CenterServerManage.m_infullType == BY_CenterServerManage.INFULL_TYPE.Line)
                {
                     // Only the Line type assigns an instance here, and it is then cached in self.
                     // For any other type, the getter returns whatever self already holds.
                     self = new PayWay_LineAndroid();
                }
            }
            return self;
        }
    }

    /// <summary>
    /// The Line channel starts through PayWay_LineAndroid's static StartPay; every other type asks
    /// the instance for an order number.
    /// </summary>
    public static void StartPay()
    {
        if (BY_CenterServerManage.m_infullType == BY_CenterServerManage.INFULL_TYPE.Line)
        {
            PayWay_LineAndroid.StartPay();
        }
        else
        {
            Self.Send_GetOrderNo();
        }

        
    }

    /// <summary>
    /// Each concrete channel implements the order-number request, its reply handler, the SDK result
    /// callback and the arrival check.
    /// </summary>
    public abstract void Send_GetOrderNo();

    public abstract void NetResultDo_GetOrderNo(byte[] pMsg);

    public abstract void SdkCallBack_PayResult(int result, string[] infoArr);

    public abstract void Send_CheckToAccount(int totalPayRMB, CallFrom_CheckToAccount callFrom = CallFrom_CheckToAccount.From_Common);

    /// <summary>
    /// Tells the check request whether it comes from a normal purchase or the login-time check
    /// loop.
    /// </summary>
    public enum CallFrom_CheckToAccount
    {
        /// <summary>
        /// 正常调用
        /// </summary>
        From_Common = 0,
        /// <summary>
        /// 登录时的循环检查
        /// </summary>
        From_LoginCheck = 1
    }
}
