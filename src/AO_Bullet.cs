/*
 * Manages one reusable shot and its capture net. The constructor clones the shot and net templates
 * held by AO_GameMain, collects four collision vertices, then calls Init, which is also the reuse
 * path. Init poses the shot at its gun, aims a TweenPosition along the firing angle or at a locked
 * fish, and plays it. When that tween finishes, HitFish swaps the shot for the net and plays the
 * net's color tween. When the net tween finishes, HideFishNet clears isUseing so BulletManager can
 * hand the bullet out again.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Happy_BuYu.Game;

/// <summary>
/// 子弹,炮弹,金币
/// </summary>
public class AO_Bullet
{
	//-----------------log-----------------
	private const string TAG = "AO_Bullet ";
	//--------------------------------------

	public int id;
	/// <summary>
	/// Shot instance cloned from AO_GameMain.shot_clone; it is kept and reused across every Init
	/// call.
	/// </summary>
	public GameObject go;

	/// <summary>
	/// 非gui屏幕坐标(world)
	/// </summary>
	public TweenPosition tweenPos;

	/// <summary>
	/// Firing angle in degrees around the local Y axis; its sign picks the side of the gun the shot
	/// travels toward.
	/// </summary>
	public float angle;

	/// <summary>
	/// 捕获渔网
	/// </summary>
	public GameObject fishNet;
	public TweenColor fishNet_tweenColor;

	/// <summary>
	/// True from Init until HideFishNet runs; BulletManager only reuses a bullet while this is
	/// false.
	/// </summary>
	public bool isUseing = false;

	/// <summary>
	/// 锁定鱼
	/// </summary>
	public AO_Fish lockFish;

	/// <summary>
	/// 哪支炮发的
	/// </summary>
	public GameObject gun;
	/// <summary>
	/// 是否暴击子弹
	/// </summary>
	public bool isViolent = false;

	/// <summary>
	/// Integer screen positions of the four vertices, rebuilt in place by WorldToScreenPoint and
	/// returned by GetCollisions.
	/// </summary>
	protected List<CollisionPoint> m_lisCollisionPoint = new List<CollisionPoint>();
	public List<Transform> vexList = new List<Transform>();

	public AO_Bullet(float angle, AO_Fish lockFish, GameObject gun, bool isViolent)
	{
		// The id comes from FishManager's generator, so bullets and fish draw numbers from the
		// same counter.
		id = FishManager.self.CreateFishId();
		this.angle = angle;

		go = Sdk.Tools.Instantiate(AO_GameMain.self.shot_clone, AO_GameMain.self.bulletContain.transform, Vector3.zero, Vector3.one);
		tweenPos = go.GetComponent<TweenPosition>();

		fishNet = Sdk.Tools.Instantiate(AO_GameMain.self.fishNet, AO_GameMain.self.bulletContain.transform, Vector3.zero, Vector3.one);
		fishNet_tweenColor = fishNet.GetComponent<TweenColor>();

		Transform bulletTf = go.transform;
		// The shot prefab is expected to have children named Collsion0 to Collsion3; their order
		// fixes the order of the collision points.
		for (int i = 0; i < 4; i++)
		{
			Transform vex = bulletTf.FindChild("Collsion" + i);
			vexList.Add(vex);
		}

		// All per-shot setup is in Init, so a new bullet and a reused one go through the same
		// steps.
		Init(angle, lockFish, gun, isViolent);
	}

	public void Init(float angle, AO_Fish lockFish, GameObject gun, bool isViolent)
	{
		isUseing = true;
		fishNet.SetActive(false);
		this.angle = angle;
		this.lockFish = lockFish;
		// The shot_KB child is visible only for violent shots.
		go.transform.FindChild("shot_KB").gameObject.SetActive(isViolent);
		this.gun = gun;
		this.isViolent = isViolent;

		// The order matters: SetTweenPosition reads the local position that SetPositionAndAngle
		// has just copied from the gun, and uses it as the tween start.
		SetPositionAndAngle();

		SetTweenPosition();
		go.SetActive(true);
		//求出瞄准时间
		if (lockFish != null)
		{
			// The fish position goes from the fish camera to screen space, then into the bullet
			// camera's world space, so the target is in the shot's coordinates.
			Vector3 tragetScreenPos = AO_GameMain.self.CameraFish.WorldToScreenPoint(lockFish.go_FishBody.transform.position);
			tragetScreenPos = AO_GameMain.self.CameraGunBullet.ScreenToWorldPoint(tragetScreenPos);
			tweenPos.to = tragetScreenPos;
			float curAngle = Mathf.Abs(angle * Mathf.PI / 180.0f);
			// Path length is the horizontal offset divided by the sine of the angle, both
			// truncated to int. Example: an offset of 15 at 30 degrees gives 15 / 0.5 = 30, and
			// with shootRange 30 the duration is 1 second.
			int lineLength = (int)(Mathf.Abs((int)(tweenPos.to.x - tweenPos.from.x)) / Mathf.Sin(curAngle));
			tweenPos.duration = 1.0f * lineLength / BulletManager.self.shootRange;
		}
		else
		{
			// Unlocked shots always take one second to travel the full shootRange.
			tweenPos.duration = 1.0f;
		}

		// The callback is added as one-shot, so reusing the bullet does not stack HitFish handlers
		// on the tween.
		EventDelegate.Add(tweenPos.onFinished, HitFish, true);
		// The tween restarts from the new start point on every reuse.
		tweenPos.ResetToBeginning();
		tweenPos.PlayForward();
	}

	public void SetPositionAndAngle()
	{
		// The shot starts at the firing gun's local position.
		go.transform.localPosition = gun.transform.localPosition;
		go.transform.localEulerAngles = new Vector3(0, angle, 0);
	}

	public void SetTweenPosition()
	{
		Transform lastGoTf = go.transform;
		// The target keeps the spawn height; only x and z depend on the angle.
		Vector3 p_to = new Vector3();
		p_to.x = 0;
		p_to.y = lastGoTf.localPosition.y;
		p_to.z = 0;

		// Both branches give x = shootRange·sin(angle) and z = shootRange·cos(angle). Example: 30
		// degrees with range 30 gives x = 15 and z ≈ 25.98 before the gun offset is added.
		if (angle < 0)
		{
			float angleWithGun = 0;
			angleWithGun = -angle * Mathf.Deg2Rad;
			float angleX = Mathf.Sin(angleWithGun);
			float angleY = Mathf.Cos(angleWithGun);

			p_to.x = -BulletManager.self.shootRange * angleX;
			p_to.z = BulletManager.self.shootRange * angleY;
		}
		else
		{
			float angleWithGun = 0;
			angleWithGun = angle * Mathf.Deg2Rad;
			float angleX = Mathf.Sin(angleWithGun);
			float angleY = Mathf.Cos(angleWithGun);

			p_to.x = BulletManager.self.shootRange * angleX;
			p_to.z = BulletManager.self.shootRange * angleY;
		}

		// The target is offset by the shot's spawn position, so it is measured from the
		// gun position and not from the origin.
		p_to += new Vector3(lastGoTf.localPosition.x, 0, lastGoTf.localPosition.z);

		tweenPos.from = lastGoTf.localPosition;
		tweenPos.to = p_to;
	}

	public void WorldToScreenPoint()
	{
		// Each vertex is projected through the bullet camera. The list grows on the first call and
		// is overwritten in place afterward.
		for (int i = 0; i < vexList.Count; i++)
		{
			Vector3 screenPos = AO_GameMain.self.CameraGunBullet.WorldToScreenPoint(vexList[i].position);
			if (i >= m_lisCollisionPoint.Count)
			{
				m_lisCollisionPoint.Add(new CollisionPoint((int)screenPos.x, (int)screenPos.y));
			}
			else
			{
				m_lisCollisionPoint[i].x = (int)screenPos.x;
				m_lisCollisionPoint[i].y = (int)screenPos.y;
			}
		}
	}

	public List<CollisionPoint> GetCollisions()
	{
		// The live list is returned, so its values change on the next WorldToScreenPoint call.
		return m_lisCollisionPoint;
	}

	public void HitFish()
	{
		go.SetActive(false);
		// The net appears where the shot stopped.
		fishNet.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, go.transform.localPosition.z);

		// Turning the net off and then on forces an enable cycle, so a net still active from an
		// earlier hit restarts.
		fishNet.SetActive(false);
		fishNet.SetActive(true);
		fishNet_tweenColor.ResetToBeginning();
		fishNet_tweenColor.PlayForward();
		// One-shot callback that frees the bullet once the net fade ends.
		EventDelegate.Add(fishNet_tweenColor.onFinished, HideFishNet, true);
	}

	public void HideFishNet()
	{
		// Marks the bullet free for reuse and drops the lock reference.
		isUseing = false;
		lockFish = null;
		fishNet.SetActive(false);
	}

	/// <summary>
	/// 在CreateBullet时 锁定的目标掏出了屏幕 需要处理:锁定的子弹撞中的鱼
	/// </summary>
	public void CheckLockFish_BulletHitFish()
	{
		// Does nothing when there is no lock or the locked fish is dead.
		if (lockFish == null || lockFish.isDead)
		{
			return;
		}
		Vector3 lockFishScreenPos = AO_GameMain.self.CameraFish.WorldToScreenPoint(lockFish.go_FishBody.transform.position);
		// The angle is recomputed from the fish's current screen position relative to the gun,
		// then the shot is re-posed at the gun.
		angle = AO_Tools.GetSceenOnePointToGunAngle_Left(lockFishScreenPos.x, lockFishScreenPos.y, gun);
		SetPositionAndAngle();
		Vector3 tragetScreenPos = AO_GameMain.self.CameraFish.WorldToScreenPoint(lockFish.go_FishBody.transform.position);
		tragetScreenPos = AO_GameMain.self.CameraGunBullet.ScreenToWorldPoint(tragetScreenPos);
		// The target is shifted by the first collision vertex's local x.
		tragetScreenPos.x += vexList[0].localPosition.x;
		// Only the end point changes; the start point and duration stay as Init set them.
		tweenPos.to = tragetScreenPos;
		// If the shot is already hidden, its flight is over, so the bullet is passed directly to
		// the locked fish's Deal.
		if (!go.activeSelf)
		{
			lockFish.Deal(this);
		}
	}
}
