using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// World chat switch (42), request and reply; cRecordNum ChatRecordsDef records follow.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class WorldChatOnOffMsgDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public byte cStatus;
        public byte cRecordNum;
    }
}
