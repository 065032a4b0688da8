using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AdvanceOn fish: body templates by fish number, the fish on screen, and the id counter that
/// bullets share.
/// </summary>
public class FishManager
{
    private const string TAG = "FishManager ";

    public static FishManager self;

    public int totalId;

    /// <summary>
    /// Inactive body templates, named by fish number.
    /// </summary>
    public List<GameObject> allFishBodyList = new List<GameObject>();

    /// <summary>
    /// 屏幕上活着的鱼
    /// </summary>
    public List<AO_Fish> fishStoreList = new List<AO_Fish>();

    public static FishManager Self()
    {
        if (self == null)
        {
            self = new FishManager();
        }
        return self;
    }

    public int CreateFishId()
    {
        return totalId++;
    }

    /// <summary>
    /// Loads the body of a fish number once, as an inactive template under fishContain.
    /// </summary>
    public void LoadFishBodyToList(int fishNum)
    {
        string fishId = fishNum.ToString();
        for (int i = 0; i < allFishBodyList.Count; i++)
        {
            if (allFishBodyList[i].name.Equals(fishId))
            {
                return;
            }
        }
        GameObject fishBody = Sdk.Tools.makeInstance("BY/Game/fish/prefab/" + fishId, AO_GameMain.self.fishContain.transform, Vector3.one, false, false);
        if (fishBody == null)
        {
            CPrint.printError(TAG + "不存在鱼路径：" + "BY/Game/fish/prefab/" + fishId);
            return;
        }
        fishBody.name = fishId;
        fishBody.transform.localScale = Vector3.one;
        Sdk.Tools.setLayerRecursively(fishBody, AO_GameMain.self.fishContain.layer);
        fishBody.SetActive(false);
        allFishBodyList.Add(fishBody);
    }

    /// <summary>
    /// Falls back to the first template when the number was not loaded.
    /// </summary>
    public GameObject GetFishPrefabByFishNum(int fishNum)
    {
        for (int i = 0; i < allFishBodyList.Count; i++)
        {
            if (allFishBodyList[i].name.Equals(fishNum.ToString()))
            {
                return allFishBodyList[i];
            }
        }
        return allFishBodyList.Count > 0 ? allFishBodyList[0] : null;
    }

    /// <summary>
    /// 出一队鱼
    /// </summary>
    public void CreateFishTeam(AO_Custom.FishTeam team)
    {
        for (int i = 0; i < team.fishDataList.Count; i++)
        {
            fishStoreList.Add(new AO_Fish(team.fishDataList[i]));
        }
    }

    /// <summary>
    /// Moves every fish; dead fish and fish that reached the gun leave the list.
    /// </summary>
    public void UpdateFish(float deltaTime)
    {
        for (int i = fishStoreList.Count - 1; i >= 0; i--)
        {
            AO_Fish fish = fishStoreList[i];
            if (!fish.isDead)
            {
                fish.UpdateFish(deltaTime);
            }
            if (fish.isDead)
            {
                fish.DestroyBody();
                fishStoreList.RemoveAt(i);
            }
        }
    }

    public void Clear()
    {
        for (int i = 0; i < fishStoreList.Count; i++)
        {
            fishStoreList[i].DestroyBody();
        }
        fishStoreList.Clear();
        allFishBodyList.Clear();
        self = null;
    }
}
