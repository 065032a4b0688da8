/*
 * Runs a hook-and-line fishing mini game. It builds the scene on Awake, then steps a state machine
 * each time UpdateDelay is called: swing or hold the aim, extend the line on launch, then reel
 * back either empty or with a catch. DetectionGollider is fed candidate fish while the line
 * extends and, from the fish's breed and attached prop goods, either grabs it, fires an effect, or
 * hands it straight to UI_GoldenMiner. Delayed Invoke callbacks end pauses and drive the ship
 * animations. Reset must run for each level to pick the play way and restore the start pose before
 * the ship intro replays. The item methods toggle effects on the hand and change the reel speed.
 */
using UnityEngine;
using System.Collections.Generic;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Miner;
using PokerCommon.Music;
using PokerCommon.Util;
using Sdk;

namespace Happy_BuYu.Miner
{
    /// <summary>
    /// Acts as a singleton: Awake stores the instance in self, GetInstance returns it, and
    /// CleanAllData clears it, so only the most recently awoken instance is reachable.
    /// </summary>
    public class BY_GunsightBase : MonoBehaviour
    {

        private const string TAG = "BY_GunsightBase ";

        #region 数据
        //==========实体类
        private static BY_GunsightBase self;

        //==========基础数据
        public enum STATE_BY_GunsightBase
        {
            /// <summary>
            /// UpdateDelay branches on these values: ScanTarget swings the aim, Launch extends the
            /// line, and both dragEmpty and dragIng fall into the same reel-in branch.
            /// </summary>
            STATE_ScanTarget = 1,//扫描目标
            STATE_Launch = 2,//发射
            STATE_dragEmpty=3,//发射后空手
            STATE_dragIng = 4,//发射后抓到鱼回收
        }
        /// <summary>
        /// Starts at 0, which matches no named state; Start switches it to ScanTarget.
        /// </summary>
        public STATE_BY_GunsightBase curState=0;//当前状态
        /// <summary>
        /// Found in Awake as the sibling "Spr_Gunsight"; during the intro its y scale grows from 0
        /// up to 1 before the hook can be thrown.
        /// </summary>
        private Transform trans_root;//根节点标记
        public Transform trans_Hook;//钩子
        private Transform trans_Hand;//鱼勾节点
        /// <summary>
        /// Height is the line length in UI units and its z rotation is the aim; both are changed
        /// every frame while launching or reeling.
        /// </summary>
        private UISprite spriGunsight;//标记图片
        private Animation hookAni;//钩子动画
        public Animation ShipAni;//船的动画
        private Transform trans_ShipDoor;//船的边缘
        /// <summary>
        /// Both cameras are replaced in LoadMap with the ones inside the KG_CJ prefab, so values
        /// set in the inspector do not survive Awake.
        /// </summary>
        public Camera Camera2D;//海面摄像机
        public Camera Camera3D;//海中摄像机
        //==========特效
        private GameObject effect_zhuayu;//抓鱼特效
        private GameObject effect_houde;//后德特效
        private GameObject effect_Great;//鳕鱼抓住的度
        private GameObject effect_Freeze;//冰冻
        private GameObject icon_Bomp;//炸弹图标
        private GameObject effect_Bomp;//炸弹爆炸特效
        /// <summary>
        /// Shows one of the three rating textures below, picked by how deep the caught common fish
        /// was.
        /// </summary>
        private UITexture texture_effect;
        private Texture texture_Good;
        private Texture texture_Great;
        private Texture texture_Amazing;
        //类
        public BY_HookBase hookBase = new BY_HookBase();

        //==========钩子参数
        public int graspSpeed;//抓回的速度
        //==========摆动速度
        public float dragSpeed = 20;

        /// <summary>
        /// Feeds the aim swing; it advances by 1.5 times the frame time only in ScanTarget and is
        /// zeroed by Reset.
        /// </summary>
        private float timer = 0.0f;
        /// <summary>
        /// The swing angle is 60 * sin(angleSpeed * timer) * angleValue, so with angleValue 1.2 the
        /// aim peaks at 72 degrees either side; Start overwrites both with data values.
        /// </summary>
        public float angleSpeed = 0.8f;
        public float angleValue = 1.2f;

        private float dragWaitTime;//触碰后停顿时间
        private float dragEffectTime;//触碰后停顿时间

        /// <summary>
        /// Absolute Time.time at which the delayed bomb explodes; 0 means no explosion is pending.
        /// </summary>
        private float bombWaitTime;//炸弹特效时间

        /// <summary>
        /// Copied from the current level in Reset; ROTATION swings the aim, while FIXED aims at the
        /// point passed to SetState.
        /// </summary>
        private BY_MinerLevelBase.LevelPlayWay playWay = BY_MinerLevelBase.LevelPlayWay.PLAYWAY_ROTATION;

        //==========位置和开始标志
        private float start_x = 0.1f;
        private float start_y;
        private float start_z = 5.65f;
        /// <summary>
        /// Added to the root's y scale on each intro step: 0.3, 0.6, 0.9, then 1.2 is clamped to 1,
        /// so the drop takes four calls.
        /// </summary>
        private float scaleValue = .3f;
        //==========状态
        private BY_MinerFishBase grab_fishBase;//抓到的鱼
        /// <summary>
        /// -1 means no award is pending; set on a catch or by SetAwardType and consumed once by
        /// Test2.
        /// </summary>
        private int fishType;//抓到的鱼类型(飞款效果)
        /// <summary>
        /// Set by DetectionGollider on a grab and consumed once by the reel-in branch, which then
        /// runs the catch effects.
        /// </summary>
        public bool happenGollider = false;//碰撞标志
        /// <summary>
        /// Gate for SetState; CanDrag sets it one second after the hook drops or after a reel ends,
        /// and a catch or Reset clears it.
        /// </summary>
        private bool isCanDrag;//是否可以发射
        /// <summary>
        /// Intro flags: openShipAniEnd is set as soon as the "Open" animation starts, and
        /// putHookAniEnd once the root reaches full scale.
        /// </summary>
        private bool putHookAniEnd;//船放下钩子动画播放完毕
        private bool openShipAniEnd;//船打开动画播放完毕
        /// <summary>
        /// Set when the caught goods roll a random award, then passed to PlayPao by Test2 and
        /// cleared.
        /// </summary>
        private bool forcePlay;
        /// <summary>
        /// Aim in degrees about z, used both as the sprite rotation and in the sin/cos that place
        /// the line tip and move the caught fish.
        /// </summary>
        private float rotateAngle;

        /// <summary>
        /// While either flag is true UpdateDelay does nothing; waitTime covers the half-second
        /// catch pause and waitTime2 is only cleared here by Reset.
        /// </summary>
        private bool waitTime = false;//等待时间开关
        private bool waitTime2 = false;//等待时间2开关

        private bool playWait = true;

        /// <summary>
        /// One-shot switch that logs the hook's world, screen and UI coordinates on the next
        /// update, then turns itself off.
        /// </summary>
        public bool isPrint;
        #endregion

        public static BY_GunsightBase GetInstance()
        {

            return self;
        }
        /// <summary>
        /// Order matters: the siblings are found through transform.parent before the object is
        /// detached, and LoadMap then needs trans_root.
        /// </summary>
        void Awake()
        {
            self = this;
            //根节点
            trans_root = transform.parent.FindChild("Spr_Gunsight");
            //鳕鱼抓住的图标
            effect_Great = transform.parent.FindChild("UI_Good").gameObject;
            // Stays hidden until a common fish is caught and rated.
            effect_Great.SetActive(false);

            texture_effect = effect_Great.transform.FindChild("Good/Good").GetComponent<UITexture>();

            //先取下来
            transform.parent = null;
            transform.localScale = Vector3.one;
            transform.position = Vector3.zero;

            // Builds the background, sea surface, camera rig and ship as children of this object.
            LoadMap();
        }
        //加载游戏地图
        void LoadMap()
        {
            // Screen width over a 1200 unit design width; at 1080 pixels the factor is 0.9, and
            // the background's x scale is multiplied by it but kept at least 1.04.
            float scale = BY_GlobalData.w_Screen/1200f;
            //背景
            GameObject map_ = Tools.makeInstance("BY/GoldenMiner/pref/DY_BG_1");
            Tools.setLayerRecursively(map_, 15);
            map_.transform.parent = transform;
            Transform bg = map_.transform.FindChild("BG");
            Vector3 bgScale = bg.localScale;
            bgScale.x *= scale;
            if(bgScale.x < 1.04f) {
                bgScale.x = 1.04f;
            }
            bg.localScale = bgScale;

            map_ = Tools.makeInstance("BY/GoldenMiner/pref/DY_BG_haimian");
            Tools.setLayerRecursively(map_, 11);
            map_.transform.parent = transform;

            map_ = Tools.makeInstance("BY/GoldenMiner/pref/KG_CJ");
            map_.transform.parent = transform;
            // These cameras come from the rig prefab; Camera3D projects fish to the screen when a
            // catch realigns the line.
            Camera3D = map_.transform.FindChild("Camera_fish").GetComponent<Camera>();
            Camera2D = map_.transform.FindChild("Camera_game").GetComponent<Camera>();

            // The hook rig lives under trans_root, so trans_root must be set in Awake before this
            // runs.
            spriGunsight = trans_root.GetComponent<UISprite>();
            icon_Bomp = trans_root.FindChild("Spr_Bomp").gameObject;
            trans_Hook = trans_root.FindChild("Hook");
            trans_Hand = trans_Hook.FindChild("Hand");
            hookAni = trans_Hand.GetComponent<Animation>();
            effect_zhuayu = trans_Hand.FindChild("eff_zhuayu").gameObject;
            effect_zhuayu.SetActive(false);

            map_ = Tools.makeInstance("BY/GoldenMiner/pref/ship");
            Tools.setLayerRecursively(map_, 11);
            map_.transform.parent = transform;
            ShipAni = map_.transform.FindChild("ship/ship").GetComponent<Animation>();
            trans_ShipDoor = ShipAni.transform.FindChild("ship_door");
            effect_houde = map_.transform.FindChild("eff_chuan_yu_huode").gameObject;
            effect_houde.SetActive(false);

            // Loaded once here and swapped into texture_effect when a common fish is rated.
            texture_Good = AssetUtil.GetAsset(0, "Common/texture/good") as Texture;
            texture_Great = AssetUtil.GetAsset(0, "Common/texture/great") as Texture;
            texture_Amazing = AssetUtil.GetAsset(0, "Common/texture/amazing") as Texture;

            //船动画
            ShipAni.Play("Start");

            hookBase.SetHookData(trans_Hook.gameObject);
        }
        // Use this for initialization
        void Start()
        {
            // Replaces the inspector defaults with the shared data values and starts in the scan
            // state.
            dragSpeed = BY_GoldenMinerData.dragSpeed;
            graspSpeed = (int)BY_GoldenMinerData.graspSpeed;
            angleSpeed = BY_GoldenMinerData.angleSpeed;
            angleValue = BY_GoldenMinerData.angleValue;

            happenGollider = false;

            curState = STATE_BY_GunsightBase.STATE_ScanTarget;


        }

        //延时更新
        public void UpdateDelay()
        {
            //延时判断
            if(waitTime || waitTime2) {
                return;
            }
            // Intro sequence across calls: wait for "Start", play "Open" once, wait for it, grow
            // the root a step per call, then play "Wait" and "Phase01" and allow throwing one
            // second later.
            if(ShipAni.IsPlaying("Start")) {
                //船在开始动画
                return;
            } else {
                //船打开动画
                if(!openShipAniEnd) {
                    //打开船舷
                    ShipAni.Play("Open");
                    // Set when "Open" starts, so later calls wait on IsPlaying("Open") instead of
                    // restarting it.
                    openShipAniEnd = true;
                    MusicManage.PlayMusicByNum("goldopendoor", -1);
                } else {
                    //船边缘动画结束
                    if(!ShipAni.IsPlaying("Open")) {
                        //船放下钩子
                        //动画未结束
                        if(!putHookAniEnd) {
                            //改变标记的大小
                            trans_root.localScale = Tools.GetVector3(1, trans_root.localScale.y + scaleValue, trans_root.localScale.z);
                            // At full scale the drop ends; each earlier step returns so no game
                            // logic runs during the intro.
                            if(trans_root.localScale.y >= 1) {
                                trans_root.localScale = Vector3.one;
                                putHookAniEnd = true;
                                ShipAni.Play("Wait");
                                hookAni.Play("Phase01");
                                Invoke("CanDrag", 1);
                            }
                            return;
                        }
                    } else {
                        return;
                    }
                }
            }

            // Reached with false only on the call that started "Open".
            if(!putHookAniEnd) {
                return;
            }

            if(isPrint) {
                Debug.LogError("钩子的世界坐标 = " + trans_Hook.position);
                // Debug trace: world to screen through Camera2D, shifted so the screen centre is
                // the origin, then scaled by CHANGE_SCALE.
                Vector3 hookPosition = Camera2D.WorldToScreenPoint(trans_Hook.position);//计算出该坐标在屏幕中的位置
                Debug.LogError("钩子屏幕坐标========" + hookPosition);
                hookPosition = Tools.GetVector3(hookPosition.x - Screen.width / 2,hookPosition.y- Screen.height / 2, hookPosition.z);
                Debug.LogError("转换坐标 = " + hookPosition);
                Vector3 uiPosition = Tools.GetVector3(hookPosition.x * BY_GoldenMinerData.CHANGE_SCALE, hookPosition.y * BY_GoldenMinerData.CHANGE_SCALE, hookPosition.z * BY_GoldenMinerData.CHANGE_SCALE);
                Debug.LogError("马桶屏幕 = " + uiPosition);
                isPrint = false;
            }

            //判断是否爆炸
            if(bombWaitTime > 0 && Time.time >= bombWaitTime) {
                BompEffect();
                bombWaitTime = 0;
            }

            hookBase.Update();

            if(curState == STATE_BY_GunsightBase.STATE_ScanTarget) {
                if(playWay == BY_MinerLevelBase.LevelPlayWay.PLAYWAY_ROTATION) {
                    //摇摆旋转
                    timer += Time.deltaTime * 1.5f;
                    float timeCount = timer;
                    float angle = 60 * Mathf.Sin(angleSpeed * timeCount);
                    spriGunsight.transform.localRotation = Quaternion.Euler(0, 0, -angle * angleValue);
                    rotateAngle = -angle * angleValue;
                }
            } else if(curState == STATE_BY_GunsightBase.STATE_Launch) {
                // Line and hook move by the same amount so the hook stays at the line's end.
                spriGunsight.height += (int)dragSpeed;
                trans_Hook.localPosition -= Tools.GetVector3(0, dragSpeed, 0);
                //钩子发射 
                if(happenGollider) {
                    //~~~碰撞了修改转台，播放特效
                    curState = STATE_BY_GunsightBase.STATE_dragIng;
                } else {
                    //没有碰到鱼,位置判断，缩回。
                    int distanceHook = 50 + 16;
                    // Tip offset from the line length and aim: with height 500 and angle 30, xD is
                    // 250 and yD about 433.
                    float xD = (float)(spriGunsight.height * System.Math.Sin(System.Math.PI * (rotateAngle / 180f)));
                    float yD = (float)(spriGunsight.height * System.Math.Cos(System.Math.PI * (rotateAngle / 180f)));

                    Vector3 len = Tools.GetVector3(xD, yD, 0);
                    Vector3 v3Position = spriGunsight.transform.localPosition + len;

                    // Leaving the ±600 x band or reaching y 888 ends an empty launch; with angle 0
                    // only the y test applies, so from y 250 the line must reach height 638.
                    if((v3Position.x >= 600) || (v3Position.x <= -600) || (v3Position.y >= 888)) {
                        MusicManage.PlayMusicByNum("goldropeback", -1);
                    curState = STATE_BY_GunsightBase.STATE_dragEmpty;
                    }
                }
            } else {
                //回收状态
                spriGunsight.height -= graspSpeed;
                // The fish follows the line direction in world units, scaled by CHANGE_SCALE, only
                // while MovePositionByHook returns true.
                if(grab_fishBase != null && grab_fishBase.MovePositionByHook()) {
                    grab_fishBase.m_pFishBodyInfo.transform.position += new Vector3(
                        -(graspSpeed + 0.4f) * (float)System.Math.Sin(System.Math.PI * (rotateAngle / 180f))*BY_GoldenMinerData.CHANGE_SCALE
                        , (graspSpeed + 0.4f) * (float)System.Math.Cos(System.Math.PI * (rotateAngle / 180f))*BY_GoldenMinerData.CHANGE_SCALE

                        , 0);
                }
                trans_Hook.localPosition += Tools.GetVector3(0, graspSpeed, 0);
                bool isReeledIn = false;
                if(playWay == BY_MinerLevelBase.LevelPlayWay.PLAYWAY_ROTATION) {
                    // The end thresholds and hook positions match the start pose Reset sets for
                    // each play way; FIXED mode also clears the aim.
                    if(spriGunsight.height <= 40) {
                        trans_Hook.localPosition = Tools.GetVector3(0, 14, 50);
                        spriGunsight.height = 40;
                        isReeledIn = true;
                    }
                } else if(playWay == BY_MinerLevelBase.LevelPlayWay.PLAYWAY_FIXED) {
                    if(spriGunsight.height <= 20) {
                        trans_Hook.localPosition = Tools.GetVector3(0, 33, 50);
                        spriGunsight.height = 20;
                        spriGunsight.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        isReeledIn = true;
                    }
                }
                // End of a reel: report the step, settle the catch, restore speeds and return to
                // scanning.
                if(isReeledIn) {
                    //回收状态结束，发射状态开始
                    UI_GoldenMiner.self.ReduceStep();
                    if(grab_fishBase != null) {
                        UI_GoldenMiner.self.CatchFishUpdateTargetFishShow(grab_fishBase.m_iFishType);
                        // A common fish gets its death handling, and grab_fishBase is left set
                        // here; it is replaced by the next collision check or cleared by Reset.
                        if(grab_fishBase.fishBreed == BY_MinerFishBase.TYPE_MinerFishBreed.TYPE_CommonFish) {
                            grab_fishBase.HandDeathStatus();
                        } else {
                            //正在使用镜子效果   //判断能量炸弹状态
                            BY_MinerObstacleFish grab_fishObstacle = (BY_MinerObstacleFish)grab_fishBase;
                            BY_MinerPropGoods goldGoods = grab_fishObstacle.propGoods;
                            // When goods are attached and goldHandPierce is 2, RandomAward
                            // supplies the fly icon position and forcePlay makes Test2 pass true
                            // to PlayPao; otherwise the star animation plays toward a fixed UI
                            // point.
                            if(goldGoods != null && goldGoods.goldHandPierce == 2) {
                                //暴击
                                UI_GoldenMiner.self.v3_FlayIcon = goldGoods.RandomAward();

                                forcePlay = true;
                            } else {
                                UI_GoldenMiner.self.PlayStarAni(grab_fishBase, Tools.GetVector3( 20, 288, 0));
                            }
                            UI_GoldenMiner.self.HandleCaughtFish(grab_fishBase);
                            grab_fishBase = null;
                        }
                        // Test2 follows 0.2 seconds later to raise the ship and show the award.
                        hookAni.Play("Phase03");
                        Invoke("Test2", .2f);

                    } else {
                        // A reel with nothing on the hook reports progress with 0.
                        UI_GoldenMiner.self.CheckFinishProgress(0);
                    }
                    UI_OperationProp.ReducePropStep();

                    // Speed changes from slow or quick-back props and from the fish's drag scale
                    // only last one reel.
                    dragSpeed = BY_GoldenMinerData.dragSpeed;
                    graspSpeed = (int)BY_GoldenMinerData.graspSpeed;
                    curState = STATE_BY_GunsightBase.STATE_ScanTarget;
                    // Calling aimMirrorHand with false shows the aim line again without touching
                    // aimMirror, so the mirror line returns after every reel until aimMirror is
                    // cleared.
                    if(aimMirror) {
                        aimMirrorHand(false);
                    }
                    Invoke("CanDrag", 1);
                }

                //碰撞状态
                if(happenGollider) {
                    //砸到鱼的效果
                    if(grab_fishBase != null) {
                        //抓到鱼的速度延迟
                        BY_MinerPropGoods propSlow = UI_OperationProp.PropIsUsing(BY_MinerPropGoods.PropEffectType.EFFECTTYPE_HANDSLOW);
                        if(propSlow == null) {
                            propSlow = UI_OperationProp.PropIsUsing(BY_MinerPropGoods.PropEffectType.EFFECTTYPE_QUICKBACK);
                        }
                        HandSlowSpeed(propSlow);

                        // The ship plays "Down", then Test5 switches it to "Rock" 0.2 seconds
                        // later.
                        ShipAni.Play("Down");
                        Invoke("Test5", .2f);

                        //重新计算角度值
                        Vector3 fishScreen = Vector3.zero;
                        // Fish world position to screen through Camera3D, then into a 1200 by 720
                        // design space centred on 0; at width 1920 a screen x of 960 maps to 0.
                        fishScreen = Camera3D.WorldToScreenPoint(grab_fishBase.m_pFishBodyInfo.transform.position); //计算出该坐标在屏幕中的位置

                        fishScreen = Tools.GetVector3(fishScreen.x * 1200f / GlobalVO.BY_GlobalData.w_Screen - 600, fishScreen.y * 720f / GlobalVO.BY_GlobalData.h_Screen - 360, 0);//二维坐标：vPostion

                        // Same point as the FIXED-mode sprite position, used as the top of the
                        // line.
                        Vector3 hookScreen = Tools.GetVector3(14, 248, 0);
                        Vector3 deltaFH = hookScreen - fishScreen;

                        // Vector3.Angle is unsigned, so the sign comes from the fish's x: a fish
                        // at (214, 48) gives delta (-200, 200), 45 degrees, kept positive.
                        rotateAngle = Vector3.Angle(deltaFH, Vector3.up);
                        rotateAngle *= fishScreen.x > 0 ? 1 : -1;

                        spriGunsight.transform.localRotation = Quaternion.Euler(0, 0, rotateAngle);

                        // Vertical gap over cos(angle) is the line length to the fish: a gap of
                        // 200 at 45 degrees gives about 282.
                        int backHooklocaly = (int)((hookScreen.y - fishScreen.y) / System.Math.Cos((System.Math.PI * (System.Math.Abs(rotateAngle) / 180f))));

                        // With length 282 this is -163; the line height changes by the old hook y
                        // minus this value, so line and hook shift by the same amount.
                        int hookScale = -backHooklocaly + 100 + 19;//缩小倍数
                        //裁剪一下钩子的长度
                        int hookLess = (int)trans_Hook.localPosition.y - hookScale;
                        spriGunsight.height += hookLess;
                        trans_Hook.localPosition = Tools.GetVector3(0, hookScale, 0);
                        // Only common fish are rated: a screen y at or above ScoreLevel[0] is
                        // good, between ScoreLevel[1] and ScoreLevel[0] is great, and anything
                        // lower is amazing.
                        if(grab_fishBase.fishBreed == BY_MinerFishBase.TYPE_MinerFishBreed.TYPE_CommonFish) {
                            float yV3 = fishScreen.y;
                            if(yV3 >= BY_GoldenMinerData.ScoreLevel[0]) {
                                texture_effect.mainTexture =texture_Good;
                            } else if(BY_GoldenMinerData.ScoreLevel[0] > yV3 && yV3 >= BY_GoldenMinerData.ScoreLevel[1]) {
                                texture_effect.mainTexture = texture_Great;
                            } else {
                                texture_effect.mainTexture = texture_Amazing;
                            }
                            texture_effect.MakePixelPerfect();

                            // The label sits 120 units to the side opposite the aim and 30 above
                            // the fish.
                            if(rotateAngle > 0) {
                                effect_Great.transform.localPosition = Tools.GetVector3(fishScreen.x - 120, yV3 + 30, 0);
                            } else {
                                effect_Great.transform.localPosition = Tools.GetVector3(fishScreen.x + 120, yV3 + 30, 0);
                            }
                            effect_Great.SetActive(true);
                        }
                    }
                    //播放抓住音效
                    waitTime = true;
                    isCanDrag = false;

                    happenGollider = false;
                    hookAni.Play("Phase02");
                    //进入停顿阶段，播放特效
                    effect_zhuayu.SetActive(true);
                    MusicManage.PlayMusicByNum("goldhit", -1);
                    // Test ends the pause after half a second; Test6 is scheduled with zero delay.
                    Invoke("Test", .5f);
                    Invoke("Test6", 0);
                }
            }
        }

        //等待时清除特效
        private void Test()
        {
            waitTime = false;
            effect_zhuayu.SetActive(false);
        }

        //抓到的鱼挣扎动画
        private void Test6()
        {
            // Plays the caught fish's struggle animation at triple the normal fish animation
            // speed.
            BY_MinerFishManage.m_animManage.Play(grab_fishBase, global::Happy_BuYu.Game.BY_FishAnimManage.actNameArr_FishAniAct[17]);
            BY_MinerFishManage.m_animManage.ChangeSpeed(grab_fishBase, global::Happy_BuYu.Game.BY_FishAnimManage.speed_FishAni * 3);
        }

        //播放收回船动画
        private void Test2()
        {
            // Test3 runs half a second later to return the ship to "Wait" and hide the effects.
            Invoke("Test3", .5f);
            effect_houde.SetActive(true);
            ShipAni.Play("up");
            PokerCommon.Music.MusicManage.PlayMusicByNum("goldrecovery", -1);
            // The pending award is consumed once; -1 prevents a repeat on later reels.
            if(fishType >= 0) {
                //抓到的鱼播放盘子
                UI_GoldenMiner.self.PlayPao(fishType,forcePlay);
                fishType = -1;
                forcePlay = false;
            }
        }

        /// <summary>
        /// 为了发送抓到鱼的数据
        /// </summary>
        /// <param name="awardType"></param>
        public void SetAwardType(int awardType)
        {
            // Overrides the fish type recorded on collision before Test2 reads it.
            fishType = awardType;
        }

        //重设船动画
        private void Test3()
        {
            ShipAni.Play("Wait");
            effect_houde.SetActive(false);
            effect_Great.SetActive(false);
        }
        private void Test7()
        {

        }
        //播放船抖动动画
        private void Test5()
        {
            ShipAni.Play("Rock");
        }

        #region 钩子碰撞处理
        /// <summary>
        ///侦测钩子与鱼碰撞
        /// </summary>
        /// <param name="lists"></param>
        public void DetectionGollider(List<BY_MinerFishBase> lists)
        {
            // Only acts while launching; every call replaces grab_fishBase with hookBase's pick
            // from the list, which can be null.
            if(self != null && curState == STATE_BY_GunsightBase.STATE_Launch) {
              

                grab_fishBase = hookBase.CollisionObject(lists);
                if(grab_fishBase != null) {
                    fishType = grab_fishBase.m_iFishType;
                    // A common fish is always grabbed and reeled in.
                    if(grab_fishBase.fishBreed == BY_MinerFishBase.TYPE_MinerFishBreed.TYPE_CommonFish) {
                        //鱼
                        happenGollider = true;
                        grab_fishBase.HandleCaughtStatus();

                        curState = STATE_BY_GunsightBase.STATE_dragIng;
                    } else {
                        BY_MinerObstacleFish gf = (BY_MinerObstacleFish)grab_fishBase;
                        BY_MinerPropGoods goods = gf.propGoods;
                        // With the gold hand only treasure boxes are grabbed; anything else is
                        // resolved at once and the line keeps extending.
                        if(hookBase.goldHand) {
                            if(goods != null && goods.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_TREASUREBOX) {
                                //说明抓住这个打开
                                happenGollider = true;
                                grab_fishBase.HandleCaughtStatus();
                                curState = STATE_BY_GunsightBase.STATE_dragIng;
                            } else {
                                UI_GoldenMiner.self.HandleCaughtFish(grab_fishBase);
                                grab_fishBase = null;
                                fishType = -1;
                            }
                        } else if(goods.m_UseType == BY_MinerPropGoods.PropUseType.USETYPE_MEETUSE) {
                            if(goods.m_GoodsEffect != null) {
                                if(goods.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_CLAWBACK) {
                                    //说明抓住这个回收
                                    happenGollider = true;
                                    grab_fishBase.HandleCaughtStatus();
                                    curState = STATE_BY_GunsightBase.STATE_dragIng;
                                } else if(goods.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_TORPEDO) {
                                    //说明抓住这个打爆
                                    GameObject effect_dead = grab_fishBase.m_pFishBodyInfo.transform.FindChild("eff_dead_933").gameObject;
                                    // A copy of the fish's eff_dead_933 child is shown at the fish
                                    // and destroyed after one second.
                                    GameObject dead = Tools.Instantiate(effect_dead, grab_fishBase.m_pFishBodyInfo.transform.parent, grab_fishBase.m_pFishBodyInfo.transform.position, grab_fishBase.m_pFishBodyInfo.transform.localScale);
                                    dead.SetActive(true);
                                    Destroy(dead, 1);

                                    UI_GoldenMiner.self.fishManage.AddFishMineEffect(grab_fishBase, goods.m_GoodsEffect[0][0]);

                                    grab_fishBase = null;

                                    curState = STATE_BY_GunsightBase.STATE_dragIng;
                                } else if(goods.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_SONAR) {
                                    //说明抓下范围内声纳

                                    UI_GoldenMiner.self.fishManage.AddSonarEffect(grab_fishBase, goods.m_GoodsEffect[0][0]);
                                    grab_fishBase = null;
                                    curState = STATE_BY_GunsightBase.STATE_dragIng;
                                }
                            }
                        } else if(goods.m_UseType == BY_MinerPropGoods.PropUseType.USETYPE_TAKEBACKUSE) {
                            if(goods.m_GoodsEffect != null) {
                                if(goods.effectType == BY_MinerPropGoods.PropEffectType.EFFECTTYPE_TREASUREBOX) {
                                    //说明抓住这个回收
                                    happenGollider = true;
                                    grab_fishBase.HandleCaughtStatus();
                                    curState = STATE_BY_GunsightBase.STATE_dragIng;

                                }
                            }
                        } else {
                            // Goods of any other use type are resolved at once and the line reels
                            // back empty.
                            UI_GoldenMiner.self.HandleCaughtFish(grab_fishBase);
                            grab_fishBase = null;
                            curState = STATE_BY_GunsightBase.STATE_dragIng;
                        }


                    }
                }
            }



        }

        #endregion



        #region 状态相关，包括扫描状态，发射与回收状态
        //设置发射状态
        public bool SetState(Vector3 v3Postion)
        {
            // Accepted only while scanning and after CanDrag; the return value tells whether a
            // launch started.
            if((curState == STATE_BY_GunsightBase.STATE_ScanTarget) && isCanDrag) {
                if(playWay == BY_MinerLevelBase.LevelPlayWay.PLAYWAY_FIXED) {
                    //计算出鱼的中心点和钩子之间的夹角
                    float length = Vector3.Distance(v3Postion, spriGunsight.transform.localPosition);
                    float height = spriGunsight.transform.localPosition.y - v3Postion.y;
                    // Aim from the target point: a target 100 right of and 100 below the sprite
                    // gives height 100, length about 141.4, so acos gives 45 degrees.
                    rotateAngle = (float)(System.Math.Acos(height / length) * 180 / System.Math.PI);
                    // The sign depends on whether the target's own x is at least 0.
                    if(v3Postion.x >= 0) {
                        spriGunsight.transform.localRotation = Quaternion.Euler(0, 0, rotateAngle);
                    } else {
                        rotateAngle = -rotateAngle;
                        spriGunsight.transform.localRotation = Quaternion.Euler(0, 0, rotateAngle);
                    }
                }
                // Hides the aim line for the throw but keeps aimMirror, so the reel end shows it
                // again.
                RemoveMirrorHand(false);
                curState = STATE_BY_GunsightBase.STATE_Launch;
                return true;
            } 
            return false;
        }
        //设置钩子抛出后可发射
        void CanDrag()
        {
            isCanDrag = true;
        }
        void PlayEnd()
        {
            playWait = false;
        }
        #endregion

        #region 能量炸弹

        /// <summary>
        /// 判断炸弹是否能使用
        /// </summary>
        public void BombEffect()
        {
            // Resolves the caught fish at once with the extra true flag; the line then reels back
            // empty.
            if(grab_fishBase!=null) {
                UI_GoldenMiner.self.HandleCaughtFish(grab_fishBase,true);
                grab_fishBase = null;
            }
        }

        /// <summary>
        /// The delayed explosion started by HandBomb; if the fish is gone by then, nothing happens.
        /// </summary>
        private void BompEffect()
        {
            if(grab_fishBase == null) {
                return;
            }
            if(effect_Bomp == null) {
                // Created on first use under the root's parent and reused afterwards.
                effect_Bomp = Tools.Instantiate(UI_MinerResult.self.clone_explode, trans_root.parent, Vector3.zero, Vector3.one);
            }
            Vector3 v3_Postion = grab_fishBase.m_pFishBodyInfo.transform.position;
            // Dividing the world position by CHANGE_SCALE turns it back into the local UI space,
            // the inverse of the scale used when moving the fish.
            Vector3 v3_Body = Tools.GetVector3(v3_Postion.x / BY_GoldenMinerData.CHANGE_SCALE, v3_Postion.y / BY_GoldenMinerData.CHANGE_SCALE, v3_Postion.z);
            effect_Bomp.transform.localPosition = v3_Body;
            // Turning the effect off and on again restarts it at the new spot.
            effect_Bomp.SetActive(false);
            effect_Bomp.SetActive(true);
            icon_Bomp.SetActive(false);

            UI_GoldenMiner.self.PlayStarAni(grab_fishBase, v3_Body);
            UI_GoldenMiner.self.HandleCaughtFish(grab_fishBase);
            grab_fishBase = null;
            // With the fish gone, the reel continues at the base speed.
            graspSpeed = (int)BY_GoldenMinerData.graspSpeed;
        }
        #endregion
        #region 重设
        /// <summary>
        /// 重设切换状态
        /// </summary>
        public void Reset()
        {
            // Must run before each level, because the play way and start pose come from the
            // current level.
            playWay = UI_MinerMap.self.levelManage.curLevel.playWay;
            // Zero scale hides the rig until the intro regrows it; each growth step sets x to 1
            // and adds to y.
            trans_root.localScale = Tools.GetVector3(0, 0, 1);
         
            if(playWay == BY_MinerLevelBase.LevelPlayWay.PLAYWAY_ROTATION) {
                // The sprite position, line height and hook position here are the same values the
                // reel end snaps back to for each play way.
                spriGunsight.transform.localPosition = Tools.GetVector3(14, 250, 0);
                spriGunsight.height = 40;
                trans_Hook.localPosition = Tools.GetVector3(0, 14, 50);
            } else if(playWay == BY_MinerLevelBase.LevelPlayWay.PLAYWAY_FIXED) {
                spriGunsight.transform.localPosition = Tools.GetVector3(14, 248, 0);
                spriGunsight.height = 20;
                trans_Hook.localPosition = Tools.GetVector3(0, 33, 50);
            }
            spriGunsight.transform.localRotation = Quaternion.Euler(Vector3.zero);
            trans_Hook.localRotation = Quaternion.Euler(270, 90, 0);
            // Puts the ship door back to fixed values before the "Start" animation replays.
            trans_ShipDoor.localPosition = Tools.GetVector3(0.1155862f, -0.2586283f, 0.02877673f);
		    trans_ShipDoor.localScale = Tools.GetVector3(1.085161f, 0.7785729f, 0.9904177f);
            ShipAni.Play("Start");
            MusicManage.PlayMusicByNum("goldboatcome",-1);


            // Clears every intro and pause flag so UpdateDelay replays the whole intro sequence.
            timer = 0.0f;

            isCanDrag = false;

            waitTime2 = false;

            // The fish left on the hook is handed to the fish manager for removal.
            UI_GoldenMiner.self.fishManage.RemoveFish(grab_fishBase);
            grab_fishBase = null;

            fishType = -1;
            forcePlay = false;

            putHookAniEnd = false;
            openShipAniEnd = false;
            // Cleared directly here, so the hand below hides the mirror line for good.
            aimMirror = false;

            playWait = true;

            RemoveGoldHand();
            RemoveMirrorHand(false);
            RemoveClover();

            // Both are only touched once the explosion effect has been created.
            if(effect_Bomp != null) {
                effect_Bomp.SetActive(false);
                icon_Bomp.SetActive(false);
            }

            effect_Great.SetActive(false);

            dragSpeed = BY_GoldenMinerData.dragSpeed;
            graspSpeed = (int)BY_GoldenMinerData.graspSpeed;
            curState = STATE_BY_GunsightBase.STATE_ScanTarget;
        }
        #endregion
        #region 道具控制

        //金手指
        public void GoldHand()
        {
            // The hookBase flag changes what DetectionGollider grabs; the child effect only shows
            // the state.
            hookBase.GoldHand();
            trans_Hand.FindChild("eff_goldhand").gameObject.SetActive(true);

        }
        public void RemoveGoldHand()
        {
            hookBase.RemoveGoldHand();
            trans_Hand.FindChild("eff_goldhand").gameObject.SetActive(false);
        }
        //镜子技能
        private bool aimMirror;
        /// <summary>
        /// 注意aimMirror一旦修改，isSet为不可修改
        /// </summary>
        /// <param name="isSet"></param>
        public void aimMirrorHand(bool isSet)
        {
            // Only true changes the flag; false just shows the line again, which is how the reel
            // end restores it.
            if(isSet) {
                aimMirror = true;
            }
            trans_Hand.FindChild("eff_line").gameObject.SetActive(true);
        }

        /// <summary>
        /// 注意aimMirror一旦修改，isSet为不可修改
        /// </summary>
        /// <param name="isSet"></param>
        public void RemoveMirrorHand(bool isSet)
        {
            // Only true clears the flag; false just hides the line for one throw.
            if(isSet) {
                aimMirror = false;
            }
            trans_Hand.FindChild("eff_line").gameObject.SetActive(false);
        }

        //冰冻特效
        public void HandleAddFreeze()
        {
            // Loaded on first use, placed under this object at the world origin, then only
            // toggled.
            if(effect_Freeze == null) {
                effect_Freeze = AssetUtil.GetAsset(0, "GoldenMiner/eff_game/eff_KG_bingdong") as GameObject;
                effect_Freeze.transform.parent = transform;
                effect_Freeze.transform.position = Vector3.zero;
            }
            effect_Freeze.SetActive(true);

            UI_GoldenMiner.self.fishManage.AddFreeze();
        }

        public void RemoveFreeze()
        {
            // Hides the effect and lifts the freeze through the fish manager.
            effect_Freeze.SetActive(false);
            UI_GoldenMiner.self.fishManage.RemoveFreeze();
        }


        //四叶草特效
        public void HandClover()
        {
            trans_Hand.FindChild("eff_siyecao").gameObject.SetActive(true);
        }
        public void RemoveClover()
        {
            trans_Hand.FindChild("eff_siyecao").gameObject.SetActive(false);
        }

        //慢速
        public void HandSlowSpeed(BY_MinerPropGoods propGoods)
        {
            // The speed is first rebuilt from the fish's drag scale, then scaled by the prop
            // value, rounded up and kept at least 1: 10 with a value of 0.35 gives ceil(3.5),
            // which is 4.
            RemoveSlowSpeed();
            if(propGoods != null && propGoods.m_GoodsEffect != null) {
                graspSpeed = (int)Mathf.Ceil(graspSpeed * propGoods.m_GoodsEffect[0][0]);
                if(graspSpeed <= 0) {
                    graspSpeed = 1;
                }
            }
        }

        public void RemoveSlowSpeed()
        {
            // With a fish on the hook the base speed is scaled by the fish's drag scale and
            // truncated: a base of 12 with a scale of 0.5 gives 6.
            if(grab_fishBase != null) {
                //之前是否有减速，有的话计算当前速度，应该是原速度与减速比值比较
                graspSpeed = (int)(grab_fishBase.dragSpeedScale * BY_GoldenMinerData.graspSpeed);
            } else {
                graspSpeed = (int)BY_GoldenMinerData.graspSpeed;
            }
        }

        //炸弹
        public bool HandBomb()
        {
            // Only while reeling with a grabbed fish that is in the caught status; the return
            // value tells whether the bomb was used.
            if(curState == STATE_BY_GunsightBase.STATE_dragIng && grab_fishBase != null && grab_fishBase.m_fishStatus == BY_MinerFishBase.TYPE_MinerFishStatus.TYPE_Caught_STATUS) {
                //这里计算出时间
                float nums = Mathf.Abs(trans_Hook.localPosition.y-100) / (graspSpeed + BY_GoldenMinerData.graspSpeed);
                TweenPosition tp1 = icon_Bomp.GetComponent<TweenPosition>();
                tp1.from = Vector3.zero;
                // With 22.2 steps the icon moves down about 267 units over about 0.62 seconds and
                // reaches full scale in half that time.
                tp1.to = Tools.GetVector3(0, -BY_GoldenMinerData.graspSpeed * nums, 0);
                tp1.duration = nums * 0.028f;
                tp1.PlayForward();
                TweenScale ts = icon_Bomp.GetComponent<TweenScale>();
                ts.from = Vector3.zero;
                ts.to = Vector3.one;
                ts.duration = nums * 0.028f / 2;
                ts.PlayForward();
                icon_Bomp.SetActive(true);
                // The explosion is timed to land as the icon's move ends.
                bombWaitTime = Time.time + nums * 0.028f;

                return true;
            }
            return false;
        }
        #endregion
        #region 清理资源
        /// <summary>
        /// Unity destroys the object later in the frame, but self is cleared right away, so
        /// GetInstance returns null from then on.
        /// </summary>
        public void CleanAllData()
        {
            Destroy(gameObject);
            self = null;
        }
        #endregion
    }
}
