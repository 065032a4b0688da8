/*
 * Registration reply from the message server: after the head come a result code, the chat limits
 * and the loudspeaker settings, six ints in declaration order.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 消息服务器注册返回
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ClientUserRegResDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public int iResult;                     // 0 成功
        public int ifMute;                      // 大于0 禁言
        public int iChatVip;                    // 聊天VIP等级需求
        public int iChatCD;                     // 周期内发言次数
        public int iShoutVip;                   // 喇叭VIP等级需求
        public int iShoutPrice;                 // 喇叭价格
    }
}
