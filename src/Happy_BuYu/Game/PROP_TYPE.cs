namespace Happy_BuYu.Game
{
    /// <summary>
    /// Prop ids with a meaning of their own.
    /// </summary>
    public enum PROP_TYPE
    {
        // Prop id 1 is gems (m_iIntegral), as in the level-up and lottery rewards.
        PROP_TYPE_INTEGRAL = 1,
    }
}
