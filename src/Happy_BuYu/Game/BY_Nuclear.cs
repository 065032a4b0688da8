namespace Happy_BuYu.Game
{
    /// <summary>
    /// The nuclear bomb launcher (prop 368) that stands in for the cannon until the bomb is
    /// thrown.
    /// </summary>
    public class BY_Nuclear : BY_GunBase
    {
        private const string TAG = "BY_Nuclear ";

        public const int NUCLEAR_PROP_ID = 368;

        protected override string GetGunKey()
        {
            return GUN_PATH + NUCLEAR_PROP_ID;
        }

        /// <summary>
        /// The bomb has been thrown: the launcher barrel goes back to the pool.
        /// </summary>
        public void DestroyGunBody()
        {
            if (m_gunBody != null && BY_GameContain.Instance() != null)
            {
                BY_GameContain.Instance().ReturnGameObject(m_strGunKey, m_gunBody, true);
            }
            m_gunBody = null;
        }
    }
}
