namespace Happy_BuYu.Game
{
    /// <summary>
    /// What a fish needs to appear: ids, track and where on the track it starts.
    /// </summary>
    public class FishGeneralInfo
    {
        public int iMainID;
        public int iSubID;
        public int iFishType;
        public int iTrackID;
        public bool bCycle;
        public bool bGroupSubFish;
        public bool bBigFish;
        public float iXMov;
        public float iYMov;
        public int iNowFrameIndex;
    }
}
