using UnityEngine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Scale of a particle effect, set by whoever places the effect.
    /// </summary>
    public class ParticleScaler : MonoBehaviour
    {
        public float particleScale = 1f;
    }
}
