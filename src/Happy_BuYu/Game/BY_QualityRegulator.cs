using UnityEngine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Watches the frame rate of the fish scene: once it stays low, effects are switched to the
    /// lower quality (isLowerEffect) for the rest of the session.
    /// </summary>
    public class BY_QualityRegulator : MonoBehaviour
    {
        public static bool isLowerEffect = false;

        /// <summary>
        /// Frame rate under which the lower effects are used, measured over SAMPLE_TIME seconds.
        /// </summary>
        private const float LOW_FPS = 20f;
        private const float SAMPLE_TIME = 5f;

        private float m_fTime;
        private int m_iFrames;

        public void Update()
        {
            if (isLowerEffect)
            {
                return;
            }
            m_fTime += Time.deltaTime;
            m_iFrames++;
            if (m_fTime < SAMPLE_TIME)
            {
                return;
            }
            if (m_iFrames / m_fTime < LOW_FPS)
            {
                isLowerEffect = true;
            }
            m_fTime = 0f;
            m_iFrames = 0;
        }
    }
}
