/*
 * Models one aquarium fish. Init builds or reuses its body and ties it to a movement track, an
 * AQ_FishMono helper and the shared animation manager. Update then either plays a one-second
 * entrance slide or advances the track, checks growth and turns the state icons toward the camera.
 * CheckFishState compares the millisecond produce and sickness deadlines with server time to pick
 * a state, and re-arms itself through Invoke callbacks on the helper. SetFishState swaps icons
 * under a camera-facing anchor and opens or closes a bubble; the icon appears after a delay that
 * Update counts down. Init must run before Update.
 */
using UnityEngine;
using System.Collections.Generic;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Sdk;

/// <summary>
/// 鱼
/// </summary>
public class AQ_Fish : Happy_BuYu.Game.BY_FishBase
{
	private const string TAG = "AO_Fish ";

    /// <summary>
    /// 普通状态
    /// </summary>
    public const int STATE_NORMAL = 0;
    /// <summary>
    /// 可产出
    /// </summary>
    public const int STATE_PRODUCE = 1;
    /// <summary>
    /// 生病
    /// </summary>
    public const int STATE_ILLNESS = 2;
    /// <summary>
    /// 高兴
    /// </summary>
    public const int STATE_SMILL = 3;

    /// <summary>
    /// 唯一Id
    /// </summary>
    public int id;
    /// <summary>
    /// 鱼数字类型
    /// </summary>
    public int fishNum;
    /// <summary>
    /// 鱼模型
    /// </summary> 
    public GameObject go_FishBody;
    /// <summary>
    /// 产出倒计时距离条
    /// </summary>
    public UIProgressBar hungerTimeBar;
    /// <summary>
    /// 鱼在世界中的位置
    /// </summary>
    public Transform go_FishBody_tm;
    /// <summary>
    /// 饥饿图标
    /// </summary>
    public GameObject stateHungerObj;
    /// <summary>
    /// 生病图标
    /// </summary>
    public GameObject stateIllObj;
    /// <summary>
    /// 高兴图标
    /// </summary>
    public GameObject stateSmill;
    /// <summary>
    /// 气泡图标
    /// </summary>
    public GameObject stateQiPao;
    /// <summary>
    /// Animator on the bubble object. SetFishState plays its clip forward to open the bubble and
    /// with speed -1 to close it.
    /// </summary>
    private Animator qiPaoAnimator;
    /// <summary>
    /// Anchor child named state_point under the body, holding the bubble and state icons. Update
    /// turns it toward the camera each frame.
    /// </summary>
    private Transform curStateTrans;
    /// <summary>
    /// Icon chosen by SetFishState to appear once delayShowTime runs out. It is null when the state
    /// shows no icon.
    /// </summary>
    private GameObject delayShowObj;
    /// <summary>
    /// Seconds left before delayShowObj is activated. It is set to 0.3 when a state with an icon
    /// starts and counted down in Update.
    /// </summary>
    private float delayShowTime;
    /// <summary>
    /// 鱼转弯角度
    /// </summary>
    public float fishAngle;
    /// <summary>
    /// 鱼成长分钟
    /// </summary>
    public int fishGrowTime;
    /// <summary>
    /// 第一次进入的时间
    /// </summary>
    public long enterTime;
    /// <summary>
    /// 下次产出的时间
    /// </summary>
    public long nextProduceTime;
    /// <summary>
    /// 下次生病的时间
    /// </summary>
    public long nextSickTime;
    /// <summary>
    /// 开始计算成长的时间
    /// </summary>
    public long enterGrowTime;

    /// <summary>
    /// 鱼数据
    /// </summary>
    public Happy_BuYu.GlobalVO.AQ_FishCof fishCof;

    /// <summary>
    /// 鱼运动轨迹
    /// </summary>
    public AQ_FishTrack fishTrack;
    /// <summary>
    /// 鱼行为脚本
    /// </summary>
    public AQ_FishMono fishMono;

    /// <summary>
    /// 1--在鱼缸，2--鱼仓库
    /// </summary>
    public int fishPos_Type = 1;
    /// <summary>
    /// 播放速度
    /// </summary>
    public int frameSpeed = 1;
    /// <summary>
    /// 移动速度
    /// </summary>
    public float speed = 1.0f;
    //***********************鱼点击区域宽高
    /// <summary>
    /// 鱼宽
    /// </summary>
    public int half_w;
    /// <summary>
    /// 鱼高
    /// </summary>
    public int half_h;
    /// <summary>
    /// 发送生长协议状态
    /// </summary>
    public bool isSendGrowUp = false;

    /// <summary>
    /// 新状态
    /// </summary>
    public int state = 0;
    /// <summary>
    /// 旧状态
    /// </summary>
    public int oldState = 0;
    /// <summary>
    /// 成长需要的鱼化石列表
    /// </summary>
    private List<int> growNeedList;
    /// <summary>
    /// 是否正在播放进入动画
    /// </summary>
    private bool isInit;

    /// <summary>
    /// Loads the config for the given number and copies its fishNum. No body exists until Init
    /// runs.
    /// </summary>
    public AQ_Fish(int fishCofNum)
    {
        fishCof = Happy_BuYu.GlobalVO.AQ_FishData.GetAQ_FishCofByNum(fishCofNum);
        fishNum = fishCof.fishNum;
    }

    /// <summary>
    /// 初始化鱼体介绍方法
    /// </summary>
    public void Init()
    {
		// A null body means first use, or a body destroyed by DestroyFishBody, since Unity's null
		// check is true for destroyed objects. Hidden bodies take the else branch and are only
		// reactivated.
		if (go_FishBody == null) {
            // The manager's inactive template for this number is cloned under the fish container.
            // An unknown number falls back to the first template.
            GameObject prefab = AQ_FishManager.self.GetFishPrefabByFishNum(fishNum);
            go_FishBody = Tools.Instantiate(prefab, AQ_GameMain.self.fishContain.transform, Vector3.zero, Vector3.one);
            m_iFishType = fishNum;
            m_pFishBodyInfo = go_FishBody;
            if (m_pAnimation == null)
            {
                // The Animation lives on a child named after the fish number, e.g. fishNum 12
                // looks up child "12".
                m_pAnimation = m_pFishBodyInfo.transform.FindChild(m_iFishType + string.Empty).GetComponent<Animation>();
            }

            InitShader();

            // Registration and the speed setup happen only when the body is first created, so a
            // reused body keeps its earlier registration.
            AQ_GameMain.self.fishAnimManage.Register(this, OnPlayedCallBackFishAni);
            AQ_GameMain.self.fishAnimManage.ChangeSpeed(this, Happy_BuYu.Game.BY_FishAnimManage.speed_FishAni);
            PlayAnimation(0);
        }
        else
        {
            go_FishBody.SetActive(true);
        }


        go_FishBody_tm = go_FishBody.transform;
        go_FishBody_tm.localScale = Vector3.one * fishCof.scale;

        // Icons hang under state_point; when the prefab lacks that child, one is created here.
        curStateTrans = go_FishBody_tm.FindChild("state_point");
        if (curStateTrans == null)
        {
            curStateTrans = new GameObject("state_point").transform;
            curStateTrans.parent = go_FishBody_tm;
            curStateTrans.localPosition = Vector3.zero;
            curStateTrans.localRotation = Quaternion.identity;
            // The inverse scale cancels the body scale so icons keep their size: scale 2 gives
            // 0.5, and 2 × 0.5 = 1.
            curStateTrans.localScale = Vector3.one * 1 / fishCof.scale;
        }

        Transform tmpT = curStateTrans.FindChild("aq_qpk");
        if (tmpT != null)
        {
            stateQiPao = tmpT.gameObject;
        }
        else
        {
            // Existing children named aq_qpk, state_hunger, state_illness and state_happy are
            // reused. Only the bubble is created here when missing; SetFishState creates the other
            // icons on demand.
            stateQiPao = AQ_Tank.self.creatStateQiPaoObj(curStateTrans, new Vector3(0, 0.4f, -0.1f));
        }
        qiPaoAnimator = stateQiPao.GetComponent<Animator>();
        tmpT = curStateTrans.FindChild("state_hunger");
        if (tmpT != null)
        {
            stateHungerObj = tmpT.gameObject;
        }
        tmpT = curStateTrans.FindChild("state_illness");
        if (tmpT != null)
        {
            stateIllObj = tmpT.gameObject;
        }
        tmpT = curStateTrans.FindChild("state_happy");
        if (tmpT != null)
        {
            stateSmill = tmpT.gameObject;
        }

        if (fishTrack == null)
        {
            fishTrack = new AQ_FishTrack();
        }
        fishTrack.fish = this;
        // Type -1 is set before InitData. GetRandomWorldPos picks an area type from it and stores
        // the result back in type.
        fishTrack.type = -1;
        fishTrack.InitData();

        // The fish starts at one random point and is aimed at a second one, so it begins a
        // turn-then-swim leg at once.
        go_FishBody_tm.localPosition = fishTrack.GetRandomWorldPos(-1);
        fishTrack.SetAimPosAndSpeedVec(fishTrack.GetRandomWorldPos(-1));

        // The animation speed follows the movement speed reported by getSpeed.
        AQ_GameMain.self.fishAnimManage.ChangeSpeed(this, fishTrack.getSpeed());



        // fishMono must be set before CheckFishState below, which schedules its timers through
        // fishMono.Invoke.
        fishMono = go_FishBody.GetComponent<AQ_FishMono>();
        if (fishMono == null)
        {
            fishMono = go_FishBody.AddComponent<AQ_FishMono>();
        }
        fishMono.fish = this;

        //半宽和半高
        half_w = fishCof.half_w;
        half_h = fishCof.half_h;

        // This runs after curStateTrans and the icons are found, because SetFishState may create
        // icons under that anchor and drives the bubble animator.
        CheckFishState();

        growNeedList = fishCof.GetGrowNeedArr();

        go_FishBody.SetActive(true);

        // When the top UI exists it lists the fish; HideFishBody and DestroyFishBody remove it
        // again.
        if (AQ_FishTopUI.self != null)
        {
            AQ_FishTopUI.self.addFish(this);
        }
    }

    #region 鱼的实例化



    /// <summary>
    /// 刚进入子游戏的时候的鱼成长动画
    /// </summary>
    public void EnterFishGrade()
    {
        // Sets up a slide from x in (-4, 0], height 4 and depth 30 to (0, 0, 30), facing +X, which
        // Update plays over one second. IsInitPause is raised so the slide waits while the UI
        // panels checked in Update are open.
        isInit = true;
        IsInitPause = true;
        float x = (float)AQ_FishTrackBase.ran.NextDouble() * -4;
        initStartPos = new Vector3(x, 4, 30);
        go_FishBody_tm.localPosition = initStartPos;
        go_FishBody_tm.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));
        initTargetPos = new Vector3(0, 0, 30);
        mFactor = 0f;
    }
    /// <summary>
    /// 是否暂停
    /// </summary>
    public static bool IsInitPause = false;
    /// <summary>
    /// 进入动画过度因子
    /// </summary>
    private float mFactor = 0f;
    /// <summary>
    /// 每帧过度因子
    /// </summary>
    private float mAmountPerDelta = 0;
    /// <summary>
    /// 过度目标位置
    /// </summary>
    private Vector3 initTargetPos;
    /// <summary>
    /// 起始点
    /// </summary>
    private Vector3 initStartPos;

    public void Update()
    {
        // The entrance slide takes priority: while isInit is set, the track, growth and icons are
        // not updated.
        if (isInit)
        {
            // IsInitPause is static, so the first fish that finds both panels closed clears the
            // pause for every fish.
            if (IsInitPause)
            {
                if (UIManager.UiIsShow("192") || UIManager.UiIsShow("182"))
                {
                    return;
                }
                else
                {
                    IsInitPause = false;
                }
            }
            // mFactor grows by 1 per second, so the slide lasts one second; at 60 fps it gains
            // about 0.0167 per frame.
            mFactor += 1f * Time.deltaTime;
            mFactor = Mathf.Clamp01(mFactor);

            go_FishBody_tm.localPosition = initStartPos * (1 - mFactor) + initTargetPos * mFactor;
            if (mFactor >= 1f)
            {
                isInit = false;
            }
            return;
        }
        fishTrack.Update();
        checkFishGrowUp();

        if (curStateTrans != null)
        {
            Transform tra = AQ_GameMain.self.CameraFish.transform;
            // The y component is zeroed so the icons turn only around the vertical axis toward the
            // camera and never tilt.
            curStateTrans.forward = new Vector3(tra.position.x - curStateTrans.position.x, 0,
                tra.position.z - curStateTrans.position.z);
        }

        //是否在喂食状态，如果是，刷新距离条
        if (AQ_Tank.IsFeeding && hungerTimeBar != null)
        {
            hungerTimeBar.value = getProduceTimeRate();
        }
        //是否超过延时，如果是，执行延时动作
        if (delayShowTime > 0)
        {
            delayShowTime -= Time.deltaTime;
            // The icon appears on the frame the countdown crosses zero. If a later SetFishState
            // call left delayShowObj null, nothing is shown.
            if (delayShowTime <= 0 && delayShowObj != null)
            {
                delayShowObj.SetActive(true);
            }
        }
    }
    #endregion

    #region 鱼协议响应方法

    /// <summary>
    /// 隐藏鱼方法
    /// </summary>
    public void HideFishBody()
    {
        // Keeps go_FishBody so a later Init reuses it through the SetActive branch instead of
        // cloning a new one.
        if (go_FishBody != null)
        {
            go_FishBody.SetActive(false);
        }
        if (AQ_FishTopUI.self != null)
        {
            AQ_FishTopUI.self.removeFish(this);
        }
    }

    /// <summary>
    /// 删除鱼方法
    /// </summary>
    public void DestroyFishBody()
    {
        if (go_FishBody != null)
        {
            // The field still refers to the destroyed body, but Unity treats it as null
            // afterwards, so Init would clone a new body.
            GameObject.Destroy(go_FishBody);
        }
        if (AQ_FishTopUI.self != null)
        {
            AQ_FishTopUI.self.removeFish(this);
        }
    }
    #endregion

    #region  鱼轨迹方向

    /// <summary>
    /// 获取相机在指定距离处的视野边界
    /// </summary>
    /// <returns></returns>
    private float[] GetCorners(float distance)
    {
        Camera aimCamrea = AQ_GameMain.self.CameraFish;
        Transform tra = aimCamrea.transform;
        Vector3[] corners = new Vector3[4];

        float halfFOV = (aimCamrea.fieldOfView * 0.5f) * Mathf.Deg2Rad;
        float aspect = aimCamrea.aspect;

        // The view's half-height at this distance is distance × tan(fov/2), and its half-width is
        // that times aspect. With fov 60 at distance 10 this gives about 5.77 high, and at aspect
        // 16/9 about 10.26 wide.
        float height = distance * Mathf.Tan(halfFOV);
        float width = height * aspect;

        // UpperLeft  
        corners[0] = tra.position - (tra.right * width);
        corners[0] += tra.up * height;
        corners[0] += tra.forward * distance;

        // UpperRight  
        corners[1] = tra.position + (tra.right * width);
        corners[1] += tra.up * height;
        corners[1] += tra.forward * distance;

        // BottomLeft  
        corners[2] = tra.position - (tra.right * width);
        corners[2] -= tra.up * height;
        corners[2] += tra.forward * distance;

        // BottomRight  
        corners[3] = tra.position + (tra.right * width);
        corners[3] -= tra.up * height;
        corners[3] += tra.forward * distance;
        // The returned order is left x, right x, top y, bottom y of the view rectangle in world
        // coordinates.
        return new float[] { corners[0].x, corners[1].x, corners[0].y, corners[2].y };
    }

    #endregion

    #region 鱼功能部分
    /// <summary>
    /// 获取鱼成长需要的时间 单位秒
    /// </summary>
    /// <returns></returns>
    public int getGrowTime()
    {
        //成长需要时间单位是分钟
        if (fishCof.GetGrowNeedType() == 1 && fishGrowTime >= 0)
        {
            // Growth is counted in minutes: remaining seconds = (needed − grown) × 60, minus the
            // seconds since enterGrowTime while in the tank. With need 10, grown 4 and 90 s
            // elapsed, this gives 360 − 90 = 270.
            int growNeedTime = fishCof.GetGrowNeedTime();
            //在鱼缸
            if (fishPos_Type == 1)
            {
                long serverTime = BY_GlobalData.GetServerTime();
                int diff_time = (int)((serverTime - enterGrowTime) / 1000);
                int rTime = (growNeedTime - fishGrowTime) * 60 - diff_time;
                return rTime;
            }
            else
            {
                // In storage no elapsed time is subtracted, so the countdown holds while the fish
                // is stored.
                int rTime = (growNeedTime - fishGrowTime) * 60;
                return rTime;
            }
        }
        // -1 means growth is not time-based or fishGrowTime is negative. checkFishGrowUp checks
        // the type first, so this value does not trigger growth.
        return -1;
    }
    /// <summary>
    /// 获取鱼产出剩余时间
    /// </summary>
    /// <returns>秒</returns>
    public int getProduceTime()
    {
        // Both times are in milliseconds, and integer division truncates toward zero: 1500 ms left
        // gives 1, and -500 ms gives 0.
        long now = BY_GlobalData.GetServerTime();
        long result = nextProduceTime - now;
        return (int)(result / 1000);
    }
    /// <summary>
    /// 获取距离条状态比率
    /// </summary>
    /// <returns></returns>
    public float getProduceTimeRate()
    {
        int nextTime = getProduceTime();
        if (nextTime > 0)
        {
            // productionTime is in minutes, so the rate is the elapsed share of a full cycle: 5
            // minutes with 120 s left gives (300 − 120) / 300 = 0.6.
            float result = (fishCof.productionTime * 60 - nextTime) * 1f / (fishCof.productionTime * 60);
            return result;
        }
        // A due or past timer shows a full bar.
        return 1f;
    }

    /// <summary>
    /// 鱼移动到鱼缸显示list 或鱼仓库list
    /// </summary>
    /// <param name="pos_Type">1--鱼缸 2--鱼仓库</param>
    public void MoveFishToListByPos_Type(int pos_Type)
    {
        // Moving to the same place does nothing, so the list changes and the entrance slide are
        // not repeated. Values other than 1 or 2 only change fishPos_Type.
        if (fishPos_Type == pos_Type)
        {
            return;
        }
        fishPos_Type = pos_Type;
        if (fishPos_Type == 1)
        {
            AQ_Aquarium.aquarium.AddFishToFishTankList(this);
            AQ_Aquarium.aquarium.fishStorageList.Remove(this);

            // A fish moved into the tank replays the entrance slide.
            EnterFishGrade();
        }
        else if (fishPos_Type == 2)
        {
            AQ_Aquarium.aquarium.RemoveFishToFishTankList(this);
            AQ_Aquarium.aquarium.AddFishToFishStorageList(this);
        }
    }

    /// <summary>
    /// 鱼加速
    /// </summary>
    /// <param name="time">加速时间</param>
    public void AddSpeed(float time)
    {
        // The track adds its boost for time seconds, while RestoreSpeed separately resets the base
        // speed to 1 after 2 seconds, whatever time was given.
        fishTrack.AddSpeed(time);
        fishMono.Invoke("RestoreSpeed", 2f);
    }


    #endregion

    #region ***********鱼的状态切换
    /// <summary>
    /// 检查鱼状态
    /// </summary>
    public void CheckFishState()
    {
        // The state is rebuilt from normal on every call, using only the two server-time
        // deadlines.
        state = STATE_NORMAL;
        long nowTime = BY_GlobalData.GetServerTime();
        long diff_pro_t = nextProduceTime - nowTime;
        long diff_sick_t = nextSickTime - nowTime;

        CPrint.printError(id + "鱼产出时间：" + nextProduceTime);
        CPrint.printError(id + "鱼产出时间02：" + diff_pro_t);

        CPrint.printError(id + "鱼生病时间：" + nextSickTime);
        CPrint.printError(id + "鱼生病时间02：" + diff_sick_t);

        // When both deadlines have passed, the earlier one wins: produce due 3000 ms ago and
        // sickness due 1000 ms ago gives STATE_PRODUCE. A tie also goes to produce.
        if (diff_pro_t <= 0 && diff_sick_t <= 0)
        {
            if (diff_pro_t <= diff_sick_t)
            {
                state = STATE_PRODUCE;
            }
            else
            {
                state = STATE_ILLNESS;
            }
        }
        else if (diff_pro_t <= 0)
        {
            state = STATE_PRODUCE;
        }
        else if (diff_sick_t <= 0)
        {
            state = STATE_ILLNESS;
        }

        // Each future deadline schedules a recheck in whole seconds plus one: 4500 ms left gives
        // 4500 / 1000 + 1 = 5 s.
        if (diff_pro_t > 0)
        {
            //在time秒之后调用方法fun
            fishMono.Invoke("SetFishProduce", diff_pro_t / 1000 + 1);
        }
        if (diff_sick_t > 0)
        {
            fishMono.Invoke("SetFishIllness", diff_sick_t / 1000 + 1);
        }
        // SetFishState compares state with oldState, so oldState must still hold the previous
        // state here and is updated only afterwards.
        SetFishState();
        oldState = state;
    }

    /// <summary>
    /// 设置鱼的状态
    /// </summary>
    private void SetFishState()
    {
        bool isOn = false;
        // Cleared first, so a pending countdown shows no icon unless this state picks one.
        delayShowObj = null;
        if (state == STATE_NORMAL)
        {
            if (stateHungerObj != null)
            {
                stateHungerObj.SetActive(false);
            }
            if (stateIllObj != null)
            {
                stateIllObj.SetActive(false);
            }
            //老状态
            if (oldState == STATE_ILLNESS)
            {
                if (stateSmill == null)
                {
                    stateSmill = AQ_Tank.self.creatStateObj(STATE_SMILL, curStateTrans);
                }
                delayShowObj = stateSmill;
                isOn = true;
                //生病转普通，2秒后重新检测状态
                fishMono.Invoke("SetFishIllness", 2f);
            }
            else if (stateSmill != null)
            {
                stateSmill.SetActive(false);
            }
        }
        else if (state == STATE_PRODUCE)
        {
            if (stateIllObj != null)
            {
                stateIllObj.SetActive(false);
            }
            if (stateSmill != null)
            {
                stateSmill.SetActive(false);
            }
            // Icons are created on first need and reused afterwards.
            if (stateHungerObj == null)
            {
                stateHungerObj = AQ_Tank.self.creatStateObj(state, curStateTrans);
            }
            isOn = true;
            delayShowObj = stateHungerObj;
        }
        else if (state == STATE_ILLNESS)
        {
            if (stateHungerObj != null)
            {
                stateHungerObj.SetActive(false);
            }
            if (stateSmill != null)
            {
                stateSmill.SetActive(false);
            }
            if (stateIllObj == null)
            {
                stateIllObj = AQ_Tank.self.creatStateObj(state, curStateTrans);
            }
            isOn = true;
            delayShowObj = stateIllObj;
        }

        if (isOn)
        {
            // The bubble opens only on an actual state change. Staying in the same shown state
            // leaves it as it is and starts no new delay.
            if (oldState != state)
            {
                stateQiPao.SetActive(true);
                qiPaoAnimator.speed = 1;
                qiPaoAnimator.Play("Take 001", 0, 0f);
                delayShowTime = 0.3f;
            }
        }
        else
        {
            // With no icon to show, the clip is replayed at speed -1 to close the bubble.
            qiPaoAnimator.speed = -1;
            AnimatorStateInfo info = qiPaoAnimator.GetCurrentAnimatorStateInfo(0);
            qiPaoAnimator.Play("Take 001", 0, info.length);
        }

        //如果显示鱼栏在显示，就刷新
        if (AQ_FishTopUI.self != null)
        {
            AQ_FishTopUI.self.updateFishState(this);
        }
    }
    #endregion

    /// <summary>
    /// 鱼体是否点击
    /// </summary>
    /// <param name="x">鼠标位置x</param>
    /// <param name="y">鼠标位置y</param>
    /// <returns></returns>
    public bool CheckIsOnClickFish(float x, float y)
    {
        //伸缩后的鱼位置为中心  X轴向左，Y轴向上
        Vector3 p = AQ_GameMain.self.CameraFish.WorldToScreenPoint(go_FishBody_tm.position);

        // The hit test is a screen-space rectangle around the projected body position, with
        // inclusive edges. Centre (400, 300) with half_w 50 and half_h 30 accepts x 350–450 and y
        // 270–330.
        float tmp_x1 = p.x;
        float tmp_y1 = p.y;
        //检测区域坐标  
        //左边
        float tmp_x2 = tmp_x1 - half_w;
        //右边
        float tmp_x3 = tmp_x1 + half_w;
        //上面
        float tmp_y2 = tmp_y1 + half_h;
        //下面
        float tmp_y3 = tmp_y1 - half_h;

        //判断点击的点是否在矩形边框内  
        if (x >= tmp_x2 && x <= tmp_x3 && y <= tmp_y2 && y >= tmp_y3)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 鱼长大了
    /// </summary>
    public void FishGrowUpdate()
    {
        // Switches to the next stage's config through nextNum, then refreshes the scale, growth
        // needs and hit box from it.
        fishCof = Happy_BuYu.GlobalVO.AQ_FishData.GetAQ_FishCofByNum(fishCof.nextNum);
        go_FishBody_tm.localScale = Vector3.one * fishCof.scale;
        growNeedList = fishCof.GetGrowNeedArr();
        half_w = fishCof.half_w;
        half_h = fishCof.half_h;
    }
    /// <summary>
    /// 检查鱼成长
    /// </summary>
    public void checkFishGrowUp()
    {
        // isSendGrowUp makes the level-up request go out only once; nothing in this class clears
        // it.
        if (isSendGrowUp)
            return;
        int growType = fishCof.GetGrowNeedType();
        //达到时间要求
        if (growType == 1 && getGrowTime() <= 0)
        {
            isSendGrowUp = true;
            AQ_FishInfo.SendFishUpLevel(this, 1, 1);
        }
    }

    /// <summary>
    /// 鱼播放动画
    /// </summary>
    /// <param name="type"></param>
    public void PlayAnimation(int type)
    {
        // type indexes the animation manager's action name array; Init plays index 0.
        AQ_GameMain.self.fishAnimManage.Play(this, Happy_BuYu.Game.BY_FishAnimManage.actNameArr_FishAniAct[type]);
    }
}
