namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// One prize row of the weekly match.
    /// </summary>
    [System.Serializable]
    public class MatchAttribute
    {
        public int m_iAwardType;        // prize prop id (gun base or phone card)
        public string m_szAwardDescribe;
    }
}
