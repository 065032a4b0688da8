using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-2-1-1-4B 启动游戏请求 (HTTP 5); the reply is PokerEProtocol.LOGIN_ENTERGAME
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class GameStartReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
    }
}
