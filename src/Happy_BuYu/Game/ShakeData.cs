using UnityEngine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// A camera shake asset ("Game/cameraShake/..."): how long and how far the camera shakes.
    /// </summary>
    public class ShakeData : ScriptableObject
    {
        public float shakeTime = 0.5f;
        public float shakeAmount = 0.2f;
    }
}
