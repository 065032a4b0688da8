/*
 * Notice that a player left the table, carrying the user id, a cTableNumExtra byte and iExpTime.
 */
using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// 玩家离开桌子通知
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class EscapeNoticeDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public int iUserID;
        public byte cTableNumExtra;
        public int iExpTime;
    }
}
