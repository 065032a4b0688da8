using UnityEngine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Shakes the camera it sits on: callers set shakeData, import it, then start the shake.
    /// The camera goes back to where it was when the shake ends.
    /// </summary>
    public class BY_CameraShake : MonoBehaviour
    {
        public ShakeData shakeData;

        private float m_fShakeTime = 0.5f;
        private float m_fShakeAmount = 0.2f;
        private float m_fLeftTime = 0f;
        private Vector3 m_vOrginPos;

        /// <summary>
        /// Takes the time and strength of shakeData; without data the last values stay.
        /// </summary>
        public void ImportShakeData()
        {
            if (shakeData == null)
            {
                return;
            }
            m_fShakeTime = shakeData.shakeTime;
            m_fShakeAmount = shakeData.shakeAmount;
        }

        public void DoShake()
        {
            if (m_fLeftTime <= 0f)
            {
                m_vOrginPos = transform.localPosition;
            }
            m_fLeftTime = m_fShakeTime;
        }

        public void Update()
        {
            if (m_fLeftTime <= 0f)
            {
                return;
            }
            m_fLeftTime -= Time.deltaTime;
            if (m_fLeftTime <= 0f)
            {
                transform.localPosition = m_vOrginPos;
                return;
            }
            // The offset fades out with the time left.
            float fAmount = m_fShakeAmount * m_fLeftTime / m_fShakeTime;
            transform.localPosition = m_vOrginPos + new Vector3(Random.Range(-fAmount, fAmount), Random.Range(-fAmount, fAmount), 0);
        }
    }
}
