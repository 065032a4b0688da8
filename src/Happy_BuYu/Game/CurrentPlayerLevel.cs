using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port player level (42): request (header only) and reply with the level-up rewards.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class CurrentPlayerLevel
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPlayerPos;
        public int iPlayerLevel;
        public int iPlayerExp;
        [MyAttribute(4)]
        public ushort[] sPresentPropID;
        [MyAttribute(4)]
        public ushort[] sPresentPropNum;
    }
}
