using System.Collections.Generic;
using UnityEngine;
using Happy_BuYu.Game;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;

/// <summary>
/// Controller of the AdvanceOn scene (BY_AOSGame): holds the cameras, containers and templates
/// that AO_Load builds, sends the fish waves of the current custom on time, lets bullets hit
/// fish, and ends the custom when the gun dies, the bullets run out or every fish is gone.
/// </summary>
public class AO_GameMain : MonoBehaviour
{
    private const string TAG = "AO_GameMain ";

    public static AO_GameMain self;

    public BY_LbPlayerNode lobbyPlayerNode;

    /// <summary>
    /// 看鱼的相机（透视，鱼在前方）
    /// </summary>
    public Camera CameraFish;
    /// <summary>
    /// 炮和子弹的相机（正交，俯视）
    /// </summary>
    public Camera CameraGunBullet;

    public GameObject bgContain;
    public GameObject fishContain;
    public GameObject bulletContain;
    public GameObject gunContain;

    /// <summary>
    /// 掉落界面
    /// </summary>
    public GameObject bf_DropPanel;
    public GameObject shot_clone;
    public GameObject fishNet;
    public GameObject gunSeat;
    public GameObject gunEff_Violent;
    public GameObject dropItem_clone;
    public GameObject dropScore_clone;
    public GameObject dropScoreAnim_clone;
    /// <summary>
    /// 炮被鱼撞击的特效，按攻击阶段
    /// </summary>
    public GameObject[] hitGunbombArr;

    /// <summary>
    /// See AO_Gun.GetGun for the slot layout.
    /// </summary>
    public List<GameObject[]> gunList = new List<GameObject[]>();
    public List<CollisionPoint> gunScreenBoxList = new List<CollisionPoint>();

    /// <summary>
    /// 炮的血量
    /// </summary>
    public int gunHp;
    /// <summary>
    /// 怒气
    /// </summary>
    public int curAngerValue;
    /// <summary>
    /// 本关得分
    /// </summary>
    public int customScore;

    /// <summary>
    /// Set once the custom is won or lost; nothing moves after that.
    /// </summary>
    public bool isOver = false;

    private float gameTime = 0f;
    private int nextTeamIndex = 0;

    void Awake()
    {
        self = this;
        isOver = false;

        GameObject fishCamera = GetOrCreateChild("CameraFish");
        CameraFish = fishCamera.GetComponent<Camera>();
        if (CameraFish == null)
        {
            CameraFish = fishCamera.AddComponent<Camera>();
        }
        Transform gunCameraTrans = GetOrCreateChild("CameraGunBullet").transform;
        CameraGunBullet = gunCameraTrans.GetComponent<Camera>();
        if (CameraGunBullet == null)
        {
            // Looks straight down, so screen x is world x and screen y is world z.
            gunCameraTrans.localRotation = Quaternion.Euler(90f, 0f, 0f);
            CameraGunBullet = gunCameraTrans.gameObject.AddComponent<Camera>();
            CameraGunBullet.orthographic = true;
        }

        bgContain = GetOrCreateChild("bgContain");
        fishContain = GetOrCreateChild("fishContain");
        bulletContain = GetOrCreateChild("bulletContain");
        gunContain = GetOrCreateChild("gunContain");

        if (GetComponent<AO_Gun>() == null)
        {
            gameObject.AddComponent<AO_Gun>();
        }
    }

    private GameObject GetOrCreateChild(string name)
    {
        Transform child = transform.FindChild(name);
        if (child == null)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            child = go.transform;
        }
        return child.gameObject;
    }

    void Start()
    {
        customScore = 0;
        curAngerValue = 0;
        gameTime = 0f;
        nextTeamIndex = 0;

        AO_Load.Load();

        if (GetComponent<GunLogic>() == null)
        {
            gameObject.AddComponent<GunLogic>();
        }
    }

    void Update()
    {
        if (isOver || AO_Custom.curCustom == null)
        {
            return;
        }
        gameTime += Time.deltaTime;

        // 出鱼：队伍按时间排好序
        List<AO_Custom.FishTeam> teamList = AO_Custom.curCustom.fishTeamList;
        while (nextTeamIndex < teamList.Count && teamList[nextTeamIndex].GetTime() <= gameTime)
        {
            FishManager.self.CreateFishTeam(teamList[nextTeamIndex]);
            nextTeamIndex++;
        }

        FishManager.self.UpdateFish(Time.deltaTime);
        CheckBulletHitFish();

        if (isOver)
        {
            return;
        }
        if (gunHp <= 0)
        {
            AO_FailUI.ShowUI();
        }
        else if (nextTeamIndex >= teamList.Count && FishManager.self.fishStoreList.Count == 0)
        {
            AO_WinUI.ShowUI();
        }
        else if (AO_TopUI.self != null && AO_TopUI.self.IsBulletUsedUp() && !IsAnyBulletFlying())
        {
            AO_FailUI.ShowUI();
        }
    }

    /// <summary>
    /// A flying shot that touches a fish lands there: the net opens and the fish takes the hit.
    /// </summary>
    private void CheckBulletHitFish()
    {
        if (BulletManager.self == null)
        {
            return;
        }
        List<AO_Bullet> bulletList = BulletManager.self.bulletStoreList;
        List<AO_Fish> fishList = FishManager.self.fishStoreList;
        for (int i = 0; i < bulletList.Count; i++)
        {
            AO_Bullet bullet = bulletList[i];
            if (!bullet.isUseing || !bullet.go.activeSelf)
            {
                continue;
            }
            bullet.WorldToScreenPoint();
            for (int j = 0; j < fishList.Count; j++)
            {
                AO_Fish fish = fishList[j];
                if (fish.isDead)
                {
                    continue;
                }
                if (BY_FishCollision.OccurCollision(bullet.GetCollisions(), fish.GetCollisions()))
                {
                    bullet.tweenPos.enabled = false;
                    bullet.HitFish();
                    fish.Deal(bullet);
                    break;
                }
            }
        }
    }

    private bool IsAnyBulletFlying()
    {
        if (BulletManager.self == null)
        {
            return false;
        }
        List<AO_Bullet> bulletList = BulletManager.self.bulletStoreList;
        for (int i = 0; i < bulletList.Count; i++)
        {
            if (bulletList[i].isUseing && bulletList[i].go.activeSelf)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 炮帽血量回满
    /// </summary>
    public void SetGunHpToMax()
    {
        gunHp = AO_Param.gunHpMax;
        if (AO_BottomUI.self != null)
        {
            AO_BottomUI.self.SetGunHp();
        }
    }

    /// <summary>
    /// A fish reached the gun: it loses the fish's attack and the hit effect of that attack phase
    /// plays where the fish was.
    /// </summary>
    public void HitGun(int atkValue, int atkPhase, Vector3 fishWorldPos)
    {
        gunHp -= atkValue;
        if (gunHp < 0)
        {
            gunHp = 0;
        }
        if (AO_BottomUI.self != null)
        {
            AO_BottomUI.self.ReduceHP();
            AO_BottomUI.self.SetGunHp();
        }
        if (hitGunbombArr != null && atkPhase >= 0 && atkPhase < hitGunbombArr.Length)
        {
            GameObject bomb = hitGunbombArr[atkPhase];
            bomb.transform.position = fishWorldPos;
            bomb.SetActive(false);
            bomb.SetActive(true);
        }
    }

    /// <summary>
    /// Adds (or, negative, spends) rage within 0 and the cap, and refreshes the gauge and skill
    /// buttons.
    /// </summary>
    public void ChangeAnger(int value)
    {
        curAngerValue = Mathf.Clamp(curAngerValue + value, 0, AO_Param.angerValueMax);
        if (AO_BottomUI.self != null)
        {
            AO_BottomUI.self.ChangeAnger(value);
            AO_BottomUI.self.SetGunAnger();
            AO_BottomUI.self.CheckAngerIsEnough();
        }
    }

    /// <summary>
    /// 返回键：结束后直接退出，否则先确认
    /// </summary>
    public void ExitByPhysicalKey()
    {
        if (isOver || AO_TopUI.self == null)
        {
            ExitAO_Game();
        }
        else
        {
            AO_TopUI.self.ExitGame_Alert();
        }
    }

    /// <summary>
    /// Clears the mode's statics and goes back to the lobby scene.
    /// </summary>
    public static void ExitAO_Game()
    {
        CPrint.printString(TAG + "ExitAO_Game");
        Time.timeScale = 1;
        AO_Load.Clear();
        AO_Custom.Clear();
        AO_DropItem.Clear();
        AO_Gun.Clear();
        if (FishManager.self != null)
        {
            FishManager.self.Clear();
        }
        BulletManager.self = null;
        AO_SpecialUse.self = null;
        self = null;
        Application.LoadLevel(BY_GlobalData.unitySceneNameArr[1]);
    }

    void OnDestroy()
    {
        if (self == this)
        {
            self = null;
        }
    }
}
