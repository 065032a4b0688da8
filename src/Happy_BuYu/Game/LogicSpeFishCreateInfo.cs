namespace Happy_BuYu.Game
{
    /// <summary>
    /// A special fish or fish group to spawn, from the login fish list or SpeFishCreateNoticeDef;
    /// iFishType 100 marks a group script.
    /// </summary>
    public class LogicSpeFishCreateInfo
    {
        public int iFishMainID;
        public int iFishType;
        public int iMultiFlag;
        public bool bCycle;
        public int iCreateFrame;
        public int iTrackOrScript;
    }
}
