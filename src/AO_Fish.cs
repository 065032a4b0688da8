using System.Collections.Generic;
using UnityEngine;
using Happy_BuYu.Game;

/// <summary>
/// An AdvanceOn fish: swims from the right edge along its track lane toward the gun on the left,
/// takes bullet damage, and drops score and items when killed. A fish that reaches the gun hurts
/// it and is gone.
/// </summary>
public class AO_Fish
{
    private const string TAG = "AO_Fish ";

    /// <summary>
    /// 鱼离相机的深度
    /// </summary>
    private const float FISH_DEPTH = 30f;
    /// <summary>
    /// 轨迹：屏幕高度分成的泳道数
    /// </summary>
    private const int LANE_COUNT = 5;
    /// <summary>
    /// 碰撞框半边长（像素，乘以模型缩放）
    /// </summary>
    private const int HALF_SIZE = 60;

    public int id;
    public AO_Custom.FishTeam.FishData fishData;
    public GameObject go_FishBody;
    public bool isDead = false;
    public int hp;

    /// <summary>
    /// Screen position, at the fish depth.
    /// </summary>
    private Vector3 screenPos;
    private float speedPixel;
    private int halfSize;
    private List<CollisionPoint> m_lisCollisionPoint = new List<CollisionPoint>();

    public AO_Fish(AO_Custom.FishTeam.FishData fishData)
    {
        id = FishManager.self.CreateFishId();
        this.fishData = fishData;
        hp = fishData.hpValue;

        GameObject prefab = FishManager.self.GetFishPrefabByFishNum(fishData.fishNum);
        go_FishBody = Sdk.Tools.Instantiate(prefab, AO_GameMain.self.fishContain.transform, Vector3.zero, Vector3.one);
        go_FishBody.transform.localScale = Vector3.one * fishData.modelScale;
        go_FishBody.SetActive(true);

        halfSize = (int)(HALF_SIZE * fishData.modelScale);
        // Track numbers pick one of the lanes; speed is the share of the screen width crossed per
        // 100 seconds, so speed 10 crosses in 10 s.
        int lane = Mathf.Abs(fishData.trackNum) % LANE_COUNT;
        screenPos = new Vector3(Screen.width + halfSize, Screen.height * (lane + 1f) / (LANE_COUNT + 1f), FISH_DEPTH);
        speedPixel = fishData.speed * Screen.width / 100f;
        SetBodyPosition();
    }

    public void UpdateFish(float deltaTime)
    {
        if (AO_SpecialUse.self == null || !AO_SpecialUse.self.isFrozen)
        {
            screenPos.x -= speedPixel * deltaTime;
            SetBodyPosition();
        }

        // Reaching the gun: it takes the fish's attack and the fish is gone without score.
        Vector3 gunScreen = AO_GameMain.self.CameraGunBullet.WorldToScreenPoint(AO_Gun.GetGun(0).transform.position);
        if (screenPos.x - halfSize <= gunScreen.x)
        {
            isDead = true;
            AO_GameMain.self.HitGun(fishData.atkValue, fishData.GetFishAtkPhase(), go_FishBody.transform.position);
        }
    }

    private void SetBodyPosition()
    {
        go_FishBody.transform.position = AO_GameMain.self.CameraFish.ScreenToWorldPoint(screenPos);
        int left = (int)screenPos.x - halfSize;
        int right = (int)screenPos.x + halfSize;
        int top = (int)screenPos.y + halfSize;
        int bottom = (int)screenPos.y - halfSize;
        if (m_lisCollisionPoint.Count == 0)
        {
            m_lisCollisionPoint.Add(new CollisionPoint(left, top));
            m_lisCollisionPoint.Add(new CollisionPoint(right, top));
            m_lisCollisionPoint.Add(new CollisionPoint(right, bottom));
            m_lisCollisionPoint.Add(new CollisionPoint(left, bottom));
        }
        else
        {
            m_lisCollisionPoint[0].x = left; m_lisCollisionPoint[0].y = top;
            m_lisCollisionPoint[1].x = right; m_lisCollisionPoint[1].y = top;
            m_lisCollisionPoint[2].x = right; m_lisCollisionPoint[2].y = bottom;
            m_lisCollisionPoint[3].x = left; m_lisCollisionPoint[3].y = bottom;
        }
    }

    public List<CollisionPoint> GetCollisions()
    {
        return m_lisCollisionPoint;
    }

    /// <summary>
    /// 鱼与炮的角度
    /// </summary>
    public int GetFishAndGunAngle(GameObject gun)
    {
        Vector3 fishScreen = AO_GameMain.self.CameraFish.WorldToScreenPoint(go_FishBody.transform.position);
        return AO_Tools.GetSceenOnePointToGunAngle_Left(fishScreen.x, fishScreen.y, gun);
    }

    /// <summary>
    /// A bullet hit: the attack comes off the health; at 0 the fish dies, drops its score (and by
    /// chance its item) and fills the rage a little.
    /// </summary>
    public void Deal(AO_Bullet bullet)
    {
        if (isDead)
        {
            return;
        }
        hp -= AO_Param.GetGunAtkValue(bullet.isViolent);
        if (hp > 0)
        {
            return;
        }
        isDead = true;

        // Drops are placed in the drop panel, whose origin is the screen centre.
        Vector3 vPos = new Vector3(screenPos.x - Screen.width / 2f, screenPos.y - Screen.height / 2f, 0);
        AO_DropItem.CreateDropItem(vPos, fishData, 0);
        if (fishData.dropItemId > 0 && Random.Range(0, 10000) < fishData.odds)
        {
            AO_DropItem.CreateDropItem(vPos, fishData, 1);
        }
        AO_GameMain.self.ChangeAnger(1);
    }

    public void DestroyBody()
    {
        if (go_FishBody != null)
        {
            Object.Destroy(go_FishBody);
            go_FishBody = null;
        }
    }
}
