/*
 * Sequential-layout request for the recharge-arrival check: the lobby header first, then the
 * recharge total known before the query, then the caller tag.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace PokerData
{
    /// <summary>
    /// 充值到账查询 (CMDDef.UDP_CHECK_TO_ACCOUNT_RESULT); answered by CheckInfullResDef.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class CheckInfullReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iTotalInfullNum;             // 查询前的充值总额(分)
        public int iCallFrom;                   // PayWayBase.CallFrom_CheckToAccount
    }
}
