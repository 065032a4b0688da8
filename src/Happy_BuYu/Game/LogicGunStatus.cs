namespace Happy_BuYu.Game
{
    /// <summary>
    /// One gun status of a seat, decoded from GunStatusAppearNoticeDef; iCurRemainFrame counts
    /// 50 ms ticks.
    /// </summary>
    public class LogicGunStatus
    {
        public int iGunStatus;
        public int iInteralFrame;
        public int iContinueBloodChange;
        public bool bAbleSkill;
        public bool bAbleCard;
        public bool bAbleShot;
        public bool bAbleChangeGun;
        public float iGunLevelMuch;
        public int iChangeFireFreq;
        public int iCurRemainFrame;
    }
}
