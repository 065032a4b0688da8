using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace PokerData
{
    /// <summary>
    /// 询问账户信息 (MessageType.MSG_C2G_ASK_ACCOUNT_INFO_REQ, game server); answered by
    /// ASK_ACCOUNT_INFO_RES.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class AskAccountInfoReq
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
    }
}
