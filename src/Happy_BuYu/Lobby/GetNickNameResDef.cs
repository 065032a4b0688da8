/*
 * Nickname lookup reply: a result code, then the nickname string tagged MyAttribute(64), with no
 * head.
 */
using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 2-1-4-1-35B 获取昵称返回 (PokerEProtocol.GET_USER_NICK_NAME)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class GetNickNameResDef
    {
        public int iResult;
        [MyAttribute(64)]
        public string szNickName;
    }
}
