namespace Happy_BuYu.Game
{
    /// <summary>
    /// One special status on one fish, decoded from FishStatusAppearNoticeDef; iContinueTime counts
    /// 50 ms ticks.
    /// </summary>
    public class LogicFishSpeStatusInfo
    {
        public int iMainID;
        public int iSubID;
        public BY_GameGlobalParam.FishSpeStatus speStatus;
        public int iContinueTime;
        public bool bStop;
        public int iSlowTimes;
        public int iFastTimes;
        public bool bImmuneBullet;
    }
}
