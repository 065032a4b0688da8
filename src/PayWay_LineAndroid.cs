using Happy_BuYu.GlobalDefine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using PokerData;
using PokerUtil;

/// <summary>
/// LINE 支付 (infull_type Line): our server gives an order number, LINE takes the payment and
/// hands back its receipt, the receipt goes to our server, which credits the coupons, and
/// UI_PayWait then polls until they show. Purchases LINE finished but our server never got are
/// picked up by QueryInventory when the lobby opens.
/// </summary>
public class PayWay_LineAndroid : PayWayBase
{
    private const string TAG = "PayWay_LineAndroid ";

    /// <summary>
    /// Starts paying for UI_PayWait.confInfo_CurBuy: first the order number.
    /// </summary>
    public static new void StartPay()
    {
        SendGetOrderNo();
    }

    private static void SendGetOrderNo()
    {
        ConfInfo_Money confInfo = UI_PayWait.confInfo_CurBuy;
        Sdk.Tools.writeLog(GameSet.resFullPath, UI_PayWait.fileName_Log, TAG + "SendGetOrderNo id=" + confInfo.id + ",productId=" + confInfo.productId, true);
        centerOrderNum = string.Empty;
        platformOrderNum = string.Empty;
        PayOrderNoReqDef req = new PayOrderNoReqDef();
        req.iPayId = confInfo.id;
        req.szProductId = confInfo.productId;
        UI_Pay.SendPayMsg((int)GameMallEnum.NetSign_GetOrderForServer, req);
    }

    public override void Send_GetOrderNo()
    {
        SendGetOrderNo();
    }

    /// <summary>
    /// 交易单号返回: LINE is asked to take the payment for the product, with our order number.
    /// </summary>
    public override void NetResultDo_GetOrderNo(byte[] pMsg)
    {
        PayOrderNoResDef res = XConvert.ToObject<PayOrderNoResDef>(pMsg);
        Sdk.Tools.writeLog(GameSet.resFullPath, UI_PayWait.fileName_Log, TAG + "NetResultDo_GetOrderNo iResult=" + res.iResult + ",orderNo=" + res.szOrderNo, true);
        if (res.iResult != 0)
        {
            UI_PayWait.Self.OnInfullQuit(TextLib.GetText("alert_698"));
            return;
        }
        centerOrderNum = Utilities.StringUtils.EraseZeroTail(res.szOrderNo);
        LineSdk.Pay(UI_PayWait.confInfo_CurBuy.productId, centerOrderNum, SdkCallBack_PayResult);
    }

    /// <summary>
    /// LINE's answer. SUCCESS carries { platform order number, receipt, our order number }; the
    /// receipt goes to our server. CANCEL and FAIL end the wait; ING means still paying.
    /// </summary>
    public override void SdkCallBack_PayResult(int result, string[] infoArr)
    {
        Sdk.Tools.writeLog(GameSet.resFullPath, UI_PayWait.fileName_Log, TAG + "SdkCallBack_PayResult result=" + result, true);
        switch (result)
        {
            case SUCCESS:
                SubmitReceipt(infoArr);
                break;
            case CANCEL:
                UI_PayWait.Self.OnInfullQuit(TextLib.GetText("alert_697"));
                break;
            case FAIL:
                UI_PayWait.Self.OnInfullQuit(TextLib.GetText("alert_698"));
                break;
        }
    }

    private static void SubmitReceipt(string[] infoArr)
    {
        if (infoArr == null || infoArr.Length < 2)
        {
            CPrint.printError(TAG + "SubmitReceipt() no receipt");
            return;
        }
        platformOrderNum = infoArr[0];
        SubmitReceiptReqDef req = new SubmitReceiptReqDef();
        req.iPayId = (UI_PayWait.confInfo_CurBuy != null) ? UI_PayWait.confInfo_CurBuy.id : 0;
        req.szPlatformOrderNo = infoArr[0];
        req.szReceipt = infoArr[1];
        req.szOrderNo = (infoArr.Length > 2) ? infoArr[2] : centerOrderNum;
        UI_Pay.SendPayMsg(CMDDef.UDP_WEIXIN_SUBMIT_ORDER_RESP, req);
    }

    /// <summary>
    /// 提交凭证返回: once the server accepts the receipt, the wait counts down while the account
    /// is polled for the credit.
    /// </summary>
    public static void NetResultDo_SubmitReceipt(byte[] pMsg)
    {
        SubmitReceiptResDef res = XConvert.ToObject<SubmitReceiptResDef>(pMsg);
        Sdk.Tools.writeLog(GameSet.resFullPath, UI_PayWait.fileName_Log, TAG + "NetResultDo_SubmitReceipt iResult=" + res.iResult, true);
        if (res.iResult != 0)
        {
            UI_PayWait.Self.OnInfullQuit(TextLib.GetText("alert_698"));
            return;
        }
        if (UI_PayWait.payFrom == UI_PayWait.PayFrom.From_FishScene)
        {
            UI_PayWait.Self.StartCountdown_ToAccount_FishScene(UI_PayWait.SUCCESS_WAIT_TIME);
        }
        else
        {
            UI_PayWait.Self.DoSomething_StartCountdownToAccount();
            UI_PayWait.Self.StartCountdown_ToAccount(UI_PayWait.SUCCESS_WAIT_TIME);
        }
    }

    /// <summary>
    /// 查询充值是否到账.
    /// </summary>
    public override void Send_CheckToAccount(int totalPayRMB, CallFrom_CheckToAccount callFrom = CallFrom_CheckToAccount.From_Common)
    {
        CheckInfullReqDef req = new CheckInfullReqDef();
        req.iTotalInfullNum = totalPayRMB;
        req.iCallFrom = (int)callFrom;
        UI_Pay.SendPayMsg(CMDDef.UDP_CHECK_TO_ACCOUNT_RESULT, req);
    }

    /// <summary>
    /// Asks LINE for purchases it finished whose receipt our server has not had; each one is
    /// submitted.
    /// </summary>
    public static void QueryInventory()
    {
        LineSdk.QueryInventory(OnQueryInventory);
    }

    private static void OnQueryInventory(int result, string[] infoArr)
    {
        if (result == SUCCESS)
        {
            SubmitReceipt(infoArr);
        }
    }
}
