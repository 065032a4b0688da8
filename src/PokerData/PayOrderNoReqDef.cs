using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace PokerData
{
    /// <summary>
    /// 获取交易单号 (GameMallEnum.NetSign_GetOrderForServer) for one shop entry.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class PayOrderNoReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iPayId;                      // ConfInfo_Money.id
        [MyAttribute(64)]
        public string szProductId;
    }
}
