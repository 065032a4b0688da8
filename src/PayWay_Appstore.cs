using Happy_BuYu.GlobalDefine;
using PokerData;
using PokerUtil;

/// <summary>
/// App Store 支付: the native purchase answers through SdkHelper as
/// "state|productId|transactionId|receipt"; a bought (or restored) purchase's receipt goes to our
/// server, which credits it, and UI_PayWait then polls until it shows.
/// </summary>
public class PayWay_Appstore
{
    private const string TAG = "PayWay_Appstore ";

    /// <summary> SKPaymentTransactionState </summary>
    private const int STATE_PURCHASED = 1;
    private const int STATE_FAILED = 2;
    private const int STATE_RESTORED = 3;

    public static void Callback_Appstore(string callInfoStr)
    {
        Sdk.Tools.writeLog(GameSet.resFullPath, UI_PayWait.fileName_Log, TAG + "Callback_Appstore " + callInfoStr, true);
        string[] infoArr = callInfoStr.Split('|');
        int state = int.Parse(infoArr[0]);
        if (state == STATE_PURCHASED || state == STATE_RESTORED)
        {
            if (infoArr.Length < 4)
            {
                CPrint.printError(TAG + "Callback_Appstore() no receipt");
                return;
            }
            PayWayBase.platformOrderNum = infoArr[2];
            SubmitReceiptReqDef req = new SubmitReceiptReqDef();
            req.iPayId = (UI_PayWait.confInfo_CurBuy != null) ? UI_PayWait.confInfo_CurBuy.id : 0;
            req.szOrderNo = PayWayBase.centerOrderNum;
            req.szPlatformOrderNo = infoArr[2];
            req.szReceipt = infoArr[3];
            UI_Pay.SendPayMsg(CMDDef.UDP_SUBMIT_RECEIPT_RESP, req);
        }
        else if (state == STATE_FAILED)
        {
            UI_PayWait.Self.OnInfullQuit(TextLib.GetText("alert_698"));
        }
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
}
