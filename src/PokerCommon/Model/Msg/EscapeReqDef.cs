/*
 * Request to leave the room, made of the header plus one signed type byte.
 */
using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// 玩家退出房间请求
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class EscapeReqDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public sbyte cType;
    }
}
