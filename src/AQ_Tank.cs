using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using PokerCommon.Model.Msg;
using Sdk;

/// <summary>
/// The fish tank of the open aquarium: state icons over the fish, the food in the water, and a
/// producing fish eating food, which the server turns into fish coins and experience.
/// </summary>
public class AQ_Tank : MonoBehaviour
{
    private const string TAG = "AQ_Tank ";

    private const string statePath = "BY/Game/aquarium/prefab/";

    public static AQ_Tank self;

    /// <summary>
    /// 是否在喂食状态
    /// </summary>
    public static bool IsFeeding = false;

    /// <summary>
    /// Fish whose eat request is waiting for its reply; they do not look for food meanwhile.
    /// </summary>
    public static List<AQ_Fish> sendFishList = new List<AQ_Fish>();

    /// <summary>
    /// 水中的鱼食
    /// </summary>
    public List<FishFood> fishFoodList = new List<FishFood>();

    /// <summary>
    /// 鱼食：缓慢下沉，被吃掉或沉到底后消失
    /// </summary>
    public class FishFood
    {
        /// <summary>
        /// 下沉速度（每秒）
        /// </summary>
        public const float SINK_SPEED = 0.5f;

        public bool isAlive = true;
        public Transform trans;

        /// <summary>
        /// Where the food will be a moment later, so a chasing fish leads its target.
        /// </summary>
        public Vector3 getNextPosition()
        {
            return trans.position + Vector3.down * SINK_SPEED * Time.fixedDeltaTime;
        }
    }

    void Awake()
    {
        self = this;
    }

    void OnDestroy()
    {
        if (self == this)
        {
            self = null;
        }
        IsFeeding = false;
        sendFishList.Clear();
    }

    /// <summary>
    /// 创建状态图标：饥饿（可产出），生病，高兴
    /// </summary>
    public GameObject creatStateObj(int state, Transform parent)
    {
        string name = "state_hunger";
        if (state == AQ_Fish.STATE_ILLNESS)
        {
            name = "state_illness";
        }
        else if (state == AQ_Fish.STATE_SMILL)
        {
            name = "state_happy";
        }
        return creatObj(name, parent, new Vector3(0, 0.4f, -0.1f));
    }

    /// <summary>
    /// 创建状态气泡
    /// </summary>
    public GameObject creatStateQiPaoObj(Transform parent, Vector3 localPos)
    {
        return creatObj("aq_qpk", parent, localPos);
    }

    private GameObject creatObj(string name, Transform parent, Vector3 localPos)
    {
        GameObject go = Tools.makeInstance(statePath + name, parent, localPos);
        go.name = name;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        go.layer = parent.gameObject.layer;
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The nearest living food, or null when the water holds none.
    /// </summary>
    public FishFood GetNearFishFood(AQ_Fish fish)
    {
        FishFood near = null;
        float minDist = float.MaxValue;
        for (int i = 0; i < fishFoodList.Count; i++)
        {
            FishFood food = fishFoodList[i];
            if (!food.isAlive || food.trans == null)
            {
                continue;
            }
            float dist = Vector3.Distance(fish.go_FishBody_tm.position, food.trans.position);
            if (dist < minDist)
            {
                minDist = dist;
                near = food;
            }
        }
        return near;
    }

    /// <summary>
    /// The food is used up and the produce request sent; the fish waits in sendFishList.
    /// </summary>
    public void FishEatFood(AQ_Fish fish, FishFood food)
    {
        food.isAlive = false;
        fishFoodList.Remove(food);
        if (food.trans != null)
        {
            Destroy(food.trans.gameObject);
        }
        if (sendFishList.Contains(fish))
        {
            return;
        }
        sendFishList.Add(fish);
        SendFishEat(fish);
    }

    void Update()
    {
        // Food sinks and is gone once it leaves the bottom of the screen.
        for (int i = fishFoodList.Count - 1; i >= 0; i--)
        {
            FishFood food = fishFoodList[i];
            if (!food.isAlive || food.trans == null)
            {
                fishFoodList.RemoveAt(i);
                continue;
            }
            food.trans.position = food.getNextPosition();
            Vector3 screen = AQ_GameMain.self.CameraFish.WorldToScreenPoint(food.trans.position);
            if (screen.y < 0)
            {
                food.isAlive = false;
                Destroy(food.trans.gameObject);
                fishFoodList.RemoveAt(i);
            }
        }
    }

    #region 协议
    [StructLayout(LayoutKind.Sequential)]
    public class ReqFishEat
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int fishId;
    }

    public static void SendFishEat(AQ_Fish fish)
    {
        CPrint.printString(TAG + "SendFishEat fishId=" + fish.id);
        ReqFishEat req = new ReqFishEat();
        req.fishId = fish.id;
        BY_LbHttpMsgReq.HttpSendMsg((byte)GD_Event_DefAll.GetTank, req);
    }

    /// <summary>
    /// After the result int: fish id, fish-coin total, experience total, then the fish's next
    /// produce and next sick times in seconds.
    /// </summary>
    public static void HandleInfoRes(byte[] pMsg)
    {
        DataInputStream d = new DataInputStream(pMsg, 4);
        int fishId = d.ReadInt();
        AQ_Aquarium.aquarium.fishCoin = d.ReadInt();
        AQ_Aquarium.aquarium.totalExp = d.ReadInt();
        long nextProduceTime = Tools.JavaTimeToUnityTime(d.ReadInt() * 1000L);
        long nextSickTime = Tools.JavaTimeToUnityTime(d.ReadInt() * 1000L);
        AQ_Aquarium.aquarium.aq_upgrade = AQ_UpgradeData.GetUpgradeByExp(AQ_Aquarium.aquarium.totalExp);

        AQ_Fish fish = sendFishList.Find(f => f.id == fishId);
        if (fish != null)
        {
            sendFishList.Remove(fish);
            fish.nextProduceTime = nextProduceTime;
            fish.nextSickTime = nextSickTime;
            if (fish.fishMono != null)
            {
                fish.CheckFishState();
            }
        }

        if (UI_Lb_Top.self != null)
        {
            UI_Lb_Top.self.SetMoneyEtc(6, AQ_Aquarium.aquarium.fishCoin);
            if (AQ_Aquarium.aquarium.aq_upgrade != null)
            {
                UI_Lb_Top.self.RefreshAquariumInfo();
            }
        }
    }
    #endregion
}
