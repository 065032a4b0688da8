using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// Logical header at the start of every game-server TCP message body; LogicDataPackDefault
    /// writes it in place when sending and reads the type from it on receive.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MsgHeadDef
    {
        public byte cVersion;
        public byte cMsgType;
    }
}
