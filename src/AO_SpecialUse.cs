using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State of the AdvanceOn skills: frozen fish, lock-on (with its target list and markers),
/// violent shots and the triple gun.
/// </summary>
public class AO_SpecialUse
{
    private const string TAG = "AO_SpecialUse ";

    public static AO_SpecialUse self;

    /// <summary>
    /// 冰冻中
    /// </summary>
    public bool isFrozen = false;
    private float frozenEndTime;

    /// <summary>
    /// 暴力射击
    /// </summary>
    public bool isViolent = false;
    /// <summary>
    /// 三联发
    /// </summary>
    public bool isMoreGun = false;
    /// <summary>
    /// Number of fish that may be locked at once (one per gun that fires).
    /// </summary>
    public int moreGun_count = 1;
    /// <summary>
    /// 锁定（自动发射）
    /// </summary>
    public bool isLocking = false;
    /// <summary>
    /// Set when a skill that needs auto fire ends; the next update releases the lock.
    /// </summary>
    public bool isPrepareUpLock = false;

    private List<AO_Fish> lockFishList = new List<AO_Fish>();

    public static AO_SpecialUse Self()
    {
        if (self == null)
        {
            self = new AO_SpecialUse();
        }
        return self;
    }

    /// <summary>
    /// 进入关卡时重置
    /// </summary>
    public void Load()
    {
        isFrozen = false;
        isViolent = false;
        isMoreGun = false;
        moreGun_count = 1;
        isLocking = false;
        isPrepareUpLock = false;
        lockFishList.Clear();
        ShowLockTags();
    }

    /// <summary>
    /// 冰冻所有鱼，持续冰冻技能的时间
    /// </summary>
    public void Frozen()
    {
        isFrozen = true;
        frozenEndTime = Time.time + AO_Param.skill_frozen.GetFloatCurTime();
    }

    /// <summary>
    /// Fish that died since the last update are dropped first, so every fish returned has a body.
    /// </summary>
    public List<AO_Fish> GetLockFishList()
    {
        RemoveDeadLockFish();
        return lockFishList;
    }

    private void RemoveDeadLockFish()
    {
        for (int i = lockFishList.Count - 1; i >= 0; i--)
        {
            if (lockFishList[i].isDead || lockFishList[i].go_FishBody == null)
            {
                lockFishList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// isNewest puts the fish first, so the player's latest pick is shot by gun 0; the list keeps
    /// at most moreGun_count fish.
    /// </summary>
    public void AddNewLockFishToList(AO_Fish fish, bool isNewest)
    {
        if (fish == null || fish.isDead || lockFishList.Contains(fish))
        {
            return;
        }
        if (isNewest)
        {
            lockFishList.Insert(0, fish);
        }
        else
        {
            lockFishList.Add(fish);
        }
        while (lockFishList.Count > Mathf.Max(1, moreGun_count))
        {
            lockFishList.RemoveAt(lockFishList.Count - 1);
        }
        ShowLockTags();
    }

    /// <summary>
    /// Called every frame by the bottom and operation panels.
    /// </summary>
    public void Update_SpecialUse()
    {
        if (isFrozen && Time.time >= frozenEndTime)
        {
            isFrozen = false;
        }

        if (isPrepareUpLock)
        {
            isPrepareUpLock = false;
            isLocking = false;
            moreGun_count = 1;
            lockFishList.Clear();
        }

        RemoveDeadLockFish();
        ShowLockTags();
    }

    /// <summary>
    /// Puts one marker over each locked fish and hides the rest.
    /// </summary>
    private void ShowLockTags()
    {
        if (AO_OperationUI.self == null || AO_MyRoot.self == null)
        {
            return;
        }
        List<GameObject> tagList = AO_OperationUI.self.lockFishTagList;
        for (int i = 0; i < tagList.Count; i++)
        {
            if (isLocking && i < lockFishList.Count)
            {
                Vector3 screen = AO_GameMain.self.CameraFish.WorldToScreenPoint(lockFishList[i].go_FishBody.transform.position);
                screen.z = 0;
                Vector3 world = AO_MyRoot.self.Camera_UI_Info.ScreenToWorldPoint(screen);
                tagList[i].transform.position = new Vector3(world.x, world.y, tagList[i].transform.position.z);
                tagList[i].SetActive(true);
            }
            else
            {
                tagList[i].SetActive(false);
            }
        }
    }
}
