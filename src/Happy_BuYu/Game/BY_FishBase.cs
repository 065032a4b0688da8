/*
 * Drives one fish from spawn to removal. SetFishInfo resets the instance, takes a body object from
 * the pool by key, finds its collision bones and effect children, and prepares the track and
 * animation. Each frame, Update either runs a reduced pause path or HandleUpdate, which dispatches
 * on m_fishStatus to a per-status update and then refreshes screen-space collision points and the
 * speech countdown. Public entry points such as Dead, Attack, Call and Hit first ask
 * ChangeFishStatus to accept a transition, then call virtual Handle methods that subclasses can
 * override. Death copies drop data from the table item, plays the dead animation with a fade,
 * spawns gold and prop drops, and after a frame count taken from the animation length Destory
 * returns the body to the pool. Two static dictionaries share per-type dead and hit frame totals
 * across all instances.
 */
using System;
using System.Collections.Generic;
using PokerCommon.Util;
using UnityEngine;
using PokerCommon.Music;
using Sdk;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Util;
using Happy_BuYus.Util;
using PokerUtil;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Base fish behind BY_IBumped; nearly every step is a virtual hook, so subclasses such as
    /// BY_JellyFish can replace a single step while keeping the status machine and per-frame
    /// dispatch.
    /// </summary>
    public class BY_FishBase : BY_IBumped
    {
        public BY_FishBase()
        {
        }

        /// <summary>
        /// Frames the dead state lasts, per fish type, shared by all instances. HandleDead fills an
        /// entry only the first time a type dies, so later deaths of that type reuse the first
        /// animation length. DeadUpdate reads it without a check, so HandleDead must run before
        /// DeadUpdate.
        /// </summary>
        public static Dictionary<int, int> m_iTotalDeadTimes = new Dictionary<int, int>();
        /// <summary>
        /// Frames the hit state lasts, per fish type. HandleHit overwrites the entry on every hit,
        /// so a hit on one fish also changes the total that other fish of the same type are
        /// counting toward in HitUpdate.
        /// </summary>
        public static Dictionary<int, int> m_iTotalHitTimes = new Dictionary<int, int>();
        /// <summary>
        /// Stays -1 until SetFishInfo copies the type; prefab key, profile lookups and many type
        /// checks depend on it.
        /// </summary>
        public int m_iFishType = -1;
        /// <summary>
        /// Frames EnterScreenUpdate waits before switching to normal; it is not assigned anywhere
        /// in this class.
        /// </summary>
        public int m_iAppearTimes;

        private Material mat_Shan;

        public static Dictionary<int, Material> m_dicColorMaterial = new Dictionary<int, Material>();
        public static Shader m_hitShader = null;

        private const String TAG = "BY_FishBase ";

        public enum FishStatus
        {
            NORMAL_FISH_STATUS = 0,
            /// <summary>
            /// Alias with the same value 0, so a switch or comparison treats it exactly like
            /// NORMAL_FISH_STATUS.
            /// </summary>
            NORMAL_STATUS = NORMAL_FISH_STATUS,
            ATTACK_FISH_STATUS = 1,
            DEAD_FISH_STATUS = 2,
            FISH_OUT_BOARD_STATUS = 3,
            FISH_DESTROY_STATUS = 4,
            ENTER_SCREEN_STATUS = 5,
            CALL_FISH_STATUS = 6,
            PROTECTION_FISH_STATUS = 7,
            HIT_FISH_STATUS = 8,
            VIOLENT_FISH_STATUS = 9,
            SPASTICITY_FISH_STATUS = 10,
        }
        public enum FishSpeakType
        {
            NONE,
            NOT_HIT,
            HIT,
            NORMAL,
            DEAD,
        }

        /// <summary>
        /// Message names sent through InsideMsgUtil, always with the global m_strFishChildKey as
        /// the channel.
        /// </summary>
        public const String FISH_OUT_BOARD = "fishOutBoard";
        public const String FISH_SPEAK = "fishSpeak";
        public const String FISH_POSITION_CHANGE = "fishPositionChange";
        public const String FISH_SPEAK_FINALY = "fishSpeakFinal";
        public const String FISH_ATTACK="FishAttack";
        /// <summary>
        /// Frames the hit status lasts when no hit animation is played (see HandleHit).
        /// </summary>
        public const int HIT_TIME = 5;

        /// <summary>
        /// Pool key from GetKey; the same key is used to fetch the body in GetFishBody and to
        /// return it in Destory, so both must agree.
        /// </summary>
        protected String m_key = String.Empty;

        public int m_iTrackID;
        public int m_iMainID;
        public int m_iSubID;
        /// <summary>
        /// Offsets added to the interpolated track position only when m_iSubID is above zero.
        /// </summary>
        public float m_iXMov;
        public float m_iYMov;

        public float m_iX;
        public float m_iY;
        /// <summary>
        /// Used as the world Y of the body; the two track coordinates go into X and Z.
        /// </summary>
        public float m_fFishDepth = -98;
        public int m_iLastX;
        public int m_iLastY;


        /// <summary>
        /// Number of points in the current track; progress at or past it, unless the track cycles,
        /// sends the fish out of board.
        /// </summary>
        public int m_iExistFrames;
        /// <summary>
        /// Fractional progress along the track. Each normal frame adds the fish speed; the integer
        /// part picks the track point and the fraction interpolates toward the next one.
        /// </summary>
        public float m_fNormalUpdateCountNum;
        private int m_iGlobalUpdateInteral = 1;
        public int m_iLifeGoldValueConf;

        public int m_iDeadPos = -1;
        public uint m_iDeadWithProInfo = 0;
        public uint m_iDeadWithProWeapon = 0;
        public double m_dDeadReviseGapX = 0;
        public double m_dDeadReviseGapY = 0;
        /// <summary>
        /// Reset on every SetFishInfo with the track ID; NormalUpdate reads positions and angles
        /// from it.
        /// </summary>
        public BY_FishTrack m_trackFish = new BY_FishTrack();
        public float m_dAngleValue = 0;

        public int m_iGold;
        public Queue<FishShotGeneralInfo> m_queFishShotGenerals = new Queue<FishShotGeneralInfo>();

        public bool m_bGoldFountain;
        public bool m_bGaintFish;

        /// <summary>
        /// Current state; read each frame by HandleUpdate to choose the update method, and guarded
        /// by ChangeFishStatus.
        /// </summary>
        public FishStatus m_fishStatus = FishStatus.NORMAL_FISH_STATUS;
        public GameObject m_pFishBodyInfo;     //鱼body 对象
        public GameObject m_pAutoFirePos;      //自动开炮碰撞点
        public GameObject m_pRealyAutoFirePos;//自动开炮执行点
        public BY_FishAnimInfo m_pAnimationInfo = null;  //动画控制
        public Animation m_pAnimation = null;
        protected bool m_bGlobalStop;
        /// <summary>
        /// Counts frames in the dead state; compared with m_iTotalDeadTimes for this type.
        /// </summary>
        protected int m_iCurDeadTime;
        /// <summary>
        /// Counts frames in the hit state; compared with m_iTotalHitTimes for this type.
        /// </summary>
        protected int m_iCurHitTime;
        private int m_iCurAppearTime;
        public bool m_bCycle;

        public MeshFilter m_mesh;
        protected Renderer m_fishRender;
        protected Material m_orginMaterial;
        protected Shader m_orginShader;
        protected int m_iChangeHitTime;
        protected bool m_bGroupSubFish;

        protected FishSpeakType m_curSpeakType = FishSpeakType.NONE;
        protected GameObject eff_jiansu;

        /// <summary>
        /// Readonly threshold for the red hit tint: HandleHit only re-tints once m_iLastHitTime has
        /// reached it, and NormalUpdate counts m_iLastHitTime up to it.
        /// </summary>
        public readonly int m_iHitEffTime;
        /// <summary>
        /// Frames since the last red tint, capped at m_iHitEffTime; setting it equal to the
        /// threshold means the next hit tints at once.
        /// </summary>
        public int m_iLastHitTime = 0;

        /// <summary>
        /// Frames left in the spasticity state before HandleDead runs; set by Dead and counted down
        /// by SpasticityUpdate.
        /// </summary>
        protected int m_iDeadDelay = 0;
        protected int m_iExtraMoney = 0;
        /// <summary>
        /// Declared but not read or written anywhere in this class.
        /// </summary>
        protected bool m_bElectricDead;
        protected int m_iLastShotId;
        protected bool m_bLastMatchShot;

        /// <summary>
        /// Screen-space collision points, in the same order as m_lisCollsion3dPoint.
        /// ComputeCollisionPoint fills this list, and clearing both lists makes GetCollision return
        /// an empty list, so the fish stops colliding.
        /// </summary>
        protected List<CollisionPoint> m_lisCollisionPoint = new List<CollisionPoint>();
        /// <summary>
        /// Bone transforms named Collsion0, Collsion1 and so on, found in SetFishInfo.
        /// </summary>
        protected List<Transform> m_lisCollsion3dPoint = new List<Transform>();

        /// <summary>
        /// Frames the current speech bubble stays; HandleSpeak sets 60, or 160 for normal speech,
        /// and SpeakUpdate counts it down.
        /// </summary>
        protected int m_iSpeakFrames = 60;

        /// <summary>
        /// Maps a special status to its effect object; this class only fills the freeze entry, from
        /// the eff_fish_bingdong bone.
        /// </summary>
        protected Dictionary<BY_GameGlobalParam.FishSpeStatus, GameObject> m_dicSpeStatus = new Dictionary<BY_GameGlobalParam.FishSpeStatus, GameObject>();
        /// <summary>
        /// Animation that was playing when freeze began, so HandleRemoveFreezeStatus can resume it.
        /// </summary>
        protected String m_freezeBeforeAnimName = String.Empty;

        /// <summary>
        /// Stored by Dead; HandleDead only spawns drops and moves the body when it is true.
        /// </summary>
        protected bool m_bMan = true;

        /// <summary>
        /// Seat and bet value captured at death time in RecordDeadInfo and stamped onto every drop
        /// in HandleDrop.
        /// </summary>
        protected int m_iLastPos = -1;
        protected int m_iLastBetValue = -1;

        //用于计算掉落物信息的掉落物信息；
        protected LogicFishDeadInfo m_deadInfo = new LogicFishDeadInfo();
		
		/// <summary>
		/// Child named after the fish type; InitShader takes the renderer from its same-named
		/// child, and type 55 tilts it in NormalUpdate.
		/// </summary>
		private Transform tm_FishType_2Lv;
        private Transform tm_eff_show_0;
        private Transform tm_eff_show_1;

        public GameObject eff_chuansong;
        /// <summary>
        /// Value written to the material's _Alpha each frame of the chuansong phase, rising from 0
        /// to 1.
        /// </summary>
        public float chuansong_alpha;
		public Animator chuansong_animator;
        /// <summary>
        /// Frames since the chuansong effect was spawned; compared with
        /// chuansong_Play_xiaosiAnim_Frame and chuansong_xiaosi_Frame.
        /// </summary>
        public int rememberChuansongChuXian_Frame;
        public int chuansong_Play_xiaosiAnim_Frame = 55;
        public int chuansong_xiaosi_Frame = 120;
        //传送阶段 0：无传送， 1：正在传送入 2：正在传送出
        public int chuanSong_state;
		
        /// <summary>
        /// Sets up a fish for a new appearance. It returns false when the body prefab is missing or
        /// when the type is excluded from animation management, and true otherwise. Every per-spawn
        /// field is reset here, not only in the constructor, so a second call on the same instance
        /// does not carry over state from the first.
        /// </summary>
        public virtual bool SetFishInfo(FishGeneralInfo fishGeneralInfo)
        {
            tableItem = (BY_GameTableItem)GDUtil.tableItem;

            //属性初始化
            m_iX = 0f;
            m_iY = 0f;
            m_iLastX = 0;
            m_iLastY = 0;
            m_fFishDepth = -98f;
            m_dAngleValue = 0;
            m_iDeadPos = -1;
            m_iDeadWithProInfo = 0;
            m_iDeadWithProWeapon = 0;
            m_dDeadReviseGapX = 0;
            m_dDeadReviseGapY = 0;
            m_fishStatus = FishStatus.NORMAL_FISH_STATUS;

            //属性赋值
            m_iMainID = fishGeneralInfo.iMainID;
            m_iSubID = fishGeneralInfo.iSubID;
            m_iFishType = fishGeneralInfo.iFishType;
            m_iTrackID = fishGeneralInfo.iTrackID;
            m_bCycle = fishGeneralInfo.bCycle;
            m_bGroupSubFish = fishGeneralInfo.bGroupSubFish;
            globalParam = (BY_GameGlobalParam)GDUtil.globalParams;
            // Base gold from the profile; RecordDeadInfo may later swap it for the tax-free value.
            m_iGold = BY_FishProfiles.GetFishGoldNum(m_iFishType);

            m_iCurDeadTime = 0;
            m_iCurHitTime = 0;
            m_iCurAppearTime = 0;
            m_bGlobalStop = false;
            m_bGoldFountain = false;
            // Starting at the threshold makes the first hit show the red tint immediately.
            m_iLastHitTime = m_iHitEffTime;
            m_curSpeakType = FishSpeakType.NONE;
            m_iSpeakFrames = 60;

            m_iXMov = fishGeneralInfo.iXMov;
            m_iYMov = fishGeneralInfo.iYMov;

            // Cached profile attributes; NormalUpdate uses them to decide whether the body follows
            // the track angle.
            attribute = BY_FishProfiles.GetFishAttri(m_iFishType);

            //构建鱼模型
            m_key = GetKey();
            m_pFishBodyInfo = GetFishBody();
			
            // Returns before any bone lookup, so the rest of the setup assumes a non-null body.
            if (m_pFishBodyInfo == null)  //如果鱼模型配置错误
            {
                Debug.LogError("BY_FishBase 获得鱼身体模型为null，鱼类型编号=" + m_iFishType + "，模型路径=" + m_key);
                return false;
            }
            m_pFishBodyInfo.transform.localScale = new Vector3(1, 1, 1);
            m_pFishBodyInfo.SetActive(true);
            m_pFishBodyInfo.transform.localPosition = Vector3.zero;
            // BY_JellyFish keeps whatever rotation its body has; every other fish starts
            // unrotated.
            if (!(this is BY_JellyFish))
            {
                m_pFishBodyInfo.transform.rotation = Quaternion.Euler(Vector3.zero);
            }
            // Types 55 and 56 are drawn by a separate camera, so the whole body is moved to the
            // Fish4 layer; the screen-position helpers pick that camera with the same check.
            if (IsFourCameraLook())
            {
                BY_GameObjectUtil.SetLayer(m_pFishBodyInfo.transform, "Fish4");
            }

            Transform trans = null;

            trans = TransforUtil.GetBone("eff_fish_bingdong", m_pFishBodyInfo.transform);
            if (trans != null)
            {
                trans.gameObject.SetActive(false);
                // Effect starts hidden and is registered so the freeze handlers can toggle it.
                m_dicSpeStatus[BY_GameGlobalParam.FishSpeStatus.FREEZE_FISH_STATUS] = trans.gameObject;
            }
            trans = TransforUtil.GetBone("eff_jiansu", m_pFishBodyInfo.transform);
            if (trans != null)
            {
                eff_jiansu = trans.gameObject;
                eff_jiansu.SetActive(false);
            }
            m_bGaintFish = BY_GameGlobalParam.IsBossFish(m_iFishType);
            m_lisCollisionPoint.Clear();
            m_lisCollsion3dPoint.Clear();

            //控制子弹碰撞点的计算
            Transform getTrans = null;
            // Looks up at most ten collision bones and stops at the first missing index; for
            // example, if Collsion2 is absent, Collsion3 and later are ignored even if they exist.
            for (int i = 0; i < 10; i++)
            {
                getTrans = TransforUtil.GetBone("Collsion" + i, m_pFishBodyInfo.transform);
                if (getTrans == null)
                {
                    break;
                }
                m_lisCollsion3dPoint.Add(getTrans);
            }
            trans = TransforUtil.GetBone("autofire", m_pFishBodyInfo.transform);
            // A prefab without an autofire bone must still have Collsion0, because the fallback
            // object is parented to that bone's parent.
            if (trans == null)
            {
                //赋一个初始值
                m_pAutoFirePos = new GameObject("autofire");
                m_pAutoFirePos.transform.parent = m_lisCollsion3dPoint[0].parent;
                m_pAutoFirePos.transform.localPosition = Vector3.zero;
            }
            else
            {
                m_pAutoFirePos = trans.gameObject;
            }

            trans = TransforUtil.GetBone("realyAutofire", m_pFishBodyInfo.transform);
            if (trans == null)
            {
                //赋一个初始值
                m_pRealyAutoFirePos = new GameObject("realyAutofire");
                m_pRealyAutoFirePos.transform.parent = m_pAutoFirePos.transform.parent;
                // The fallback execution point sits under the same parent, 0.2 further along local
                // Z than the collision point.
                m_pRealyAutoFirePos.transform.localPosition = m_pAutoFirePos.transform.localPosition + (new Vector3(0, 0, 0.2f));
            }
            else
            {
                m_pRealyAutoFirePos = trans.gameObject;
            }
            DisplayAppearEffect();
            // InitShader must run before anything touches m_fishRender, including the chuansong
            // alpha set a few lines below.
            InitShader();
            
            //轨迹处理
            if (m_bCycle && fishGeneralInfo.iNowFrameIndex != 0)
            {
                m_trackFish.Reset(m_iTrackID, fishGeneralInfo.bBigFish);
                m_iExistFrames = m_trackFish.GetTrackPointSize();
                fishGeneralInfo.iNowFrameIndex = fishGeneralInfo.iNowFrameIndex % m_iExistFrames;
            }
            // Reloaded unconditionally, so both branches end with the same track and length.
            m_trackFish.Reset(m_iTrackID, fishGeneralInfo.bBigFish);
            m_iExistFrames = m_trackFish.GetTrackPointSize();
            m_fNormalUpdateCountNum = fishGeneralInfo.iNowFrameIndex;
            

            //动画播放
            InitAnim();

            // The extra component is added only if the body does not already have one, so a body
            // taken back from the pool is not given a second copy.
            if (m_iFishType == 29)
            {
                BY_FishJumpAnim anim = m_pFishBodyInfo.GetComponent<BY_FishJumpAnim>();
                if (anim == null)
                {
                    anim = m_pFishBodyInfo.AddComponent<BY_FishJumpAnim>();
                    anim.Init(this);
                }
            }
            else if (m_iFishType == 27)
            {
                BY_FishDianManHideAnim anim = m_pFishBodyInfo.GetComponent<BY_FishDianManHideAnim>();
                if (anim == null)
                {
                    anim = m_pFishBodyInfo.AddComponent<BY_FishDianManHideAnim>();
                    anim.Init(this);
                }
            }


            // At the lower effect quality, these effect children are hidden even if a bone lookup
            // above found them.
            if (BY_QualityRegulator.isLowerEffect)
            {
                Transform tm_eff_special = m_pFishBodyInfo.transform.FindChild("eff_special");
                Transform tm_eff_jiansu = m_pFishBodyInfo.transform.FindChild("eff_jiansu");

                if (tm_eff_special != null)
                {
                    tm_eff_special.gameObject.SetActive(false);
                }
                if (tm_eff_jiansu != null)
                {
                    tm_eff_jiansu.gameObject.SetActive(false);
                }
            }

            //如果是传送鱼， 修改透明度 & 置0透明度
            if (m_iTrackID >= 6001 && m_iTrackID <= 6250)
            {
                chuanSong_state = 1;
                chuansong_alpha = 0;
                m_fishRender.material.SetFloat("_Alpha", chuansong_alpha); 
            }
			
            // Types excluded from animation management are unregistered again from the manager
            // that InitAnim registered them with, and the normal speech attempt is skipped.
            if (globalParam.NoNeedAniManageFish(m_iFishType))
            {
                BY_FishContain.m_animManage.Clear(this);
                return false;
            }

            // A speech attempt only; whether anything is said depends on the random roll in
            // HandleSpeak.
            HandleSpeak(FishSpeakType.NORMAL);


            return true;
        }

        /// <summary>
        /// Prefab path made from the fish type; subclasses may override it, and the same key is
        /// used to return the body in Destory.
        /// </summary>
        protected virtual String GetKey()
        {
            return "Game/fish/prefab/" + m_iFishType;
        }

        /// <summary>
        /// Expects the body to contain a child named after the fish type that in turn contains a
        /// same-named child with the renderer. The shared material and shader are kept so
        /// LessenShaderChange can put the original material back after tinting. m_mesh is only set
        /// when the renderer has a shared material.
        /// </summary>
        protected virtual void InitShader()
        {
            tm_FishType_2Lv = m_pFishBodyInfo.transform.FindChild(m_iFishType + "");
            Transform trans = tm_FishType_2Lv.FindChild(m_iFishType + "");
            m_fishRender = trans.GetComponent<Renderer>();

            if (m_fishRender != null)
            {
                if (m_fishRender.sharedMaterial != null)
                {
                    m_orginMaterial = m_fishRender.sharedMaterial;
                    m_orginShader = m_fishRender.sharedMaterial.shader;

                    m_mesh = m_fishRender.GetComponent<MeshFilter>();
                }
               
            }
            else
            {
                if (CPrint.isPrint)
                {
                     Debug.LogWarning("BY_FishBase 鱼" + m_iFishType + "缺少Renderer组件");
                }
            }
        }

        /// <summary>
        /// Registers the fish with the animation manager together with its end-of-action callback
        /// and sets the normal speed, then starts the first animation. The Animation component is
        /// looked up only while the field is still null.
        /// </summary>
        protected virtual void InitAnim()
        {
            if (m_pAnimation == null)
            {
                 m_pAnimation = m_pFishBodyInfo.transform.FindChild(m_iFishType + "").GetComponent<Animation>();
            }

            BY_FishContain.m_animManage.Register(this,OnPlayedCallBackFishAni);
            ChangeSpeed(1);

            //处理 boss出场动画
            if (m_iFishType == 55 && !UI_Loading.IsLoading())
            {
                tm_eff_show_0 = m_pFishBodyInfo.transform.Find("eff_show_0");
                tm_eff_show_1 = m_pFishBodyInfo.transform.Find("eff_show_1");

                int iPreIndex = 1;
                float absFishPointX = 0f;
                float absFishPointY = 0f;
                float absFishAngle = 0f;
                m_trackFish.GetIndexTrackPoint(iPreIndex, ref absFishPointX, ref absFishPointY, ref absFishAngle);

                BY_GamePlayerNode playerNode = (BY_GamePlayerNode)GDUtil.myPlay;

                // Seats 2 and 3 view the scene from the other side, so Z is mirrored, the body
                // faces 90 degrees and action 16 plays; other seats face 270 degrees and play
                // action 9.
                if (playerNode.m_iDisplayPos == 2 || playerNode.m_iDisplayPos == 3)
                {
                    m_pFishBodyInfo.transform.localPosition = new Vector3(absFishPointX, m_fFishDepth, -absFishPointY);
                    m_pFishBodyInfo.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
                    BY_FishContain.m_animManage.Play(this, BY_FishAnimManage.actNameArr_FishAniAct[16]);
                }else
                {
                    m_pFishBodyInfo.transform.localPosition = new Vector3(absFishPointX, m_fFishDepth, absFishPointY);
                    m_pFishBodyInfo.transform.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
                    BY_FishContain.m_animManage.Play(this, BY_FishAnimManage.actNameArr_FishAniAct[9]);
                }
                if (tm_eff_show_0 != null)
                {
                    tm_eff_show_0.gameObject.SetActive(true);
                }
                m_fishStatus = FishStatus.ENTER_SCREEN_STATUS;
                MusicManage.ChangeMusicVolum(MusicManage.AudioSourceType.Type_BgMusic, 0.5f, false);
                MusicManage.PlayMusicByNum("beijixiong_chuchang");
            }
            else
            {
                BY_FishContain.m_animManage.Play(this, BY_FishAnimManage.actNameArr_FishAniAct[0]);
            }
        }

        private FishAttribute attribute;
        private BY_GameTableItem tableItem;
        private BY_GameGlobalParam globalParam;
        /// <summary>
        /// Per-frame entry. The cached globals are refetched if null. While this fish is paused,
        /// only the hit countdown and the show-status collision refresh run; movement, state
        /// changes and the speech countdown stop.
        /// </summary>
        public void Update()
        {
            if (tableItem == null)
            {
                tableItem = (BY_GameTableItem)GDUtil.tableItem;
            }
            if (globalParam == null)
            {
                globalParam = (BY_GameGlobalParam)GDUtil.globalParams;
            }
            if (tableItem.m_fishSpeStatusData.GetPause(m_iMainID, m_iSubID))
            {
                HandlePauseUpdate();
                
                //在全局冰冻中，仍然进行光波效果的计算
                ShowUpdate();
                return;
            }

            HandleUpdate();
        }

        /// <summary>
        /// Records drop data first, so a delayed death still uses the data from the killing moment.
        /// A positive delay puts the fish into the spasticity state directly, without
        /// ChangeFishStatus, and SpasticityUpdate later finishes the death. The base
        /// ChangeFishStatus has no rule for DEAD and accepts it.
        /// </summary>
        public virtual void Dead(bool bMan, int iExtraMoney, int iDeadDelay = 0)
        {
            //记录死亡信息
            RecordDeadInfo(bMan,iExtraMoney);

            if (iDeadDelay > 0)
            {
                m_fishStatus = FishStatus.SPASTICITY_FISH_STATUS;
                m_iDeadDelay = iDeadDelay;
                return;
            }

            if (!ChangeFishStatus(FishStatus.DEAD_FISH_STATUS))
            {
                return;
            }
            m_iDeadDelay = 0;
            // Passes the stored fields, which RecordDeadInfo has just set from the arguments.
            HandleDead(m_bMan,m_iExtraMoney);
        }

        /// <summary>
        /// Snapshots the last seat, bet, shot ID and match flag from the table item so drops refer
        /// to the shot that killed this fish. If several entries in the dead-fish list match this
        /// fish's IDs, the last one wins. If none match, m_deadInfo keeps whatever values it
        /// already held.
        /// </summary>
        private void RecordDeadInfo(bool bMan, int iExtraMoney)
        {
            BY_GameTableItem tableItem = (BY_GameTableItem)GDUtil.tableItem;
            m_iLastPos = tableItem.m_iLastPos;
            m_iLastBetValue = tableItem.m_iLastBetValue;
            m_iLastShotId = tableItem.m_iLastShotId;
            m_bLastMatchShot = tableItem.m_bLastMatchShot;

            List<LogicFishDeadInfo> logArr = tableItem.m_lisLastDeadFishInfo;
          
                for (int i = 0; i < logArr.Count; i++)
                {
                    if (logArr[i].iMainID == m_iMainID && logArr[i].iSubID == m_iSubID)
                    {
                        m_deadInfo.iMainID = logArr[i].iMainID;
                        m_deadInfo.iSubID = logArr[i].iSubID;
                        m_deadInfo.iFishType = logArr[i].iFishType;
                        m_deadInfo.iPropOneId = logArr[i].iPropOneId;
                        m_deadInfo.iPropOneNum = logArr[i].iPropOneNum;
                        m_deadInfo.iPropOneClickId = logArr[i].iPropOneClickId;

                        m_deadInfo.iPropTwoId = logArr[i].iPropTwoId;
                        m_deadInfo.iPropTwoNum = logArr[i].iPropTwoNum;
                        m_deadInfo.iPropTwoClickId = logArr[i].iPropTwoClickId;

                        m_deadInfo.iEquipmentID = logArr[i].iEquipmentID;
                        m_deadInfo.iEquipClickID = logArr[i].iEquipClickID;
                        m_deadInfo.iExtraGoldNum = logArr[i].iExtraGoldNum;

                        m_deadInfo.sPropID1Extra = logArr[i].sPropID1Extra;
                        m_deadInfo.sPropID2Extra = logArr[i].sPropID2Extra;

                        m_deadInfo.bDoubleMatchScore = logArr[i].bDoubleMatchScore;
                    }
                }

            m_bMan = bMan;
            m_iExtraMoney = iExtraMoney;

            //清理缓存
            m_lisCollsion3dPoint.Clear();
            m_lisCollisionPoint.Clear(); 

            // With the tax-free flag set, the gold shown in HandleDrop becomes the profile's
            // tax-free amount.
            if (tableItem.m_bIsLastFreeTax)
            {
                m_iGold = BY_FishProfiles.GetFishGoldNumWithoutTax(m_iFishType);
            }

        }

        /// <summary>
        /// Runs HandleAttack only when the target seat is valid and the status change to attack is
        /// accepted.
        /// </summary>
        public void Attack(int iTarget, int iShotId, int iShotType)
        {
            if (!AttackTargetCheck(iTarget))
            {
                return;
            }
            if (!ChangeFishStatus(FishStatus.ATTACK_FISH_STATUS))
            {
                return;
            }
            HandleAttack(iTarget, iShotId, iShotType);
        }

        /// <summary>
        /// Valid targets are seat indexes 0 to 3 that hold a player whose display position is also
        /// 0 to 3.
        /// </summary>
        public virtual Boolean AttackTargetCheck(int iTarget)
        {
            BY_GameTableItem tableItem = (BY_GameTableItem)GDUtil.tableItem;
            if (iTarget < 0 || iTarget > 3 || tableItem.m_ArrSPlayers[iTarget] == null)
            {
                return false;
            }
            if (((BY_GamePlayerNode)tableItem.m_ArrSPlayers[iTarget]).m_iDisplayPos > 3 || ((BY_GamePlayerNode)tableItem.m_ArrSPlayers[iTarget]).m_iDisplayPos < 0)
            {
                return false;
            }
            return true;
        }

        public void Call()
        {
            if (!ChangeFishStatus(FishStatus.CALL_FISH_STATUS))
            {
                return;
            }
            HandleCall();
        }

        /// <summary>
        /// Refused while paused and, through ChangeFishStatus, whenever the fish is not in the
        /// normal state, so a fish already in hit status does not restart its hit.
        /// </summary>
        public virtual void Hit()
        {
            BY_GameFishData data = ((BY_GameTableItem)GDUtil.tableItem).m_fishSpeStatusData;
            if (data.GetPause(m_iMainID, m_iSubID))
            {
                return;
            }
            if (!ChangeFishStatus(FishStatus.HIT_FISH_STATUS))
            {
                return;
            }
            HandleHit();
        }

        /// <summary>
        /// Ignored once the fish is destroyed; statuses without a case do nothing.
        /// </summary>
        public virtual void AddSpeStatus(BY_GameGlobalParam.FishSpeStatus speStatus)
        {
            if (m_fishStatus == FishStatus.FISH_DESTROY_STATUS)
            {
                return;
            }
            switch (speStatus)
            {
                case BY_GameGlobalParam.FishSpeStatus.ICE_FISH_STATUS:
                    HandleAddIceStatus();
                    break;
                case BY_GameGlobalParam.FishSpeStatus.ELECTRIC_FISH_STATUS:
                    HandleAddElectricStatus();
                    break;
                case BY_GameGlobalParam.FishSpeStatus.DEFENSE_FISH_STATUS:
                    HandleAddDefenseStatus();
                    break;

                case BY_GameGlobalParam.FishSpeStatus.FREEZE_FISH_STATUS:
                    HandleAddFreezeStatus();
                    break;
                case BY_GameGlobalParam.FishSpeStatus.Show_Fish_STATUS:
                    HandleAddShowStatus();
                    break;
            }
        }

        public virtual void RemoveSpeStatus(BY_GameGlobalParam.FishSpeStatus speStatus)
        {
            if (m_fishStatus == FishStatus.FISH_DESTROY_STATUS)
            {
                return;
            }
            switch (speStatus)
            {
                case BY_GameGlobalParam.FishSpeStatus.ICE_FISH_STATUS:
                    HandleRemoveIceStatus();
                    break;
                case BY_GameGlobalParam.FishSpeStatus.ELECTRIC_FISH_STATUS:
                    HandleRemoveElectricStatus();
                    break;
                case BY_GameGlobalParam.FishSpeStatus.DEFENSE_FISH_STATUS:
                    HandleRemoveDefenseStatus();
                    break;

                case BY_GameGlobalParam.FishSpeStatus.FREEZE_FISH_STATUS:
                    HandleRemoveFreezeStatus();
                    break;
                case BY_GameGlobalParam.FishSpeStatus.Show_Fish_STATUS:
                    HandleRemoveShowStatus();
                    break;
            }
        }

        /// <summary>
        /// Tries to show a speech bubble of the given kind. Sub-fish of a group never speak, and
        /// asking again for the kind already showing does nothing. On success it sets the kind and
        /// duration and sends FISH_SPEAK with the IDs, the text and the screen position. A failed
        /// roll leaves the current kind unchanged.
        /// </summary>
        public virtual void HandleSpeak(FishSpeakType fishSpeakType)
        {
            //组内小鱼不说话
            if (m_bGroupSubFish)
            {
                return;
            }

            if (fishSpeakType == m_curSpeakType)
            {
                return;
            }
            FishAttribute fishAttribute = BY_FishProfiles.GetFishAttri(m_iFishType);
            if (fishAttribute == null)
            {
                return;
            }

            // Integer Random.Range excludes the upper bound, so the roll is 1 to 99.
            int randomRate = UnityEngine.Random.Range(1, 100);
            int speakIndex = -1;
            Vector3 speakPos = GetSpeakPos();
            switch (fishSpeakType)
            {
                case FishSpeakType.NOT_HIT:
                    {
                        if (fishAttribute.m_NotHitSpeakInfoStrNum.Count <= 0 || fishAttribute.m_rateNoHitSpeak.Count <= 0)
                        {
                            break;
                        }
                        speakIndex = SearchSpeakIndex(fishAttribute.m_rateNoHitSpeak, randomRate);
                        if (speakIndex >= 0)
                        {
                            m_curSpeakType = fishSpeakType;
                            m_iSpeakFrames = 60;
                            InsideMsgUtil.SendInsideMsg(FISH_SPEAK, new object[] { m_iMainID, m_iSubID,fishAttribute.GetNotHitSpeakInfo(speakIndex) ,speakPos}, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
                        }
                    }
                    break;
                case FishSpeakType.HIT:
                    {
                        if (fishAttribute.m_hitSpeakInfoStrNum.Count <= 0 || fishAttribute.m_rateHitSpeak.Count <= 0)
                        {
                            break;
                        }
                        speakIndex = SearchSpeakIndex(fishAttribute.m_rateHitSpeak, randomRate);
                        if (speakIndex >= 0)
                        {
                            m_curSpeakType = fishSpeakType;
                            m_iSpeakFrames = 60;
                            InsideMsgUtil.SendInsideMsg(FISH_SPEAK, new object[]{m_iMainID,m_iSubID,fishAttribute.GetHitSpeakInfo(speakIndex),speakPos}, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
                        }
                    }
                    break;
                case FishSpeakType.DEAD:
                    {
                        if (fishAttribute.m_deadSpeakInfoStrNum.Count <= 0 || fishAttribute.m_rateDeadSpeak.Count <= 0)
                        {
                            break;
                        }
                        speakIndex = SearchSpeakIndex(fishAttribute.m_rateDeadSpeak, randomRate);
                        if (speakIndex >= 0)
                        {
                            m_curSpeakType = fishSpeakType;
                            m_iSpeakFrames = 60;
                            InsideMsgUtil.SendInsideMsg(FISH_SPEAK, new object[]{m_iMainID,m_iSubID,fishAttribute.GetDeadSpeakInfo(speakIndex),speakPos}, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
                        }
                    }
                    break;
                case FishSpeakType.NORMAL:
                    {
                        if (fishAttribute.m_normalSpeakInfoStrNum.Count <= 0 || fishAttribute.m_rateNormalSpeak.Count <= 0)
                        {
                            break;
                        }
                        speakIndex = SearchSpeakIndex(fishAttribute.m_rateNormalSpeak, randomRate);
                        if (speakIndex >= 0)
                        {
                            m_curSpeakType = fishSpeakType;
                            // Normal speech lasts 160 frames instead of the 60 used for the other
                            // kinds.
                            m_iSpeakFrames = 160;
                            InsideMsgUtil.SendInsideMsg(FISH_SPEAK, new object[]{m_iMainID,m_iSubID,fishAttribute.GetNormalSpeakInfo(speakIndex),speakPos}, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
                        }
                    }
                    break;
            }
        }


        /// <summary>
        /// Converts the body's screen position into a 1200 by 720 space centred on zero, shifted 20
        /// up. For example, on a 1920 by 1080 screen, the point (960, 540) maps to (0, 20).
        /// </summary>
        protected virtual Vector3 GetSpeakPos()
        {
            Vector3 final_an = Vector3.zero;
            if (IsFourCameraLook())
            {
                final_an = BY_GameContain.m_instance.m_bgContain.fourCamera.WorldToScreenPoint(m_pFishBodyInfo.transform.position);
            }
            else
            {
                final_an = Camera.main.WorldToScreenPoint(m_pFishBodyInfo.transform.position);
            }
            final_an.x = final_an.x * 1200f / BY_GlobalData.w_Screen - 600f;
            final_an.y = final_an.y * 720f / BY_GlobalData.h_Screen - 360f + 20;
            final_an.z = 0;
            return final_an;
        }

        /// <summary>
        /// Does nothing if the fish is already dead, destroyed or out of board. Otherwise it sets
        /// the out-of-board status, which makes the next HandleUpdate notify and destroy, and
        /// empties the collision lists so the fish stops colliding at once.
        /// </summary>
        public virtual void HandleOutBoard()
        {
            if (m_fishStatus == FishStatus.DEAD_FISH_STATUS || m_fishStatus == FishStatus.FISH_DESTROY_STATUS || m_fishStatus == FishStatus.FISH_OUT_BOARD_STATUS)
            {
                return;
            }
            m_fishStatus = FishStatus.FISH_OUT_BOARD_STATUS;

            m_lisCollsion3dPoint.Clear();
            m_lisCollisionPoint.Clear(); 
        }

        /// <summary>
        /// Restores the original material, tries the dead speech, and closes any other bubble still
        /// open. It then plays the dead animation with a fade. Drops and the body nudge only happen
        /// when bMan is true.
        /// </summary>
        public virtual void HandleDead(bool bMan, int iExtraMoney)
        {
            LessenShaderChange(true);
            HandleSpeak(FishSpeakType.DEAD);

            if (m_curSpeakType != FishSpeakType.NONE && m_curSpeakType != FishSpeakType.DEAD)
            {
                m_curSpeakType = FishSpeakType.NONE;
                m_iSpeakFrames = 0;
                //通知关闭正在说话的UI
                InsideMsgUtil.SendInsideMsg(FISH_SPEAK_FINALY, new int[] { m_iMainID, m_iSubID }, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
            }

            // The dead state lasts twice the dead animation, converted to 50 ms frames. For
            // example, a 1.5 s animation gives 3 s, or 60 frames. This is cached per type on the
            // first death only.
            float animTime = BY_FishContain.m_animManage.GetAnimTime(this, BY_FishAnimManage.actNameArr_FishAniAct[1]) * 2;
            if (!m_iTotalDeadTimes.ContainsKey(m_iFishType))
            {
                m_iTotalDeadTimes[m_iFishType] = (int)(animTime * 1000 / 50f);
            }
            m_iCurDeadTime = 0;
            BY_FishContain.m_animManage.Play(this, BY_FishAnimManage.actNameArr_FishAniAct[1]);
            FishFadeOut outCom = m_pFishBodyInfo.AddComponent<FishFadeOut>();
            outCom.render = m_fishRender;
            outCom.sharedMat_Init = m_orginMaterial;

            if (m_iFishType == 29)
            {
                // Type 29 fades over half of the doubled time, which equals the plain animation
                // length.
                outCom.period = animTime / 2;
            } else
            {
                outCom.period = animTime;
            }
            //清理缓存
            m_lisCollsion3dPoint.Clear();
            m_lisCollisionPoint.Clear(); 
            if (!bMan)
            {
                return;
            }
            HandleDrop(iExtraMoney);
            BY_GamePlayerNode playerNode = (BY_GamePlayerNode)GDUtil.myPlay;
            // Seats 0 and 1 push the body 0.7 along positive Z, other seats along negative Z.
            if (playerNode.m_iDisplayPos == 0 || playerNode.m_iDisplayPos == 1)
            {
                m_pFishBodyInfo.transform.localPosition += new Vector3(0, 0, 0.7f);
            }
            else
            {
                m_pFishBodyInfo.transform.localPosition -= new Vector3(0, 0, 0.7f);
            }
        }

        /// <summary>
        /// Same centred 1200 by 720 mapping as GetSpeakPos, without the 20 upward shift.
        /// </summary>
        public Vector3 GetFish2DPosition()
        {
            Vector3 final_an = Vector3.zero;
            if (IsFourCameraLook())
            {
                final_an = BY_GameContain.m_instance.m_bgContain.fourCamera.WorldToScreenPoint(m_pFishBodyInfo.transform.position);
            }
            else
            {
                final_an = Camera.main.WorldToScreenPoint(m_pFishBodyInfo.transform.position);
            }
            return new Vector3(final_an.x * 1200f / BY_GlobalData.w_Screen - 600f,
                final_an.y * 720f / BY_GlobalData.h_Screen  - 360f, 0);
        }

        /// <summary>
        /// Spawns drop entries at the fish's centred screen position. There is one gold entry when
        /// gold plus extra money is above zero, then up to two props and one equipment item from
        /// m_deadInfo, each given a different offset so they do not overlap.
        /// </summary>
        protected virtual void HandleDrop(int iExtraMoney)
        {
            PropGeneralInfo propGeneralInfo = null;
            Vector3 final_an = Vector3.zero;
            if (IsFourCameraLook())
            {
                final_an = BY_GameContain.m_instance.m_bgContain.fourCamera.WorldToScreenPoint(m_pFishBodyInfo.transform.position);
            }
            else
            {
                final_an = Camera.main.WorldToScreenPoint(m_pFishBodyInfo.transform.position);
            }
            final_an = new Vector3(final_an.x * 1200f / BY_GlobalData.w_Screen-600f,
                final_an.y * 720f / BY_GlobalData.h_Screen-360f, 0);

            BY_GamePlayerNode playerNode = (BY_GamePlayerNode)GDUtil.myPlay;
            if (m_iGold + iExtraMoney > 0)
            {
                propGeneralInfo = BY_GameContain.Instance().GetIdlePropGeneral();
                propGeneralInfo.iPos = m_iLastPos;
                propGeneralInfo.position = final_an;
                propGeneralInfo.iPropId = 0;
                propGeneralInfo.iPropNum = m_iGold + iExtraMoney;
                propGeneralInfo.iBetValue = m_iLastBetValue;
                propGeneralInfo.iShotId = m_iLastShotId;
                propGeneralInfo.m_bFountain = m_bGoldFountain;
                propGeneralInfo.m_bDisplayGoldNum = true;
                propGeneralInfo.m_iExtraData = 0;
                propGeneralInfo.m_iGlodNumWithoutTax = BY_FishProfiles.GetFishGoldNumWithoutTax(m_iFishType) + iExtraMoney;
                propGeneralInfo.iFishType = m_iFishType;
                BY_GameContain.Instance().AddPropGeneralInfo(propGeneralInfo);
            }
            // The baoJi message is sent only for this client's own seat, and only for a match shot
            // of level above 1 that yields gold or comes from a gun-base fish type.
            if ((m_iGold + iExtraMoney > 0 || BY_GameGlobalParam.IsGunBaseFish(m_iFishType)) && m_bLastMatchShot && playerNode.m_iTableNumExtra == m_iLastPos
                 && BY_ShotContain.m_instance.GetShotLevlByID(m_iLastShotId) > 1)
            {
                Vector3[] poss = new Vector3[2];
                poss[0] = final_an;
                // Effect scale by gold: for example, 15 gives 0.6, 40 gives 0.8, and both 0 and
                // 100 fall through to 1.
                if (m_iGold > 0 && m_iGold < 20)
                {
                    poss[1] = new Vector3(0.6f, 0.6f, 1);
                }
                else if (m_iGold >= 20 && m_iGold < 60)
                {
                    poss[1] = new Vector3(0.8f, 0.8f, 1);
                }
                else
                {
                    poss[1] = new Vector3(1, 1, 1);
                }
                InsideMsgUtil.SendInsideMsg("baoJi", poss, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
            }
            if (m_deadInfo.iPropOneId != 0)
            {
                propGeneralInfo = BY_GameContain.Instance().GetIdlePropGeneral();
                propGeneralInfo.iPos = m_iLastPos;
                propGeneralInfo.position = final_an;
                propGeneralInfo.iPropId = m_deadInfo.iPropOneId;
                propGeneralInfo.iPropNum = m_deadInfo.iPropOneNum;
                propGeneralInfo.iShotId = m_iLastShotId;
                propGeneralInfo.iClickId = m_deadInfo.iPropOneClickId;
                propGeneralInfo.m_bDisplayGoldNum = false;
                propGeneralInfo.m_iExtraData = m_deadInfo.sPropID1Extra;
                propGeneralInfo.iFishType = m_deadInfo.iFishType;
                BY_GameContain.Instance().AddPropGeneralInfo(propGeneralInfo);
            }
            if (m_deadInfo.iPropTwoId != 0)
            {
                propGeneralInfo = BY_GameContain.Instance().GetIdlePropGeneral();
                propGeneralInfo.iPos = m_iLastPos;
                propGeneralInfo.position = final_an + new Vector3(100, 0, 0);
                propGeneralInfo.iPropId = m_deadInfo.iPropTwoId;
                propGeneralInfo.iPropNum = m_deadInfo.iPropTwoNum;
                propGeneralInfo.iShotId = m_iLastShotId;
                propGeneralInfo.iClickId = m_deadInfo.iPropTwoClickId;
                propGeneralInfo.m_bDisplayGoldNum = false;
                propGeneralInfo.m_iExtraData = m_deadInfo.sPropID2Extra;
                propGeneralInfo.m_bIsDelayShow = false;
                propGeneralInfo.iFishType = m_deadInfo.iFishType;
                BY_GameContain.Instance().AddPropGeneralInfo(propGeneralInfo);
            }
            if (m_deadInfo.iEquipmentID != 0)
            {
                propGeneralInfo = BY_GameContain.Instance().GetIdlePropGeneral();
                propGeneralInfo.iPos = m_iLastPos;
                propGeneralInfo.position = final_an + new Vector3(50, 100, 0);
                propGeneralInfo.iPropId = m_deadInfo.iEquipmentID;
                propGeneralInfo.iPropNum = 1;
                propGeneralInfo.iShotId = m_iLastShotId;
                propGeneralInfo.iClickId = m_deadInfo.iEquipClickID;
                propGeneralInfo.m_bDisplayGoldNum = false;
                propGeneralInfo.iFishType = m_deadInfo.iFishType;
                BY_GameContain.Instance().AddPropGeneralInfo(propGeneralInfo);
            }
        }

        /// <summary>
        /// Tints the fish red when the tint interval has passed, then decides how long the hit
        /// state lasts. With a hit action not already playing, a roll of 0 to 20 out of 0 to 99, a
        /// 21 percent chance, plays it and uses its length in 50 ms frames; otherwise the total is
        /// HIT_TIME. If the hit action is already playing, the total stays unchanged.
        /// </summary>
        public virtual void HandleHit()
        {
            if (m_iLastHitTime >= m_iHitEffTime)
            {
                m_fishRender.material.SetColor("_OverlayColor",new Color32(255,0,0,200));
                m_iLastHitTime = 0;
            }
            if (BY_FishContain.m_animManage.IsHaveAnimationAct(this, BY_FishAnimManage.actNameArr_FishAniAct[5]))
            {
                if (!BY_FishContain.m_animManage.GetCurAnimName(this).Equals(BY_FishAnimManage.actNameArr_FishAniAct[5]))
                {
                    m_iCurHitTime = 0;
                    m_iTotalHitTimes[m_iFishType] =HIT_TIME;
                    int iRandom = UnityEngine.Random.Range(0, 100);
                    if (iRandom <= 20)
                    {
                        m_iTotalHitTimes[m_iFishType] = (int)(BY_FishContain.m_animManage.GetAnimTime(this, BY_FishAnimManage.actNameArr_FishAniAct[5]) * 1F * 1000 / 50f);
                        m_iCurHitTime = 0;
                        BY_FishContain.m_animManage.Play(this, BY_FishAnimManage.actNameArr_FishAniAct[5]);
                    }
                }
            }
            else
            {
                m_iCurHitTime = 0;
                m_iTotalHitTimes[m_iFishType] =HIT_TIME;
            }
            HandleSpeak(FishSpeakType.HIT);
        }

        /// <summary>
        /// Assigning the original shared material drops the tinted copy. If the hit action is still
        /// playing, the fish goes back to action 0.
        /// </summary>
        protected virtual void LessenShaderChange(bool isRestoreMat = true)
        {
            if (isRestoreMat)
            {
                m_fishRender.material = m_orginMaterial;
            }
            if (BY_FishContain.m_animManage.GetCurAnimName(this).Equals(BY_FishAnimManage.actNameArr_FishAniAct[5]))
            {
                BY_FishContain.m_animManage.Play(this, BY_FishAnimManage.actNameArr_FishAniAct[0]);
            }
        }

        //被攻击时，不展示动作出来
        protected virtual void HandleAttack(int iTarget, int iShotId, int iShotType)
        {
            Debug.Log("BY_FishBase HandleAttack Target:" + iTarget + " ShotID:" + iShotId + " iShotType:" + iShotType);
        }

        protected virtual void HandleCall()
        {
        }

        /// <summary>
        /// Shows the slow-down effect if the prefab has one; HandleRemoveIceStatus hides it again.
        /// </summary>
        protected virtual void HandleAddIceStatus()
        {
            if (eff_jiansu != null)
            {
                eff_jiansu.SetActive(true);
            }
        }

        protected virtual void HandleAddElectricStatus()
        {
        }

        protected virtual void HandleAddDefenseStatus()
        {
        }

        /// <summary>
        /// Shows the freeze effect, stores the current animation name, stops the animation and
        /// removes any hit tint. HandleRemoveFreezeStatus resumes from the stored name.
        /// </summary>
        public virtual void HandleAddFreezeStatus()
        {
            if (m_dicSpeStatus.ContainsKey(BY_GameGlobalParam.FishSpeStatus.FREEZE_FISH_STATUS))
            {
                m_dicSpeStatus[BY_GameGlobalParam.FishSpeStatus.FREEZE_FISH_STATUS].SetActive(true);
            }
            m_freezeBeforeAnimName = BY_FishContain.m_animManage.GetCurAnimName(this);
            BY_FishContain.m_animManage.Stop(this, false);
            LessenShaderChange(true);
        }

        /// <summary>
        /// Requires the fish to have action 0, plays action 12, and for type 55 also starts a
        /// one-second timer on the body that plays a sound.
        /// </summary>
        public virtual void HandleAddShowStatus()
        {
            if (!BY_FishContain.m_animManage.IsHaveAnimationAct(this, BY_FishAnimManage.actNameArr_FishAniAct[0]))
            {
                return;
            }

            if (tm_eff_show_1 != null)
            {
                tm_eff_show_1.gameObject.SetActive(true);
            }
            BY_FishContain.m_animManage.Play(this, BY_FishAnimManage.actNameArr_FishAniAct[12]);

            if (m_iFishType == 55)
            {
                USTimeListener.Get(m_pFishBodyInfo, 1, false).onTimeOut += OnTimeOutCallBack;
            }
        }



        /// <summary>
        /// The body timer plays the sound and creates a helper object with its own 0.5 s timer,
        /// which plays the same sound once more when it fires. The sender check tells the two
        /// timers apart.
        /// </summary>
        private void OnTimeOutCallBack(USTimeListener sender)
        {
            if (sender.gameObject == m_pFishBodyInfo && m_iFishType == 55)
            {
                MusicManage.PlayMusicByNum("beijixiong_paizhao");
                go_Invoke_PlayPaiZhaoMusic = new GameObject("Go_Invoke_PlayPaiZhaoMusic");
                USTimeListener.Get(go_Invoke_PlayPaiZhaoMusic, 0.5f, true).onTimeOut += OnTimeOutCallBack;
            }

            else if (sender.gameObject == go_Invoke_PlayPaiZhaoMusic)
            {
                MusicManage.PlayMusicByNum("beijixiong_paizhao");
            }
        }
        private GameObject go_Invoke_PlayPaiZhaoMusic;

        /// <summary>
        /// Runs while paused, so a fish in show status keeps its collision points in step with its
        /// screen position.
        /// </summary>
        private void ShowUpdate()
        {
            BY_GameTableItem tableItem = (BY_GameTableItem)GDUtil.tableItem;
            if (tableItem.m_fishSpeStatusData.FishIsHaveSpeState(this, BY_GameGlobalParam.FishSpeStatus.Show_Fish_STATUS))
            {
                ComputeCollisionPoint(); 
            }
        }

        //处理显现回合继续的问题， 由Shot_Update来发送
        public void Do_ShowActEnd()
        {
            BY_GameTableItem tableItem = (BY_GameTableItem)GDUtil.tableItem;
            if (tableItem == null || (!tableItem.m_fishSpeStatusData.FishIsHaveSpeState(this, BY_GameGlobalParam.FishSpeStatus.Show_Fish_STATUS)))
            {
                return;
            }

            FishStatusDisappearNoticeDef fishStatusDisappearNoticeDef = new FishStatusDisappearNoticeDef();
            fishStatusDisappearNoticeDef.iMainID = (uint)m_iMainID;
            fishStatusDisappearNoticeDef.cSubID = (byte)m_iSubID;
            fishStatusDisappearNoticeDef.cRemoveFishSpeStatus = (byte)BY_GameGlobalParam.FishSpeStatus.Show_Fish_STATUS;
            tableItem.m_fishSpeStatusData.RemoveFishSpeStatus(fishStatusDisappearNoticeDef);

            if (tm_eff_show_1 != null)
            {
                tm_eff_show_1.gameObject.SetActive(false);
            }
        }

        protected virtual void HandleRemoveIceStatus()
        {
            if (eff_jiansu != null)
            {
                eff_jiansu.SetActive(false);
            }
        }

        protected virtual void HandleRemoveElectricStatus()
        {
        }

        protected virtual void HandleRemoveDefenseStatus()
        {
        }

        /// <summary>
        /// Hides the freeze effect and resumes the stored animation, but only if the manager
        /// reports the animation stopped and a name was stored.
        /// </summary>
        public virtual void HandleRemoveFreezeStatus()
        {
            if (m_dicSpeStatus.ContainsKey(BY_GameGlobalParam.FishSpeStatus.FREEZE_FISH_STATUS))
            {
                m_dicSpeStatus[BY_GameGlobalParam.FishSpeStatus.FREEZE_FISH_STATUS].SetActive(false);
            }
            if (BY_FishContain.m_animManage.GetBStop(this) && m_freezeBeforeAnimName != null && m_freezeBeforeAnimName != String.Empty)
            {
                BY_FishContain.m_animManage.Play(this, m_freezeBeforeAnimName);
            }
        }

        /// <summary>
        /// Returns to action 0 if the fish has action 12.
        /// </summary>
        public virtual void HandleRemoveShowStatus()
        {
            if (BY_FishContain.m_animManage.IsHaveAnimationAct(this, BY_FishAnimManage.actNameArr_FishAniAct[12]))
            {
                BY_FishContain.m_animManage.Play(this, BY_FishAnimManage.actNameArr_FishAniAct[0]);
            }
        }

        /// <summary>
        /// Accepts or refuses a status change and applies it when accepted. Attack is refused from
        /// dead, destroy, attack or violent, or while paused. Call and hit are accepted only from
        /// normal. Protection and violent are refused after dead, destroy or out of board. Any
        /// other target, such as normal, dead or destroy, is always accepted.
        /// </summary>
        public virtual Boolean ChangeFishStatus(FishStatus changeStatus)
        {
            switch (changeStatus)
            {
                case FishStatus.ATTACK_FISH_STATUS:
                    {
                        if (m_fishStatus == FishStatus.DEAD_FISH_STATUS || m_fishStatus == FishStatus.FISH_DESTROY_STATUS
                            || m_fishStatus == FishStatus.ATTACK_FISH_STATUS || m_fishStatus == FishStatus.VIOLENT_FISH_STATUS)
                        { return false; }
                        BY_GameFishData data = ((BY_GameTableItem)GDUtil.tableItem).m_fishSpeStatusData;
                        if (data.GetPause(m_iMainID, m_iSubID))
                        {
                            return false;
                        }
                    }
                    break;
                case FishStatus.CALL_FISH_STATUS:
                case FishStatus.HIT_FISH_STATUS:
                    if (m_fishStatus != FishStatus.NORMAL_FISH_STATUS)
                    { return false; }
                    break;
                case FishStatus.PROTECTION_FISH_STATUS:
                    
                    if (m_fishStatus == FishStatus.DEAD_FISH_STATUS || m_fishStatus == FishStatus.FISH_DESTROY_STATUS || m_fishStatus == FishStatus.FISH_OUT_BOARD_STATUS)
                    {
                        return false;
                    }
                    
                    break;
                case FishStatus.VIOLENT_FISH_STATUS:
                    if (   m_fishStatus == FishStatus.DEAD_FISH_STATUS
                        || m_fishStatus == FishStatus.FISH_DESTROY_STATUS
                        || m_fishStatus == FishStatus.FISH_OUT_BOARD_STATUS)
                    {
                        return false;
                    }
                    break;
            }
            m_fishStatus = changeStatus;
            return true;
        }

        /// <summary>
        /// Dispatches on the current status. The hit status also runs NormalUpdate, so a hit fish
        /// keeps moving. The collision refresh checks the status after the update, so a fish that
        /// just left the board is not refreshed. Speech is counted down for every status except
        /// destroy.
        /// </summary>
        private void HandleUpdate()
        {
            switch (m_fishStatus)
            {
                case FishStatus.NORMAL_FISH_STATUS:
                    NormalUpdate();
                    break;
                case FishStatus.FISH_OUT_BOARD_STATUS:
                    FishOutBoardUpdate();
                    break;
                case FishStatus.DEAD_FISH_STATUS:
                    DeadUpdate();
                    break;
                case FishStatus.ATTACK_FISH_STATUS:
                    AttackUpdate();
                    break;
                case FishStatus.ENTER_SCREEN_STATUS:
                    EnterScreenUpdate();
                    break;
                case FishStatus.CALL_FISH_STATUS:
                    CallFishUpdate();
                    break;
                case FishStatus.PROTECTION_FISH_STATUS:
                    ProtectedUpdate();
                    break;
                case FishStatus.HIT_FISH_STATUS:
                    NormalUpdate();
                    HitUpdate();
                    break;
                case FishStatus.VIOLENT_FISH_STATUS:
                    VoilentUpdate();
                    break;
                case FishStatus.SPASTICITY_FISH_STATUS:
                    SpasticityUpdate();
                    break;
            }

            if (m_fishStatus == FishStatus.NORMAL_FISH_STATUS || m_fishStatus == FishStatus.ATTACK_FISH_STATUS)
            {
                ComputeCollisionPoint();
            }
            
            if (m_fishStatus != FishStatus.FISH_DESTROY_STATUS)
            {
                SpeakUpdate();
            }
        }

        /// <summary>
        /// Counts the death delay down by 1 per frame, or by 6 for type 29. For example, a delay of
        /// 30 ends after 30 frames normally, or after 5 frames for type 29. It then enters the dead
        /// state and runs HandleDead with the stored arguments.
        /// </summary>
        public virtual void SpasticityUpdate()
        {
            m_iDeadDelay--;
            if (m_iFishType == 29)
            {
                m_iDeadDelay -= 5;
            }
            if (m_iDeadDelay <= 0)
            {
                if (!ChangeFishStatus(FishStatus.DEAD_FISH_STATUS))
                {
                    return;
                }
                m_iDeadDelay = 0;
                HandleDead(m_bMan,m_iExtraMoney);
            }
        }
        /// <summary>
        /// Moves the fish along its track, places and rotates the body, and handles the leave-all
        /// screen state, the hit-tint timer and the chuansong effect.
        /// </summary>
        protected virtual void NormalUpdate()
        {
            float speedTrueFish = tableItem.m_fishSpeStatusData.GetSpeed(m_iMainID, m_iSubID);
            m_fNormalUpdateCountNum += (1F * speedTrueFish);

            //轨迹
            if (m_bCycle && m_fNormalUpdateCountNum >= m_iExistFrames)
            {
                m_fNormalUpdateCountNum = 0;
            }
            if (m_fNormalUpdateCountNum < 0 || m_fNormalUpdateCountNum >= m_iExistFrames)
            {
                HandleOutBoard();
                return;
            }

            float absFishPointX = 0f;
            float absFishPointY = 0f;
            float nextAbsFishPointX = 0f;
            float nextAbsFishPointY = 0f;
            
            //渐进轨迹
            m_trackFish.GetIndexTrackPoint((int)m_fNormalUpdateCountNum, ref absFishPointX, ref absFishPointY, ref m_dAngleValue);
            if ((m_fNormalUpdateCountNum + 1) < m_iExistFrames)
            {
                m_trackFish.GetIndexTrackPoint((int)(m_fNormalUpdateCountNum + 1), ref nextAbsFishPointX, ref nextAbsFishPointY, ref m_dAngleValue);
            }
            else
            {
                nextAbsFishPointX = absFishPointX;
                nextAbsFishPointY = absFishPointY;
            }
            float p = m_fNormalUpdateCountNum - (int)m_fNormalUpdateCountNum;
            m_iX = absFishPointX + (nextAbsFishPointX - absFishPointX) * p;
            m_iY = absFishPointY + (nextAbsFishPointY - absFishPointY) * p;

            if (m_iSubID > 0)
            {
                m_iX += m_iXMov;
                m_iY += m_iYMov;
            }
            
            // Type 55 leans its second-level child to one side. The new X is compared with the
            // body's current X, from the previous frame, to get the direction. Seats 2 and 3
            // mirror Y and swap the two lean angles.
            if(m_iFishType == 55)
            {
                Vector3 rot;
                rot.x = tm_FishType_2Lv.localEulerAngles.x;
                rot.y = tm_FishType_2Lv.localEulerAngles.y;
                
                if(m_iX < m_pFishBodyInfo.transform.localPosition.x)
                {
                    BY_GamePlayerNode playerNode = (BY_GamePlayerNode)GDUtil.myPlay;
                    if (playerNode.m_iDisplayPos == 2 || playerNode.m_iDisplayPos == 3)
                    {
                        m_iY = -m_iY;
                        rot.z = 20;
                    }else
                    {
                        rot.z = 340;
                    }
                    tm_FishType_2Lv.localRotation = Quaternion.Euler(rot);
                }else
                {
                    BY_GamePlayerNode playerNode = (BY_GamePlayerNode)GDUtil.myPlay;
                    if (playerNode.m_iDisplayPos == 2 || playerNode.m_iDisplayPos == 3)
                    {
                        m_iY = -m_iY;
                        rot.z = 340;
                    }
                    else
                    {
                        rot.z = 20;
                    }
                    tm_FishType_2Lv.localRotation = Quaternion.Euler(rot);
                }
            }
            
            Vector3 position;
			position.x = m_iX;
            position.y = m_fFishDepth;
			position.z = m_iY;
            m_pFishBodyInfo.transform.localPosition = position;

            
            if (attribute == null || attribute.rotation == 1)
            {
                Vector3 rotationValue = Vector3.zero;
                rotationValue.y = m_dAngleValue;
                m_pFishBodyInfo.transform.rotation = Quaternion.Euler(rotationValue);
            }


            // When the table asks all fish to leave, cycling fish, which would otherwise never
            // reach the end of their track, are sent out of board here.
            if (m_bCycle && tableItem.m_screenStatus == BY_GameTableItem.ScreenStatus.ALL_FISH_LEAVE)
            {
                m_fishStatus = FishStatus.FISH_OUT_BOARD_STATUS;

                m_lisCollsion3dPoint.Clear();
                m_lisCollisionPoint.Clear(); 
            }

            if (m_iLastHitTime < m_iHitEffTime)
            {
                m_iLastHitTime++;
            }

            //传送代码
            if (m_iTrackID >= 6001 && m_iTrackID <= 6250)
            {
                if (chuanSong_state == 1 || chuanSong_state == 2)
                {
                    // Alpha is 0 only on the first frame of this phase, because it rises by 0.03
                    // each frame, so the effect is spawned once. The fish becomes fully opaque
                    // after about 34 frames.
                    if (chuansong_alpha <= 0f)
                    {
                        eff_chuansong = BY_GameContain.Instance().GetGameObject("Game/zhiyuan/prefab/shendeng/eff_chuansong");
                        Transform tmn = m_pFishBodyInfo.transform;
                        eff_chuansong.transform.parent = tmn.parent;

                         Vector3 trans;
                            trans.y = tmn.localPosition.y;
                            trans.z = tmn.localPosition.z;
                            Vector3 rot;
                        // The effect is placed on one side or the other of the body, by the
                        // profile's X offset, depending on whether the body's yaw lies between 190
                        // and 360 degrees.
                        if (tmn.localEulerAngles.y >= 190f && tmn.localEulerAngles.y <= 360f)
                        {
                        
                            trans.x = tmn.localPosition.x - BY_FishProfiles.GetFishChuansong_OffX(m_iFishType);
                            rot.x = 90f;
                            rot.y = 248f;
                            rot.z = 0;
                        }else
                        {
                            trans.x = tmn.localPosition.x + BY_FishProfiles.GetFishChuansong_OffX(m_iFishType);
                            rot.x = 77;
                            rot.y = 115;
                            rot.z = -6;
                        }
 

                        if (m_iFishType == 56)
                        {
                            trans.y += 1;
                        }
                        eff_chuansong.transform.localPosition = trans;
                        eff_chuansong.transform.localEulerAngles  = Vector3.zero;
                        Tools.setLayerRecursively(eff_chuansong, m_pFishBodyInfo.layer);
                        Transform eff_juanziTransform = eff_chuansong.transform.FindChild("eff_chuansong");
                        eff_juanziTransform.localEulerAngles = rot;
                        eff_chuansong.SetActive(true);

                        {
                            float fScale = BY_FishProfiles.GetFishChuansong_Scale(m_iFishType);
                            eff_juanziTransform.GetComponent<ParticleScaler>().particleScale = fScale;
                            eff_juanziTransform.localScale = Vector3.one * fScale;
                        }
                        //动画第二阶段效果
                        chuansong_animator = eff_juanziTransform.FindChild("eff_xuanwo_chuxian").GetComponent<Animator>();
                        chuansong_animator.Play("eff_xuanwo_chuxian", 0, 0f);
                        rememberChuansongChuXian_Frame = 0;

                        //总差粒子朝向
                        BY_GamePlayerNode playerNode = (BY_GamePlayerNode)GDUtil.myPlay;

                        if (playerNode.m_iDisplayPos == 2 || playerNode.m_iDisplayPos == 3)
                        {
                            Vector3 localEular = new Vector3(0f, 180f, 180f);
                            eff_chuansong.transform.localEulerAngles = localEular;
                        }
                    }
                    rememberChuansongChuXian_Frame++;

                    // At chuansong_xiaosi_Frame frames the effect is destroyed and the phase ends.
                    // Earlier, at chuansong_Play_xiaosiAnim_Frame, it switches once, from state 1
                    // to 2, to the disappear animation.
                    if (rememberChuansongChuXian_Frame >= chuansong_xiaosi_Frame)
                    {
                        if (eff_chuansong != null)
                        {
                            GameObject.Destroy(eff_chuansong);
                            eff_chuansong = null;
                        }
                        chuanSong_state = 0;
                        chuansong_alpha = 1f;
                    }
                    else if (rememberChuansongChuXian_Frame >= chuansong_Play_xiaosiAnim_Frame && chuanSong_state == 1)
                    {
                        //根节点动画改为以下动画
                        eff_chuansong.transform.FindChild("eff_chuansong/eff_xuanwo_chuxian/eff_xuanwo").GetComponent<Animator>().enabled = false;
                        chuansong_animator.Play("eff_xuanwo_xiaoshi", 0, 0f);
                        //所有粒子系统设定为在动画执行完毕后停止in loop， 因为在某个分辨率下会有单帧出现的情况
                        Transform trans = eff_chuansong.transform.FindChild("eff_chuansong/eff_xuanwo_lizi");
                        if (trans != null)
                        {
                            int iCount = trans.childCount;
                            for (int i = 0; i < iCount; i++)
                            {
                                ParticleSystem system = trans.GetChild(i).GetComponent<ParticleSystem>();
                                if (system != null)
                                {
                                    system.loop = false;
                                }
                            }
                        }
                        chuanSong_state = 2;

                    }
                    chuansong_alpha += 0.03f;
                    if (chuansong_alpha > 1f)
                    {
                        chuansong_alpha = 1f;
                    }

                    m_fishRender.material.SetFloat("_Alpha", chuansong_alpha); 
                }
            }
        }

        /// <summary>
        /// Counts dead frames toward this type's total, then destroys without hiding. Until then
        /// the body shrinks by 0.01 per frame while its scale is above 0.5, so from scale 1 it
        /// takes 50 frames.
        /// </summary>
        public virtual void DeadUpdate()
        {
            m_iCurDeadTime++;
            if (m_iCurDeadTime >= m_iTotalDeadTimes[m_iFishType])
            {
                m_fishStatus = FishStatus.FISH_DESTROY_STATUS;
                Destory(false);
                return;
            }
            if (m_pFishBodyInfo.transform.localScale.x > 0.5f)
            {
                m_pFishBodyInfo.transform.localScale -= Vector3.one * 0.01f;
            }
        }

        /// <summary>
        /// Type 55 leaves this state only through the end-of-animation callback, not by counting
        /// frames.
        /// </summary>
        protected virtual void EnterScreenUpdate()
        {
            if (m_iFishType == 55)
            {
                return;
            }

            m_iCurAppearTime++;
            if (m_iCurAppearTime >= m_iAppearTimes)
            {
                m_fishStatus = FishStatus.NORMAL_FISH_STATUS;
            }
        }

        /// <summary>
        /// Announces FISH_OUT_BOARD with the fish IDs, then destroys the fish with hiding.
        /// </summary>
        protected virtual void FishOutBoardUpdate()
        {
            BY_GameGlobalParam gameGlobalParams = (BY_GameGlobalParam)GDUtil.globalParams;
            InsideMsgUtil.SendInsideMsg(FISH_OUT_BOARD, new Int32[] { m_iMainID, m_iSubID }, gameGlobalParams.m_strFishChildKey);
            m_fishStatus = FishStatus.FISH_DESTROY_STATUS;
            Destory(true);
        }

        /// <summary>
        /// After the type's hit total, the fish returns to normal and its material and animation
        /// are restored. This also runs while paused, so a hit tint ends during a freeze.
        /// </summary>
        public virtual void HitUpdate()
        {
            m_iCurHitTime++;
            if (m_iCurHitTime >= m_iTotalHitTimes[m_iFishType])
            {
                ChangeFishStatus(FishStatus.NORMAL_FISH_STATUS);
                LessenShaderChange(true);
                return;
            }
        }

        protected virtual void VoilentUpdate()
        {
        }

        /// <summary>
        /// Attack lasts a single frame in the base class.
        /// </summary>
        protected virtual void AttackUpdate()
        {
            m_fishStatus = FishStatus.NORMAL_FISH_STATUS;
        }

        public virtual void HandlePauseUpdate()
        {
            switch (m_fishStatus)
            {
                case FishStatus.HIT_FISH_STATUS:
                    HitUpdate();
                    break;
            }
        }

        protected virtual void CallFishUpdate()
        {
            m_fishStatus = FishStatus.NORMAL_FISH_STATUS;
        }

        /// <summary>
        /// Keeps the protection status, so only another status change ends it.
        /// </summary>
        protected virtual void ProtectedUpdate()
        {
            m_fishStatus = FishStatus.PROTECTION_FISH_STATUS;
        }

        /// <summary>
        /// Counts the bubble down. On expiry it sends FISH_SPEAK_FINALY; otherwise it moves the
        /// bubble to the fish's current speak position through the drop panel.
        /// </summary>
        protected virtual void SpeakUpdate()
        {
            if (m_curSpeakType == FishSpeakType.NONE)
            {
                return;
            }
            m_iSpeakFrames--;
            if (m_iSpeakFrames <= 0)
            {
                m_curSpeakType = FishSpeakType.NONE;
                InsideMsgUtil.SendInsideMsg(FISH_SPEAK_FINALY, new int[] { m_iMainID, m_iSubID }, globalParam.m_strFishChildKey);
                return;
            }
            Vector3 speakPos = GetSpeakPos();
            BY_DropPanel.self.UpdateFishSpeakInfo(m_iMainID, m_iSubID, speakPos);
        }

        /// <summary>
        /// Projects each collision bone to screen pixels. This is not the centred 1200 by 720
        /// space. When the list is empty the points are created; later calls update them in place
        /// by index, so both lists must keep the same length and order.
        /// </summary>
        public virtual void ComputeCollisionPoint()
        {
            Boolean isFirst = m_lisCollisionPoint.Count == 0;
            for (int i = 0; i < m_lisCollsion3dPoint.Count; i++)
            {
                Vector3 pos = Vector3.zero;
                if (IsFourCameraLook())
                {
                    pos = BY_GameContain.m_instance.m_bgContain.fourCamera.WorldToScreenPoint(m_lisCollsion3dPoint[i].position);
                }
                else
                {
                    pos = Camera.main.WorldToScreenPoint(m_lisCollsion3dPoint[i].position);
                }
                if (isFirst)
                {
                    m_lisCollisionPoint.Add(new CollisionPoint((int)pos.x, (int)pos.y));
                }
                else
                {
                    m_lisCollisionPoint[i].x = (int)pos.x;
                    m_lisCollisionPoint[i].y = (int)pos.y;
                }
            }
        }

        public virtual List<CollisionPoint> GetCollision()
        {
            return m_lisCollisionPoint;
        }

        /// <summary>
        /// Types 55 and 56 are seen through the four-camera view instead of the main camera.
        /// </summary>
        public Boolean IsFourCameraLook()
        {
            switch (m_iFishType)
            {
                case 55:
                case 56:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Removes the chuansong effect, closes any open bubble, returns the body to the pool under
        /// m_key and unregisters from the animation manager. The original material is restored only
        /// when isHide is true; the death path already restored it in HandleDead.
        /// </summary>
        public virtual void Destory(Boolean isHide)
        {
            if (eff_chuansong != null)
            {
                GameObject.Destroy(eff_chuansong);
                eff_chuansong = null;
            }
            chuanSong_state = 0;
            chuansong_alpha = 1f;

            //发送消息后关闭正在说话的鱼;
            if (m_curSpeakType != FishSpeakType.NONE)
            {
                m_curSpeakType = FishSpeakType.NONE;
                m_iSpeakFrames = 0;
                //发消息关闭说话
                InsideMsgUtil.SendInsideMsg(FISH_SPEAK_FINALY, new int[] { m_iMainID, m_iSubID }, ((BY_GameGlobalParam)GDUtil.globalParams).m_strFishChildKey);
            }

            BY_GameContain.Instance().ReturnGameObject(m_key, m_pFishBodyInfo, isHide);
            m_pFishBodyInfo = null;

            m_pAutoFirePos = null;
            LessenShaderChange(isHide);
            BY_FishContain.m_animManage.Clear(this);

        }

        protected virtual GameObject GetFishBody()
        {
            return BY_GameContain.Instance().GetGameObject(m_key);
        }

        protected virtual void DisplayAppearEffect()
        {
        }

        /// <summary>
        /// Divides the base animation speed by iNum; iNum is an int, so this is integer-scaled
        /// slow-down only.
        /// </summary>
        protected void ChangeSpeed(int iNum)
        {
            m_iGlobalUpdateInteral = iNum;
            BY_FishContain.m_animManage.ChangeSpeed(this, BY_FishAnimManage.speed_FishAni / iNum);
        }

        /// <summary>
        /// Walks cumulative rates and returns the first index whose running sum exceeds the roll.
        /// For example, rates 30 and 50 with roll 40 give index 1, and roll 85 gives -1, meaning no
        /// speech.
        /// </summary>
        private int SearchSpeakIndex(List<int> rate, int randomRate)
        {
            int pos = 0;
            for (int i = 0; i < rate.Count; i++)
            {
                pos += rate[i];
                if (pos > randomRate)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Starts from the profile's tax-free gold and replaces it with a fixed value for the
        /// listed types.
        /// </summary>
        public int GetHP()
        {
            int coldTime = 0;
            coldTime = BY_FishProfiles.GetFishGoldNumWithoutTax(m_iFishType);
            switch (m_iFishType)
            {
                case 28:
                case 29:
                    coldTime = 600;
                    break;
                case 27:
                    coldTime = 150;
                    break;
                case 79:
                    coldTime = 300;
                    break;
                case 32:
                case 55:
                case 57:
                    coldTime = 1000;
                    break;
            }
            return coldTime;
        }

        /// <summary>
        /// Ends the type 55 intro when action 9 or 16 finishes. It hides the intro effect, returns
        /// to normal status and action 0, and restores the background music volume.
        /// </summary>
        public virtual void OnPlayedCallBackFishAni(String actName)
        {
            if (m_iFishType == 55)
            {
                if (actName == BY_FishAnimManage.actNameArr_FishAniAct[9] || actName == BY_FishAnimManage.actNameArr_FishAniAct[16])
                {
                    if (tm_eff_show_0 != null)
                    {
                        tm_eff_show_0.gameObject.SetActive(false);
                    }
                    m_fishStatus = FishStatus.NORMAL_FISH_STATUS;
                    BY_FishContain.m_animManage.Play(this, BY_FishAnimManage.actNameArr_FishAniAct[0]);
                    MusicManage.ChangeMusicVolum(MusicManage.AudioSourceType.Type_BgMusic, 1f, false);
                }
            }
        }
    }
}
