using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-2-6-1A 获取好友信息; iFriendNum friend ids follow it
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class GetFriendInfoReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iFriendNum;
    }
}
