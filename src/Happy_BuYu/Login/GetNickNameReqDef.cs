/*
 * Nickname lookup request holding the lobby head and the one user id to look up.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-4-1-35A 通过UserId获取NickName (HTTP 35)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class GetNickNameReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iUserID;
    }
}
