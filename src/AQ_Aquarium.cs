using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using PokerCommon.Model.Msg;
using Sdk;

/// <summary>
/// The player's aquarium: fish in the tank and in storage, fish coins and experience, and the
/// summary and fish-list requests.
/// </summary>
public class AQ_Aquarium
{
    private const string TAG = "AQ_Aquarium ";

    public static AQ_Aquarium aquarium = new AQ_Aquarium();

    /// <summary>
    /// 鱼缸中的鱼
    /// </summary>
    public List<AQ_Fish> fishTankList = new List<AQ_Fish>();
    /// <summary>
    /// 仓库中的鱼
    /// </summary>
    public List<AQ_Fish> fishStorageList = new List<AQ_Fish>();
    /// <summary>
    /// 鱼币
    /// </summary>
    public int fishCoin;
    /// <summary>
    /// 累计经验
    /// </summary>
    public int totalExp;
    /// <summary>
    /// 当前等级
    /// </summary>
    public AQ_Upgrade aq_upgrade;

    /// <summary>
    /// The body is built (or shown again) at once while the aquarium scene is open.
    /// </summary>
    public void AddFishToFishTankList(AQ_Fish fish)
    {
        fish.fishPos_Type = 1;
        if (!fishTankList.Contains(fish))
        {
            fishTankList.Add(fish);
        }
        if (AQ_GameMain.self != null)
        {
            fish.Init();
        }
    }

    public void RemoveFishToFishTankList(AQ_Fish fish)
    {
        fishTankList.Remove(fish);
        fish.HideFishBody();
    }

    public void AddFishToFishStorageList(AQ_Fish fish)
    {
        fish.fishPos_Type = 2;
        if (!fishStorageList.Contains(fish))
        {
            fishStorageList.Add(fish);
        }
    }

    /// <summary>
    /// Drops the fish from both lists and destroys its body.
    /// </summary>
    public void RemoveFish(AQ_Fish fish)
    {
        fishTankList.Remove(fish);
        fishStorageList.Remove(fish);
        fish.DestroyFishBody();
    }

    public void RemoveFishById(int id)
    {
        AQ_Fish fish = fishTankList.Find(f => f.id == id);
        if (fish == null)
        {
            fish = fishStorageList.Find(f => f.id == id);
        }
        if (fish != null)
        {
            RemoveFish(fish);
        }
    }

    /// <summary>
    /// 鱼缸已用容量
    /// </summary>
    public int GetTankHaveCapacity()
    {
        int have = 0;
        for (int i = 0; i < fishTankList.Count; i++)
        {
            have += fishTankList[i].fishCof.population;
        }
        return have;
    }

    /// <summary>
    /// 鱼缸最大容量（由水族箱等级决定）
    /// </summary>
    public int GetTankMaxCapacity()
    {
        return aq_upgrade == null ? 0 : aq_upgrade.capacity;
    }

    /// <summary>
    /// True when a fish taking population places still fits in the tank.
    /// </summary>
    public bool CheckTankEnoughSpace(int population)
    {
        return GetTankHaveCapacity() + population <= GetTankMaxCapacity();
    }

    #region 协议
    [StructLayout(LayoutKind.Sequential)]
    public class ReqGetAquaSummary
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
    }

    [StructLayout(LayoutKind.Sequential)]
    public class ReqGetFish
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int pos;//1-鱼缸，2-仓库
    }

    public static void SendGetAquaSummary()
    {
        CPrint.printString(TAG + "SendGetAquaSummary");
        BY_LbHttpMsgReq.HttpSendMsg((byte)GD_Event_DefAll.GetAquaSummary, new ReqGetAquaSummary());
    }

    /// <summary>
    /// 获取鱼列表 pos：1-鱼缸，2-仓库
    /// </summary>
    public static void SendGetFish(int pos)
    {
        CPrint.printString(TAG + "SendGetFish pos=" + pos);
        ReqGetFish req = new ReqGetFish();
        req.pos = pos;
        BY_LbHttpMsgReq.HttpSendMsg((byte)GD_Event_DefAll.GetFish, req);
    }

    /// <summary>
    /// After the result int: total experience, fish coins. The tank fish are asked for next.
    /// </summary>
    public static void HandleInfoRes(byte[] pMsg)
    {
        DataInputStream d = new DataInputStream(pMsg, 4);
        aquarium.totalExp = d.ReadInt();
        aquarium.fishCoin = d.ReadInt();
        aquarium.aq_upgrade = AQ_UpgradeData.GetUpgradeByExp(aquarium.totalExp);

        if (UI_Lb_Top.self != null)
        {
            UI_Lb_Top.self.SetMoneyEtc(6, aquarium.fishCoin);
            if (aquarium.aq_upgrade != null)
            {
                UI_Lb_Top.self.RefreshAquariumInfo();
            }
        }
        SendGetFish(1);
    }

    /// <summary>
    /// After the result int: the place, the count, then per fish id, table number, grown minutes
    /// and the enter, next-produce and next-sick times in seconds. The list of that place is
    /// replaced.
    /// </summary>
    public static void HandleInfoRes_GetFish(byte[] pMsg)
    {
        DataInputStream d = new DataInputStream(pMsg, 4);
        int pos = d.ReadInt();
        int count = d.ReadInt();

        List<AQ_Fish> oldList = pos == 1 ? aquarium.fishTankList : aquarium.fishStorageList;
        for (int i = oldList.Count - 1; i >= 0; i--)
        {
            aquarium.RemoveFish(oldList[i]);
        }

        for (int i = 0; i < count; i++)
        {
            int id = d.ReadInt();
            int fishCofNum = d.ReadInt();
            AQ_Fish fish = new AQ_Fish(fishCofNum);
            fish.id = id;
            fish.fishGrowTime = d.ReadInt();
            fish.enterGrowTime = BY_GlobalData.GetServerTime();
            fish.enterTime = Tools.JavaTimeToUnityTime(d.ReadInt() * 1000L);
            fish.nextProduceTime = Tools.JavaTimeToUnityTime(d.ReadInt() * 1000L);
            fish.nextSickTime = Tools.JavaTimeToUnityTime(d.ReadInt() * 1000L);
            if (pos == 1)
            {
                aquarium.AddFishToFishTankList(fish);
                if (AQ_GameMain.self != null)
                {
                    fish.EnterFishGrade();
                }
            }
            else
            {
                aquarium.AddFishToFishStorageList(fish);
            }
        }

        if (pos == 2)
        {
            AQ_Storage.isSendGetStorageFish = true;
            if (AQ_Storage.self != null)
            {
                AQ_Storage.self.ReceiveSendGetStorageFish();
            }
        }
    }
    #endregion
}
