/*
 * Manages the fish scene's background, its cameras and two full-screen effects: a freeze overlay
 * and a wave that sweeps across while the background changes. The constructor aligns every scene
 * camera with the main one, and AdjustCameraBg mirrors them for seats 2 and 3. FirstBG must then
 * create the first background before ReadyChangeTollGate starts a change. An external caller must
 * call Update once per frame; a frame counter drives the wave and background swap, and the freeze
 * effect runs on its own flags even when no change is active.
 */
using System;
using PokerCommon.Util;
using PokerCommon.Model;
using Happy_BuYus.Util;
using UnityEngine;
using Happy_BuYu.Util;
using Happy_BuYu.GlobalVO;
using PokerUtil;


namespace Happy_BuYu.Game
{
    /// <summary>
    /// Holds per-scene state; m_bgContain is created as a new scene object as soon as an instance
    /// is constructed, and every background and effect is parented under it.
    /// </summary>
    public class BY_BackGroundContain
    {
        //换背景消息名称
        public const string CHANGE_BACK_GROUND = "ChangeBackGround";

        //波浪后延迟换背景时常
        public const int DELAY_CHANGE_TOLLGATE_WAVE_TIME = 40;
        //波浪换背景延迟时间
        public const int DELAY_CHANGE_TOLLGATE_TIME = 50;
        //改变背景时间/之后设置背景材质
        public const int CHANGE_TOLLGATE_Change_Bg = 90;
        //波浪消失时间
        public const int CHANGE_TOLLGATE_END_TIME = 150;

        /// <summary>
        /// 3d场景 主摄像机
        /// </summary>
        public Camera fishMainCamera = null;
        /// <summary>
        /// Extra scene cameras that are kept at the main camera's position and rotation.
        /// </summary>
        public Camera threeCamera;
        public Camera fourCamera;
        public Camera fiveCamera;
        /// <summary>
        /// boss出现时，boss的特写效果
        /// </summary>
        private Camera fishBossCamera = null;
        /// <summary>
        /// 炮台摄像机
        /// </summary>
        private Camera fishGunCamera = null;

        /// <summary>
        /// 角度
        /// </summary>
        private float m_restFishCameraMove=0.195f;
        /// <summary>
        /// 视角大小
        /// </summary>
        private float m_restFishCameraRect = 0.02f;

        /// <summary>
        /// 存放背景图的容器
        /// </summary>
        private GameObject m_bgContain = new GameObject("bgContain");
        /// <summary>
        /// boss的背景出现隐藏时
        /// </summary>
        private int m_iFishBossNum=0;





        /// <summary>
        /// 当前背景图片
        /// </summary>
        private GameObject m_curBg = null;
        /// <summary>
        /// 当前背景图材质对象
        /// </summary>
        private Material m_curBg_m = null;
        /// <summary>
        /// 下一个背景图片
        /// </summary>
        private GameObject m_nextBg = null;
        /// <summary>
        /// 下一个背景图材质
        /// </summary>
        private Material m_nextBg_m = null;

        /// <summary>
        /// Frames counted since ReadyChangeTollGate; Update increments it before HandleWave and
        /// HandleBg, so the first counted frame is 1.
        /// </summary>
        private int m_iUpdateCount = 0;
        /// <summary>
        /// True while a background change is running; HandleBg clears it after frame 150.
        /// </summary>
        private bool m_bStart = false;
        /// <summary>
        /// 改变背景的效果（波浪）
        /// </summary>
        private GameObject m_changeEffect = null;
        /// <summary>
        /// 海底层角度
        /// </summary>
        private Vector3 m_bgRot = new Vector3(325, 180, 0);
        /// <summary>
        /// 海底层放大
        /// </summary>
        private Vector3 m_bgScale = new Vector3(3.3f, 3.2f, 1);
        /// <summary>
        /// 水下高度位置修改
        /// </summary>
        private Vector3 m_bgPosition = new Vector3(0, -111.6f, 15.5f);



        /// <summary>
        /// Default main camera position; AdjustCameraBg negates its z for seats 2 and 3, so (0,
        /// -90, -15) becomes (0, -90, 15).
        /// </summary>
        private UnityEngine.Vector3 pos_MainCamera = new Vector3(0, -90, -15);
        /// <summary>
        /// 摄像机当前的角度
        /// </summary>
        private float rotX_MainCamera = 35;

        /// <summary>
        /// 摄像机当前的视角大小
        /// </summary>
        private float fieldOfView_MainCamera = 33;
        /// <summary>
        /// 摄像机当前摄像机大小
        /// </summary>
        private Rect m_rect = new Rect(0, 0, 1, 1);

        /// <summary>
        /// 波浪开始的位置
        /// </summary>
        public Vector3 m_waveStartPos = new Vector3(-16.5f, -106, 5.9f);
        /// <summary>
        /// 全局镜头
        /// </summary>
        private GameObject m_globalLight = null;
        /// <summary>
        /// 冰冻全局效果从开始播放到停止特效之间间隔的帧数
        /// </summary>
        private int _iLastFrame;
        /// <summary>
        /// 是否启动冰冻全局效果
        /// </summary>
        private bool m_bPlayScreenFreeze;
        /// <summary>
        /// 冰冻全局效果停止播放效果倒数
        /// </summary>
        private bool m_bStopScreenFreeze;
        /// <summary>
        /// 特效播放了多少帧
        /// </summary>
        private int m_iPlayScreenFreezeCnt;
        /// <summary>
        /// 冰冻全局效果播放的时间
        /// </summary>
        private float m_fWaitStopTime=1.0f;
        /// <summary>
        /// Created once by PlayScreenFreeze and reused afterwards; StopScreenFreeze and
        /// HandleFreezeEff need it to exist.
        /// </summary>
        private GameObject m_screenFreezeEffect = null;
        private GameObject m_screenFreezeParticle = null;
        /// <summary>
        /// 带全局光场的shader
        /// </summary>
        private Shader m_supportLight;
        /// <summary>
        /// 原来的shader
        /// </summary>
        private Shader m_orgine;
        /// <summary>
        /// 背景数量
        /// </summary>
        private int[] bgNumArr={1,2,3,4};
        //取出重复的背景
        private int curBgNum=0;
        /// <summary>
        /// The scene must already contain all six named camera objects; GameObject.Find returns
        /// null for a missing one, and the GetComponent call then throws.
        /// </summary>
        public BY_BackGroundContain()
        {
            fishMainCamera = GameObject.Find("FishMainCamera").GetComponent<Camera>();
            threeCamera = GameObject.Find("FishThreeCamera").GetComponent<Camera>();
            fourCamera = GameObject.Find("FishFourCamera").GetComponent<Camera>();
            fiveCamera = GameObject.Find("FishFiveCamera").GetComponent<Camera>();
            fishBossCamera = GameObject.Find("FishBossCamera").GetComponent<Camera>();
            fishGunCamera = GameObject.Find("FishGunCamera").GetComponent<Camera>();
            // The boss camera starts hidden; FishBossAppear and FishBossDisAppear toggle it
            // through a reference count.
            fishBossCamera.gameObject.SetActive(false);

            // The main camera is placed first because the lines below copy its transform values.
            fishMainCamera.transform.position = new Vector3(pos_MainCamera.x, pos_MainCamera.y, pos_MainCamera.z);
            fishMainCamera.transform.rotation = Quaternion.Euler(new Vector3(rotX_MainCamera, 0, 0));
            fishMainCamera.fieldOfView = fieldOfView_MainCamera;

			//每个镜头都设置成一样
			threeCamera.transform.position = fishMainCamera.transform.position;
			threeCamera.transform.rotation = fishMainCamera.transform.rotation;
			threeCamera.fieldOfView = fishMainCamera.fieldOfView;
            fourCamera.transform.position = fishMainCamera.transform.position;
            fourCamera.transform.rotation = fishMainCamera.transform.rotation;
            fourCamera.fieldOfView = fishMainCamera.fieldOfView;
            fiveCamera.transform.position = fishMainCamera.transform.position;
            fiveCamera.transform.rotation = fishMainCamera.transform.rotation;
            fiveCamera.fieldOfView = fishMainCamera.fieldOfView;
            // The boss camera gets the same view, so switching it on does not change the
            // viewpoint.
            fishBossCamera.transform.position = fishMainCamera.transform.position;
            fishBossCamera.transform.rotation = fishMainCamera.transform.rotation;
            fishBossCamera.fieldOfView = fishMainCamera.fieldOfView;
        }


        /// <summary>
        /// 调整镜头
        /// </summary>
        public void AdjustCameraBg()
        {
            // GDUtil.myPlay must be a BY_GamePlayerNode; if the cast yields null, the next line
            // throws.
            BY_GamePlayerNode mainPlayer = GDUtil.myPlay as BY_GamePlayerNode;

            // Display positions 2 and 3 view the table from the opposite side, so the whole setup
            // is turned 180 degrees about the vertical axis.
            if (mainPlayer.m_iDisplayPos == 2 || mainPlayer.m_iDisplayPos == 3)
            {
                // Only position and rotation change here; the field of view copied in the
                // constructor stays valid.
                fishMainCamera.transform.position = new Vector3(pos_MainCamera.x, pos_MainCamera.y, -pos_MainCamera.z);
                fishMainCamera.transform.rotation = Quaternion.Euler(new Vector3(rotX_MainCamera, 180, 0));

				//每个镜头都设置成一样
				threeCamera.transform.position = fishMainCamera.transform.position;
				threeCamera.transform.rotation = fishMainCamera.transform.rotation;
                fourCamera.transform.position = fishMainCamera.transform.position;
                fourCamera.transform.rotation = fishMainCamera.transform.rotation;
                fiveCamera.transform.position = fishMainCamera.transform.position;
                fiveCamera.transform.rotation = fishMainCamera.transform.rotation;

                fishBossCamera.transform.position = fishMainCamera.transform.position;
                fishBossCamera.transform.rotation = fishMainCamera.transform.rotation;


                // The gun camera points straight down, with a 180 yaw to match the flipped view.
                fishGunCamera.transform.rotation = Quaternion.Euler(new Vector3(90, 180, 0));

             
                // A z-scale of -1 mirrors everything under the container to suit the flipped
                // cameras.
                m_bgContain.transform.localScale = new Vector3(1, 1, -1);
                // Each call on these seats flips the sign again, so this value depends on how many
                // times the method has run.
                m_restFishCameraRect = m_restFishCameraRect * -1;
            }
            // The component is added on every call, whatever the seat.
            m_bgContain.AddComponent<BY_QualityRegulator>();
         
        }

        /// <summary>
        /// 先创建背景图
        /// </summary>
        public void FirstBG()
        {
            // The initial background must exist before ReadyChangeTollGate, HandleWave or HandleBg
            // run, since all of them use m_curBg or its material.
            BY_GameTableItem mainTable = GDUtil.tableItem as BY_GameTableItem;
            m_curBg = GetBg(mainTable.m_iTollGateId);
            m_curBg_m = m_curBg.renderer.material;
        }
        /// <summary>
        /// 播放冰冻全局特效
        /// </summary>
        /// <param name="iLastFrame">冻结时间对应的帧数</param>
        public void PlayScreenFreeze(int iLastFrame)
        {
            if (m_screenFreezeEffect == null)
            {
                // Instantiated on the first call only; later calls reactivate the same object.
                m_screenFreezeEffect = UnityEngine.Object.Instantiate(AssetUtil.GetAsset(0, "Game/effect/playerSkill/prefab/skill_eff_bingdong")) as GameObject;
                m_screenFreezeEffect.transform.position = Vector3.zero;
                m_screenFreezeEffect.transform.rotation = Quaternion.identity;
                m_screenFreezeEffect.transform.parent = m_bgContain.transform;
            }

            // Resets the frame counter and clears the stop countdown, so a new call restarts the
            // effect even during a previous fade-out.
            _iLastFrame = iLastFrame;
            m_bPlayScreenFreeze = true;
            m_bStopScreenFreeze = false;
            m_iPlayScreenFreezeCnt = 0;
            m_screenFreezeEffect.SetActive(true);

            Animation anim = m_screenFreezeEffect.transform.GetComponentInChildren<Animation>();
            // StopScreenFreeze plays this clip again with the value negated (-2.0f), and different
            // flags.
            BY_GameObjectUtil.PlayAni(anim, "eff_jiebing", 2.0f, true);
        }

        /// <summary>
        /// 冰冻全局特效停止播放，并设置一个倒数，倒数结束后关闭该特效
        /// </summary>
        public void StopScreenFreeze()
        {
            // Playback ends here; HandleFreezeEff deactivates the object once m_fWaitStopTime,
            // reset to 1 second, has counted down.
            m_bPlayScreenFreeze = false;
            m_bStopScreenFreeze = true;
            m_iPlayScreenFreezeCnt = 0;
            m_fWaitStopTime = 1.0f;
            // Assumes PlayScreenFreeze has run, because m_screenFreezeEffect is created only
            // there.
            Animation anim = m_screenFreezeEffect.transform.GetComponentInChildren<Animation>();
            BY_GameObjectUtil.PlayAni(anim, "eff_jiebing", -2.0f, false);
        }

        /// <summary>
        /// 播放波浪，准备切换背景
        /// </summary>
        public void ReadyChangeTollGate()
        {
            // Both globals must hold these derived types for the seat check below.
            BY_GameTableItem mainTable = GDUtil.tableItem as BY_GameTableItem;
            BY_GamePlayerNode mainPlayer = GDUtil.myPlay as BY_GamePlayerNode;

            // Restarts the timeline at frame 0; the new background is created on the first Update
            // afterwards.
            m_bStart = true;
            m_iUpdateCount = 0;
            m_changeEffect = UnityEngine.Object.Instantiate(AssetUtil.GetAsset(0, "Game/bg/prefab/xiuyuqi")) as GameObject;


            if (mainPlayer.m_iDisplayPos == 2 || mainPlayer.m_iDisplayPos == 3)
            {
                // Seats 2 and 3 rotate and stretch the wave's particle child so it reads correctly
                // from the flipped camera.
                GameObject particle = TransforUtil.GetBone("particle", m_changeEffect.transform).gameObject;
                particle.transform.localRotation = Quaternion.Euler(new Vector3(300, 0, 0));
                particle.transform.localScale = new Vector3(1, 1, 2);
            }



            m_changeEffect.SetActive(true);
            // The wave shares the current background's parent, so m_waveStartPos is measured in
            // the container's local space.
            m_changeEffect.transform.parent = m_curBg.transform.parent;
            m_changeEffect.transform.localPosition = m_waveStartPos;
            m_changeEffect.transform.localScale = new Vector3(1, 1, 1);
        }

        /// <summary>
        /// 更新函数
        /// </summary>
        public void Update()
        {
            // The freeze effect runs before the m_bStart check, so it keeps going while no
            // background change is active.
            HandleFreezeEff();

            if (!m_bStart)
            {
                return;
            }            

            // Incremented before HandleWave and HandleBg, so both see the same count in a frame
            // and HandleBg's setup branch runs at count 1.
            m_iUpdateCount++;

            HandleWave();
            HandleBg(); 
        }
        /// <summary>
        /// 处理全局光场播放
        /// </summary>
        private void HandleFreezeEff()
        {
            // Counts frames, not seconds; with iLastFrame 30 the stop starts on the 30th Update
            // after PlayScreenFreeze.
            if (m_bPlayScreenFreeze)
            {
                m_iPlayScreenFreezeCnt++;       //冰冻全局播放帧数计数

                if (m_iPlayScreenFreezeCnt >= _iLastFrame)      //达到特效播放时间后，退出冰冻状态
                {
                    StopScreenFreeze();
                }
            }
            // This can run in the same frame StopScreenFreeze was called above, so the countdown
            // starts at once.
            if (m_bStopScreenFreeze)    //冰冻全局效果刚刚退出冰冻状态
            {
                // Unlike the frame count above, the fade-out is timed in seconds through
                // Time.deltaTime.
                m_fWaitStopTime -= Time.deltaTime;
                if (m_fWaitStopTime <= 0)       //达到该特效播放时间后，彻底关闭该特效
                {
                    m_bStopScreenFreeze = false;
                    m_screenFreezeEffect.SetActive(false);
                }
            }           
        }

        /// <summary>
        /// 处理波浪
        /// </summary>
        private void HandleWave()
        {
            // Frames 1 to 39 do nothing here; that also keeps m_nextBg_m, created at frame 1 by
            // HandleBg, from being read before it exists.
            if (m_iUpdateCount < DELAY_CHANGE_TOLLGATE_WAVE_TIME)
            {
                return;
            }

            // At frame 150 the wave is destroyed, one frame before HandleBg swaps the backgrounds
            // at 151.
            if (m_iUpdateCount >= CHANGE_TOLLGATE_END_TIME)//波浪消失
            {
                UnityEngine.Object.Destroy(m_changeEffect);
                return;
            }
            if (m_iUpdateCount >= DELAY_CHANGE_TOLLGATE_WAVE_TIME && m_iUpdateCount <= DELAY_CHANGE_TOLLGATE_TIME)//波浪后延迟换背景
            {
                m_changeEffect.transform.localPosition += new Vector3(0.46f, 0, 0);
            }
            else
            {

                m_changeEffect.transform.localPosition += new Vector3(0.46f, 0, 0);

            }
            // With the default start x of -16.5 and 0.46 per frame from frame 40, xPos = (0.46k -
            // 2) / 24 after k moves; it turns positive around frame 44 and reaches the 1.0 cap at
            // frame 96 (k = 57). Values below 0 are not clamped.
            float xPos = (m_changeEffect.transform.localPosition.x + 14.5f) / 24f;
            if (xPos > 1.0f)
            {
                xPos = 1.0f;
            }

            // Both materials get the same _xPos, and the shader tells them apart by the _Type set
            // in HandleBg (0 for the next background, 1 for the current).
            m_nextBg_m.SetFloat("_xPos", xPos);
            m_curBg_m.SetFloat("_xPos", xPos);
        }

        /// <summary>
        /// 处理背景
        /// </summary>
        private void HandleBg()
        {
            // Runs once, on the first frame of the change: loads the next background, switches
            // both materials to the scroll shader and notifies listeners.
            if (m_iUpdateCount == 1)
            {
                //创建下一张背景
                m_nextBg = GetRandomBg();
                m_nextBg_m = m_nextBg.renderer.material;
                m_nextBg_m.shader = Shader.Find("Custom/Fish/BgScroll");
                m_nextBg_m.SetFloat("_Type", 0);
                m_nextBg_m.SetFloat("_xPos", 0f);
                //调整当前的背景图材质状态
                m_curBg_m.shader = Shader.Find("Custom/Fish/BgScroll");
                m_curBg_m.SetFloat("_Type", 1);
                m_curBg_m.SetFloat("_xPos", 0f);

                // Sent once per change; the global params' m_strFishChildKey is passed as the
                // message's third argument.
                InsideMsgUtil.SendInsideMsg(CHANGE_BACK_GROUND, null, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);
            }
            // Between frames 2 and 150 this method has nothing to do; the wave drives the visual
            // transition.
            if (m_iUpdateCount < DELAY_CHANGE_TOLLGATE_TIME)
            {
                return;
            }
            // At frame 151 the change ends: the old background is destroyed and the new one takes
            // its place, with the normal background shader.
            if (m_iUpdateCount > CHANGE_TOLLGATE_END_TIME)
            {
                m_bStart = false;
                if (m_nextBg != null)
                {
                    //销毁原來的
                    UnityEngine.Object.DestroyImmediate(m_curBg);
                    m_curBg = m_nextBg;
                    m_curBg_m = m_curBg.renderer.material;
                    //设置材质
                    m_curBg_m.shader = Shader.Find("Custom/Fish/FishBg");
                }
                return;
            }
        }

        /// <summary>
        /// 获取背景
        /// </summary>
        /// <param name="iTollGateId">关卡ID</param>
        /// <returns></returns>
        private GameObject GetBg(int iTollGateId)
        {
            // The remembered number wins whenever it is positive; otherwise the room type chooses,
            // with bg_2 for any room type not listed.
            GameObject ga = null;
            if (BY_GlobalData.rememberEquipFishSceneBgNum > 0)
            {
                ga = UnityEngine.Object.Instantiate(AssetUtil.GetAsset(0, "Game/bg/prefab/bg_" + BY_GlobalData.rememberEquipFishSceneBgNum)) as GameObject;
                // curBgNum is recorded so GetRandomBg can avoid repeating the same background.
                curBgNum = BY_GlobalData.rememberEquipFishSceneBgNum;
            }
            else
            {
                switch ((GDUtil.globalParams as BY_GameGlobalParam).m_iRoomType)
                {
                    case BY_GlobalData.SERVER_ROOM_TYPE.ROOM_TIYAN:
                    case BY_GlobalData.SERVER_ROOM_TYPE.ROOM_XINSHOU:
                        ga = UnityEngine.Object.Instantiate(AssetUtil.GetAsset(0, "Game/bg/prefab/bg_1")) as GameObject;
                        curBgNum = 1;
                        break;
                    case BY_GlobalData.SERVER_ROOM_TYPE.ROOM_CHUJI:
                        ga = UnityEngine.Object.Instantiate(AssetUtil.GetAsset(0, "Game/bg/prefab/bg_2")) as GameObject;
                        curBgNum = 2;
                        break;
                    case BY_GlobalData.SERVER_ROOM_TYPE.ROOM_ZHONGJI:
                    case BY_GlobalData.SERVER_ROOM_TYPE.ROOM_ZHONGJI_CHOOSE:
                        ga = UnityEngine.Object.Instantiate(AssetUtil.GetAsset(0, "Game/bg/prefab/bg_3")) as GameObject;
                        curBgNum = 3;
                        break;
                    case BY_GlobalData.SERVER_ROOM_TYPE.ROOM_GAOJI:
                    case BY_GlobalData.SERVER_ROOM_TYPE.ROOM_MATCH:
                        ga = UnityEngine.Object.Instantiate(AssetUtil.GetAsset(0, "Game/bg/prefab/bg_4")) as GameObject;
                        curBgNum = 4;
                        break;
                    default:
                        ga = UnityEngine.Object.Instantiate(AssetUtil.GetAsset(0, "Game/bg/prefab/bg_2")) as GameObject;
                        curBgNum = 2;
                        break;
                }
            }
            // The transform order matters: parenting first makes position and scale local to the
            // container, while rotation is set in world space.
            ga.transform.parent = m_bgContain.transform;
            ga.SetActive(true);
            ga.transform.localPosition = m_bgPosition;
            ga.transform.rotation = Quaternion.Euler(m_bgRot);
            ga.transform.localScale = m_bgScale;
            return ga;
        }

        private GameObject GetRandomBg()
        {
            // Builds the candidates from bgNumArr minus the current number; with curBgNum 3 they
            // are {1, 2, 4}.
            int[] newArr = null;
            for (int i = 0; i < bgNumArr.Length; i++)
            { 
                if (curBgNum != bgNumArr[i])
	            {
	                newArr = Sdk.Tools.addToIntArr(newArr, bgNumArr[i]);
	            }
            }
            // Random.Range with int bounds excludes the upper bound, so every candidate index is
            // valid; at least three of the four entries are always kept, so newArr is never left
            // null.
            int index=newArr[UnityEngine.Random.Range(0, newArr.Length)];
            // Updated before loading so the next change excludes this background.
            curBgNum = index;
            GameObject ga = UnityEngine.Object.Instantiate(AssetUtil.GetAsset(0, "Game/bg/prefab/bg_" + curBgNum)) as GameObject;


            ga.transform.parent = m_bgContain.transform;
            ga.SetActive(true);
            ga.transform.localPosition = m_bgPosition;
            ga.transform.rotation = Quaternion.Euler(m_bgRot);
            ga.transform.localScale = m_bgScale;
            return ga;
        }

        /// <summary>
        /// Boss的背景出现
        /// </summary>
        public void FishBossAppear()
        {
            // Reference-counted so overlapping bosses keep the camera on; it is shown only on the
            // 0 to 1 step.
            m_iFishBossNum++;
            if (m_iFishBossNum == 1)
            {
                fishBossCamera.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// Boss的背景消失
        /// </summary>
        public void FishBossDisAppear()
        {
            // Clamping at 0 keeps an extra disappear call from leaving the count negative, so the
            // next appear still shows the camera.
            m_iFishBossNum--;
            if (m_iFishBossNum < 0)
            {
                m_iFishBossNum = 0;
            }
            if (m_iFishBossNum == 0)
            {
                fishBossCamera.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Requests bg_1 through bg_5 and the wave asset once each and discards the results; it
        /// needs no instance.
        /// </summary>
        public static void PrefabLoad()
        {
            for (int i = 1; i < 6; i++)
            {
                AssetUtil.GetAsset(0, "Game/bg/prefab/bg_" + i);
            }
            AssetUtil.GetAsset(0, "Game/bg/prefab/xiuyuqi");
        }
    }
}
