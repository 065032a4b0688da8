/*
 * Loudspeaker announcement notice: after the header come type, VIP type and blue-diamond level
 * bytes, then a 256-byte content string.
 */
using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// 公告（喇叭）通知
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class BullNotice
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public byte cType;
        public byte cVipType;
        public byte cBlueDiamondLevel;
        [MyAttribute(256)]
        public string szBullContent;
    }
}
