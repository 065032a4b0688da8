/*
 * Takes barrel objects from the BY_GameContain pool under the key from GetGunKey, sets them side
 * by side around the seat position, and turns them all to the shared angle m_fAngle. Init stores
 * the seat data and calls ReInitGunBody, which returns any old barrels, takes m_iGunNum new ones,
 * then places and turns them. GetShotVirtualPos gives one shot per barrel, and GetMuzzlePos gives
 * each shot its barrel's world position. Show hides the noumenon set through SetNoumenon before it
 * turns the barrels on. Destroy gives the barrels back to the pool before the base cleanup runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// The split cannon a speed or package bonus turns a normal cannon into: two or three
    /// barrels side by side that aim together and fire one bullet each per shot. The normal
    /// cannon (noumenon) is hidden while the split one is shown.
    /// </summary>
    public class BY_SplitControl : BY_AdvanceGun
    {
        private const string TAG = "BY_SplitControl ";

        /// <summary>
        /// Distance between two barrels, across the seat.
        /// </summary>
        public const float BARREL_SPACE = 0.8f;

        private BY_AdvanceGun m_noumenon;
        /// <summary>
        /// Two barrels unless SetGunNum is called before the barrels are built.
        /// </summary>
        private int m_iGunNum = 2;
        /// <summary>
        /// Barrels now taken from the pool. A null entry is kept when the pool has none, so barrel
        /// i always stays at index i.
        /// </summary>
        private List<GameObject> m_lisBarrel = new List<GameObject>();

        public void SetNoumenon(BY_AdvanceGun noumenon)
        {
            m_noumenon = noumenon;
        }

        public void SetGunNum(int iGunNum)
        {
            // Clamped to 1..3, so 5 becomes 3 and 0 becomes 1. The new count is only used the next
            // time ReInitGunBody builds the barrels.
            m_iGunNum = Mathf.Clamp(iGunNum, 1, 3);
        }

        public override void Init(int iBetValue, bool bSelf, int iPos, int iDisplayPos, GameObject parent)
        {
            m_iBetValue = iBetValue;
            m_bSelf = bSelf;
            m_iPos = iPos;
            m_iDisplayPos = iDisplayPos;
            m_parent = parent;
            m_bPauseFire = false;
            // The fields must be set first: ReInitGunBody parents the barrels to m_parent and
            // places them by m_iDisplayPos.
            ReInitGunBody();
            ReRotation();
        }

        public override void ReInitGunBody()
        {
            // The old barrels go back under the current m_strGunKey before that key is worked out
            // again, so each returns to the pool it came from.
            ReturnBarrels();
            BY_GameContain gameContain = BY_GameContain.Instance();
            if (gameContain == null)
            {
                // Without the pool no barrels are taken and the list stays empty, so placing,
                // turning and showing do nothing.
                return;
            }
            m_strGunKey = GetGunKey();
            for (int i = 0; i < m_iGunNum; i++)
            {
                GameObject barrel = gameContain.GetGameObject(m_strGunKey);
                if (barrel != null)
                {
                    barrel.transform.parent = m_parent.transform;
                    barrel.SetActive(true);
                }
                // Added even when null, so the index matches the slot that GetBarrelLocalPos works
                // out.
                m_lisBarrel.Add(barrel);
            }
            RefreshSeat();
            ApplyRotation();
        }

        private void ReturnBarrels()
        {
            BY_GameContain gameContain = BY_GameContain.Instance();
            for (int i = 0; i < m_lisBarrel.Count; i++)
            {
                if (m_lisBarrel[i] != null && gameContain != null)
                {
                    // Null slots are skipped. The list is cleared either way.
                    gameContain.ReturnGameObject(m_strGunKey, m_lisBarrel[i], true);
                }
            }
            m_lisBarrel.Clear();
        }

        /// <summary>
        /// Barrel i sits across the seat from the middle; with two barrels they straddle it.
        /// </summary>
        private Vector3 GetBarrelLocalPos(int i)
        {
            // The offset is centred on the seat. With two barrels, i=0 gives (0-0.5)*0.8 = -0.4
            // and i=1 gives +0.4. With three it gives -0.8, 0 and 0.8, and a single barrel sits at
            // 0.
            float fOffset = (i - (m_iGunNum - 1) / 2f) * BARREL_SPACE;
            // The far seats face the other way, so their left is +x.
            if (GetForwardAngle(m_iDisplayPos) > 90f)
            {
                fOffset = -fOffset;
            }
            // The offset runs along the parent's local x axis from the seat position.
            return GetSeatPos() + new Vector3(fOffset, 0, 0);
        }

        public override void RefreshSeat()
        {
            for (int i = 0; i < m_lisBarrel.Count; i++)
            {
                if (m_lisBarrel[i] != null)
                {
                    m_lisBarrel[i].transform.localPosition = GetBarrelLocalPos(i);
                }
            }
        }

        protected override void ApplyRotation()
        {
            for (int i = 0; i < m_lisBarrel.Count; i++)
            {
                if (m_lisBarrel[i] != null)
                {
                    // Every barrel gets the same turn about the y axis, so they aim together.
                    m_lisBarrel[i].transform.localRotation = Quaternion.Euler(new Vector3(0, m_fAngle, 0));
                }
            }
        }

        protected override Vector3 GetMuzzlePos(int iVirtualPos)
        {
            // The index is clamped to an existing slot. With two barrels, 5 becomes 1 and -1
            // becomes 0.
            int i = Mathf.Clamp(iVirtualPos, 0, Mathf.Max(0, m_iGunNum - 1));
            Vector3 local = GetBarrelLocalPos(i);
            if (m_parent != null)
            {
                // TransformPoint turns the parent-local position into world space. With no parent
                // the local position is returned as it is.
                return m_parent.transform.TransformPoint(local);
            }
            return local;
        }

        protected override int[] GetShotVirtualPos()
        {
            // One virtual position per barrel (0 to m_iGunNum-1), so a single shot fires m_iGunNum
            // bullets.
            int[] arrVirtualPos = new int[m_iGunNum];
            for (int i = 0; i < m_iGunNum; i++)
            {
                arrVirtualPos[i] = i;
            }
            return arrVirtualPos;
        }

        public override void Show()
        {
            if (m_noumenon != null)
            {
                // The normal cannon is hidden first, so the two cannons are not seen together.
                m_noumenon.Hide();
            }
            for (int i = 0; i < m_lisBarrel.Count; i++)
            {
                if (m_lisBarrel[i] != null)
                {
                    m_lisBarrel[i].SetActive(true);
                }
            }
        }

        public override void Hide()
        {
            for (int i = 0; i < m_lisBarrel.Count; i++)
            {
                if (m_lisBarrel[i] != null)
                {
                    m_lisBarrel[i].SetActive(false);
                }
            }
        }

        public override void Destroy()
        {
            // The barrels are returned while m_strGunKey still names their pool, before the base
            // cleanup.
            ReturnBarrels();
            base.Destroy();
        }
    }
}
