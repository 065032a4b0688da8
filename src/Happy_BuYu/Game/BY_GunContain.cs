/*
 * Manages the guns of four table seats. Every gun is a component added to one shared container
 * GameObject, which also parents a pool object and a flat click collider. For each seat it tracks
 * the current gun, a saved normal gun while a split gun stands in, a reusable split-gun component,
 * and a timed special gun that hides the normal one. Update must run every frame to expire special
 * guns and call UpdateGun on each current gun. Status changes read seat data from
 * GDUtil.tableItem, and actions for the local player find their seat through GDUtil.myPlay.
 */
using System;
using UnityEngine;
using PokerCommon.Util;

namespace Happy_BuYu.Game
{
	public class BY_GunContain
	{
		private const float x1_Abs = 3.49f;
		private const float y1_Abs = 97.5f;
		private const float z1_Abs = 5.4f;
		private const float z2_Abs = 5.8f;

		/// <summary>
		/// Status codes matched in AddGunStatus and RemoveGunStatus: Spell_Speed gives a split gun
		/// with 2 barrels, Spell_Package one with 3.
		/// </summary>
		private const int Spell_Speed = 2;
		private const int Spell_Package = 4;

		private GameObject m_gunContain = new GameObject("gunContain");
		private GameObject m_gunPool = new GameObject("gunPool");
		private GameObject m_gunShotClickArea = new GameObject("gunShotClickArea");
		public BY_GunBase[] m_arrGun = new BY_GunBase[4];
		public BY_GunBase[] m_arrOldBackGun = new BY_GunBase[4];
		/// <summary>
		/// The array's runtime type is BY_SplitControl[], so storing any other BY_GunBase in it
		/// throws ArrayTypeMismatchException; only split controls are ever stored.
		/// </summary>
		public BY_GunBase[] m_arrSplitGun = new BY_SplitControl[4];
		public BY_GunBase[] m_arrSpeGun = new BY_GunBase[4];
		public bool[] m_arrBSpeGun = new bool[4];
		/// <summary>
		/// Millisecond timestamps (Ticks / 10000) that Update compares against to expire each
		/// seat's special gun.
		/// </summary>
		private long[] m_speGunTime = new long[4];

		public BY_GunContain()
		{
			m_gunPool.transform.parent = m_gunContain.transform;
			m_gunShotClickArea.transform.parent = m_gunContain.transform;
			// The click area sits at the same height as the gun rows (-y1_Abs), so its collider
			// lies on the guns' plane.
			m_gunShotClickArea.transform.localPosition = new Vector3(0, -97.5f, 0);
			m_gunShotClickArea.transform.localScale = new Vector3(2, 2, 2);
			BoxCollider bc = m_gunShotClickArea.AddComponent<BoxCollider>();
			// The zero Y size makes this a flat plane; with the scale of 2 it covers 26 by 20
			// local units.
			bc.size = new Vector3(13, 0, 10);

			for (int i = 0; i < m_arrBSpeGun.Length; i++)
			{
				m_arrBSpeGun[i] = false;
			}
		}

		/// <summary>
		/// Indexed by seat: seats 0 and 1 share the negative z row and seats 2 and 3 the positive
		/// one, with 0 and 3 on the negative x side.
		/// </summary>
		public static Vector3[] m_arrGunPos = new Vector3[] { 
		    new Vector3(-x1_Abs, -y1_Abs, -z1_Abs), 
		    new Vector3(x1_Abs, -y1_Abs, -z1_Abs),
		    new Vector3(x1_Abs, -y1_Abs, z1_Abs),
		    new Vector3(-x1_Abs, -y1_Abs, z1_Abs) };
		public static Vector3[] m_arrSiloPos = new Vector3[] { 
		    new Vector3(-x1_Abs, -y1_Abs, -z2_Abs), 
		    new Vector3(x1_Abs, -y1_Abs, -z2_Abs),
            new Vector3(x1_Abs, -y1_Abs, -z2_Abs),
            new Vector3(-x1_Abs, -y1_Abs, -z2_Abs) };
		/// <summary>
		/// Half a unit below the gun rows, at y = -98.
		/// </summary>
		public static Vector3 m_leftGunAttackedPos = new Vector3(-2.9f, -(y1_Abs + 0.5f), -4.2f);
		public static Vector3 m_rightGunAttackedPos = new Vector3(2.9f, -(y1_Abs + 0.5f), -4.2f);

		public void Update()
		{
			// Ticks are 100 ns each, so dividing by 10000 gives milliseconds.
			long cur = DateTime.UtcNow.Ticks / 10000;

			for (int i = 0; i < 4; ++i)
			{
				// Example: ChangeToSpeGun at time T stores T+20000, so the special gun expires at
				// T+21500; after a throw at time U it expires at U+1500.
				if (null != m_arrSpeGun[i] && cur - m_speGunTime[i] > 1500) // 特殊炮
				{
					ChangeToNormalGun(i);
				}

				if (null != m_arrGun[i])
				{
					m_arrGun[i].UpdateGun();
				}
			}
		}

		public void AddGun(int iBetValue, bool bSelf, int iPos, int iDisplayPos)
		{
			if (null != m_arrGun[iPos])
			{
				RemoveGun(iPos);
			}

			// Each normal gun is a new BY_AdvanceGun component on the shared container, so
			// removing it must go through its own Destroy.
			BY_GunBase gun = m_gunContain.AddComponent<BY_AdvanceGun>();
			gun.Init(iBetValue, bSelf, iPos, iDisplayPos, m_gunContain);
			gun.SetAssetGunPool(m_gunPool);
			m_arrGun[iPos] = gun;
		}

		public void AddGunStatus(int iPos, int iStatus)
		{
			bool bSelf = false;
			BY_GameTableItem tableItem = PokerCommon.Util.GDUtil.tableItem as BY_GameTableItem;
			BY_GamePlayerNode gp = tableItem.m_ArrSPlayers[iPos] as BY_GamePlayerNode;
			BY_GamePlayerNode selfPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode;
			if (selfPlayerNode.m_iTableNumExtra == iPos)
			{
				bSelf = true;
			}

			// Both statuses route through the same split gun and differ only in barrel count; any
			// other status changes no gun and only reaches AddStatus.
			if (Spell_Speed == iStatus)
			{
				ChangeNormalToSplitGun(gp.m_iCurBetValue, bSelf, iPos, gp.m_iDisplayPos, 2);
			}
			else if (Spell_Package == iStatus)
			{
				ChangeNormalToSplitGun(gp.m_iCurBetValue, bSelf, iPos, gp.m_iDisplayPos, 3);
			}
			// Runs after the swap, so the status lands on the split gun when one was just
			// installed.
			m_arrGun[iPos].AddStatus(iStatus);
		}

		public void RemoveGunStatus(int iPos, int iStatus)
		{
			if (Spell_Speed == iStatus)
			{
				ChangeSplitGunToNormalGun(iPos);
			}
			else if (Spell_Package == iStatus)
			{
				ChangeSplitGunToNormalGun(iPos);
			}
			// Runs after the restore, so the status is removed from the normal gun put back in
			// place.
			m_arrGun[iPos].RemoveStatus(iStatus);
		}

		public void RemoveGun(int iPos)
		{
			if (null == m_arrGun[iPos])
				return;
			m_arrGun[iPos].Destroy();
			m_arrGun[iPos] = null;
		}

		public void GunShot(int iPos, bool bSpe, int iVirtualPos)
		{
			m_arrGun[iPos].Fire(bSpe, iVirtualPos);
		}

		public void ChangeGun(int iPos)
		{
			m_arrGun[iPos].ReInitGunBody();
		}

		public void ChangeBet(int iPos)
		{
			m_arrGun[iPos].ChangeBet((PokerCommon.Util.GDUtil.tableItem.m_ArrSPlayers[iPos] as BY_GamePlayerNode).m_iCurBetValue);
		}

		public void ReRotation(int iPos)
		{
			m_arrGun[iPos].ReRotation();
		}

		public void ChangeSeat(int iPos, int iDisplayPos)
		{
			m_arrGun[iPos].ChangeSeat(iDisplayPos);
		}

		public void ChangeToSpeGun(int iBetValue, bool bSelf, int iPos, int iDisplayPos, int iPropId)
		{
			// Set before the duplicate check, so a repeat call still extends the current special
			// gun's time even though it returns early.
			m_speGunTime[iPos] = DateTime.UtcNow.Ticks / 10000 + 20000;
			if (null != m_arrSpeGun[iPos])
			{
				Debug.Log("m_arrSpeGun[iPos] != null");
				return;
			}

			BY_GunBase gun = null;
			switch (iPropId)
			{
				case 365:
					gun = m_gunContain.AddComponent<BY_Mine>();
					break;
				case 368:
					gun = m_gunContain.AddComponent<BY_Nuclear>();
					break;
				default:
					break;
			}
			gun.Init(iBetValue, bSelf, iPos, iDisplayPos, m_gunContain);
			gun.SetAssetGunPool(m_gunPool);
			m_arrSpeGun[iPos] = gun;
			m_arrBSpeGun[iPos] = true;
			// The normal gun stays in m_arrGun, hidden; ChangeToNormalGun shows it again once
			// Update expires the special gun.
			m_arrGun[iPos].Hide();
		}

		private void ChangeToNormalGun(int iPos)
		{
			if (null != m_arrSpeGun[iPos])
			{
				m_arrSpeGun[iPos].Destroy();
				// Destroy on the gun clears its own objects, then Object.Destroy removes the
				// component from the container.
				UnityEngine.Object.Destroy(m_arrSpeGun[iPos]);
				m_arrSpeGun[iPos] = null;
			}

			if (null != m_arrGun[iPos])
			{
				m_arrGun[iPos].Show();
			}
			m_arrBSpeGun[iPos] = false;
		}

		public void ThrowMine(int iPos)
		{
			// Resets the timer to now, so Update reverts to the normal gun about 1.5 s later.
			m_speGunTime[iPos] = DateTime.UtcNow.Ticks / 10000;
			if (m_arrSpeGun[iPos] != null)
			{
				(m_arrSpeGun[iPos] as BY_Mine).DestroyGunBody();
				(m_arrSpeGun[iPos] as BY_Mine).PlayAni();
			}
		}

		public void ThrowNuclear(int iPos)
		{
			m_speGunTime[iPos] = DateTime.UtcNow.Ticks / 10000;
			if (m_arrSpeGun[iPos] != null)
			{
				(m_arrSpeGun[iPos] as BY_Nuclear).DestroyGunBody();
			}
		}

		private void ChangeNormalToSplitGun(int iBetValue, bool bSelf, int iPos, int iDisplayPos, int iGunNum)
		{
			BY_SplitControl splitGun = null;
			// One split component per seat is kept and re-enabled instead of being added again.
			if (null != m_arrSplitGun[iPos])
			{
				splitGun = m_arrSplitGun[iPos] as BY_SplitControl;
			}
			else
			{
				splitGun = m_gunContain.AddComponent<BY_SplitControl>();
				m_arrSplitGun[iPos] = splitGun;
			}

			splitGun.enabled = true;
			// If the split gun is already current, the saved gun is the real normal gun; using
			// m_arrGun here would make the split gun its own base.
			splitGun.SetNoumenon((m_arrGun[iPos] == splitGun ? m_arrOldBackGun[iPos] : m_arrGun[iPos]) as BY_AdvanceGun);
			splitGun.SetGunNum(iGunNum);
			splitGun.Init(iBetValue, bSelf, iPos, iDisplayPos, m_gunContain);
			splitGun.SetAssetGunPool(m_gunPool);

			// Only save the previous gun when it is not the split gun, so a second split status
			// (e.g. speed then package) keeps the original normal gun as backup.
			if (m_arrGun[iPos] != splitGun)
			{
				m_arrOldBackGun[iPos] = m_arrGun[iPos];
			}
			m_arrGun[iPos] = splitGun;

			m_arrGun[iPos].Show();
		}

		private void ChangeSplitGunToNormalGun(int iPos)
		{
			BY_GameTableItem tableItem = PokerCommon.Util.GDUtil.tableItem as BY_GameTableItem;
			BY_GamePlayerNode gp = tableItem.m_ArrSPlayers[iPos] as BY_GamePlayerNode;
			BY_GamePlayerNode selfPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode;

			BY_SplitControl splitGun = m_arrSplitGun[iPos] as BY_SplitControl;
			if (null == splitGun)
			{
				Debug.LogError("Split gun is null");
				return;
			}
			splitGun.Hide();
			// The split component is only disabled and kept in m_arrSplitGun for reuse by the next
			// split status.
			splitGun.enabled = false;

			// Restores the normal gun saved by ChangeNormalToSplitGun and re-inits it with the
			// seat's current bet and display position, which may have changed while it was
			// replaced.
			m_arrGun[iPos] = m_arrOldBackGun[iPos];
			bool bSelf = false;
			if (selfPlayerNode.m_iTableNumExtra == iPos)
			{
				bSelf = true;
			}
			m_arrGun[iPos].Init(gp.m_iCurBetValue, bSelf, iPos, gp.m_iDisplayPos, m_gunContain);
			m_arrGun[iPos].Show();
		}

		public void SetPauseFire(bool bIsPause)
		{
			for (int i = 0; i < 4; i++)
			{
                if (m_arrGun[i] != null)
                {
                    // Current guns are either split controls or BY_AdvanceGun, the only two types
                    // placed in m_arrGun.
                    if (m_arrGun[i] is BY_SplitControl)
                    {
                        (m_arrGun[i] as BY_SplitControl).SetPauseFire(bIsPause);
                    }
                    else
                    {
                        (m_arrGun[i] as BY_AdvanceGun).SetPauseFire(bIsPause);
                    }
                }
			}
		}

		public void GunRotation(bool bIsLeft, int iAddRotation)
		{
			BY_GamePlayerNode selfPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode;
            // Manual turning and aiming apply only to the local player's seat and are ignored
            // while that player is in lock-fish status.
            if (null != m_arrGun[selfPlayerNode.m_iTableNumExtra] && !selfPlayerNode.bContainLockFishStatus())
			{
				(m_arrGun[selfPlayerNode.m_iTableNumExtra] as BY_AdvanceGun).GunRotation(bIsLeft, iAddRotation);
			}
		}

		public void AttackDirectly()
		{
			BY_GamePlayerNode selfPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode;
            if (null != m_arrGun[selfPlayerNode.m_iTableNumExtra] && !selfPlayerNode.bContainLockFishStatus())
			{
				m_arrGun[selfPlayerNode.m_iTableNumExtra].AttackWitoutClick();
			}
		}
        public void AttackDirectly(Vector3 position)
        {
            BY_GamePlayerNode selfPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode;
            if (null != m_arrGun[selfPlayerNode.m_iTableNumExtra] && !selfPlayerNode.bContainLockFishStatus())
            {
                m_arrGun[selfPlayerNode.m_iTableNumExtra].AttackWitoutClick(position);
            }
        }
		public void ChangeSelfGunSeat()
		{
			BY_GamePlayerNode selfPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode;
			// This is indexed by table seat, as the other methods are.
			m_arrGun[selfPlayerNode.m_iTableNumExtra].RefreshSeat();
		}
	}
}
