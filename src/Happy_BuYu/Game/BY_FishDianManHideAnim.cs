using UnityEngine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Electric eel (type 27): it dives out of sight now and then and comes up again; while
    /// hidden its model sinks below the water line.
    /// </summary>
    public class BY_FishDianManHideAnim : MonoBehaviour
    {
        private const float SHOW_TIME = 6f;
        private const float HIDE_TIME = 2f;
        private const float HIDE_DEPTH = 3f;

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
            Vector3 pos = m_model.localPosition;
            if (m_fish.m_fishStatus != BY_FishBase.FishStatus.NORMAL_FISH_STATUS)
            {
                m_fTime = 0f;
                pos.y = 0f;
                m_model.localPosition = pos;
                return;
            }
            m_fTime += Time.deltaTime;
            if (m_fTime >= SHOW_TIME + HIDE_TIME)
            {
                m_fTime = 0f;
            }
            pos.y = m_fTime > SHOW_TIME ? -HIDE_DEPTH : 0f;
            m_model.localPosition = pos;
        }
    }
}
