using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace PokerData
{
    /// <summary>
    /// 提交支付凭证: the store's receipt of a finished purchase, to be checked and credited by the
    /// server (CMDDef.UDP_WEIXIN_SUBMIT_ORDER_RESP for LINE, UDP_SUBMIT_RECEIPT_RESP for the App Store).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class SubmitReceiptReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iPayId;                      // ConfInfo_Money.id, 0 unknown
        [MyAttribute(64)]
        public string szOrderNo;                // 中心服交易单号
        [MyAttribute(64)]
        public string szPlatformOrderNo;        // 平台交易单号
        [MyAttribute(2048)]
        public string szReceipt;                // 支付凭证
    }
}
