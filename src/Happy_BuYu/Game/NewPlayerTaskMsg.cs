using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Newbie task (39), request and reply (BY_Commons.NEW_PLAYER_TASK_RES): cResult 0 grants the
    /// reward, 1 marks the task finished.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class NewPlayerTaskMsg
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public int iUserID;
        public byte cResult;
        public int iTaskID;
    }
}
