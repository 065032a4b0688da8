using System.Collections.Generic;
using UnityEngine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Supports on the board (nuclear bombs and the like): creates them from support infos,
    /// lets them hit the live fish every logic frame and drops them once destroyed.
    /// </summary>
    public class BY_SupportContain
    {
        private const string TAG = "BY_SupportContain ";

        /// <summary>
        /// Camera shake of the supports (the nuclear explosion).
        /// </summary>
        public static BY_CameraShake m_shake;

        private List<BY_SupportBase> m_lisSupports = new List<BY_SupportBase>();
        private List<BY_IBumped> m_lisBumped = new List<BY_IBumped>();
        /// <summary>
        /// Parent of the support bodies; at the origin, so a body's local position is its place
        /// in the fish plane.
        /// </summary>
        private GameObject m_supportContain;

        public BY_SupportContain()
        {
            m_supportContain = new GameObject("supportContain");
            if (Camera.main != null)
            {
                m_shake = Camera.main.gameObject.AddComponent<BY_CameraShake>();
            }
        }

        public void AddSupport(SupportGeneralInfo supportGeneralInfo)
        {
            BY_SupportBase support = null;
            switch (supportGeneralInfo.supportType)
            {
                case BY_GameGlobalParam.SupportClassType.SUPPORT_NUCLEAR:
                    support = new BY_SupportNuclear();
                    break;
                default:
                    Debug.LogWarning(TAG + "AddSupport() no support of type " + supportGeneralInfo.supportType + ", prop:" + supportGeneralInfo.iPropId);
                    return;
            }
            support.SetSupportInfo(supportGeneralInfo, m_supportContain);
            m_lisSupports.Add(support);
        }

        public void Update(List<BY_FishBase> lisFishs)
        {
            if (m_lisSupports.Count == 0)
            {
                return;
            }
            m_lisBumped.Clear();
            for (int i = 0; i < lisFishs.Count; i++)
            {
                if (IsFishAlive(lisFishs[i]))
                {
                    m_lisBumped.Add(lisFishs[i]);
                }
            }
            for (int i = 0; i < m_lisSupports.Count; i++)
            {
                m_lisSupports[i].CollisionObject(m_lisBumped);
            }
            for (int i = m_lisSupports.Count - 1; i >= 0; i--)
            {
                if (m_lisSupports[i].m_status == SUPPORT_STATUS.DESTROY)
                {
                    m_lisSupports.RemoveAt(i);
                }
            }
        }

        private static bool IsFishAlive(BY_FishBase fish)
        {
            switch (fish.m_fishStatus)
            {
                case BY_FishBase.FishStatus.DEAD_FISH_STATUS:
                case BY_FishBase.FishStatus.FISH_DESTROY_STATUS:
                case BY_FishBase.FishStatus.FISH_OUT_BOARD_STATUS:
                case BY_FishBase.FishStatus.SPASTICITY_FISH_STATUS:
                    return false;
            }
            return true;
        }
    }
}
