/*
 * Reads mouse input each frame and fires the guns. In lock mode it fires every frame, subject to
 * the cooldown, and a held mouse button picks a fish to add to the lock list. Otherwise, holding
 * the left button fires unless the pointer is over the UI. SendFire checks a cooldown flag and the
 * bullet count, then restores the flag after the fire interval. Each volley covers one or three
 * guns: it finds each gun's angle, remembers it, animates and rotates the gun, and requests a
 * bullet from BulletManager.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Happy_BuYu.Game;
using PokerCommon.Music;
using PokerCommon.Util;

/// <summary>
/// 发射子弹、获得鱼碰撞点
/// </summary>
public class GunLogic : MonoBehaviour
{
	//-----------------log-----------------
	private const string TAG = "GunLogic ";
	//--------------------------------------

	public static GunLogic self;

	/// <summary>
	/// 长按左键发射子弹
	/// </summary>
	private bool isSendFire = true;

	/// <summary>
	/// 记录最近发射子弹角度
	/// </summary>
	private int[] rememberLastAngleArr = new int[] { 90, 90, 90 };

	/// <summary>
	/// 鼠标 点坐标 检测 与鱼的刷新点碰撞
	/// </summary>
	private List<CollisionPoint> mouseCollisionPointList = new List<CollisionPoint>();

	void Awake()
	{
		self = this;
	}

	void Start()
	{
		// SetHaveFire is also called by name through Invoke, so renaming it breaks the cooldown
		// reset.
		SetHaveFire();
	}

	private void SetHaveFire()
	{
		isSendFire = true;
	}

	void Update()
	{
		//----------------------------------平板鱼雷锁定鱼发射----------------------------------
		if (AO_SpecialUse.self != null && AO_SpecialUse.self.isLocking)
		{
			// In lock mode shots fire without a button press, and the mouse check here skips the
			// UI test.
			SendFire();
			if (Input.GetMouseButton(0))
			{
				CheckMouseAndFishCollisions();
			}
			return;
		}

		//----------------------------------鼠标左键发射----------------------------------
		if (!isSendFire)
		{
			// Ignores the button while the cooldown is running.
			return;
		}

		if (Input.GetMouseButton(0))
		{
			if (AO_MyRoot.self != null)
			{
				// A press that lands on the UI does not fire.
				if (AO_MyRoot.self.IsTouchUI())
				{
					return;
				}
			}
			SendFire();
		}
	}

	/// <summary>
	/// 开炮
	/// </summary>
	public void SendFire()
	{
		if (!isSendFire)
		{
			return;
		}

		//判断发射子弹,如果有 子弹充足
		if (!AO_TopUI.self.CheckAndReduceBullet())
		{
			return;
		}

		// The flag is cleared and then restored by SetHaveFire after the interval from AO_Param.
		isSendFire = false;
		Invoke("SetHaveFire", AO_Param.GetFireIntervalTime());

		int fireCount = 1;
		if (AO_SpecialUse.self.isMoreGun)
		{
			// The loop index serves as both the gun index and the index into the three-slot angle
			// array.
			fireCount = 3;
		}
		for (int index = 0; index < fireCount; index++)
		{
			int angle = 0;
			AO_Fish lockFish = null;
			if (AO_SpecialUse.self.isLocking)
			{
				//锁定鱼
				List<AO_Fish> lockFishList = AO_SpecialUse.self.GetLockFishList();
				if (lockFishList.Count > 0)
				{
					// With fewer locked fish than guns, the extra guns aim at the first fish.
					// Example: with 2 fish, gun 2 targets fish 0.
					if (index < lockFishList.Count)
					{
						lockFish = lockFishList[index];
					}
					else
					{
						lockFish = lockFishList[0];
					}
					angle = lockFish.GetFishAndGunAngle(AO_Gun.GetGun(index));
				}
				else
				{
					// In lock mode with no targets, each gun repeats its last angle, which starts
					// at 90.
					angle = rememberLastAngleArr[index];
				}
			}
			else
			{
				// Without a lock, the angle is computed from the mouse position relative to this
				// gun.
				angle = AO_Tools.GetSceenOnePointToGunAngle_Left(Input.mousePosition.x, Input.mousePosition.y, AO_Gun.GetGun(index));
			}

			// Stored so a later lock-mode volley with no targets can reuse it.
			rememberLastAngleArr[index] = angle;

			AO_Gun.PlayGunFireAnim(index);
			AO_Gun.SetGunAngle(index, angle);
			// The violent flag is read at firing time, so each bullet keeps the state it was fired
			// with.
			BulletManager.Self().CreateBullet(angle, lockFish, AO_Gun.GetGun(index),AO_SpecialUse.self.isViolent);
		}

		// One shot sound plays per volley, not per gun.
		MusicManage.PlayMusicByNum("gunShot", -1);
	}

	/// <summary>
	/// 鼠标和鱼的碰撞检测
	/// </summary>
	private void CheckMouseAndFishCollisions()
	{
		// A single reusable point holds the mouse position.
		if (mouseCollisionPointList.Count <= 0)
		{
			mouseCollisionPointList.Add(new CollisionPoint((int)Input.mousePosition.x, (int)Input.mousePosition.y));
		}
		else
		{
			mouseCollisionPointList[0].x = (int)Input.mousePosition.x;
			mouseCollisionPointList[0].y = (int)Input.mousePosition.y;
		}

		for (int i = 0; i < FishManager.self.fishStoreList.Count; i++)
		{
			AO_Fish fish = FishManager.self.fishStoreList[i];
			if (BY_FishCollision.OccurCollision(mouseCollisionPointList, fish.GetCollisions()))
			{
				AO_SpecialUse.self.AddNewLockFishToList(fish, true);
				// Only the first fish hit, in list order, is added per frame.
				break;
			}
		}
	}

	public void StopFire()
	{
		// Cancels any pending reset and allows firing again at once.
		CancelInvoke("SetHaveFire");
		isSendFire = true;
	}
}
