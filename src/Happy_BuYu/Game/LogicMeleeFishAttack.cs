namespace Happy_BuYu.Game
{
    /// <summary>
    /// A fish group attack on a seat, from UdpMeleeAttackDef.
    /// </summary>
    public class LogicMeleeFishAttack
    {
        public ushort sMainID;
        public byte cIntervalTime;
        public ushort cFishType;
        public byte cFishNum;
        public byte cChangeNum;
    }
}
