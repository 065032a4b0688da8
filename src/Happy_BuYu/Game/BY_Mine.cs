using UnityEngine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// The mine thrower (prop 365) that stands in for the cannon for a while: once the mine is
    /// thrown its barrel goes and the seat plays the throw.
    /// </summary>
    public class BY_Mine : BY_GunBase
    {
        private const string TAG = "BY_Mine ";

        public const int MINE_PROP_ID = 365;

        protected override string GetGunKey()
        {
            return GUN_PATH + MINE_PROP_ID;
        }

        /// <summary>
        /// The mine has been thrown: its barrel goes back to the pool.
        /// </summary>
        public void DestroyGunBody()
        {
            if (m_gunBody != null && BY_GameContain.Instance() != null)
            {
                BY_GameContain.Instance().ReturnGameObject(m_strGunKey, m_gunBody, true);
            }
            m_gunBody = null;
        }

        /// <summary>
        /// Plays the throw on the seat.
        /// </summary>
        public void PlayAni()
        {
            if (m_gunSeat == null)
            {
                return;
            }
            Animation anim = m_gunSeat.GetComponentInChildren<Animation>();
            if (anim != null)
            {
                anim.Play();
            }
        }
    }
}
