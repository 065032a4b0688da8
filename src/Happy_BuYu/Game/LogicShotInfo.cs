namespace Happy_BuYu.Game
{
    /// <summary>
    /// A fish attack on a seat, decoded from FishAttackNoticeDef.
    /// </summary>
    public class LogicShotInfo
    {
        public byte cAttackPos;
        public byte cShotID;
        public byte cShotType;
        public int iMainID;
        public int iFishType;
        public int iSubID;
        public bool bTrackAttack;
    }
}
