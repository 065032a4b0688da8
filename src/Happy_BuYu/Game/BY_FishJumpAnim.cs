using UnityEngine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Jumping fish (type 29): every few seconds its model leaps out of the water along a short
    /// arc and drops back, while the fish itself keeps to its track.
    /// </summary>
    public class BY_FishJumpAnim : MonoBehaviour
    {
        private const float JUMP_INTERVAL = 4f;
        private const float JUMP_TIME = 1f;
        private const float JUMP_HEIGHT = 1.5f;

        private BY_FishBase m_fish;
        private Transform m_model;
        private float m_fTime;

        public void Init(BY_FishBase fish)
        {
            m_fish = fish;
            m_model = transform.FindChild(fish.m_iFishType + "");
            m_fTime = 0f;
        }

        public void Update()
        {
            if (m_fish == null || m_model == null)
            {
                return;
            }
            // Only a swimming fish jumps; otherwise the model stays at the water line.
            if (m_fish.m_fishStatus != BY_FishBase.FishStatus.NORMAL_FISH_STATUS)
            {
                m_fTime = 0f;
                SetHeight(0f);
                return;
            }
            m_fTime += Time.deltaTime;
            if (m_fTime >= JUMP_INTERVAL + JUMP_TIME)
            {
                m_fTime = 0f;
            }
            float fJump = m_fTime - JUMP_INTERVAL;
            if (fJump <= 0f)
            {
                SetHeight(0f);
                return;
            }
            // A parabola peaking at JUMP_HEIGHT half way through the jump.
            float p = fJump / JUMP_TIME;
            SetHeight(4f * JUMP_HEIGHT * p * (1f - p));
        }

        private void SetHeight(float fHeight)
        {
            Vector3 pos = m_model.localPosition;
            pos.y = fHeight;
            m_model.localPosition = pos;
        }
    }
}
