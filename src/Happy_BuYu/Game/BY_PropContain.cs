using System.Collections.Generic;
using UnityEngine;
using PokerCommon.Util;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// The drops (coins and items) on the drop panel: creates the right kind for each drop info,
    /// aims it at the owner's seat, updates them every frame and lets them go when done.
    /// </summary>
    public class BY_PropContain
    {
        private const string TAG = "BY_PropContain ";

        /// <summary>
        /// Camera shakes of the fish scene: the general one and the one of a gold burst.
        /// </summary>
        public static BY_CameraShake m_shake;
        public static BY_CameraShake m_shake_baojinbi;

        private List<BY_PropBase> m_lisProps = new List<BY_PropBase>();

        public BY_PropContain()
        {
            if (Camera.main != null)
            {
                m_shake = Camera.main.gameObject.AddComponent<BY_CameraShake>();
                m_shake_baojinbi = Camera.main.gameObject.AddComponent<BY_CameraShake>();
            }
        }

        public void AddProp(PropGeneralInfo propGeneralInfo)
        {
            if (BY_DropPanel.self == null)
            {
                Debug.LogWarning(TAG + "AddProp() no drop panel, prop:" + propGeneralInfo.iPropId);
                return;
            }
            BY_PropBase prop = CreateProp(propGeneralInfo);
            prop.SetDropPropInfo(propGeneralInfo, GetSeatUIPos(propGeneralInfo.iPos), BY_DropPanel.self.gameObject);
            m_lisProps.Add(prop);
        }

        private BY_PropBase CreateProp(PropGeneralInfo info)
        {
            if (info.iPropId == 0)
            {
                if (info.m_bFountain)
                {
                    return new BY_Fountain();
                }
                return new BY_Gold();
            }
            if (info.iPropId == BY_PropManage.g_iRedGemID)
            {
                return new BY_RedGem();
            }
            if (BY_PropManage.CheckPropIfGunBase(info.iPropId))
            {
                return new BY_Porp_GunBase();
            }
            // Skill and prop cards (300-399) fly as special cards.
            if (info.iPropId >= 300 && info.iPropId < 400)
            {
                return new BY_SpeItem();
            }
            if (info.iPropNum > 1)
            {
                return new BY_MultiItem();
            }
            return new BY_Item();
        }

        /// <summary>
        /// Where the gun of table seat iPos shows on the drop panel (1200x720 UI space centred
        /// on 0), worked out through the gun camera.
        /// </summary>
        private Vector3 GetSeatUIPos(int iPos)
        {
            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
            int iDisplayPos = 0;
            if (tableItem != null && iPos >= 0 && iPos < tableItem.m_ArrSPlayers.Length && tableItem.m_ArrSPlayers[iPos] != null)
            {
                iDisplayPos = (tableItem.m_ArrSPlayers[iPos] as BY_GamePlayerNode).m_iDisplayPos;
            }
            iDisplayPos = Mathf.Clamp(iDisplayPos, 0, BY_GunContain.m_arrGunPos.Length - 1);

            GameObject gunCamera = BY_GameContain.Instance() != null ? BY_GameContain.Instance().m_gunCamera : null;
            if (gunCamera == null || gunCamera.GetComponent<Camera>() == null)
            {
                return Vector3.zero;
            }
            Vector3 screenPos = gunCamera.GetComponent<Camera>().WorldToScreenPoint(BY_GunContain.m_arrGunPos[iDisplayPos]);
            return new Vector3(screenPos.x * 1200f / BY_GlobalData.w_Screen - 600f, screenPos.y * 720f / BY_GlobalData.h_Screen - 360f, 0);
        }

        public void Update()
        {
            for (int i = 0; i < m_lisProps.Count; i++)
            {
                if (!m_lisProps[i].IsDestroy())
                {
                    m_lisProps[i].Update();
                }
            }
            for (int i = m_lisProps.Count - 1; i >= 0; i--)
            {
                if (m_lisProps[i].IsDestroy())
                {
                    m_lisProps.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Clears every drop (the player is leaving); the next Update drops them from the list.
        /// </summary>
        public void AllDestroy()
        {
            for (int i = 0; i < m_lisProps.Count; i++)
            {
                if (!m_lisProps[i].IsDestroy())
                {
                    m_lisProps[i].Destroy();
                }
            }
        }

        /// <summary>
        /// Collects every drop that is waiting to be picked, as if the player had clicked it.
        /// </summary>
        public void AutoPickUpAllItem()
        {
            for (int i = 0; i < m_lisProps.Count; i++)
            {
                if (!m_lisProps[i].IsDestroy() && m_lisProps[i].m_dropPropObj != null)
                {
                    m_lisProps[i].PickUp(m_lisProps[i].m_dropPropObj);
                }
            }
        }
    }
}
