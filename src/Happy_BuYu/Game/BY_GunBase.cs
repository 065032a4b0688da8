using System.Collections.Generic;
using UnityEngine;
using PokerCommon.Util;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// The cannon of one table seat: its barrel and seat objects at the seat's place in the gun
    /// plane, turned by its aim angle (y rotation in degrees, 0 along +z; the far seats face
    /// 180). Fire draws the table's last shot as a bullet leaving this cannon.
    /// </summary>
    public class BY_GunBase : MonoBehaviour
    {
        private const string TAG = "BY_GunBase ";

        public const string GUN_PATH = "Game/gunInfo/prefab/gun_barrel_";
        public const string GUN_SEAT_PATH = "Game/gunBase/prefab/gunBase_";
        public const string GUN_STATUS_PATH = "Game/effect/gunStatus/prefab/gun_status_";
        /// <summary>
        /// Gun prefab number used when the player has no cannon equipped.
        /// </summary>
        public const int DEFAULT_GUN_ID = 1101;
        /// <summary>
        /// How far (degrees) a cannon may turn from straight ahead.
        /// </summary>
        public const float MAX_TURN_ANGLE = 80f;

        protected int m_iBetValue;
        protected bool m_bSelf;
        protected int m_iPos;
        protected int m_iDisplayPos;
        protected GameObject m_parent;
        protected GameObject m_gunPool;

        protected GameObject m_gunBody;
        protected string m_strGunKey = string.Empty;
        protected GameObject m_gunSeat;
        protected string m_strSeatKey = string.Empty;
        protected float m_fAngle;

        protected Dictionary<int, GameObject> m_dicStatusEff = new Dictionary<int, GameObject>();

        /// <summary>
        /// Gun prefab number of the cannon table seat iPos has equipped.
        /// </summary>
        public static int GetPlayerGunID(int iPos)
        {
            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
            if (tableItem == null || iPos < 0 || iPos >= tableItem.m_ArrSPlayers.Length)
            {
                return DEFAULT_GUN_ID;
            }
            BY_GamePlayerNode player = tableItem.m_ArrSPlayers[iPos] as BY_GamePlayerNode;
            if (player == null || player.m_equipmentWeapons.Count == 0 || player.m_equipmentWeapons[0].sPropID <= 0)
            {
                return DEFAULT_GUN_ID;
            }
            return player.m_equipmentWeapons[0].sPropID;
        }

        /// <summary>
        /// Straight ahead for a display position: the near seats (0, 1) face +z, the far ones -z.
        /// </summary>
        public static float GetForwardAngle(int iDisplayPos)
        {
            return (iDisplayPos == 2 || iDisplayPos == 3) ? 180f : 0f;
        }

        public virtual void Init(int iBetValue, bool bSelf, int iPos, int iDisplayPos, GameObject parent)
        {
            m_iBetValue = iBetValue;
            m_bSelf = bSelf;
            m_iPos = iPos;
            m_iDisplayPos = iDisplayPos;
            m_parent = parent;
            if (m_gunBody == null)
            {
                ReInitGunBody();
            }
            RefreshSeat();
            ReRotation();
        }

        public void SetAssetGunPool(GameObject gunPool)
        {
            m_gunPool = gunPool;
        }

        /// <summary>
        /// Called every frame by the gun container.
        /// </summary>
        public virtual void UpdateGun()
        {
        }

        /// <summary>
        /// The cannon's objects are built again for the cannon and seat the player has now.
        /// </summary>
        public virtual void ReInitGunBody()
        {
            ReturnBody();
            BY_GameContain gameContain = BY_GameContain.Instance();
            if (gameContain == null)
            {
                return;
            }
            m_strGunKey = GetGunKey();
            m_gunBody = gameContain.GetGameObject(m_strGunKey);
            if (m_gunBody != null)
            {
                m_gunBody.transform.parent = m_parent.transform;
                m_gunBody.SetActive(true);
            }

            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
            BY_GamePlayerNode player = tableItem != null ? tableItem.m_ArrSPlayers[m_iPos] as BY_GamePlayerNode : null;
            if (player != null && player.m_iGunBasePropId > 0)
            {
                m_strSeatKey = GUN_SEAT_PATH + player.m_iGunBasePropId;
                m_gunSeat = gameContain.GetGameObject(m_strSeatKey);
                if (m_gunSeat != null)
                {
                    m_gunSeat.transform.parent = m_parent.transform;
                    m_gunSeat.SetActive(true);
                }
            }
            RefreshSeat();
            ApplyRotation();
        }

        protected virtual string GetGunKey()
        {
            return GUN_PATH + GetPlayerGunID(m_iPos);
        }

        protected void ReturnBody()
        {
            BY_GameContain gameContain = BY_GameContain.Instance();
            if (m_gunBody != null && gameContain != null)
            {
                gameContain.ReturnGameObject(m_strGunKey, m_gunBody, true);
            }
            m_gunBody = null;
            if (m_gunSeat != null && gameContain != null)
            {
                gameContain.ReturnGameObject(m_strSeatKey, m_gunSeat, true);
            }
            m_gunSeat = null;
        }

        /// <summary>
        /// Puts the cannon at the place of its display position.
        /// </summary>
        public virtual void RefreshSeat()
        {
            Vector3 pos = GetSeatPos();
            if (m_gunBody != null)
            {
                m_gunBody.transform.localPosition = pos;
            }
            if (m_gunSeat != null)
            {
                m_gunSeat.transform.localPosition = pos;
                m_gunSeat.transform.localRotation = Quaternion.Euler(new Vector3(0, GetForwardAngle(m_iDisplayPos), 0));
            }
        }

        protected Vector3 GetSeatPos()
        {
            int iIndex = Mathf.Clamp(m_iDisplayPos, 0, BY_GunContain.m_arrGunPos.Length - 1);
            return BY_GunContain.m_arrGunPos[iIndex];
        }

        /// <summary>
        /// Where a bullet of barrel iVirtualPos leaves, in world space.
        /// </summary>
        protected virtual Vector3 GetMuzzlePos(int iVirtualPos)
        {
            if (m_parent != null)
            {
                return m_parent.transform.TransformPoint(GetSeatPos());
            }
            return GetSeatPos();
        }

        /// <summary>
        /// Points the cannon straight ahead again.
        /// </summary>
        public void ReRotation()
        {
            m_fAngle = GetForwardAngle(m_iDisplayPos);
            ApplyRotation();
        }

        /// <summary>
        /// Sets the aim angle, kept within MAX_TURN_ANGLE of straight ahead.
        /// </summary>
        protected void SetAngle(float fAngle)
        {
            float fForward = GetForwardAngle(m_iDisplayPos);
            float fDelta = Mathf.DeltaAngle(fForward, fAngle);
            m_fAngle = fForward + Mathf.Clamp(fDelta, -MAX_TURN_ANGLE, MAX_TURN_ANGLE);
            ApplyRotation();
        }

        protected virtual void ApplyRotation()
        {
            if (m_gunBody != null)
            {
                m_gunBody.transform.localRotation = Quaternion.Euler(new Vector3(0, m_fAngle, 0));
            }
        }

        public void ChangeSeat(int iDisplayPos)
        {
            m_iDisplayPos = iDisplayPos;
            RefreshSeat();
            ReRotation();
        }

        public void ChangeBet(int iBetValue)
        {
            m_iBetValue = iBetValue;
        }

        /// <summary>
        /// Draws the table's last shot as a bullet of this cannon; a special shot (freeze) leaves
        /// along the cannon's own aim.
        /// </summary>
        public virtual void Fire(bool bSpe, int iVirtualPos)
        {
            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
            if (tableItem == null)
            {
                return;
            }
            BY_GameTableItem.BaseShot baseShot = tableItem.m_lastBaseShot;
            float fAngle = m_fAngle;
            if (!bSpe)
            {
                SetAngle(baseShot.fAngleValue);
                fAngle = m_fAngle;
            }
            if (BY_ShotContain.m_instance != null)
            {
                BY_ShotContain.m_instance.AddShot(baseShot, GetMuzzlePos(iVirtualPos), fAngle);
            }
        }

        public void AddStatus(int iStatus)
        {
            if (m_dicStatusEff.ContainsKey(iStatus) || BY_GameContain.Instance() == null)
            {
                return;
            }
            GameObject eff = BY_GameContain.Instance().GetGameObject(GUN_STATUS_PATH + iStatus);
            if (eff != null)
            {
                eff.transform.parent = m_parent.transform;
                eff.transform.localPosition = GetSeatPos();
                eff.SetActive(true);
            }
            m_dicStatusEff[iStatus] = eff;
        }

        public void RemoveStatus(int iStatus)
        {
            GameObject eff = null;
            if (!m_dicStatusEff.TryGetValue(iStatus, out eff))
            {
                return;
            }
            m_dicStatusEff.Remove(iStatus);
            if (eff != null && BY_GameContain.Instance() != null)
            {
                BY_GameContain.Instance().ReturnGameObject(GUN_STATUS_PATH + iStatus, eff, true);
            }
        }

        public virtual void Hide()
        {
            if (m_gunBody != null)
            {
                m_gunBody.SetActive(false);
            }
            if (m_gunSeat != null)
            {
                m_gunSeat.SetActive(false);
            }
        }

        public virtual void Show()
        {
            if (m_gunBody != null)
            {
                m_gunBody.SetActive(true);
            }
            if (m_gunSeat != null)
            {
                m_gunSeat.SetActive(true);
            }
        }

        /// <summary>
        /// The cannon leaves the table: its objects and status effects go back to the pool.
        /// </summary>
        public virtual void Destroy()
        {
            ReturnBody();
            List<int> lisStatus = new List<int>(m_dicStatusEff.Keys);
            for (int i = 0; i < lisStatus.Count; i++)
            {
                RemoveStatus(lisStatus[i]);
            }
        }

        /// <summary>
        /// Fires along the current aim, as auto fire does.
        /// </summary>
        public virtual void AttackWitoutClick()
        {
        }

        /// <summary>
        /// Aims at a screen position and fires.
        /// </summary>
        public virtual void AttackWitoutClick(Vector3 screenPosition)
        {
        }
    }
}
