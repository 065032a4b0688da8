using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port skill notice (SKILL_NOTICE 37).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UseSkillNoticeDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public byte cMsgInfo; // high nibble 1: the skill was paid for
        public byte SkillId;
    }
}
