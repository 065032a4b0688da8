/*
 * Gun seating request holding the lobby head followed by a single prop id.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-3-1-45B 枪支上座请求 (HTTP 45)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class EquipGunSeatReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iPropId;
    }
}
