namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// Weekly match settings: sign-up cost and limits, shots per entry, opening time.
    /// </summary>
    [System.Serializable]
    public class MatchConfAttribute
    {
        public int m_iInitRedGemCost;
        public int m_iRedGemAddOnce;
        public int m_iMaxRedGemCost;
        public int m_iMaxSignUpCount;
        public int m_iMaxShotNum;
        public int m_iRedGemAward;
        public string m_szOpenTime;
    }
}
