using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// 踢出服务器通知; cType is a KickType.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class KickOutServerDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public byte cType;
    }
}
