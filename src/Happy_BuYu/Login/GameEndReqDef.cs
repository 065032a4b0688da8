/*
 * Game-exit request: the lobby head, then the last and current gun uuids, followed by the gun id
 * and level.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-1-1-2B 退出游戏请求 (HTTP 6)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class GameEndReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iLastGunUUID;
        public int iCurrentGunUUID;
        public int iGunID;
        public int iGunLevel;
    }
}
