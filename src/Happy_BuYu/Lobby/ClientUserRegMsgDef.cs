/*
 * Registration message for the message server: the head, then the user id, then a token string
 * tagged MyAttribute(64), laid out in declaration order.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 消息服务器注册 (SocketMsgType.MESSAGE_USER_REG)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ClientUserRegMsgDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public int iUserID;
        [MyAttribute(64)]
        public string szUserToken;
    }
}
