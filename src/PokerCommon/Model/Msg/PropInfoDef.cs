using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// One prop entry as it follows a prop list reply.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class PropInfoDef
    {
        public int iPropID;
        public int iPropNum;
        public int iPropUsed;
    }
}
