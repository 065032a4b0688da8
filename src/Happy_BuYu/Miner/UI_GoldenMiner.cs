/*
 * 金币矿工游戏主逻辑
 */

using System;
using System.Collections;
using System.Collections.Generic;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using Happy_BuYu.Game;
using Sdk;
using UnityEngine;
using PokerCommon.Music;
using Happy_BuYu.Lobby;

namespace Happy_BuYu.Miner
{
    public class UI_GoldenMiner : BY_BasePanel, IMyTweenCallBack
    {
        #region 游戏状态

        private const string TAG = "UI_GoldenMiner ";
        public static UI_GoldenMiner self;

        /// <summary>
        /// Grid pairs a cloned target-fish cell with the UILink added to it. UILink holds the
        /// BY_MinerTargetFish counter record. Grid is a struct, so indexing gridList_TargetFish
        /// returns a copy. Writes through link still reach the shared component because link is a
        /// reference.
        /// </summary>
        public struct Grid
        {
            public GameObject obj;
            public UILink link;
        }

        /// <summary>
        /// ShowUI enters GAME_REDAYGO, and Update moves to GAME_INGAME once the ready-go animation
        /// stops. ChangeMinerGameState, and CatchFishUpdateTargetFishShow for victory, set the
        /// later states.
        /// </summary>
        public enum GameState
        {
            /// <summary>
            /// 游戏中
            /// </summary>
            GAME_INGAME,
            GAME_PAUSE,
            GAME_LEAVE,
            GAME_VICTORY,
            GAME_OVER,
            GAME_TIMEOUT,
            GAME_STEPOUT,
            GAME_REDAYGO,
            /// <summary>
            /// GAME_READY has the same underlying value as GAME_INGAME, so any comparison against
            /// one is also true for the other.
            /// </summary>
            GAME_READY = GAME_INGAME // fish swim in this state
        }

        #endregion

        #region UI控件

        // UI_GoldenMiner 的子节点
        public BY_MinerFishManage fishManage;
        /// <summary>
        /// Shared instance from BY_GunsightBase.GetInstance(). ShowUI resets it, and Update feeds
        /// it the live fish list every in-game frame.
        /// </summary>
        public BY_GunsightBase gunsightBase;

        public UITexture Background;
        public UITexture time_tex_eff;
        public Transform trans_Normal;
        public Transform trans_TargetFish;
        public Transform trans_ActiveProp;
        public Transform trans_Progress;

        public BY_MinerLevelManage levelManage;

        public UIPanel panel_Second;
        private Animation ani_ReadyGo;
        private Animation ani_Panda;

        // 按钮
        public UIButton btn_Pause;
        public UIButton btn_Return;
        public UIButton btn_Restart;
        public UIButton btn_Next;
        public UIButton btn_OneKeyPass;


        // 标签
        public UILabel lb_RemainingTime;
        public UILabel lb_Level;
        public UILabel lb_Score;

        // 图片
        public UISprite spr_Unit;
        public UISprite spr_TimeBg;
        public UISprite spr_Progressbar;

        /// <summary>
        /// Awake replaces this with a three-slot array, and the star-rating loops index it
        /// directly. A level's starRatingArr must therefore have at most three entries.
        /// </summary>
        public GameObject[] sprArr_Star;
        /// <summary>
        /// Star positions and the progress fill both scale by threeStarXPos / endPos. With 224 and
        /// 280, the full three-star score fills 80% of the bar.
        /// </summary>
        public float threeStarXPos = 224; //3星星星位置
        public int endPos = 280;

        /// <summary>
        /// One cell per entry of the current level's targetFishArr, in the same order. Cells are
        /// created on demand and reused for later levels.
        /// </summary>
        public List<Grid> gridList_TargetFish;

        // 克隆对象
        private GameObject obj_paopao;
        public UISprite spr_TaskTarget;

        // 游戏变量
        private GameObject clone_ObjStar;
        private GameObject clone_TargetFish;
        public GameObject clone_ActiveProp;
        public GameObject clone_ActiveProp2;
        
        private GameObject clone_GlowEffect;
        /// <summary>
        /// Queue of glow effects: AddScore appends one, and RemoveGlowEffect destroys the oldest
        /// 0.35 s later. Because every delay is equal, each removal matches the earliest spawn.
        /// </summary>
        private List<GameObject> list_GlowEffect;

        

        #region 游戏匹配参数

        // 动画计数器
        public float AddScoreTime = 0;

        public bool isActiveClickExit = false;
        public bool isChangingScore = false;

        // 分数
        int addAfterScore;
        int curScore;

        public bool isPlayReadyGo = false;
        /// <summary>
        /// HideUI sets this so that the next time the panel is active, Update waits for the panda
        /// animation to stop, then calls PlayReadyGo.
        /// </summary>
        public bool isPlayPanda = false;

        // 剩余时间 or 步数
        float SurplusTimeOrStep;
        float totalTime;

        /// <summary>
        /// Index of the highest star already lit, or -1 for none. It stops Update from replaying a
        /// star's sound and icon on later frames.
        /// </summary>
        public int alreadyPlayStarAniIndex = -1;

        public UILabel lb_PandaShowTime;
        public UILabel lb_PandaShowTips;
        public UILabel lb_PandaShowUnit;
        public UISprite Spr_FlyIcon;
        /// <summary>
        /// Destination of the flying prop icon. Zero means no destination, and FlyAniIcon then does
        /// nothing. It must be set before the 1.3 s Invoke fires, and FlyFinished clears it after
        /// each flight.
        /// </summary>
        public Vector3 v3_FlayIcon = Vector3.zero;

        /// <summary>
        /// Set once MinerGameEnd has sent the round result. Later end calls and StartPlayFinish
        /// progress checks are then skipped until ShowUI clears it.
        /// </summary>
        bool isSendFinish = false;

        /// <summary>
        /// Raised by HandleExplodeDeath and consumed by the next in-game Update, which then
        /// re-checks whether the targets are still reachable.
        /// </summary>
        bool isExplodeDeath = false;

        public BY_MinerLevelBase.PassLevelLimitType passLimitType;

        private GameObject eff_dianji;
        #endregion

        #region -- get/├ set ┤ --

        private GameState curGameState;

        public GameState GetGameState()
        {
            return curGameState;
        }

        private UISprite spr_fishIcon;
        /// <summary>
        /// Shows the bubble for a caught target fish, or for any type when forcePlay is true.
        /// Non-target fish without forcePlay show nothing.
        /// </summary>
        public void PlayPao(int fishType, bool forcePlay = false)
        {
            if (IsTargetFish(fishType) || forcePlay)
            {
                if (spr_fishIcon == null)
                {
                    // Found lazily on first use and cached, since the bubble object is fixed after
                    // Awake.
                    spr_fishIcon = obj_paopao.transform.FindChild("spr_ActivePropBg1/spr_TargetFishIcon1").GetComponent<UISprite>();
                }
                if (forcePlay)
                {
                    // Forced codes at or above 901 take their icon from BY_MinerPropGoods and also
                    // schedule the flying icon. Lower forced codes use BY_PropManage icons.
                    if (fishType >= 901)
                    {
                        PicLib.SetUISpriteByNum(spr_fishIcon, BY_MinerPropGoods.GetPropIconName(fishType), true, 0, 0); 
                        PicLib.SetUISpriteByNum(Spr_FlyIcon, BY_MinerPropGoods.GetPropIconName(fishType), true, 0, 0);
                        Invoke("FlyAniIcon", 1.3f);
                    }
                    else
                    {
                        PicLib.SetUISpriteByNum(spr_fishIcon, BY_PropManage.GetPropIconName(fishType), true, 0, 0);
                    }
                }
                else
                {
                    PicLib.SetUISpriteByNum(spr_fishIcon, BY_FishProfiles.GetFishHeadCodeByFishType(fishType), true, 0, 0);
                }
                spr_fishIcon.transform.localScale = Vector3.one * 0.5f;

                // The tween is rewound before its values are set, so a replay starts opaque. It
                // stays visible 1.3 s, then fades to zero over 3 s.
                TweenAlpha tw_Alpha = obj_paopao.GetComponent<TweenAlpha>();
                tw_Alpha.ResetToBeginning();
                tw_Alpha.from = 1;
                tw_Alpha.duration = 3;
                tw_Alpha.delay = 1.3f;
                tw_Alpha.to = 0;
                tw_Alpha.PlayForward();
                spr_fishIcon.gameObject.SetActive(true);
                // Turning the bubble off and on again re-runs OnEnable on it and its children, so
                // its effects restart even when it is already showing.
                obj_paopao.SetActive(false);
                obj_paopao.SetActive(true);
            }
        }
        
        /// <summary>
        /// Invoked 1.3 s after PlayPao, the same delay as the bubble's fade, so the icon leaves
        /// just as the bubble starts fading.
        /// </summary>
        private void FlyAniIcon()
        {
            if (v3_FlayIcon == Vector3.zero)
            {
                return;
            }
            Spr_FlyIcon.gameObject.SetActive(true);
            Spr_FlyIcon.transform.localPosition = Tools.GetVector3(142,305,0);
            TweenPosition tw_Pos = Spr_FlyIcon.GetComponent<TweenPosition>();
            tw_Pos.from = Tools.GetVector3(142, 305, 0);
            tw_Pos.to = v3_FlayIcon;
            tw_Pos.duration = 0.5f;
            tw_Pos.PlayForward();

            TweenScale tw_Scale = Spr_FlyIcon.GetComponent<TweenScale>();
            tw_Scale.from = Vector3.one * 0.5f;
            // Destinations above local y 200 keep the icon at about half size (0.53). Lower
            // destinations grow it to full size.
            if (v3_FlayIcon.y > 200)
            {
                tw_Scale.to = Vector3.one * 0.53f;
            }
            else
            {
                tw_Scale.to = Vector3.one;
            }
            tw_Scale.duration = 0.5f;
            tw_Scale.PlayForward();
            EventDelegate.Add(tw_Pos.onFinished, FlyFinished);
            // The bubble's icon is hidden because the flying copy now stands in for it.
            spr_fishIcon.gameObject.SetActive(false);
        }

        /// <summary>
        /// Clears the destination and rewinds both tweens, so the next flight starts from its from
        /// values.
        /// </summary>
        private void FlyFinished()
        {
            Spr_FlyIcon.gameObject.SetActive(false);
            v3_FlayIcon = Vector3.zero;
            TweenPosition tw_Pos = Spr_FlyIcon.GetComponent<TweenPosition>();
            tw_Pos.ResetToBeginning();
            TweenScale tw_Scale = Spr_FlyIcon.GetComponent<TweenScale>();
            tw_Scale.ResetToBeginning();
        }
        #endregion

        #endregion


        public override void Awake()
        {
            // self is assigned before base.Awake, so code reached during base initialisation can
            // already use UI_GoldenMiner.self.
            self = this;

            base.Awake();

            // 初始化成员变量
            gridList_TargetFish = new List<Grid>();
            list_GlowEffect = new List<GameObject>();

            sprArr_Star = new GameObject[3];

            // 初始化成员对象
            fishManage = new BY_MinerFishManage();
            fishManage.Init();

            gunsightBase = BY_GunsightBase.GetInstance();

            // 获取节点
            trans_Normal = transform.FindChild("trans_Normal");
            trans_Progress = trans_Normal.FindChild("trans_Progress");
            // Expects children spr_Star1 to spr_Star3. FindChild returning null would throw here,
            // as would every other fixed path in Awake.
            for (int i = 0; i < 3; i++)
            {
                sprArr_Star[i] = trans_Progress.FindChild("trans_Star/spr_Star" + (i + 1)).gameObject;
            }
            trans_ActiveProp = trans_Normal.FindChild("trans_ActiveProp");
            trans_TargetFish = trans_Normal.FindChild("trans_TargetFish");

            // 获取克隆对象
            Transform clone = transform.FindChild("Clone");
            clone_TargetFish = clone.FindChild("TargetFish").gameObject;
            clone_ActiveProp = clone.FindChild("ActiveProp").gameObject;
            clone_ActiveProp2 = clone.FindChild("ActiveProp2").gameObject;
            clone_GlowEffect = clone.FindChild("eff_UI_JF_starglow").gameObject;
            clone_ObjStar = clone.FindChild("eff_fish_star_baochu").gameObject;
            // The template stays hidden; PlayStarAni shows only its clones.
            clone_ObjStar.SetActive(false);
            eff_dianji = transform.FindChild("eff_dianji").gameObject;

            // 创建金币矿工结算画面
            string abPath = "BY/UIPrefab/GoldenMiner/";
            GameObject go;
            go = Tools.makeInstance(abPath + "UI_MinerResult", transform.parent, Vector3.zero, Quaternion.identity, Vector3.one);
            go.name = "UI_MinerResult";
            go.SetActive(false);
            go.GetComponent<UIPanel>().depth = 22;
            Vector3 v = Vector3.zero;
            go = Tools.makeInstance(abPath + "UI_MinerWin", panel_Second.transform, v, Quaternion.identity, Vector3.one);
            go.name = "UI_MinerWin";
            go.SetActive(false);
            go = Tools.makeInstance(abPath + "UI_MinerFail", panel_Second.transform, v, Quaternion.identity, Vector3.one);
            go.name = "UI_MinerFail";
            go.SetActive(false);
            go = Tools.makeInstance(abPath + "UI_MinerTimeRunningOut", panel_Second.transform, v, Quaternion.identity, Vector3.one);
            go.name = "UI_MinerTimeRunningOut";
            go.SetActive(false);

            ani_ReadyGo = transform.FindChild("UI_readygo/readygo").GetComponent<Animation>();
            
            ani_Panda = transform.FindChild("UI_panda").GetComponent<Animation>();

            AddScoreTime = 0;
            obj_paopao = transform.FindChild("eff_fish_paopao_chuxian").gameObject;

            PicLib.SetUISpriteByNum(spr_TaskTarget, "by_kg_dg", true, 0, 0);
            // The level label is shifted for English and Thai text; other languages keep the
            // prefab position.
            if (GlobalVO.BY_CenterServerManage.languageType == Happy_BuYu.GlobalVO.BY_CenterServerManage.LanguageType.Type_English)
            {
                lb_Level.transform.localPosition = new Vector3(24, 10, 0);
            }
            else if (GlobalVO.BY_CenterServerManage.languageType == BY_CenterServerManage.LanguageType.Type_Thai)
            {
                lb_Level.transform.localPosition = new Vector3(-33, 10, 0);
            }

            // The one-key pass button appears only when GameSet.isShowAdventureDebugBtn is set.
            btn_OneKeyPass.gameObject.SetActive(GameSet.isShowAdventureDebugBtn);
        }

        public override void Start()
        {
            base.Start();
        }

        public void CloseUI()
        {
            GlobalVO.UIManager.DestroyUI("169");
        }

        // 隐藏游戏UI
        public override void HideUI()
        {
            // Resets every per-round value so the next ShowUI starts from zero score, unlit stars,
            // an empty fish list and no star animations.
            base.HideUI();
            this.gameObject.SetActive(false);
            isPlayPanda = true;
            isActiveClickExit = false;
            isChangingScore = false;
            alreadyPlayStarAniIndex = -1;
            // Resets the time-running-out panel's BuyAmount to 1 for the next round.
            UI_TimeRunningOut.self.BuyAmount = 1;
            this.curScore = 0;
            this.addAfterScore = 0;
            lb_RemainingTime.transform.localScale = Vector3.one;
            // Stops the countdown pulse in case the round ended inside the warning window.
            lb_RemainingTime.GetComponent<TweenScale>().enabled = false;

            // 移除游戏中可能存在的所有对象
            RestoreTargetFishData();
            RestoreStarShow();
            fishManage.DestroyMinerFish();
            UI_OperationProp.RemoveAllProp();
            gunsightBase.gameObject.SetActive(false);
            ani_ReadyGo.transform.parent.gameObject.SetActive(false);
           


            this.obj_paopao.SetActive(false);
            this.Spr_FlyIcon.gameObject.SetActive(false);

            // Clearing the last dead fish keeps Update and StartPlayFinish from checking progress
            // against a fish from the finished round.
            dieFishBase = null;
            DestroyStarAni();
            ExitShowUI();

            // 隐藏右侧道具
            UI_RightActiveProp.self.ClearActiveProp();

            // 播放大厅背景音乐
            MusicManage.PlayMusic("Lobby/music/bg/by_bg", MusicManage.AudioSourceType.Type_BgMusic, -1);
        }

        // 销毁游戏UI
        public override void DestroyUI()
        {
            // Releases both managers, the result panel and the UI registered as "198". It clears
            // self, so UI_GoldenMiner.self is null afterwards.
            base.DestroyUI();
            fishManage.CleanAllData();
            gunsightBase.CleanAllData();
            if (UI_MinerResult.self != null)
            {
                UI_MinerResult.self.Destroy();
            }
            GlobalVO.UIManager.DestroyUI("198");
            self = null;
            ExitShowUI();
        }


        // 显示当前游戏UI
        public override void ShowUI(object objEx)
        {
            // Everything below reads UI_MinerMap.self.levelManage.curLevel, which must already
            // hold the chosen level.
            base.ShowUI(objEx);
            fishManage.Obj_FishNode.SetActive(true);
            trans_Normal.gameObject.SetActive(true);
            UI_MinerMap.self.curMapState = UI_MinerMap.MapState.MAPSTATE_MAP;
            GlobalVO.UIManager.HideUI("144");

            // 初始化鱼数据
            fishManage.InitFishData(UI_MinerMap.self.levelManage.curLevel);
            fishManage.Obj_FishNode.SetActive(true);

            // 记录游戏进度条件
            passLimitType = (BY_MinerLevelBase.PassLevelLimitType)UI_MinerMap.self.levelManage.curLevel.passLimitTypeArr[0];

            lb_Level.text = UI_MinerMap.self.levelManage.curLevel.levelNum.ToString();

            totalTime = UI_MinerMap.self.levelManage.curLevel.passLimitTypeArr[1];

            SurplusTimeOrStep = totalTime;

            // 熊猫提示文字
            lb_PandaShowTime.text = totalTime.ToString();
            if (passLimitType == BY_MinerLevelBase.PassLevelLimitType.PASSTYPE_TIME)
            {
                lb_PandaShowUnit.text = TextLib.GetText("alert_446");
                PicLib.SetUISpriteByNum(spr_Unit, "by_kg_sj", true, 0, 0);
            }
            else
            {
                lb_PandaShowUnit.text = TextLib.GetText("alert_483");     
                PicLib.SetUISpriteByNum(spr_Unit, "by_kg_cs", true, 0, 0);
            }
            lb_PandaShowUnit.MakePixelPerfect();
            // MakePixelPerfect first sizes the unit label, so the number can be placed immediately
            // to its left by that width.
            lb_PandaShowTime.transform.localPosition = new Vector3(lb_PandaShowUnit.transform.localPosition.x - lb_PandaShowUnit.width, lb_PandaShowTime.transform.localPosition.y);
            lb_PandaShowTips.text = TextLib.GetText("alert_447");
            // A star sits at x = rating / threeStarRating * threeStarXPos. With ratings 1000, 2000
            // and 4000, the second star sits at 112 and the first at 56. The third keeps its
            // prefab position.
            float posX2 = endPos * (UI_MinerMap.self.levelManage.curLevel.starRatingArr[1] / (float)UI_MinerMap.self.levelManage.curLevel.starRatingArr[2] * (threeStarXPos / endPos));
            Vector3 v3_1 = Vector3.zero;
            v3_1.x = posX2;
            v3_1.y = sprArr_Star[0].transform.localPosition.y;
            sprArr_Star[1].transform.localPosition = v3_1;
            v3_1.x = endPos * (UI_MinerMap.self.levelManage.curLevel.starRatingArr[0] / (float)UI_MinerMap.self.levelManage.curLevel.starRatingArr[2] * (threeStarXPos / endPos));
            sprArr_Star[0].transform.localPosition = v3_1;

            GlobalVO.UIManager.HideUI("194");

            //隐藏UI摄像机背景
            UI_MinerChoiceProp.self.eff_tili.gameObject.SetActive(false);
            // Hides the lobby and UI background cameras; ExitShowUI turns them back on when the
            // panel hides or is destroyed.
            EnterHideUI();

            this.gameObject.SetActive(true);
            spr_Progressbar.fillAmount = 0;
            lb_RemainingTime.text = Mathf.CeilToInt(SurplusTimeOrStep).ToString();
            if (gunsightBase != null)
            {
                gunsightBase.Reset();
                gunsightBase.gameObject.SetActive(true);
            }
            // curScore is zero here after a HideUI, so the label starts at 0.
            lb_Score.text = curScore.ToString();

            HandleTargetFishPanel();

            MusicManage.PlayMusic("Game/music/gold/goldminer", MusicManage.AudioSourceType.Type_BgMusic, -1);

            isSendFinish = false;
            isExplodeDeath = false;

            // In GAME_REDAYGO, Update only moves fish and OnClick ignores input, until the intro
            // animations finish.
            curGameState = GameState.GAME_REDAYGO;
        }

        /// <summary>
        /// Star-burst clones in creation order, one per PlayStarAni. StartPlayFinish destroys the
        /// oldest. CheckFinishProgress treats an empty array as "all score animations done".
        /// </summary>
        private GameObject[] obj_StarAniArr;
        /// <summary>
        /// Fish picked by TargetFinish to receive the leftover-time bonus. EndGame hands this array
        /// to the result panel.
        /// </summary>
        private BY_MinerFishBase[] fishBaseArr;

        /// <summary>
        /// 分数增加的动画
        /// </summary>
        /// <param name="fishBase"></param>
        /// <param name="starPosition"></param>
        public void PlayStarAni(BY_MinerFishBase fishBase, Vector3 starPosition)
        {
            if (fishBase == null)
            {
                return;
            }
            // Remembered so StartPlayFinish and the empty-pond check in Update can test against
            // the latest caught fish.
            this.dieFishBase = fishBase;
            GameObject clone = Tools.Instantiate(clone_ObjStar, transform, starPosition,new Vector3(1.0f,0.6f,1.0f));
            
            clone.SetActive(false);
            clone.SetActive(true);

            GameObject ObjStar = null;
            Transform trans_cx1 = clone.transform.Find("star_cx_1");
            Transform trans_cx2 = clone.transform.Find("star_cx_2");
            GameObject[] ObjStarArr = null;
            // Stars 0 to 2 come from star_cx_1 and stars 3 to 5 from star_cx_2. Each is renamed to
            // its index so StarMove can parse it back to stagger the delays.
            for (int i = 0; i < 6; i++)
            {
                if (i < 3)
                {
                    ObjStar = trans_cx1.Find("star_ani0" + (i + 1)).gameObject;
                    ObjStar.name = "" + i;
                }
                else
                {
                    ObjStar = trans_cx2.Find("star_ani0" + (i + 1)).gameObject;
                    ObjStar.name = "" + i;
                }
                if (ObjStar != null)
                { 
                    ObjStar.transform.localPosition = new Vector3(UI_MinerResult.startPosition[i][0], UI_MinerResult.startPosition[i][1] - 70, UI_MinerResult.startPosition[i][2]); 
                }
                
                ObjStarArr = Tools.addToObjArr(ObjStarArr, ObjStar);
            }
            int score = 0;
            // Target fish are worth BY_GoldenMinerData.extrPoint on top of their own score.
            if (IsTargetFish(fishBase.m_iFishType))
            {
                score = BY_GoldenMinerData.extrPoint + fishBase.score;
            }
            else
            {
                score = fishBase.score;

            }
             // The last star takes the remainder, so the shares sum exactly to score. For 100
             // points, stars 0 to 4 get 16 each and star 5 gets 20. Below six points every early
             // share is 0.
             int eachScore = score / ObjStarArr.Length;
             int needAddScore = 0;

             for (int i = 0; i < ObjStarArr.Length; i++)
             {
                 // needAddScore is the running total before this star, so each star aims a bit
                 // further along the bar than the previous one.
                 Vector3 v31 = self.GetPosByAddScore(needAddScore);
                 float tempY;

                 tempY = v31.y - clone.transform.localPosition.y;
                 float tempX;
                 tempX = (v31.x - clone.transform.localPosition.x) / 1.6f;
                
                 if (i == ObjStarArr.Length - 1)
                 {
                     eachScore = score - needAddScore;
                 }
                 StarMove(ObjStarArr[i], new Vector3(ObjStarArr[i].transform.localPosition.x, tempY, tempX), eachScore,fishBase.m_iFishType);
                 needAddScore += eachScore;
             }
             // Each call schedules its own StartPlayFinish 2.5 s later. These calls remove clones
             // in the same order they were added.
             Invoke("StartPlayFinish", 2.5f);
             obj_StarAniArr = Tools.addToObjArr(obj_StarAniArr,clone);  
        }

        /// <summary>
        /// Drops the oldest star burst, then re-checks progress with the latest dead fish's type.
        /// The check still runs if other bursts remain, but CheckFinishProgress waits for the last
        /// one before declaring victory.
        /// </summary>
        private void StartPlayFinish()
        {
            if (obj_StarAniArr != null)
            {
                Destroy(obj_StarAniArr[0]);
                obj_StarAniArr = Tools.removeOneFromObjArr(obj_StarAniArr, 0); 
            }
            if (!isSendFinish && dieFishBase != null)
            {
                CheckFinishProgress(dieFishBase.m_iFishType);
            }
        }

        private void DestroyStarAni()
        {
            for (int i = 0; obj_StarAniArr != null && i < obj_StarAniArr.Length; i++)
            {
                Destroy(obj_StarAniArr[i]); 
            }
            obj_StarAniArr = null;
        }

        /// <summary>
        /// 每个星星移动的时间，加上延时
        /// </summary>
        /// <param name="objStar"></param>
        /// <param name="toPosition"></param>
        /// <param name="score"></param>
        private void StarMove(GameObject objStar, Vector3 toPosition, int score,int fishType)
        {
            Hashtable hash = new Hashtable();
            hash.Add("gameobject", objStar);
            hash.Add("position", toPosition + new Vector3(0, 0f, -10));
            hash.Add("speed", 900);
            hash.Add("score", score);
            hash.Add("fishType", fishType);
            hash.Add("easetype", "linear");
            hash.Add("myoncomplete", this);
            // The hash is passed as its own completion parameter, so DoTweenCallBack can read the
            // star and its score share back out of it.
            hash.Add("myoncompleteparam", hash);
            hash.Add("islocal", true);
            // Index mod 3 gives delays of 1.5, 1.7 and 1.9 s, so stars from the two groups leave
            // in matching pairs. The eased move starts 1.2 s earlier, at 0.3, 0.5 and 0.7 s.
            int index = int.Parse(objStar.name);
            if (index > 2)
            {
                index -= 3;
            }
            float time = 1.5f + index * 0.2f;
            hash.Add("delay", time);
            iTween.MoveTo(objStar, hash);
            hash = new Hashtable();
            hash.Add("position", toPosition);
            hash.Add("time", 1.2f);
            hash.Add("islocal", true);
            hash.Add("delay", time - 1.2f);
            hash.Add("easetype", iTween.EaseType.easeInBack);
            iTween.MoveTo(objStar, hash);
        }

        /// <summary>
        /// Completion callback for each star. It hides the star and adds its share through
        /// AddScore, so the bar only advances as stars arrive.
        /// </summary>
        public void DoTweenCallBack(Hashtable hashParam)
        {
            GameObject clone = hashParam["gameobject"] as GameObject;
            clone.SetActive(false);
            
            object v = hashParam["score"];
            string strIndex = v.ToString();
            self.AddScore(int.Parse(strIndex));
            
        }

        /// <summary>
        /// 播放ReadyGo动画
        /// </summary>
        private void PlayReadyGo()
        {
            // Shows the ready-go animation; Update watches isPlayReadyGo to end it and start play.
            MusicManage.PlayMusicByNum("goldreadygo",-1);
            ani_ReadyGo.transform.parent.gameObject.SetActive(true);
            isPlayReadyGo = true;
        }
        /// <summary>
        /// ExitShowUI and EnterHideUI toggle the same two background cameras in opposite
        /// directions.
        /// </summary>
        private void ExitShowUI()
        {
            MyRoot.self.camera_Lb_Bg.gameObject.SetActive(true);
            MyRoot.self.camera_UI_Bg.gameObject.SetActive(true);
        }

        private void EnterHideUI()
        {
            MyRoot.self.camera_Lb_Bg.gameObject.SetActive(false);
            MyRoot.self.camera_UI_Bg.gameObject.SetActive(false);
        }

        void Update()
        {
            // ready go动画结束后隐藏
            if (isPlayReadyGo && !ani_ReadyGo.isPlaying)
            {
                ani_ReadyGo.transform.parent.gameObject.SetActive(false);
                isPlayReadyGo = false;
                curGameState = GameState.GAME_INGAME;

                UI_OperationProp.StartInvoke(passLimitType);
                UI_RightActiveProp.InitProp();
            }

            // panda动画结束后隐藏
            if (isPlayPanda && !ani_Panda.isPlaying)
            {
                isPlayPanda = false;
                PlayReadyGo(); 
            }
            
            // Score easing also runs during victory, so the bar and stars catch up after the last
            // catch while shooting and the timer are stopped.
            if (curGameState == GameState.GAME_INGAME || curGameState == GameState.GAME_VICTORY)
            {

                // 分数显示
                if (curScore < addAfterScore)
                {

                    // Lerp clamps its factor to 1 and never passes the target. Because curScore is
                    // an integer and the lerped value exceeds it, the ceiling gains at least 1 per
                    // frame. Example: 0 to 100 at dt 0.016 gives 16, then 30.
                    curScore = Mathf.CeilToInt(Mathf.Lerp(curScore, addAfterScore, AddScoreTime + Time.deltaTime * 10));
                    for (int i = 0; i < UI_MinerMap.self.levelManage.curLevel.starRatingArr.Length; i++)
                    {
                        // A star lights once, when the displayed score first reaches its threshold
                        // and its index is above the last one lit.
                        if (i > alreadyPlayStarAniIndex && curScore >= UI_MinerMap.self.levelManage.curLevel.starRatingArr[i])
                        {
                            MusicManage.PlayMusicByNum("goldstar", -1);
                            sprArr_Star[i].transform.FindChild("spr_StarIcon").gameObject.SetActive(true);
                            alreadyPlayStarAniIndex = i;
                        }
                    }

                    // Example: threshold 4000 with 2000 displayed gives 2000 / 4000 * 0.8 = 0.4
                    // fill.
                    spr_Progressbar.fillAmount = (float)curScore / (float)UI_MinerMap.self.levelManage.curLevel.starRatingArr[2] * (threeStarXPos / endPos);
                    lb_Score.text = curScore.ToString();
                }

                // 鱼更新
                fishManage.UpdateDelay();

                // Victory stops here, so no count animations, end checks, timer or shots run after
                // the round is won.
                if (curGameState == GameState.GAME_VICTORY)
                {
                    return;
                }

                // 关卡要求背景图片状态
                // 开启计数动画
                for (int i = 0; i < gridList_TargetFish.Count; i++) 
                {
                    if (gridList_TargetFish[i].link.BY_MinerTargetFish != null)
                    {
                        if (gridList_TargetFish[i].link.BY_MinerTargetFish.IsPlayCountAni)
                        {
                            Transform trans_fishInterface = gridList_TargetFish[i].obj.transform.FindChild("Fish/lb_Count");
                            if (!trans_fishInterface.GetComponent<Animation>().isPlaying)
                            {
                                int countNum = gridList_TargetFish[i].link.BY_MinerTargetFish.TargetTotalCount - gridList_TargetFish[i].link.BY_MinerTargetFish.HaveTargetCount;
                                if (countNum > 0)
                                {
                                    trans_fishInterface.FindChild("2").GetComponent<UILabel>().text = countNum.ToString();
                                    trans_fishInterface.FindChild("1").GetComponent<UILabel>().text = countNum.ToString();
                                }
                                gridList_TargetFish[i].link.BY_MinerTargetFish.IsPlayCountAni = false;
                            }
                        }
                    }
                }

                // 检测死亡鱼列表（爆炸鱼死亡）
                if (isExplodeDeath)
                {
                    isExplodeDeath = false;
                    if (!CheckTargetFish())
                    {
                        ChangeMinerGameState(GameState.GAME_OVER);
                        return;
                    }
                }

                // 判断游戏是否结束
                if (fishManage.lisFishs.Count <= 0)
                {
                    if (dieFishBase == null)
                    {
                        ChangeMinerGameState(GameState.GAME_OVER);
                        return;
                    }
                    if (!CheckTargetFish(dieFishBase.m_iFishType))
                    {
                        ChangeMinerGameState(GameState.GAME_OVER);
                        return;
                    }
                }

                ReduceTime();
                if (gunsightBase != null)
                {
                    // The gunsight advances, then tests collisions against the current live fish
                    // list.
                    gunsightBase.UpdateDelay();
                    gunsightBase.DetectionGollider(fishManage.lisFishs);
                }
            }
            else if (curGameState == GameState.GAME_REDAYGO)
            {
                // During the intro, fish keep moving, but there is no timer, input or scoring.
                fishManage.UpdateDelay();
            }
        }

        // 点击响应
        protected override void OnClick(GameObject go)
        {
            CPrint.printString("click" + go.name);
            // 特殊情况禁止响应
            if (!BY_LbIslandPanel.isAllowOnClick() || curGameState != GameState.GAME_INGAME)
            {
                return;
            }
            if (go == Background.gameObject)
            {
                // In step mode, a shot with no steps left is refused.
                if (passLimitType == BY_MinerLevelBase.PassLevelLimitType.PASSTIME_STEP && SurplusTimeOrStep <= 0)
                {
                    return;
                }

                RaycastHit hit;
                // A shot needs the ray from the gunsight's 2D camera to hit a collider under the
                // pointer.
                Ray ray = BY_GunsightBase.GetInstance().Camera2D.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    Vector3 clickPosition = Vector3.zero;
                    clickPosition = BY_GunsightBase.GetInstance().Camera2D.WorldToScreenPoint(hit.point);
                    // The screen point is mapped to a 1200x720 space centred on zero. On a
                    // 1920x1080 screen, (960, 540) becomes (0, 0) and (1920, 1080) becomes (600,
                    // 360).
                    clickPosition = Tools.GetVector3(
                        clickPosition.x * 1200 / GlobalVO.BY_GlobalData.w_Screen - 600,
                        clickPosition.y * 720 / GlobalVO.BY_GlobalData.h_Screen - 360
                        , 0);
                    // Clicks above y 200, the top band of the 360 half-height, never fire.
                    if (clickPosition.y > 200)
                    {
                        return;
                    }
                    eff_dianji.transform.localPosition = clickPosition;
                    // Toggling the click effect off and on restarts it at the new position.
                    eff_dianji.SetActive(false);
                    eff_dianji.SetActive(true);
                    if (gunsightBase.SetState(clickPosition))
                    {
                    }
                }
            }
            else if (go == btn_Pause.gameObject)
            {
                if (curGameState == GameState.GAME_INGAME)
                {
                    ChangeMinerGameState(GameState.GAME_PAUSE);
                }
            }
            else if (go == btn_OneKeyPass.gameObject)
            {
                if (curGameState == GameState.GAME_INGAME)
                {
                    // Marks every target row complete, then enters victory, which sends the pass
                    // result through MinerGameEnd(2).
                    for (int i = 0; i < UI_MinerMap.self.levelManage.curLevel.targetFishArr.Length; i++)
                    {
                        gridList_TargetFish[i].link.BY_MinerTargetFish.HaveTargetCount = gridList_TargetFish[i].link.BY_MinerTargetFish.TargetTotalCount;
                    }
                    ChangeMinerGameState(GameState.GAME_VICTORY);
                }
            }
        }

        /// <summary>
        /// 减少游戏剩余时间
        /// </summary>
        public void ReduceTime()
        {
            // Runs every in-game frame but only counts down in time mode; step mode spends its
            // budget through ReduceStep.
            if (passLimitType == BY_MinerLevelBase.PassLevelLimitType.PASSTYPE_TIME)
            {
                SurplusTimeOrStep -= Time.deltaTime;
                lb_RemainingTime.text = Mathf.CeilToInt(SurplusTimeOrStep).ToString();

                // Inside the last 10 seconds, the warning effect and pulse switch on once. Outside
                // the window, for example after AddCurTime lifts the time above 10, they switch
                // off and the label scale is restored.
                if (SurplusTimeOrStep <= 10 && SurplusTimeOrStep >= 0)
                {
                    if (!time_tex_eff.gameObject.activeSelf)
                    {
                        MusicManage.PlayMusicByNum("goldtime",-1);
                        time_tex_eff.gameObject.SetActive(true);
                        lb_RemainingTime.GetComponent<TweenScale>().enabled = true;
                    }
                }
                else
                {
                    if (time_tex_eff.gameObject.activeSelf)
                    {
                        time_tex_eff.gameObject.SetActive(false);
                        lb_RemainingTime.transform.localScale = Vector3.one;
                        lb_RemainingTime.GetComponent<TweenScale>().enabled = false;
                    }
                }

                // At zero, if the live fish can still meet the targets, the time-running-out offer
                // is shown; otherwise the round is lost. Either state leaves GAME_INGAME, so this
                // fires only once.
                if (SurplusTimeOrStep <= 0)
                {
                    if (CheckTargetFish())
                    {
                        ChangeMinerGameState(GameState.GAME_TIMEOUT);
                    }
                    else
                    {
                        ChangeMinerGameState(GameState.GAME_OVER);
                    }
                }
            }
        }

        /// <summary>
        /// 减少游戏剩余步数
        /// </summary>
        public void ReduceStep()
        {
            // Only counts down in step mode. It does not end the round; CheckFinishProgress
            // handles running out of steps after the star animation.
            if (passLimitType == BY_MinerLevelBase.PassLevelLimitType.PASSTIME_STEP)
            {
                SurplusTimeOrStep--;
                lb_RemainingTime.text = Mathf.CeilToInt(SurplusTimeOrStep).ToString();

                // The warning starts with four or fewer steps left.
                if (SurplusTimeOrStep <= 4 && SurplusTimeOrStep >= 0)
                {
                    if (!time_tex_eff.gameObject.activeSelf)
                    {
                        MusicManage.PlayMusicByNum("goldtime", -1);
                        time_tex_eff.gameObject.SetActive(true);
                        lb_RemainingTime.GetComponent<TweenScale>().enabled = true;
                    }
                }
                else
                {
                    if (time_tex_eff.gameObject.activeSelf)
                    {
                        time_tex_eff.gameObject.SetActive(false);
                        lb_RemainingTime.transform.localScale = Vector3.one;
                        lb_RemainingTime.GetComponent<TweenScale>().enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// 目标鱼判断
        /// </summary>
        /// <param name="fishType"></param>
        /// <returns></returns>
        public bool IsTargetFish(int fishType)
        {
            // Linear scan of column 0 of targetFishArr, which holds each row's fish type.
            for (int i = 0; i < UI_MinerMap.self.levelManage.curLevel.targetFishArr.Length; i++)
            {
                if (UI_MinerMap.self.levelManage.curLevel.targetFishArr[i][0] == fishType)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 捕捉目标鱼之后播放精灵动画
        /// </summary>
        /// <param name="fishType">鱼的类型</param>
        public void CatchFishUpdateTargetFishShow(int fishType)
        {
            // Zero or negative types are ignored. Only the first row with a matching type is
            // updated, because of the break below.
            if (fishType > 0)
            {
                for (int i = 0; i < UI_MinerMap.self.levelManage.curLevel.targetFishArr.Length; i++)
                {
                    if (UI_MinerMap.self.levelManage.curLevel.targetFishArr[i][0] == fishType)
                    {
                        gridList_TargetFish[i].link.BY_MinerTargetFish.HaveTargetCount++;

                        // Remaining count for this row. Extra catches past the requirement make it
                        // negative; in that case no animation plays and the flag stays clear.
                        int curCount = gridList_TargetFish[i].link.BY_MinerTargetFish.TargetTotalCount - gridList_TargetFish[i].link.BY_MinerTargetFish.HaveTargetCount;

                        Transform trans_fish = gridList_TargetFish[i].obj.transform.FindChild("Fish");
                        Transform trans_back = gridList_TargetFish[i].obj.transform.FindChild("Frame");

                        GameObject lb_countObject = trans_fish.FindChild("lb_Count").gameObject;
                        GameObject di = trans_back.FindChild("di").gameObject;
                        Animation anim_back = lb_countObject.GetComponent<Animation>();

                        // The plain label is hidden and the two overlay labels and particles are
                        // shown. Update rewrites both overlays once the animation stops.
                        lb_countObject.gameObject.GetComponent<UILabel>().enabled = false;
                        lb_countObject.transform.FindChild("1").gameObject.SetActive(true);
                        lb_countObject.transform.FindChild("2").gameObject.SetActive(true);
                        lb_countObject.transform.FindChild("lizi_1").gameObject.SetActive(true);

                        lb_countObject.transform.FindChild("2").GetComponent<UILabel>().text = curCount.ToString();

                        TweenScale tw_sacle = di.gameObject.GetComponent<TweenScale>();
                        if (curCount >= 0)
                        {
                            // Toggling the count object off and on restarts its animation from the
                            // start.
                            lb_countObject.SetActive(false);
                            lb_countObject.SetActive(true);

                            tw_sacle.enabled = true;
                            gridList_TargetFish[i].link.BY_MinerTargetFish.IsPlayCountAni = true;

                            // At zero the row is complete: the frame pulse stops, the count is
                            // hidden and the tick is shown.
                            if (curCount == 0)
                            {
                                di.transform.localScale = Vector3.one;
                                tw_sacle.enabled = false;
                                GameObject spr_tickobj = trans_fish.FindChild("spr_TickIcon").gameObject;
                                GameObject ctObj = trans_fish.FindChild("spr_CountBg").gameObject;
                                ctObj.SetActive(false);
                                lb_countObject.gameObject.SetActive(false);
                                spr_tickobj.gameObject.SetActive(true);


                                // Sets victory directly, without ChangeMinerGameState, so nothing
                                // is sent yet. CheckFinishProgress sends the result after the star
                                // animations end.
                                if (CheckProgress())
                                {
                                    curGameState = GameState.GAME_VICTORY;

                                    UI_OperationProp.StopInvoke();
                                }
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 在爆炸动画播放结束后 检测游戏进度
        /// </summary>
        public void CheckFinishProgress(int fishType)
        {
            // Called from StartPlayFinish with the latest dead fish's type. Victory is declared
            // only when that type's row and every other row are complete and no star bursts
            // remain.
            if (fishType > 0)
            {
                for (int i = 0; i < UI_MinerMap.self.levelManage.curLevel.targetFishArr.Length; i++)
                {
                    if (UI_MinerMap.self.levelManage.curLevel.targetFishArr[i][0] == fishType)
                    {
                        int curCount = gridList_TargetFish[i].link.BY_MinerTargetFish.TargetTotalCount - gridList_TargetFish[i].link.BY_MinerTargetFish.HaveTargetCount;
                        if (curCount == 0)
                        {
                            if (CheckProgress())
                            {

                                if (obj_StarAniArr == null || obj_StarAniArr.Length <= 0)
                                {
                                    ChangeMinerGameState(GameState.GAME_VICTORY);
                                }
                                else
                                {
                                    Debug.Log("还有没播完 == " + obj_StarAniArr.Length);
                                }
                                return;
                            }
                        }
                        break;
                    }
                }
            }
            else
            {
                // A zero or negative type also clears the remembered fish, so later checks no
                // longer refer to it.
                dieFishBase = null;
            }

            // With no steps left, the step-out offer is shown if the targets are still reachable
            // (counting fishType as a pending catch); otherwise the round is lost.
            if (SurplusTimeOrStep <= 0 && passLimitType == BY_MinerLevelBase.PassLevelLimitType.PASSTIME_STEP)
            {
                if (CheckTargetFish(fishType))
                {
                    ChangeMinerGameState(GameState.GAME_STEPOUT);
                }
                else
                {
                    ChangeMinerGameState(GameState.GAME_OVER);
                }
            }
        }

        /// <summary>
        ///  计算游戏结束后获得的总分值和获取的前吉尼鱼
        /// </summary>
        /// <returns></returns>
        public int TargetFinish()
        {
            // Leftover time or steps are truncated to whole units before the bonus is worked out.
            float restTime = (int)SurplusTimeOrStep;
            int totalScore = 0;
            int limitTime = 0;

            if (passLimitType == BY_MinerLevelBase.PassLevelLimitType.PASSTYPE_TIME)
            {
                // This is a ceiling division. With 25 s left and timeParam 10 it gives 2.5 + 1 =
                // 3.5, truncated to 3 fish. With 20 s left it gives exactly 2.
                limitTime = (int)(restTime / BY_GoldenMinerData.timeParam + (restTime % BY_GoldenMinerData.timeParam == 0 ? 0 : 1));
            }
            else if (passLimitType == BY_MinerLevelBase.PassLevelLimitType.PASSTIME_STEP)
            {
                limitTime = (int)(restTime / BY_GoldenMinerData.stepParam + (restTime % BY_GoldenMinerData.stepParam == 0 ? 0 : 1));
            }
            fishBaseArr = null;
            // With nothing left over, no fish gets a bonus, and fishBaseArr stays null for
            // EndGame.
            if (limitTime <= 0)
            {
                totalScore += addAfterScore;
                return totalScore;
            }
            // Only fish whose collision edge reaches within 600 * CHANGE_SCALE of centre on x are
            // eligible.
            float w_vec6 = 6.00f * 100 * BY_GoldenMinerData.CHANGE_SCALE;
            for (int i = 0; i < fishManage.lisFishs.Count; i++)
            {
                if (fishManage.lisFishs[i].fishBreed == BY_MinerFishBase.TYPE_MinerFishBreed.TYPE_CommonFish && fishManage.lisFishs[i].m_pFishBodyInfo != null && fishManage.lisFishs[i].m_fishStatus != BY_MinerFishBase.TYPE_MinerFishStatus.TYPE_Death_STATUS)
                {
                    Vector3 tempPosition = fishManage.lisFishs[i].m_pFishBodyInfo.transform.position;

                    bool canDo = false;
                    if (tempPosition.x >= 0)
                    {
                        if (tempPosition.x - fishManage.lisFishs[i].CollisionWidth * BY_GoldenMinerData.CHANGE_SCALE <= w_vec6)
                        {
                            canDo = true;
                        }
                    }
                    else
                    {
                        if (tempPosition.x + fishManage.lisFishs[i].CollisionWidth * BY_GoldenMinerData.CHANGE_SCALE >= -w_vec6)
                        {
                            canDo = true;
                        }
                    }

                    if (canDo)
                    {
                        float resuleTime = 0;
                        float stepTime = 0;
                        float scorePur = 0;
                        if (passLimitType == BY_MinerLevelBase.PassLevelLimitType.PASSTYPE_TIME)
                        {
                            stepTime = BY_GoldenMinerData.timeParam;
                            scorePur = BY_GoldenMinerData.secondToScore;
                        }
                        else if (passLimitType == BY_MinerLevelBase.PassLevelLimitType.PASSTIME_STEP)
                        {
                            stepTime = BY_GoldenMinerData.stepParam;
                            scorePur = BY_GoldenMinerData.stepToScore;
                        }
                        // Each chosen fish uses up to one stepTime chunk. With 25 s left and
                        // timeParam 10, the three fish get 10, 10 and 5 s times secondToScore.
                        if (restTime >= stepTime)
                        {
                            resuleTime = stepTime;
                            restTime -= resuleTime;
                        }
                        else
                        {
                            resuleTime = restTime;
                            restTime = 0;
                        }

                        // Writes the bonus into the fish's own score field, then counts the fish's
                        // whole score into the total.
                        fishManage.lisFishs[i].score += (int)(resuleTime * scorePur);
                        totalScore += fishManage.lisFishs[i].score;
                        fishBaseArr = ext<BY_MinerFishBase>.AddOrMake(fishBaseArr, fishManage.lisFishs[i]);
                        if (fishBaseArr.Length >= limitTime)
                        {
                            break;
                        }
                    }
                }
            }
            // The total is the eased target score plus the scores of the bonus fish.
            totalScore += addAfterScore;
            return totalScore;
        }

        // 游戏结束，显示结束UI
        public void EndGame()
        {
            // Uses fishBaseArr from the last TargetFinish call, so MinerGameEnd(2) must have run
            // first.
            UI_MinerResult.self.ShowUI(UI_MinerResult.ResultType.TYPE_SUCCESS, fishBaseArr);
        }

        /// <summary>
        /// 检测目标鱼是否截图
        /// </summary>
        /// <returns></returns>
        public bool CheckTargetFish(int fishType = 0)
        {
            bool canDo = true;
            // Per-row counts of live fish that have not died in an explosion. The fixed size of
            // three means a level can have at most three target rows.
            int[] arr = new int[3];
            for (int i = 0; i < fishManage.lisFishs.Count; i++)
            {
                for (int j = 0; j < UI_MinerMap.self.levelManage.curLevel.targetFishArr.Length; j++)
                {
                    if (fishManage.lisFishs[i].m_iFishType == UI_MinerMap.self.levelManage.curLevel.targetFishArr[j][0] && fishManage.lisFishs[i].m_fishStatus != BY_MinerFishBase.TYPE_MinerFishStatus.TYPE_explodeDeath_STATUS)
                    {
                        arr[j]++;
                    }
                }
            }
            for (int i = 0; i < UI_MinerMap.self.levelManage.curLevel.targetFishArr.Length; i++)
            {
                int fiahCount = 0;
                if (gridList_TargetFish[i].link.BY_MinerTargetFish != null)
                {
                    fiahCount = gridList_TargetFish[i].link.BY_MinerTargetFish.HaveTargetCount;
                }
                // With fillFish 2, a row fails when its live fish plus those already caught fall
                // short of the required count, which is column 1.
                if (UI_MinerMap.self.levelManage.curLevel.fillFish == 2)
                {
                    if (arr[i] + fiahCount < UI_MinerMap.self.levelManage.curLevel.targetFishArr[i][1])
                    {
                        canDo = false;
                        break;
                    }
                }
                else
                {
                    // Otherwise a row fails only when it is short and has no live fish left.
                    // Passing a fishType that matches any target row waives that failure. True
                    // means the targets are still reachable.
                    if (arr[i] + fiahCount < UI_MinerMap.self.levelManage.curLevel.targetFishArr[i][1] && arr[i] <= 0)
                    {
                        if (fishType > 0 && IsTargetFish(fishType))
                        {

                        }
                        else
                        {
                            canDo = false;
                            break;
                        }
                    }
                }
            }
            return canDo;
        }

        /// <summary>
        /// 检测当前关卡目标鱼是否已经完成
        /// </summary>
        /// <returns></returns>
        public bool CheckProgress()
        {
            // True only when every row's caught count has reached its total. Without target rows
            // it returns true.
            bool canDo = true;
            for (int i = 0; i < UI_MinerMap.self.levelManage.curLevel.targetFishArr.Length; i++)
            {
                int num = gridList_TargetFish[i].link.BY_MinerTargetFish.TargetTotalCount - gridList_TargetFish[i].link.BY_MinerTargetFish.HaveTargetCount;
                if (num > 0)
                {
                    canDo = false;
                }
            }
            return canDo;
        }


        
        /// <summary>
        /// 尝试退出游戏
        /// </summary>
        public void ClickEscape()
        {
            // Escape toggles pause. Leaving pause also hides the UI registered as "125".
            if (curGameState == GameState.GAME_INGAME)
            {
                ChangeMinerGameState(GameState.GAME_PAUSE);
            }
            else if (curGameState == GameState.GAME_PAUSE)
            {
                GlobalVO.UIManager.HideUI("125");
                ChangeMinerGameState(GameState.GAME_INGAME); 
            }
        }



        // 切换游戏状态
        public void ChangeMinerGameState(GameState state)
        {
            // The state is stored before any side effect, so Update and OnClick see the new state
            // right away.
            curGameState = state;
            // 游戏进入游戏结束状态 发送服务器结束游戏
            if (state == GameState.GAME_INGAME)
            {
            }
            else if (state == GameState.GAME_PAUSE)
            {
                // Opens the UI registered as "125" with UI_GamePause.FromType.Type_GoldMiner.
                MinerGamePause();
            }
            else if (state == GameState.GAME_LEAVE)
            {
                MinerGameEnd(3);
            }
            else if (state == GameState.GAME_VICTORY)
            {
                MinerGameEnd(2);
            }
            else if (state == GameState.GAME_OVER)
            {
                MinerGameEnd(1);
            }
            else if (state == GameState.GAME_TIMEOUT || state == GameState.GAME_STEPOUT)
            {
                // Time-out and step-out only show the offer panel. The round is not sent as ended,
                // and the state leaves GAME_INGAME so Update stops counting.
                panel_Second.gameObject.SetActive(true);
                UI_TimeRunningOut.ShowUI();
            }
        }

        private void MinerGamePause()
        {
            GlobalVO.UIManager.OpenUI("125", Happy_BuYu.Game.UI_GamePause.FromType.Type_GoldMiner, 0f, 0f);
        }

        // 1 ：捕捉到目标鱼数量不足
        // 2 ：通关  3 : 离开
        private void MinerGameEnd(int reason)
        {
            Debug.Log(isSendFinish + "游戏结束MinerGameEnd= " + reason);

            // Sends at most once per round, until ShowUI clears isSendFinish.
            if (isSendFinish)
            {
                return;
            }

            // The countdown warning is switched off so it does not keep pulsing on the result
            // screen.
            if (time_tex_eff.gameObject.activeSelf)
            {
                time_tex_eff.gameObject.SetActive(false);
                lb_RemainingTime.transform.localScale = Vector3.one;
                lb_RemainingTime.GetComponent<TweenScale>().enabled = false;
            }

            if (reason == 2) // 通关
            {
                int totalScore = TargetFinish();
                Debug.Log("totalScore = " + totalScore);
                UI_MinerMap.self.levelManage.curLevel.latelyStar = 0;
                // latelyStar ends at the highest star whose threshold the total reaches, assuming
                // ascending thresholds. With 1000, 2000 and 4000, a total of 2500 gives 2.
                for (int i = 0; i < UI_MinerMap.self.levelManage.curLevel.starRatingArr.Length; i++)
                {
                    if (totalScore >= UI_MinerMap.self.levelManage.curLevel.starRatingArr[i])
                    {
                        UI_MinerMap.self.levelManage.curLevel.latelyStar = (byte)(i + 1);
                    }
                }
                BY_MinerNetSender.SendMinerPassRound(totalScore, UI_RightActiveProp.self.UsePropListToStr(), UI_RightActiveProp.self.ObtainPropListToStr());
                
                
            }
            else if (reason == 1) // 失败
            {
                // Failure and leaving both report a score of 0, together with the used and
                // obtained prop lists.
                BY_MinerNetSender.SendMinerPassRound(0, UI_RightActiveProp.self.UsePropListToStr(), UI_RightActiveProp.self.ObtainPropListToStr());
            }
            else // 退出
            {
                BY_MinerNetSender.SendMinerPassRound(0, UI_RightActiveProp.self.UsePropListToStr(), UI_RightActiveProp.self.ObtainPropListToStr());
            }
            isSendFinish = true;
        }        

        /// <summary>
        /// 有爆炸鱼死亡
        /// </summary>
        public void HandleExplodeDeath()
        {
            // Explosion deaths outside play are ignored.
            if (curGameState == GameState.GAME_INGAME)
            {
                isExplodeDeath = true;
            }
        }

        /// <summary>
        /// 死亡的鱼
        /// </summary>
        private BY_MinerFishBase dieFishBase;

        /// <summary>
        /// Only removes the fish from the manager's live list. Progress counting happens
        /// separately, through CatchFishUpdateTargetFishShow and the star animation.
        /// </summary>
        public void HandleCaughtFish(BY_MinerFishBase fish, bool DetectionTarget = true)
        {
            fishManage.RemoveFish(fish);
        }

        /// <summary>
        /// 还原
        /// </summary>
        public void RestoreTargetFishData()
        {
            for (int i = 0; i < gridList_TargetFish.Count; i++)
            {
                if (gridList_TargetFish[i].link.BY_MinerTargetFish != null)
                {
                    // Dropping the record makes SetTargetFishShow create a fresh one with zero
                    // caught when the cell is next used.
                    gridList_TargetFish[i].link.BY_MinerTargetFish = null;
                    UISprite spr_back = gridList_TargetFish[i].obj.transform.FindChild("Frame").GetComponent<UISprite>();
                    Transform trans_fish = gridList_TargetFish[i].obj.transform.FindChild("Fish");
                    UILabel lb_FishCount = trans_fish.FindChild("lb_Count").GetComponent<UILabel>();
                    TweenPosition tween_Pos = trans_fish.GetComponent<TweenPosition>();
                    TweenScale tw_sacle = trans_fish.GetComponent<TweenScale>();
                    TweenScale tw_Scale1 = spr_back.GetComponent<TweenScale>();
                    TweenAlpha twalpha = spr_back.GetComponent<TweenAlpha>();

                    Color tempCol = Color.white;
                    tempCol.a = 0;
                    // The frame starts fully transparent, and the tweens are rewound so the next
                    // intro animation plays from the start.
                    spr_back.color = tempCol;
                    tween_Pos.ResetToBeginning();
                    tw_sacle.ResetToBeginning();
                    tw_Scale1.ResetToBeginning();
                    tw_Scale1.ResetToBeginning();

                    lb_FishCount.text = "0";
                    lb_FishCount.gameObject.SetActive(true);

                    lb_FishCount.gameObject.gameObject.GetComponent<UILabel>().enabled = true;
                    trans_fish.FindChild("spr_TickIcon").gameObject.SetActive(false);
                    trans_fish.FindChild("spr_CountBg").gameObject.SetActive(true);

                    lb_FishCount.transform.FindChild("1").gameObject.SetActive(false);
                    lb_FishCount.transform.FindChild("2").gameObject.SetActive(false);
                    lb_FishCount.transform.FindChild("lizi_1").gameObject.SetActive(false);
                }
            }
        }

        // 还原
        public void RestoreStarShow()
        {
            // Uses the current level's rating length, so it must run before curLevel changes to a
            // level with a different number of stars.
            for (int i = 0; i < UI_MinerMap.self.levelManage.curLevel.starRatingArr.Length; i++)
            {
                sprArr_Star[i].transform.FindChild("spr_StarIcon").gameObject.SetActive(false);
            }
        }

        #region 游戏相关

        /// <summary>
        /// Destroys the oldest glow; each AddScore schedules one of these calls.
        /// </summary>
        public void RemoveGlowEffect()
        {
            Destroy(list_GlowEffect[0]);
            list_GlowEffect.RemoveAt(0);
        }

        // 剩余时间
        public float GetCurTime()
        {
            return SurplusTimeOrStep;
        }

        /// <summary>
        /// Adds seconds or steps, depending on mode; the label shows the value rounded up.
        /// </summary>
        public void AddCurTime(float addTime)
        {
            SurplusTimeOrStep += addTime;
            lb_RemainingTime.text = Mathf.CeilToInt(SurplusTimeOrStep).ToString(); 
        }

        // 分数
        public void AddScore(int score)
        {
            // Only the target score changes here; Update eases the displayed score toward it.
            addAfterScore += score;
            GameObject eff = Tools.Instantiate(clone_GlowEffect, spr_TimeBg.transform, Vector3.zero, Vector3.one);
            list_GlowEffect.Add(eff);
            Invoke("RemoveGlowEffect", 0.35f);
        }

        public int GetScore()
        {
            // The score is reported only after victory; any other state gives 0.
            if (curGameState == GameState.GAME_VICTORY)
            {
                return addAfterScore;
            }
            else
            {
                return 0;
            }
        }

        // 添加分数后，返回进度条位置坐标
        public Vector3 GetPosByAddScore(int score)
        {
            Vector3 v3 = Vector3.zero;
            // Example: a threshold of 4000 scaled by 0.8 gives 5000. A combined score of 2500 then
            // gives 50 + 280 * 0.5 = 190. The value is capped at 320 and then moved into panel
            // space by the progress node's position.
            v3.x = 50f + (float)endPos * ((curScore + score) / (UI_MinerMap.self.levelManage.curLevel.starRatingArr[2] / (threeStarXPos / endPos)));
            if (v3.x > 320)
            {
                v3.x = 320;
            }
            v3 += trans_Progress.localPosition;
            return v3;
        }
        #endregion

        #region 游戏目标鱼状态

        private void HandleTargetFishPanel()
        {
            // When the level needs more rows than exist, missing cells are cloned 130 apart
            // downward from y 120. Existing cells are refreshed.
            if (UI_MinerMap.self.levelManage.curLevel.targetFishArr.Length > gridList_TargetFish.Count)
            {
                for (int i = 0; i < UI_MinerMap.self.levelManage.curLevel.targetFishArr.Length; i++)
                {
                    if (i >= gridList_TargetFish.Count)
                    {
                        Grid grid;
                        grid = new Grid();
                        Vector3 pos = Vector3.zero;
                        pos.y = 120 + i * -130;
                        grid.obj = Tools.Instantiate(clone_TargetFish, trans_TargetFish.transform, pos, Vector3.one);
                        grid.link = grid.obj.AddComponent<UILink>();
                        gridList_TargetFish.Add(grid);
                        SetTargetFishShow(i);
                    }
                    else
                    {
                        SetTargetFishShow(i);
                    }
                }
            }
            else
            {
                // Otherwise, cells beyond the level's row count are hidden and their records
                // dropped, and the rest are refreshed.
                for (int i = 0; i < gridList_TargetFish.Count; i++)
                {
                    if (i >= UI_MinerMap.self.levelManage.curLevel.targetFishArr.Length)
                    {
                        gridList_TargetFish[i].obj.SetActive(false);
                        gridList_TargetFish[i].link.BY_MinerTargetFish = null;
                    }
                    else
                    {
                        SetTargetFishShow(i);
                    }
                }
            }
        }

        private void SetTargetFishShow(int index)
        {
            // A record is created only when the cell has none. RestoreTargetFishData clears
            // records between rounds so counts start at zero.
            if (gridList_TargetFish[index].link.BY_MinerTargetFish == null)
            {
                gridList_TargetFish[index].link.BY_MinerTargetFish = new BY_MinerTargetFish();
                gridList_TargetFish[index].link.BY_MinerTargetFish.HaveTargetCount = 0;
                gridList_TargetFish[index].link.BY_MinerTargetFish.IsPlayCountAni = false;
                gridList_TargetFish[index].link.BY_MinerTargetFish.HeadCode = BY_FishProfiles.GetFishHeadCodeByFishType(UI_MinerMap.self.levelManage.curLevel.targetFishArr[index][0]);

            }
            Transform trans_backSp = gridList_TargetFish[index].obj.transform.FindChild("Frame");
            Transform trans_fish = gridList_TargetFish[index].obj.transform.FindChild("Fish");
            TweenPosition tween_Pos = trans_fish.GetComponent<TweenPosition>();
            TweenScale tw_sacle = trans_fish.GetComponent<TweenScale>();
            TweenScale twscale1 = trans_backSp.GetComponent<TweenScale>();
            TweenAlpha twalpha = trans_backSp.GetComponent<TweenAlpha>();

            Vector3 pos = Vector3.zero;
            // The icons start spread 130 apart across x, centred on 528, then tween to their cell.
            // For three rows they start at x 398, 528 and 658. Combined with cell y 120 - 130i,
            // they all start at the same height.
            pos.x = 528 + (UI_MinerMap.self.levelManage.curLevel.targetFishArr.Length - 1) * -65 + index * 130;
            pos.y = -130 + index * 130;
            trans_fish.localPosition = pos;
            tween_Pos.from = pos;
            tween_Pos.to = Vector3.zero;
            tw_sacle.from = Vector3.one;
            tw_sacle.to = Vector3.zero;
            tween_Pos.PlayForward();
            tw_sacle.PlayForward();
            twscale1.PlayForward();
            twalpha.PlayForward();

            // Type and required count are re-read from the level on every call, so a reused cell
            // takes the new level's values.
            gridList_TargetFish[index].link.BY_MinerTargetFish.TargetType = UI_MinerMap.self.levelManage.curLevel.targetFishArr[index][0];
            gridList_TargetFish[index].link.BY_MinerTargetFish.TargetTotalCount = UI_MinerMap.self.levelManage.curLevel.targetFishArr[index][1];


            UILabel lb_FishCount = trans_fish.FindChild("lb_Count").GetComponent<UILabel>();
            UISprite spr_FishIcon = trans_fish.FindChild("spr_FishIcon").GetComponent<UISprite>();
            PicLib.SetUISpriteByNum(spr_FishIcon, gridList_TargetFish[index].link.BY_MinerTargetFish.HeadCode, true, 0, 0);
            spr_FishIcon.transform.localScale = Vector3.one * 0.54f;


            // The count labels show how many more of this fish are needed.
            int curcount = gridList_TargetFish[index].link.BY_MinerTargetFish.TargetTotalCount - gridList_TargetFish[index].link.BY_MinerTargetFish.HaveTargetCount;
            lb_FishCount.text = curcount.ToString();
            lb_FishCount.transform.FindChild("1").GetComponent<UILabel>().text = curcount.ToString();
            lb_FishCount.transform.FindChild("2").GetComponent<UILabel>().text = curcount.ToString();

            gridList_TargetFish[index].obj.SetActive(true);
        }
        #endregion
    }
}
