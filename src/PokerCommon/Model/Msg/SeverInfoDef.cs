using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// One game server after MiddleSeverNumResDef: public and intranet address.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class SeverInfoDef
    {
        [MyAttribute(32)]
        public string szServerIP;
        [MyAttribute(32)]
        public string szServerIP2;
        public ushort sServerPort;
        public ushort sIntranetServerPort;
    }
}
