using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port skill request (37).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UseSkillReqDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public byte cSkillId;
        public byte cIfExtraShotInfo;
    }
}
