namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// Match score bonus of the gun bet: m_iPerAdd percent per m_iPerBetAdd bet above
    /// m_iMinBetAdd, up to m_iMaxAdd percent.
    /// </summary>
    [System.Serializable]
    public class MatchPrivilege
    {
        public int m_iMinBetAdd;
        public int m_iPerBetAdd;
        public int m_iPerAdd;
        public int m_iMaxAdd;
    }
}
