using System.Collections.Generic;
using UnityEngine;
using Happy_BuYu.Game;
using Happy_BuYu.GlobalVO;

/// <summary>
/// The aquarium opened from the mode tab: its fish camera and fish container in the lobby, the
/// fish bodies and the tank, and the per-frame update of the tank fish.
/// </summary>
public class AQ_GameMain : MonoBehaviour
{
    private const string TAG = "AQ_GameMain ";

    public static AQ_GameMain self;

    /// <summary>
    /// 看鱼的相机，鱼在它前方约30处
    /// </summary>
    public Camera CameraFish;
    /// <summary>
    /// 鱼的父节点
    /// </summary>
    public GameObject fishContain;
    /// <summary>
    /// 鱼动画管理
    /// </summary>
    public BY_FishAnimManage fishAnimManage;

    /// <summary>
    /// Builds the aquarium if needed, loads the fish bodies and asks for the summary; the tank fish
    /// follow in the summary reply.
    /// </summary>
    public static void OpenAQ_Game()
    {
        CPrint.printString(TAG + "OpenAQ_Game");
        if (self == null)
        {
            GameObject go = new GameObject("AQ_GameMain");
            go.AddComponent<AQ_GameMain>();
        }
        AQ_FishManager.Self().LoadFishBodys();
        UIManager.OpenUI("197", null, 0f, 0f);
        AQ_Aquarium.SendGetAquaSummary();
    }

    /// <summary>
    /// Closes the aquarium panels and destroys the scene objects; the fish data stays in
    /// AQ_Aquarium and the bodies are rebuilt on the next open.
    /// </summary>
    public static void closeAQ_Game()
    {
        CPrint.printString(TAG + "closeAQ_Game");
        if (self == null)
        {
            return;
        }
        UIManager.HideUI("182");
        UIManager.HideUI("192");
        UIManager.HideUI("199");
        UIManager.HideUI("200");
        UIManager.DestroyUI("197");

        if (AQ_FishManager.self != null)
        {
            AQ_FishManager.self.clear();
        }
        Destroy(self.gameObject);
        self = null;
    }

    void Awake()
    {
        self = this;

        GameObject camera_go = new GameObject("CameraFish");
        camera_go.transform.parent = transform;
        camera_go.transform.localPosition = Vector3.zero;
        CameraFish = camera_go.AddComponent<Camera>();

        fishContain = new GameObject("fishContain");
        fishContain.transform.parent = transform;
        fishContain.transform.localPosition = Vector3.zero;
        fishAnimManage = fishContain.AddComponent<BY_FishAnimManage>();
        fishAnimManage.Init();

        gameObject.AddComponent<AQ_Tank>();
    }

    void Update()
    {
        // A copy, because growing or moving a fish may change the tank list.
        List<AQ_Fish> tankList = new List<AQ_Fish>(AQ_Aquarium.aquarium.fishTankList);
        for (int i = 0; i < tankList.Count; i++)
        {
            if (tankList[i].go_FishBody != null && tankList[i].go_FishBody.activeSelf)
            {
                tankList[i].Update();
            }
        }
    }

    void OnDestroy()
    {
        if (self == this)
        {
            self = null;
        }
    }
}
