/*
 * Comment-reward request with nothing beyond the lobby message head; all its content comes from
 * LBMsgHeadDef.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-1-1-5B 请求评论奖励 (HTTP 40)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class CommentRewardReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
    }
}
