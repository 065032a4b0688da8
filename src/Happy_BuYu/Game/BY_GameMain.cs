/*
 * Drives the fishing game scene through the BY_SceneMainScript hooks: InitBefore copies login and
 * server data into the global params, GetMainInitInfo describes which assets to load and which
 * sockets to open, and SetMainUIGO and OtherInitMediator attach the UI panels and hand them to a
 * BY_UIMediator. During loading, CallBackCurrentProcess and Invoke_SetProgress drive the loading
 * bar, and InitFinal loads the fish data and starts a timer that hides the loading screen through
 * DestroyLoad. The player leaves through ReturnLobby, which copies the player's state back into
 * BY_GlobalData, closes the sockets and loads the lobby scene. It can also be sent there by a
 * pause longer than ten minutes. Destory frees the sockets, assets and bundles, keyed by the scene
 * name that was recorded at startup.
 */
using System;
using System.Collections.Generic;

using PokerUtil;
using UnityEngine;
using PokerCommon.Model.GlobalData;
using PokerCommon.Model.Msg;
using Happy_BuYu.BaseLogic;
using Happy_BuYu.GlobalVO;
using PokerCommon.Util;
using Happy_BuYu.Game;
using PokerCommon.Resource;
using Happy_BuYu.Lobby;
using Happy_BuYu.UITool;
using PokerCommon.MsgIntercept.Interface;
using Happy_BuYus.Util;

namespace Happy_BuYu.Game
{
    public class BY_GameMain : BY_SceneMainScript
    {
        private const string TAG = "BY_GameMain ";
        /// <summary>
        /// Static handle to the live scene script, assigned in AwakeInitInfo.
        /// </summary>
        public static BY_GameMain self = null;
        /// <summary>
        /// Name of the inside message that InitFinal broadcasts once the assets have loaded.
        /// </summary>
        public const string RESOURCE_SUCCESS = "resourceSuccess";
        public const int KICK_OUT_TIME = 600;

        /// <summary>
        /// Stays false until DestroyLoad hides the loading screen; until then, OnApplicationQuit
        /// blocks a Windows player from closing.
        /// </summary>
        public bool m_bCanCloseWindow;
        /// <summary>
        /// This same list is handed to AssetBundleLoad in GetMainInitInfo, and Destory unloads
        /// every bundle in it.
        /// </summary>
        private List<AssetBundle> m_lisAssetBundle = new List<AssetBundle>();
        /// <summary>
        /// Time of the last pause in milliseconds (UTC ticks divided by 10000); zero means no pause
        /// has been recorded yet.
        /// </summary>
        private long m_pauseTime;
        /// <summary>
        /// Reset to false in InitFinal; while it is false, OnApplicationQuit turns a Windows quit
        /// into an exit dialog.
        /// </summary>
        public static bool m_bQuitAllGame;
        /// <summary>
        /// Scene name recorded in InitBefore; Destory uses it as the key into
        /// GDUtil.globalParamsAll and GDUtil.myPlayAll.
        /// </summary>
        private string curLoadScreenName = string.Empty;
        protected override void AwakeInitInfo()
        {
            // self is assigned before base.AwakeInitInfo runs, so anything reached from that call
            // can already see this instance.
            self = this;
            base.AwakeInitInfo();
            m_bCanCloseWindow = false;
            UI_Loading.Init();

            MyRoot.EnterFishSenceHideUI();
            BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, 77);
        }

        protected override void InitBefore()
        {
            // Registers the player, table and global param types; GetConfData later casts
            // GDUtil.globalParams to BY_GameGlobalParam, the type passed here.
            GDUtil.init(typeof(BY_GamePlayerNode), typeof(BY_GameTableItem), typeof(BY_GameGlobalParam), false);

            ChangeTips();

            // SetRunData must run before GetConfData, because GetConfData reads the user id,
            // token, IP and port that SetRunData may fill in.
            SetRunData();

            GetConfData();

            curLoadScreenName = Application.loadedLevelName;
        }

        /// <summary>
        /// A user id of 0 means this scene has no session data yet, so the credentials and the
        /// server address are taken from BY_CenterServerManage. Otherwise the existing values are
        /// kept and only logged. The token is logged only as empty or set. The version number is
        /// copied in both cases.
        /// </summary>
        private void SetRunData()
        {
            if (BY_GlobalData.m_iUserId == 0)
            {
                BY_GlobalData.m_iUserId = BY_CenterServerManage.m_iUserId;
                BY_GlobalData.m_szUserToken = BY_CenterServerManage.m_szUserToken;
                BY_GlobalData.m_szIp = BY_CenterServerManage.m_s_strServerIP;
                BY_GlobalData.m_iPort = (uint)BY_CenterServerManage.m_s_iPort;
            }
            else
            {
                if (CPrint.isPrint)
                {
                    Debug.Log("BY_GameMain userId:" + BY_GlobalData.m_iUserId);
                    Debug.Log("BY_GameMain m_szUserToken:" + (string.IsNullOrEmpty(BY_GlobalData.m_szUserToken) ? "<empty>" : "<set>"));
                    Debug.Log("BY_GameMain m_szIp:" + BY_GlobalData.m_szIp);
                    Debug.Log("BY_GameMain m_iPort:" + BY_GlobalData.m_iPort);
                    Debug.Log("BY_GameMain m_roomStatus:" + BY_GlobalData.m_serverRoomType);
                    Debug.Log("BY_GameMain m_serverId:" + BY_GlobalData.m_iServerID);
                }
            }

            GDUtil.globalParams.m_strVersionNum = BY_CenterServerManage.m_szLobbyVersion;
        }

        private void GetConfData()
        {
            // The cleaned IP is also written back to BY_GlobalData, so later readers see the same
            // value that goes to SetGameInfo.
            BY_GameGlobalParam params_ = GDUtil.globalParams as BY_GameGlobalParam;
            BY_GlobalData.m_szIp = BY_Stringutil.ReduceSurplus(BY_GlobalData.m_szIp);
            params_.SetGameInfo(BY_GlobalData.m_szIp, BY_GlobalData.m_iPort
                , BY_GlobalData.g_szIntranetIp, (uint)BY_GlobalData.g_iIntranetPort);
            params_.m_iUserId = BY_GlobalData.m_iUserId;
            params_.m_strUserToken = BY_GlobalData.m_szUserToken;
            params_.m_iServerId = BY_GlobalData.m_iServerID;
            params_.m_iRoomType = BY_GlobalData.m_serverRoomType;
            Debug.Log(GDUtil.globalParams.m_strKey);
        }

        /// <summary>
        /// Builds the loading plan. It declares one UI resource group with its scan modes and its
        /// loader, fills the dispatcher connection details from the global params that GetConfData
        /// filled, and names the main UI prefab and the logic command and mediator.
        /// </summary>
        protected override SceneMainInitInfo GetMainInitInfo()
        {
            BY_GameRecord.getInstance().SendGameNode(BY_GlobalData.m_iUserId, 125, "BY_GameMain 开始加载资源");
            SceneMainInitInfo sceneMainInitInfo = new SceneMainInitInfo();
            sceneMainInitInfo.m_bLoadAsset = true;

            // This GameObject holds the loader components and becomes the resource group's
            // wearhouses object.
            GameObject wearHouseObj = new GameObject("wearseHouse");
            ResourceDataInfo resourceDataInfo = new ResourceDataInfo();

            // There are two loading paths: loading from Resources uses an AssetResourceLoad, while
            // loading from asset bundles uses an AssetScanXmlMode component and an
            // AssetBundleLoad. Both paths scan the same "Game/GameAssetPath" list.
            if (global::Happy_BuYu.GlobalVO.BY_GlobalMethod.IfResourcesLoad())
            {
                resourceDataInfo.assetScanMode = new BY_AssetGameUIResourceMode();
                resourceDataInfo.lisOtherAssetScanMode.Add(new AssetScanResourceXmlMode("Game/GameAssetPath", "Game"));
                resourceDataInfo.lisOtherAssetScanMode.Add(new BY_AssetDynamicScanMode());
                resourceDataInfo.assetLoad = wearHouseObj.AddComponent<AssetResourceLoad>();
            }
            else
            {
                AssetScanXmlMode scanMode = wearHouseObj.AddComponent<AssetScanXmlMode>();
                scanMode.Init("Game/GameAssetPath", "Game");
                resourceDataInfo.assetScanMode = new BY_AssetGameUIResourceMode();

                resourceDataInfo.lisOtherAssetScanMode.Add(scanMode);
                resourceDataInfo.lisOtherAssetScanMode.Add(new BY_AssetDynamicScanMode());
                AssetBundleLoad assetLoad = wearHouseObj.AddComponent<AssetBundleLoad>();
                // The loader gets this class's bundle list, so the bundles it loads can be
                // unloaded in Destory.
                assetLoad.SetLisAssetBundle(m_lisAssetBundle);
                resourceDataInfo.assetLoad = assetLoad;
            }

            resourceDataInfo.iType = (int)BY_EmAssetBundleType.uiResource;
            resourceDataInfo.wearhouses = wearHouseObj;

            sceneMainInitInfo.m_lisResourceDataInfos.Add(resourceDataInfo);

            sceneMainInitInfo.dispatcherInitInfo.m_dispatcherKey = GDUtil.globalParams.m_strKey;
            sceneMainInitInfo.dispatcherInitInfo.m_strIp = GDUtil.globalParams.m_strIP;
            sceneMainInitInfo.dispatcherInitInfo.m_iPort = GDUtil.globalParams.m_iPort;
            sceneMainInitInfo.dispatcherInitInfo.m_strIntranetIp = GDUtil.globalParams.m_strIntranetIP;
            sceneMainInitInfo.dispatcherInitInfo.m_iIntranetPort = GDUtil.globalParams.m_iIntranetPort;

            // The proxy IP and port arrays are passed through unchanged from BY_GlobalData.
            sceneMainInitInfo.dispatcherInitInfo.ipArr_Proxp = BY_GlobalData.ipArr_Proxp;
            sceneMainInitInfo.dispatcherInitInfo.portArr_Proxy = BY_GlobalData.portArr_Proxy;

            sceneMainInitInfo.m_bInitUIAsset = true;

            sceneMainInitInfo.m_sMainUIAssetPath = "Common/uiRoot/prefab/HappyUI_li";
            sceneMainInitInfo.m_sMainUIPanelNameSpace = "Happy_BuYu.Game";
            sceneMainInitInfo.m_sMainUIAssetType = (int)BY_UIResourcesType.peasantBuddle;


            sceneMainInitInfo.m_lisGameLogicCommand.Add(new BY_GameLogicCommand());
            // CreateInstance must run before Instance is read on the next line.
            BY_GameLogicMediator.CreateInstance();
            sceneMainInitInfo.m_lisGameLogicMediator.Add(BY_GameLogicMediator.Instance);

            BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, 78);

            return sceneMainInitInfo;
        }

        /// <summary>
        /// Maps the progress of the current load group onto the whole loading bar. For example,
        /// with 2 groups in total, the second group running (iCurLoadFinishalNum 2) and 5 of its 10
        /// items done, the value is 0.5 * 0.5 + 1 / 2 = 0.75, and the bar shows 0.70. The 0.05
        /// holdback keeps the bar just short of the true value, and Mathf.Max stops an early value
        /// from going below zero.
        /// </summary>
        public override void CallBackCurrentProcess(int iCurNum, int iCurLoadTotalNum, int iCurLoadFinishalNum, int iTotalNum)
        {
            float fProcess = (float)iCurNum / iCurLoadTotalNum * (1.0f / iTotalNum) + (iCurLoadFinishalNum - 1) / (float)iTotalNum;

            UI_Loading.SetProgress(Mathf.Max(fProcess - 0.05f, 0));
        }

        protected override void InitFinal()
        {
            // Broadcasts the resource-success message, then starts two timers: DestroyLoad after 4
            // seconds, and Invoke_SetProgress after 1 second, which keeps nudging the bar until
            // DestroyLoad cancels it.
            BY_GameRecord.getInstance().SendGameNode(BY_GlobalData.m_iUserId,126, "BY_GameMain  资源加载成功");
            InsideMsgUtil.SendInsideMsg(RESOURCE_SUCCESS, string.Empty);
            Invoke("DestroyLoad", 4f);
            Invoke("Invoke_SetProgress", 1f);
            // Clears the death flag and the quit-all flag, so that a new session does not inherit
            // them from an earlier one.
            BY_GlobalData.g_bPlayerDead = false;
            BY_GameMain.m_bQuitAllGame = false;

            // Loads the track, script, random swatch, toll gate and lineup data in one pass once
            // the assets are ready.
            FishTrackUtil.LoadAllTrackData();
            FishScriptUtil.LoadAllScriptData();
            FishRandSwatchUtil.LoadAllRandSwatchData();
            FishTollGateUtil.LoadAllTollGateData();
            FishLineupUtil.LoadAllFishLieupData();

            BY_GameRecord.getInstance().SendGameNode(BY_GlobalData.m_iUserId,127, "BY_GameMain  Load鱼轨迹完成");
        }

        private void ChangeTips()
        {
            UI_Loading.SetTips(BY_LoadTipsProfiles.GetRandomTips());
        }

        /// <summary>
        /// Reschedules itself every second and raises the bar by two points, capped at 1. For
        /// example, a label showing "70" becomes 0.72. The label text must be a plain integer for
        /// int.Parse to succeed.
        /// </summary>
        private void Invoke_SetProgress()
        {
            Invoke("Invoke_SetProgress", 1f);

            UI_Loading.SetProgress(Mathf.Min((int.Parse(UI_Loading.m_percent.text) + 2) / 100f, 1));
        }

        /// <summary>
        /// Ends the loading phase. It stops the progress timer, clears the pending lobby HTTP
        /// requests and the loading wait flag, hides the loading screen, and only then allows the
        /// window to close.
        /// </summary>
        private void DestroyLoad()
        {
            CancelInvoke("Invoke_SetProgress");
            BY_LbHttpMsgReq.ClearReqMsg();
            UI_Loading.ClearWaitFlag();
            UI_Loading.HideLoading();
            m_bCanCloseWindow = true;
            BY_GameRecord.getInstance().SendGameNode(BY_GlobalData.m_iUserId,130, "BY_GameMain 进到捕鱼场景中");
        }

        /// <summary>
        /// Attaches every child panel that BY_GlobalUIConfInfo lists for the main UI prefab to its
        /// named anchor bone. It then loads the standalone UI pieces and wires the alert panel's
        /// exit and socket-close callbacks to this class.
        /// </summary>
        protected override void SetMainUIGO(UnityEngine.GameObject mainUIGo)
        {
            BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, 79);
            List<BY_SonPanelInfo> lisSonPanelInfo = BY_GlobalUIConfInfo.GetSonPanel(m_sceneMainInitInfo.m_sMainUIAssetPath);
            GameObject anchorObject = null;
            BY_SonPanelInfo sonPanelInfo = null;
            UnityEngine.Vector3 relativePos = UnityEngine.Vector3.zero;
            for (int i = 0; i < lisSonPanelInfo.Count; i++)
            {
                sonPanelInfo = lisSonPanelInfo[i];
                anchorObject = TransforUtil.GetBone(sonPanelInfo.m_anchorName, mainUIGo.transform).gameObject;

                // Each child panel is taken from the burtonBundle resource type, not from the main
                // UI's peasantBuddle type.
                GameObject tempObject = AssetUtil.GetAsset((int)BY_UIResourcesType.burtonBundle, sonPanelInfo.m_path) as GameObject;
                tempObject.name = sonPanelInfo.m_name;
                tempObject.SetActive(true);
                // The prefab's local position is saved before reparenting, because setting
                // transform.parent keeps the world position and would change the local offset.
                // Restoring it afterwards, and resetting the scale to one, places the panel
                // relative to its anchor as it was authored.
                relativePos = tempObject.transform.localPosition;

                tempObject.transform.parent = anchorObject.transform;

                tempObject.transform.localScale = UnityEngine.Vector3.one;
                tempObject.transform.localPosition = relativePos;

                BY_GameObjectUtil.SetLayer(tempObject.transform, "GameUI");
            }

            anchorObject = TransforUtil.GetBone("CenterAnchor", mainUIGo.transform).gameObject;
            UI_DebugInfo.LoadUI();
            UI_Chat.LoadUI();
            UI_NbombAim.LoadUI();
            BY_BackGroundContain.PrefabLoad();
            UI_BossFishCome.LoadUI();
            UI_LvUp.LoadUI();
            UI_ShowQingTongPaoZuo.LoadUI();
            UI_ShowAwardUI.LoadUI();
            UI_ShowAwardUI06.LoadUI();
            UI_ShowAwardUI07.LoadUI();

            // exitGameFun is also what OnApplicationPause calls after a long pause, so a long
            // pause ends in ReturnLobby.
            BY_AlertPanel.m_instance.exitGameFun = new MessageCallBack(ReturnLobby);
            BY_AlertPanel.m_instance.closeSocketFun = new MessageCallBack(CloseSocket);

            BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, 80);
        }

        /// <summary>
        /// Sorts the loaded UI components by type into the mediator's slots. The first matching
        /// branch wins, and a component that matches no type is ignored. The operation and
        /// plane-info panels are also published as static instances.
        /// </summary>
        protected override void OtherInitMediator(List<IGameLogicMediator> lisMediators, List<Component> lisComponents)
        {
            BY_UIMediator mediator = BY_UIMediator.CreateInstance();

            for (int i = 0; i < lisComponents.Count; i++)
            {
                if (lisComponents[i] is BY_OperationPanel)
                {
                    mediator.m_operationPanel = lisComponents[i] as BY_OperationPanel;
                    BY_OperationPanel.instance = lisComponents[i] as BY_OperationPanel;
                }
                else if (lisComponents[i] is BY_PlaneInfoPanel)
                {
                    mediator.m_planeInfoPanel = lisComponents[i] as BY_PlaneInfoPanel;
                    BY_PlaneInfoPanel.instance = lisComponents[i] as BY_PlaneInfoPanel;
                }
                else if (lisComponents[i] is BY_PlayMainPanel)
                {
                    mediator.m_playMainPanel = lisComponents[i] as BY_PlayMainPanel;
                }
                else if (lisComponents[i] is BY_DropPanel)
                {
                    mediator.m_dropPanel = lisComponents[i] as BY_DropPanel;
                }
                else if (lisComponents[i] is BY_TipsPanel)
                {
                    mediator.m_tipsPanel = lisComponents[i] as BY_TipsPanel;
                }
                else if (lisComponents[i] is BY_BullPanel)
                {
                    mediator.m_bullPanel = lisComponents[i] as BY_BullPanel;
                }
                else if (lisComponents[i] is BY_SpeakPanel)
                {
                    mediator.m_speakPanel = lisComponents[i] as BY_SpeakPanel;
                }
                else if (lisComponents[i] is BY_LockBetPanel)
                {
                    mediator.m_lockBetPanel = lisComponents[i] as BY_LockBetPanel;
                }
                else if (lisComponents[i] is BY_InfullTipsPanel)
                {
                    mediator.m_infullTipsPanel = lisComponents[i] as BY_InfullTipsPanel;
                }
                else if (lisComponents[i] is BY_AwardPoolPanel)
                {
                    mediator.m_awardPoolPanel = lisComponents[i] as BY_AwardPoolPanel;
                }
                else if (lisComponents[i] is BY_MatchPanel)
                {
                    mediator.m_matchPanel = lisComponents[i] as BY_MatchPanel;
                }
            }
        }

        /// <summary>
        /// Tears the scene down by the scene name saved in InitBefore, rather than through the
        /// current GDUtil.globalParams. It destroys the fish child socket dispatcher, drops the
        /// toll gate singleton, frees the assets and the UI mediator, and unloads every bundle
        /// together with the objects loaded from it. It then logs the player's money statistics.
        /// </summary>
        protected override void Destory()
        {
            Dictionary<string, FactoryGlobalParams> GlobalDic= GDUtil.globalParamsAll;
            BY_GameGlobalParam myGame = GDUtil.globalParamsAll[curLoadScreenName] as BY_GameGlobalParam;
            
            DispatcherUtil.DestorySocketDispatcher(myGame.m_strFishChildKey);

            //清空BY_FishTollGate
            BY_FishTollGate.m_instance = null;
            AssetUtil.DestoryAsset();
            BY_UIMediator.ReleaseInstance();
            for (int i = 0; i < m_lisAssetBundle.Count; i++)
            {
                m_lisAssetBundle[i].Unload(true);
            }

            // The rest of the method only writes the money summary for this session to the log:
            // the start and end gold, the total spent by bet value and shot level, and the totals
            // earned per source.
            BY_GamePlayerNode myPlay = GDUtil.myPlayAll[curLoadScreenName] as BY_GamePlayerNode;

            {
                Debug.Log("BY_GameMain Destory() " + "[star money:" + myPlay.m_starMoney + "]");
                Debug.Log("BY_GameMain Destory() " + "[end money:" + myPlay.m_iCurGlodNum + "]");

                Debug.Log("BY_GameMain Destory() " + "==============reduceMoneyLog===============");
                Debug.Log("BY_GameMain Destory() " + "[reduceMoney:-" + myPlay.m_iReduceMoneyTotal + "]");
                Debug.Log("BY_GameMain Destory() " + "{reduceViewMoney:-" + myPlay.m_viewReduceMoney + "}");
                foreach (KeyValuePair<int, Dictionary<int, int>> reduceInfo in myPlay.m_reduceMoneyLog)
                {
                    foreach (KeyValuePair<int, int> reduceInfo2 in reduceInfo.Value)
                    {
                        Debug.Log("BY_GameMain Destory() " + "BetValue:" + reduceInfo.Key + " shotLevel:" + reduceInfo2.Key + " Num:" + reduceInfo2.Value);
                    }
                }

                Debug.Log("BY_GameMain Destory() " + "=================addMoneyLog================");
                Debug.Log("BY_GameMain Destory() " + "[addMoneyFish:" + myPlay.m_iAddMoneyTotal + "]");
                Debug.Log("BY_GameMain Destory() " + "[addMoneyShotFail:" + myPlay.m_iAddMoneyShotFailTotal + "]");
                Debug.Log("BY_GameMain Destory() " + "[addMoneyLockBet:" + myPlay.m_iAddMoneyLockBetTotal + "]");
                Debug.Log("BY_GameMain Destory() " + "[addMoneyReliefTotal:" + myPlay.m_iAddMoneyReliefTotal + "]");
                Debug.Log("BY_GameMain Destory() " + "[addMoneyLottery:" + myPlay.m_iAddMoneyLottery + "]");
                Debug.Log("BY_GameMain Destory() " + "{addViewMoney:" + myPlay.m_viewAddMoney + "}");
                Debug.Log("BY_GameMain Destory() " + "=====shotfail====");
                foreach (KeyValuePair<int, int> addInfo in myPlay.m_addMoneyFailShotLog)
                {
                    Debug.Log("BY_GameMain Destory() " + "BetValue:" + addInfo.Key + " Num:" + addInfo.Value);
                }
                Debug.Log("BY_GameMain Destory() " + "=====fishdead====");

                // Sums the gold from dead fish as goldNum * BetValue * Num for each entry in the
                // nested log. For example, an entry with gold 20, bet 10 and count 3 adds 600.
                int iDeadFishGold = 0;
                foreach (KeyValuePair<int, Dictionary<int, Dictionary<int, int>>> addInfo2 in myPlay.m_addMoneyFishDeadLog)
                {
                    foreach (KeyValuePair<int, Dictionary<int, int>> addInfo3 in addInfo2.Value)
                    {
                        foreach (KeyValuePair<int, int> addInfo4 in addInfo3.Value)
                        {
                            Debug.Log("BY_GameMain Destory() " + "fish type:" + addInfo2.Key + " goldNum:" + addInfo3.Key + " BetValue:" + addInfo4.Key + " Num:" + addInfo4.Value);
                            iDeadFishGold += addInfo3.Key * addInfo4.Key * addInfo4.Value;
                        }
                    }
                }

                Debug.Log("BY_GameMain Destory() " + "iDeadFishGold:" + iDeadFishGold);
                Debug.Log("BY_GameMain Destory() " + "==================endlog====================");
            }
        }

        /// <summary>
        /// Pausing records the time in milliseconds. On resume, the elapsed time is turned into
        /// whole seconds, and more than 600 triggers the exit callback. For example, an 11-minute
        /// pause gives 660 and returns to the lobby, while exactly 600 does not. A resume with no
        /// recorded pause does nothing.
        /// </summary>
        private void OnApplicationPause(bool bPause)
        {
            if (bPause == true)
            {
                m_pauseTime = DateTime.UtcNow.Ticks / 10000;
            }
            else
            {
                if (m_pauseTime == 0)
                {
                    return;
                }

                long diffTime = (DateTime.UtcNow.Ticks / 10000 - m_pauseTime) / 1000;

                if (diffTime > 600)
                {
                    BY_AlertPanel.m_instance.exitGameFun();
                }
            }
        }

        /// <summary>
        /// Only applies to the Windows player. Quitting is refused while the loading screen is up.
        /// After that, unless m_bQuitAllGame is set, the quit is turned into the leave-game dialog,
        /// and the application actually closes only once that flag is true.
        /// </summary>
        private void OnApplicationQuit()
        {
            RuntimePlatform platformName = Application.platform;

            if (platformName == RuntimePlatform.WindowsPlayer)
            {
                if (!m_bCanCloseWindow)
                {
                    Application.CancelQuit();
                    return;
                }

                BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;

                if (!BY_GameMain.m_bQuitAllGame)
                {
                    myPlay.CheckNewerLeaveDirct();
                    BY_AlertPanel.m_instance.DisplayExitGame(myPlay.GetLeaveGameTip(), null,false);
                    Application.CancelQuit();
                }
            }
        }
        //退出房间返回到大厅
        public void ReturnLobby()
        {
            BY_GlobalData.isBackLobbyFromFishScene = true;

            BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;

            BY_GlobalData.g_iBankIntegral = myPlay.m_iBankIntegral;
            BY_GlobalData.g_iBuYuExperience = myPlay.m_iCurExpValue;
            BY_GlobalData.g_iBuYuLevel = myPlay.m_iCurExpLevel;
            BY_GlobalData.g_iIntegral = myPlay.m_iIntegral;
            BY_GlobalData.g_iMoney = myPlay.m_iCurGlodNum;
            BY_GlobalData.coupon = myPlay.coupon; 
            // The poker money is narrowed to int when it is stored globally.
            BY_GlobalData.g_iPokerMoney = (int)myPlay.m_iPokerMoney;
            BY_GlobalData.m_packWeapons = myPlay.m_packWeapons;
            BY_GlobalData.m_equipmentWeapons = myPlay.m_equipmentWeapons;

            BY_GlobalData.g_iCurMaxBetValue = myPlay.m_iCurMaxBetValue;
            BY_GlobalData.m_listDailyTaskInfo = myPlay.m_listDailyTaskInfo;
            BY_GlobalData.g_bFirstRoomMaxWin = myPlay.m_bFirstRoomMaxWin;
            BY_GlobalData.g_iCanReliefCount = myPlay.m_iCanReliefCount;

            BY_GlobalData.g_iChooseTableNum = 0;
            // The global prop dictionary is cleared first, because Dictionary.Add throws on a key
            // that is already present.
            BY_GlobalData.g_dicUserProp.Clear();

            foreach (KeyValuePair<int, PropInfoDef> userProp in myPlay.m_dicUserProp)
            {
                BY_GlobalData.g_dicUserProp.Add(userProp.Key, userProp.Value);
            }

            // The sockets are closed and the heartbeat is stopped before the scene change, so no
            // connection from this scene stays open in the lobby.
            CloseSocket();
            CHeart.StopSendHeart();
            Application.LoadLevel(BY_GlobalData.unitySceneNameArr[1]);
        }

        /// <summary>
        /// Handles the fish child, main and bull dispatchers the same way: if one is registered
        /// under its key, it is closed and then its registration is destroyed. A key with no
        /// dispatcher is skipped, so calling this twice has no further effect.
        /// </summary>
        private void CloseSocket()
        {
            BY_GameGlobalParam tparams = GDUtil.globalParams as BY_GameGlobalParam;
            if (DispatcherUtil.GetDispatcher((GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey) != null)
            {
                DispatcherUtil.GetDispatcher((GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey).Close();
                DispatcherUtil.DestorySocketDispatcher(tparams.m_strFishChildKey);
            }
            if (DispatcherUtil.GetDispatcher((GDUtil.globalParams as BY_GameGlobalParam).m_strKey) != null)
            {
                DispatcherUtil.GetDispatcher((GDUtil.globalParams as BY_GameGlobalParam).m_strKey).Close();
                DispatcherUtil.DestorySocketDispatcher(tparams.m_strKey);
            }

            if (DispatcherUtil.GetDispatcher((GDUtil.globalParams as BY_GameGlobalParam).m_strBullKey) != null)
            {
                DispatcherUtil.GetDispatcher((GDUtil.globalParams as BY_GameGlobalParam).m_strBullKey).Close();
                DispatcherUtil.DestorySocketDispatcher(tparams.m_strBullKey);
            }
        }
    }
}
