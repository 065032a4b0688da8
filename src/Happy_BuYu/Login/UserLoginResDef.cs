using System.Runtime.InteropServices;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-1-1-1B 用户登陆返回 (reply to HTTP 3). iLobbyServerNum LobbyServerInfoDef records
    /// follow it in the same reply.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UserLoginResDef
    {
        public int iResult;                 // 0 登陆成功
        public int iUserID;                 // 用户ID (游客即游客ID)
        [MyAttribute(64)]
        public string szUserToken;          // 用户Token
        public int iLobbyServerNum;         // 渔场服务器数量
    }
}
