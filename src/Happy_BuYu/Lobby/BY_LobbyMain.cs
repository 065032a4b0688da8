/*
 * Lobby scene script built on BY_SceneMainScript's hooks. SetRunData fills GDUtil.globalParams,
 * and GetMainInitInfo reads them to configure asset loading, the HTTP dispatcher, commands and
 * mediators. SetMainUIGO attaches child panels and wires the alert panel's exit callbacks. A
 * self-repeating progress timer runs until Invoke_HideLoading cancels it. The back key and quit
 * requests pass through Update and OnApplicationQuit, which are gated by the static flags
 * m_bCanCloseWindow and m_bQuitAllGame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PokerCommon.MsgIntercept;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using PokerUtil;
using Happy_BuYu.BaseLogic;
using PokerCommon.MsgIntercept.Interface;
using PokerCommon.Util;
using PokerCommon.Resource;
using PokerCommon.Net.HttpImpl;
using Happy_BuYu.Data;
using Happy_BuYu.UITool;
using Happy_BuYu.Game;
using Sdk;
using Happy_BuYus.Util;

using Happy_BuYu.Miner;

namespace Happy_BuYu.Lobby
{
public class BY_LobbyMain : BY_SceneMainScript
{
    private const string TAG = "BY_LobbyMain ";

    /// <summary>
    /// ExitGame and ExceptionExitFun set this to true so OnApplicationQuit stops cancelling the
    /// quit. DestroyLoad resets it to false.
    /// </summary>
    public static bool m_bQuitAllGame = false;

    /// <summary>
    /// Filled by AssetBundleLoad in bundle mode. Destory unloads each entry with Unload(true).
    /// </summary>
    private List<AssetBundle> m_lisAssetBundle = new List<AssetBundle>();

    /// <summary>
    /// Whole seconds, because Ticks count 100 ns units and are divided by 10^7. Zero means no pause
    /// was recorded, so a resume is ignored.
    /// </summary>
    private long m_pauseTime;
    /// <summary>
    /// False from AwakeInitInfo until the authenticated path of DestroyLoad. While false, every
    /// quit request is cancelled.
    /// </summary>
    public static bool m_bCanCloseWindow;//能否关闭窗口
    string curLoadScreenName = string.Empty;
    protected override void AwakeInitInfo()
    {
        base.AwakeInitInfo();
        m_bCanCloseWindow = false;
        BY_LbHttpMsgReq.m_sendMsgTime = DateTime.UtcNow.Ticks / 10000000;

        UI_Loading.Init();
    }

    protected override void InitBefore()
    {
        // ChangeTips sets a random loading tip. SetRunData then writes the user, URL and version
        // fields of GDUtil.globalParams that GetMainInitInfo reads.
        GDUtil.init(typeof(BY_LbPlayerNode), typeof(BY_LbTableItem), typeof(BY_LBGlobalParam), true);

        ChangeTips();
        SetRunData();
        curLoadScreenName = Application.loadedLevelName;
    }

    protected override void InitFinal()
    {
        if (BY_GlobalData.g_bAuthenSuccess)
        {
            // Invoke_SetProgress reschedules itself every second, creeping the bar until
            // Invoke_HideLoading cancels it.
            Invoke("Invoke_SetProgress", 1f);
        }
        InsideMsgUtil.SendInsideMsg("LobbyLoadSucc", null);
    }


    /// <summary>
    /// 初始化游戏级全局信息
    /// </summary>
    void SetRunData()
    {
        //用中心服务器的Token与游戏Id来连接游戏服务器
        if (BY_GlobalData.m_iUserId == 0)
        {
            // The center-server id and token are copied only when no user id is set yet. An
            // existing id and token are kept.
            BY_GlobalData.m_iUserId = BY_CenterServerManage.m_iUserId;
            BY_GlobalData.m_szUserToken = BY_CenterServerManage.m_szUserToken;
        }

        GDUtil.globalParams.m_iGameId = 249;
        GDUtil.globalParams.m_iServerId = 0;
        GDUtil.globalParams.m_iUserId = BY_GlobalData.m_iUserId;
        GDUtil.globalParams.m_strUserToken = BY_GlobalData.m_szUserToken;
        GDUtil.globalParams.SetGameInfo(BY_CenterServerManage.GetWebUrl(), BY_CenterServerManage.GetWebBackUrl());
        GDUtil.globalParams.m_strVersionNum = BY_CenterServerManage.m_szLobbyVersion;
    }


    protected override SceneMainInitInfo GetMainInitInfo()
    {
        SceneMainInitInfo sceneMainInitInfo = new SceneMainInitInfo();

        BY_LBGlobalParam gameInfo = GDUtil.globalParams as BY_LBGlobalParam;

        sceneMainInitInfo.m_bLoadAsset = true;
        //加载UI资源
        ResourceDataInfo resourceDataInfo = new ResourceDataInfo();
        // One GameObject hosts the loader components and becomes the resource warehouse for this
        // load.
        GameObject test_wearseHouse = new GameObject("wearseHouse");

        // In Resources mode an AssetResourceLoad is used, plus a scan mode for
        // "Lobby/LobbyAssetPath". Otherwise AssetScanXmlMode and AssetBundleLoad components are
        // used, and loaded bundles are recorded into m_lisAssetBundle.
        if (BY_GlobalMethod.IfResourcesLoad())
        {
            resourceDataInfo.assetScanMode = new BY_AssetLobbyUIResourceMode();
            resourceDataInfo.assetLoad = test_wearseHouse.AddComponent<AssetResourceLoad>();

            resourceDataInfo.lisOtherAssetScanMode.Add(new AssetScanResourceXmlMode("Lobby/LobbyAssetPath", "Lobby"));
        }
        else
        {
            AssetScanXmlMode assetScanModetest = test_wearseHouse.AddComponent<AssetScanXmlMode>();
            assetScanModetest.Init("Lobby/LobbyAssetPath", "Lobby");
            AssetBundleLoad assetLoadtest = test_wearseHouse.AddComponent<AssetBundleLoad>();

            resourceDataInfo.assetScanMode = new BY_AssetLobbyUIResourceMode();
            resourceDataInfo.assetLoad = assetLoadtest;

            resourceDataInfo.lisOtherAssetScanMode.Add(assetScanModetest);

            assetLoadtest.SetLisAssetBundle(m_lisAssetBundle);
        }
        resourceDataInfo.iType = 0;
        resourceDataInfo.wearhouses = test_wearseHouse;
        sceneMainInitInfo.m_lisResourceDataInfos.Add(resourceDataInfo);

        //初始化Http分发器 设置可能的URL备用URL
        sceneMainInitInfo.dispatcherInitInfo.m_type = DispatcherInitInfo.DispathcerType.HTTP;
        sceneMainInitInfo.dispatcherInitInfo.m_dispatcherKey = GDUtil.globalParams.m_strKey;
        sceneMainInitInfo.dispatcherInitInfo.m_aesDec = new BY_HttpAesDecMd5();
        sceneMainInitInfo.dispatcherInitInfo.m_logicDataBale = new HttpLogicDataPackDefault(GDUtil.globalParams.m_iUserId, GDUtil.globalParams.m_strUserToken);
        sceneMainInitInfo.dispatcherInitInfo.m_httpDataPack = new HttpDataPackDefault();
        sceneMainInitInfo.dispatcherInitInfo.m_strURL = GDUtil.globalParams.m_strUrl;
        sceneMainInitInfo.dispatcherInitInfo.m_strBakURL = GDUtil.globalParams.m_strBakUrl;
        //初始化主面板信息
        sceneMainInitInfo.m_bInitUIAsset = true;
        sceneMainInitInfo.m_sMainUIPanelNameSpace = "Happy_BuYu.Lobby";
        sceneMainInitInfo.m_sMainUIAssetType = 0;

        //添加自定义行为
        sceneMainInitInfo.m_lisGameLogicCommand.Add(new BY_LbMainCommand());
        //添加自定义逻辑分发器
        sceneMainInitInfo.m_lisGameLogicMediator.Add(BY_LbMainMediator.CreateInstance(this));
        sceneMainInitInfo.m_lisGameLogicMediator.Add(BY_LbIslandMediator.Instance());


        // BY_HexUtil shares the same decryptor and packers as the dispatcher.
        BY_HexUtil.m_aesDec = sceneMainInitInfo.dispatcherInitInfo.m_aesDec;
        BY_HexUtil.m_httpDataPack = sceneMainInitInfo.dispatcherInitInfo.m_httpDataPack;
        BY_HexUtil.m_logicDataPack = sceneMainInitInfo.dispatcherInitInfo.m_logicDataBale;
        return sceneMainInitInfo;
    }


    public override void CallBackCurrentProcess(int iCurNum, int iCurLoadTotalNum, int iCurLoadFinishalNum, int iTotalNum)
    {

        // Stage progress is scaled into its share of the whole. Example: 4 stages, second stage
        // (iCurLoadFinishalNum 2), 5 of 10 loaded gives 0.5*0.25 + 1/4 = 0.375. Subtracting 0.05
        // shows 0.325, and the result is floored at 0.
        float temp = (float)iCurNum / iCurLoadTotalNum * (1.0f / iTotalNum) + (iCurLoadFinishalNum - 1) / (float)iTotalNum;
        UI_Loading.SetProgress(Mathf.Max(temp - 0.05f, 0));
    }



    /// <summary>
    /// 自定义设置各个UI中甜入的信息加载
    /// </summary>
    /// <param name="mainUIGo"></param>
    protected override void SetMainUIGO(GameObject mainUIGo)
    {
        MyRoot.LoadLobbyUI();

        //初始化ui界面
        //全局UI加载配置信息，以及UI信息清空
        BY_GlobalUIConfInfo.Clear();
        // Each child panel asset is parented under its named anchor bone, its scale is reset to
        // one, and its layer is applied when uIInfo is present.
        List<BY_SonPanelInfo> lisSonPanelInfo = BY_GlobalUIConfInfo.GetSonPanel(m_sceneMainInitInfo.m_sMainUIAssetPath);

        GameObject goAnchor = null;
        BY_SonPanelInfo sonInfo = null;
        Vector3 v3Temp = Vector3.zero;
        for (int i = 0; i < lisSonPanelInfo.Count; ++i)
        {
            sonInfo = lisSonPanelInfo[i];
            CPrint.printString(TAG + "SetMainUIGO() i=" + sonInfo.m_path);
            goAnchor = TransforUtil.GetBone(sonInfo.m_anchorName, mainUIGo.transform).gameObject;
            GameObject newGo = AssetUtil.GetAsset(0, sonInfo.m_path) as GameObject;
            newGo.name = sonInfo.m_name;
            newGo.SetActive(true);
            // Assigning Transform.parent keeps the world position, so the local position is saved
            // beforehand and restored afterward.
            v3Temp = newGo.transform.localPosition;
            newGo.transform.parent = goAnchor.transform;
            newGo.transform.localPosition = v3Temp;
            newGo.transform.localScale = Vector3.one;

            if (sonInfo.uIInfo != null)
            {
                BY_GameObjectUtil.SetLayer(newGo.transform, sonInfo.uIInfo.layerName);
            }
        }

        UI_DebugInfo.LoadUI();
        BY_LbTipsPanel.LoadUI();
        BY_LbChooseScenePanel.LoadUI();


        //把好友列表API放到渔场流程中
        FriendManage.GetChannelFriend();

        // The alert panel's exit, socket-close and exception callbacks now point at this lobby.
        // OnApplicationPause calls exitGameFun through this wiring.
        BY_AlertPanel.m_instance.exitGameFun = ExitGame;
        BY_AlertPanel.m_instance.closeSocketFun = CloseSocket;

        BY_AlertPanel.m_instance.exceptionExitFun = ExceptionExitFun;

        BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId,21);
		BY_GameRecord.getInstance().SendGameNode(BY_GlobalData.m_iUserId,100,TAG);
    }

    protected override void OtherInitMediator(List<IGameLogicMediator> lisMediators, List<Component> lisComponents)
    {
        BY_LbMainMediator mediator = BY_LbMainMediator.Instance;
    }


    #region 内部函数
    /// <summary>
    /// 修改提示
    /// </summary>
    void ChangeTips()
    {
        UI_Loading.SetTips(BY_LoadTipsProfiles.GetRandomTips());
    }

    /// <summary>
    /// 销毁加载
    /// </summary>
    public void DestroyLoad()
    {
        if (CPrint.isPrint)
        {
            Debug.Log(TAG + "销毁加载面板 BY_GlobalData.g_bAuthenSuccess=" + BY_GlobalData.g_bAuthenSuccess);
        }

        // Unauthenticated: only the loading screen is hidden. Otherwise the lobby is entered and
        // hiding is scheduled after 2 s. Unless the player left a fish game for lack of money, the
        // method then hides UI "-104", allows closing, schedules the mode-select animation and
        // opens UI "145".
        m_bQuitAllGame = false;

        if (BY_GlobalData.g_bAuthenSuccess == false)
        {
            UI_Loading.HideLoading();
            return;
        }

        //从渔场返回主界面
        MyRoot.EnterLobbyDo();

        Invoke("Invoke_HideLoading", 2f);
        //Started a new game acticity for payment , Now please back to game.会显示加载界面，使用这个属性防止加载
        if (BY_AwardPoolPanel.isExitFishGameFromNoMoney) { return; }

        //显示前面的页面
        UIManager.HideUI("-104");

        // From here on, the back key and quit requests are handled instead of cancelled.
        m_bCanCloseWindow = true;

        if (UI_RunningPackLlight.self == null)	
		{
            Invoke("PlayMoveAnim_modeSelect", 0.5f);
        }

        UIManager.OpenUI("145");
    }

    /// <summary>
    /// 设置进度
    /// </summary>
    void Invoke_SetProgress()
    {
        Invoke("Invoke_SetProgress", 1.0f);
        // The displayed percent is read back and raised by two points, capped at 1. Example: "40"
        // becomes 0.42. int.Parse throws if the text is not an integer.
        UI_Loading.SetProgress(Mathf.Min((int.Parse(UI_Loading.m_percent.text) + 2) / 100f, 1f));
    }

    void Invoke_HideLoading()
    {
        // The progress timer is stopped first. Either flag below sends the player into a room
        // instead of hiding loading. Only the assistant flag is cleared here.
        CancelInvoke("Invoke_SetProgress");
        //防止进入渔场后，卡住加载界面
		if (BY_AwardPoolPanel.isExitFishGameFromNoMoney) {

            BY_LbChooseScenePanel.self.GotoNewRoom();
            return;
        }
        if (UI_Assistant.m_bExitFishGameFromAssistant)
        {
            UI_Assistant.m_bExitFishGameFromAssistant = false;
            BY_LbChooseScenePanel.self.GotoRoom_GoPlay(isSimulation:true);
            return;
        }

        UI_Loading.HideLoading();

        Invoke("Invoke_WGShowNotice", 1f);

        BY_GlobalData.isBackLobbyFromFishScene = false;

    }

    void Invoke_WGShowNotice()
    {
        // The TENCENT branch does nothing. Only the Line channel queries the payment inventory.
        if (BY_CenterServerManage.m_infullType == BY_CenterServerManage.INFULL_TYPE.TENCENT)
        {

        }
        else if (BY_CenterServerManage.m_infullType == BY_CenterServerManage.INFULL_TYPE.Line)
        {
            PayWay_LineAndroid.QueryInventory();
        }
    }




    public void PlayMoveAnim_modeSelect()
    {

        UI_ModeSelect.self.SetGameObjectEnable();
        UI_ModeSelect.self.PlayMoveAnim();
    }


    void Update()
    {
        BY_GlobalData.State_Game state = BY_GlobalData.GetGameState();
        // While the state is State_No or State_Fishing, nothing below runs, including the back-key
        // check. Otherwise the HTTP request queue is pumped every frame.
        if (state == BY_GlobalData.State_Game.State_No || state == BY_GlobalData.State_Game.State_Fishing)
        {
            return;
        }

        BY_LbHttpMsgReq.Update();

        // The back key, or the debug flag, takes the same path as an app quit. It is blocked
        // during real-name authentication or an in-game package download.
        if (Input.GetKeyDown(KeyCode.Escape) || UI_DebugInfo.isTest_KeyCodeEscape)
        {
            //正在请求实名认证 禁止 返回游戏关闭窗口
            if (LoginGameOpenUI.isForbidClick || BY_LoginMainMediator.isInGameDownloadPackage)
            {
                return;
            }
            OnApplicationQuit();
        }
    }

    //判断是否从后台推出游戏
    void OnApplicationPause(bool bPause)
    {
        Debug.Log(bPause);
        if (bPause)
        {
            //进入后台
            m_pauseTime = DateTime.UtcNow.Ticks / 10000000;
        }
        else
        {
            if (m_pauseTime == 0)
            {
                return;
            }
            //弹回游戏
            long changeTime = DateTime.UtcNow.Ticks / 10000000;
            // A stay in the background longer than 1800 s triggers exitGameFun, which SetMainUIGO
            // bound to ExitGame.
            if (changeTime - m_pauseTime > 1800)
            {
                BY_AlertPanel.m_instance.exitGameFun();
            }
        }
    }



    /// <summary>
    /// 手机端退出游戏
    /// </summary>
    void OnApplicationQuit()
    {
        // In the Windows editor, quit handling is skipped unless the debug escape flag is set.
        if (Application.platform == RuntimePlatform.WindowsEditor && !UI_DebugInfo.isTest_KeyCodeEscape) { return; }

        // Quit is cancelled until DestroyLoad has enabled closing.
        if (m_bCanCloseWindow == false)
        {
            Application.CancelQuit();
            return;
        }

        if (m_bQuitAllGame == false)
        {
            // Open screens are checked in this fixed order, and each press closes only the first
            // one found. With none open, the exit alert is shown. When m_bQuitAllGame is true,
            // this block is skipped and the quit is not cancelled.
            if (AO_GameMain.self != null)
            {
                AO_GameMain.self.ExitByPhysicalKey();
            }
            else if (UI_MinerMap.self != null && UI_MinerMap.self.gameObject.activeSelf)
            {
                UI_MinerMap.self.ExitCopyMap();
            }
            else if (UI_GoldenMiner.self != null && UI_GoldenMiner.self.gameObject.activeSelf)
            {
                UI_GoldenMiner.self.ClickEscape();
            }
            else if (UI_FactionRankGS.self != null && UI_FactionRankGS.self.gameObject.activeSelf)
            {
                UI_FactionRankGS.self.Close();
            }
            else if (UI_FactionRedPacket.self != null && UI_FactionRedPacket.self.gameObject.activeSelf)
            {
                UI_FactionRedPacket.self.HideUI();
            }
            else if (UI_FactionRank.self != null && UI_FactionRank.self.gameObject.activeSelf)
            {
                UI_FactionRank.self.Close();
            }
          
            else if (UI_FactionMember.self != null && UI_FactionMember.self.gameObject.activeSelf)
            {
                UI_FactionMember.self.Close();
            }
            else if (UI_FactionAudit.self != null && UI_FactionAudit.self.gameObject.activeSelf)
            {
                UI_FactionAudit.self.Close();
            }
            else if (UI_Faction.self != null && UI_Faction.self.gameObject.activeSelf)
            {
                UI_Faction.self.Close();
            }
            else if (UI_CreatFaction.self != null && UI_CreatFaction.self.gameObject.activeSelf)
            {
                UI_CreatFaction.self.Close();
            }
            else if (UI_FactionList.self != null && UI_FactionList.self.gameObject.activeSelf)
            {
                UI_FactionList.self.Close();
            }
            else
            {
                GameExit.ShowExitGameAlert();
            }
            UI_DebugInfo.isTest_KeyCodeEscape = false;
            Application.CancelQuit();
        }
    }

    void ClickStartBtn()
    {
        BY_LbChooseScenePanel.self.ClickStartBtn();
    }

    /// <summary>
    /// 销毁
    /// </summary>
    protected override void Destory()
    {
        // The room-list socket dispatcher is removed and the mediator singleton is released. Asset
        // cleanup runs in try, so an exception is logged, but it stops the remaining bundle
        // unloads.
        DispatcherUtil.DestorySocketDispatcher(BY_LBGlobalParam.m_strRoomListKey);
        // the next lobby makes its own mediator, which reaches that lobby
        BY_LbMainMediator.ReleaseInstance();

        try
        {
            AssetUtil.DestoryAsset();

            for (int i = 0; i < m_lisAssetBundle.Count; i++)
            {
                m_lisAssetBundle[i].Unload(true);
            }

        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
    }

    void ExitGame()
    {        
        // Setting this first means OnApplicationQuit, if reached, will not cancel the quit. The
        // quit request is sent, and Tools.Exit runs 0.5 s later via FinalQuit.
        m_bQuitAllGame = true;
        BY_LbHttpMsgReq.SendQuitReq();       
        Invoke("FinalQuit", 0.5f);
    }
    void FinalQuit()
    {
        Tools.Exit();
    }
    #endregion

    /// <summary>
    /// Exits immediately, without sending a quit request.
    /// </summary>
    public void ExceptionExitFun()
    {
        m_bQuitAllGame = true;
        Tools.Exit();
    }

    void CloseSocket()
    {        
    }
}
}
