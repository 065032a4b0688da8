using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// 玩家道具信息回应; iNum PropInfoDef entries follow.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UserPropInfoResDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public uint iNum;
    }
}
