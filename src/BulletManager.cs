/*
 * Keeps one shared pool of AO_Bullet objects. CreateBullet re-initialises the first bullet that is
 * not in use, or builds a new one when all are busy, so the list only grows. HideAllBullet marks
 * every bullet free and hides its shot.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 子弹管理,复用空闲子弹
/// </summary>
public class BulletManager
{
	public static BulletManager self;

	/// <summary>
	/// CreateBulletId returns the current value before incrementing it, so ids start at 0.
	/// </summary>
	public int totalId;

	public List<AO_Bullet> bulletStoreList = new List<AO_Bullet>();

	/// <summary>
	/// 射程
	/// </summary>
	public float shootRange = 30f;

	public static BulletManager Self()
	{
		if (self == null)
		{
			self = new BulletManager();
		}
		return self;
	}

	public int CreateBulletId()
	{
		return totalId++;
	}

	public void CreateBullet(float angle, AO_Fish fish, GameObject gun, bool isViolent)
	{
		bool isReused = false;
		for (int i = 0; i < bulletStoreList.Count; i++)
		{
			// A bullet is free once its net fade has ended or HideAllBullet has run.
			if (!bulletStoreList[i].isUseing)
			{
				bulletStoreList[i].Init(angle, fish, gun, isViolent);
				isReused = true;
				break;
			}
		}

		if (!isReused)
		{
			bulletStoreList.Add(new AO_Bullet(angle, fish, gun, isViolent));
		}
	}

	public void HideAllBullet()
	{
		for (int i = 0; i < bulletStoreList.Count; i++)
		{
			// Marking bullets free lets the next CreateBullet calls reuse them.
			bulletStoreList[i].isUseing = false;
			bulletStoreList[i].go.SetActive(false);
		}
	}
}
