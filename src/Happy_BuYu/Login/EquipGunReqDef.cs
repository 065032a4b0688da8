/*
 * Equip request: the lobby head, then the gun's uuid, id, level and end timestamp, as ints in
 * declaration order.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// 2-1-3-1-5A 装备枪支请求 (HTTP 13)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class EquipGunReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iGunUUID;
        public int iGunID;
        public int iGunLevel;
        public int iEndTimeStamp;
    }
}
