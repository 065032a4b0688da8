/*
 * Keeps one inactive template body per fish number, loaded from prefabs under the fish container,
 * which AQ_Fish.Init clones. A lazily created singleton holds the template list, a storage list
 * and fields for a last-pool effect. EnterFirstCreateFish runs Init on every fish in the tank
 * list, and clear destroys the templates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Happy_BuYu.GlobalVO;

/// <summary>
/// 鱼管理器
/// </summary>
public class AQ_FishManager
{
    public static AQ_FishManager self;
    /// <summary>
    /// 唯一的鱼
    /// </summary>
    public int totalId;
    /// <summary>
    /// 所有鱼物体的list
    /// </summary>
    public List<GameObject> allFishBodyList = new List<GameObject>();

    /// <summary>
    /// 鱼仓库
    /// </summary>
    public List<AQ_Fish> fishStoreList = new List<AQ_Fish>();

    /// <summary>
    /// Creates the instance on the first call. AQ_Fish.Init reads the static field directly rather
    /// than going through this method.
    /// </summary>
    public static AQ_FishManager Self()
    {
        if (self == null)
        {
            self = new AQ_FishManager();
        }
        return self;
    }

    /// <summary>
    /// 加载当前鱼列表的所有body 模型
    /// </summary>
    public void LoadFishBodys()
    {
        // Loads one template per config entry; repeated fish numbers are skipped by the name check
        // in LoadFishBodyToList.
        for (int i = 0, length = AQ_FishData.m_listFishCofAttri.Count; i < length; i++)
        {
            //加载体鱼体
            LoadFishBodyToList(AQ_FishData.m_listFishCofAttri[i].fishNum);
        }
    }

    /// <summary>
    /// 仅仅加载鱼体
    /// </summary>
    public void LoadFishBodyToList(int fishNum)
    {
        string fishId = fishNum.ToString();
        bool isNew = false;
        // isNew turns true when a template with this name is already loaded, and loading happens
        // only while it stays false.
        for (int i = 0; i < allFishBodyList.Count; i++)
        {
            if (allFishBodyList[i].name.Equals(fishId))
            {
                isNew = true;
                break;
            }
        }
        if (!isNew)
        {
            GameObject fishBody = Sdk.Tools.makeInstance("BY/Game/fish/prefab/" + fishId, AQ_GameMain.self.fishContain.transform, Vector3.one, false, false);
            if (fishBody == null)
            {
                CPrint.printError("不存在鱼路径："+ "BY/Game/fish/prefab/" + fishId);
                // A missing prefab is logged and skipped, leaving no template for that number, so
                // GetFishPrefabByFishNum falls back to the first template.
                return;
            }

            fishBody.name = fishId;
            fishBody.transform.localScale = Vector3.one;
            // The added TweenColor starts disabled, and the named effect children below are
            // hidden, so the template starts plain.
            fishBody.AddComponent<TweenColor>().enabled = false;//禁用高亮组件
            Transform tmp = fishBody.transform.FindChild("eff_fish_bingdong");
            if (tmp != null)
            {
                tmp.gameObject.SetActive(false);
            }
            tmp = fishBody.transform.FindChild("eff_jiansu");
            if (tmp != null)
            {
                tmp.gameObject.SetActive(false);
            }
            tmp = fishBody.transform.FindChild("fish_quan1");
            if (tmp != null)
            {
                tmp.gameObject.SetActive(false);
            }
            tmp = fishBody.transform.FindChild("yy");
            if (tmp != null)
            {
                tmp.gameObject.SetActive(false);
            }
            // Templates take the container's layer and are kept inactive; the list name is the
            // fish number used for lookups.
            Sdk.Tools.setLayerRecursively(fishBody, AQ_GameMain.self.fishContain.layer);
            fishBody.SetActive(false);
            fishBody.name = fishNum + "";
            allFishBodyList.Add(fishBody);
        }
    }

    /// <summary>
    /// 根据鱼类型获得预设物体
    /// </summary>
    /// <param name="fishNum"></param>
    /// <returns></returns>
    public GameObject GetFishPrefabByFishNum(int fishNum)
    {
        for (int i = 0; i < allFishBodyList.Count; i++)
        {
            if (allFishBodyList[i].name.Equals(fishNum.ToString()))
            {
                return allFishBodyList[i];
            }
        }
        // Unknown numbers get the first template. With no templates loaded, the indexer throws
        // ArgumentOutOfRangeException.
        return allFishBodyList[0];
    }

    /// <summary>
    /// 第一次加载鱼缸的开始动画
    /// </summary>
    public void EnterFirstCreateFish()
    {
        for (int i = 0; i < AQ_Aquarium.aquarium.fishTankList.Count; i++)
        {
            AQ_Fish fish = AQ_Aquarium.aquarium.fishTankList[i];
            fish.Init();
        }


    }

    /// <summary>
    /// 清空鱼列表
    /// </summary>
    public void clear()
    {
        for (int i = 0; i < allFishBodyList.Count; i++)
        {
            // Only templates are destroyed; bodies cloned by AQ_Fish.Init are separate objects and
            // are not held in this list.
            GameObject.Destroy(allFishBodyList[i]);
        }
        allFishBodyList.Clear();
    }

    #region 最后的鱼池特效
    /// <summary>
    /// 是否最后鱼池
    /// </summary>
    public bool isLastTeamFish = false;
    /// <summary>
    /// 最后鱼池存活的鱼数
    /// </summary>
    public List<AQ_Fish> lastTeamLiveFishList = new List<AQ_Fish>();
    #endregion
}
