using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// Header at the start of every lobby HTTP request; HttpLogicDataPackDefault fills it in place.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class LBMsgHeadDef
    {
        public int iMsgType;
        public int iUserID;
        [MyAttribute(64)]
        public string szUserToken;
    }
}
