/*
 * Builds and keeps the persistent root object, which holds four camera layers (lobby background,
 * UI background, info UI and top UI) and their anchors. Other code reaches it through the static
 * self handle. LoadRoot instantiates the root prefab when no live instance exists, and Awake
 * caches the cameras and anchors. The static helpers then switch those layers on and off between
 * the lobby, the fish scene, login and full-screen panels. EnterLobbyDo runs the lobby entry
 * sequence of refreshes and server requests. PauseOrResume and WebViewClose react to string notes
 * or to the current game state.
 */
using UnityEngine;
using PokerCommon.Util;
using PokerCommon.Common;
using PokerUtil;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYu.Game;
using Happy_BuYu.Miner;
using PokerCommon.Music;
using System;
using Sdk;
using PokerCommon.Net;

public class MyRoot : MonoBehaviour
{
    private const string TAG = "MyRoot ";
    /// <summary>
    /// Assigned in Awake. Most static helpers dereference it without a null check, so the root must
    /// be loaded before they run.
    /// </summary>
    public static MyRoot self;

    /// <summary>
    /// Found under the info anchor as BG_xuhua. It is hidden in Awake and again when entering the
    /// fish scene.
    /// </summary>
    public GameObject go_XueHua;

    public Camera camera_Lb_Bg;
    public Transform anchor_Lb_Bg;
	public Camera camera_UI_Bg;
	private Transform anchor_Center_UI_Bg;
    public Transform anchor_Top_UI_Bg;
    public Transform anchor_Bottom_UI_Bg;
    public Transform anchor_Left_UI_Bg;
    public Transform anchor_Right_UI_Bg;
    public Transform uiPanel_TempSave;

    /// <summary>
    /// 动态加载的UI位置
    /// </summary>
    public Camera camera_UI_Info;
	public Transform anchor_UI_Info;
	public Transform anchor_Center_UI_Info;
	public Transform anchor_Right_UI_Info;

    /// <summary>
    /// UITop
    /// </summary>
    Camera camera_UI_Top;
    public Transform anchor_Center_UI_Top;

    /// <summary>
    /// Combined with AssetUtil.resRelativeDir in LoadRoot to form the full prefab path.
    /// </summary>
    public static string pfbPath = "UIPrefab/MyRoot/MyRoot";

    private void Awake()
    {
        self = this;

        // Keeping the root across scene loads lets LoadRoot find the existing instance instead of
        // creating a second one.
        DontDestroyOnLoad(gameObject);
        this.gameObject.name = "MyRoot";

        {
            camera_Lb_Bg = TransforUtil.GetBone("Camera_Lb_Bg", transform).GetComponent<Camera>();
            anchor_Lb_Bg = camera_Lb_Bg.transform.Find("Anchor");
        }

        camera_UI_Bg = TransforUtil.GetBone("Camera_UI_Bg", transform).GetComponent<Camera>();
        anchor_Center_UI_Bg = camera_UI_Bg.transform.Find("CenterAnchor");
        anchor_Top_UI_Bg = camera_UI_Bg.transform.Find("TopAnchor");
        anchor_Bottom_UI_Bg = camera_UI_Bg.transform.Find("BottomAnchor");
        anchor_Left_UI_Bg = camera_UI_Bg.transform.Find("LeftAnchor");
        anchor_Right_UI_Bg = camera_UI_Bg.transform.Find("RightAnchor");
        // The temporary panel sits under the background's center anchor, so that anchor has to be
        // found first.
        uiPanel_TempSave = anchor_Center_UI_Bg.transform.Find("Panel_Test");

        {
            camera_UI_Info = TransforUtil.GetBone("Camera_UI_Info", transform).GetComponent<Camera>();
            anchor_UI_Info = camera_UI_Info.transform.Find("Anchor");
            go_XueHua = anchor_UI_Info.transform.Find("BG_xuhua").gameObject;
            go_XueHua.SetActive(false);
            anchor_Center_UI_Info = camera_UI_Info.transform.Find("CenterAnchor");
            anchor_Right_UI_Info = camera_UI_Info.transform.Find("RightAnchor");
        }

        {
            camera_UI_Top = TransforUtil.GetBone("Camera_UI_Top", transform).GetComponent<Camera>();
            // This anchor is looked up under the Top camera.
            anchor_Center_UI_Top = camera_UI_Top.transform.Find("CenterAnchor");
        }
    }

    /// <summary>
    /// Casts a ray from the mouse position through each of the four cameras, up to 100 units. Each
    /// ray uses its camera's culling mask as the layer mask. The checks short-circuit, so the first
    /// hit returns true, and no hit on any layer returns false.
    /// </summary>
    public static bool IsTouchUI()
    {
        RaycastHit hit;
        Ray ray_lb = self.camera_Lb_Bg.ScreenPointToRay(Input.mousePosition);
        Ray ray_bg = self.camera_UI_Bg.ScreenPointToRay(Input.mousePosition);
        Ray ray = self.camera_UI_Info.ScreenPointToRay(Input.mousePosition);
        Ray ray_top = self.camera_UI_Top.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray_lb, out hit, 100, self.camera_Lb_Bg.cullingMask)
            || Physics.Raycast(ray_bg, out hit, 100, self.camera_UI_Bg.cullingMask)
            || Physics.Raycast(ray, out hit, 100, self.camera_UI_Info.cullingMask)
            || Physics.Raycast(ray_top, out hit, 100, self.camera_UI_Top.cullingMask))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void ShowRootGo()
    {
        if (self != null && self.gameObject != null)
        {
            self.gameObject.SetActive(true);
        }
    }

    public static void HideRootGo()
    {
        if (self != null && self.gameObject != null)
        {
            self.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns early while a live root exists, so the prefab and the two alert panels are created
    /// only once per root.
    /// </summary>
    public static void LoadRoot()
    {
        if (self != null && self.gameObject != null)
        {
            return;
        }

        Tools.makeInstance(AssetUtil.resRelativeDir + pfbPath, null, Vector3.zero, true, true);

        BY_AlertPanel.OpenUI();
        BY_AlertPanel_S.OpenUI();
    }

    /// <summary>
    /// A note of "onPause" does nothing. "onResume" refreshes the login panel when still at login
    /// and checks for a finished share. "onDestroy" sends the quit request.
    /// </summary>
    public void PauseOrResume(string note)
    {
        CPrint.printString("MyRoot 游戏暂停或恢复的回调note=" + note);
        if ("onPause".Equals(note))
        {

        }
        else if ("onResume".Equals(note))
        {
            if (BY_GlobalData.GetGameState() == BY_GlobalData.State_Game.State_Login && UI_LoginBase.self != null)
            {
                UI_LoginBase.self.SetState_LoginJalberoUser(false, 1);
            }

            UI_ShareMain.GameShareSuccess();
        }
        else if ("onDestroy".Equals(note))
        {
            BY_LbHttpMsgReq.SendQuitReq();
        }
    }

    public void WebViewClose()
    {
        CPrint.printString("MyRoot WebView关闭的回调");
        // Only the lobby state forwards the close event; in game it is ignored.
        if (BY_GlobalData.GetGameState() == BY_GlobalData.State_Game.State_Lobby)
        {
            UI_ModeSelect.self.Call_WebViewClose();
        }
        else if (BY_GlobalData.GetGameState() == BY_GlobalData.State_Game.State_Game)
        {
        }
    }

    /// <summary>
    /// If the lobby top bar still exists, this is treated as a return to the lobby and the hidden
    /// layers are shown again. Otherwise the five lobby panels are loaded.
    /// </summary>
    public static void LoadLobbyUI()
    {
        LoadRoot();

        if (UI_Lb_Top.self != null && UI_Lb_Top.self.gameObject != null)
        {
            BackLobbyShowUI();
            return;
        }

        UI_LbBg.LoadUI();
        UI_ModeSelect.LoadUI();
        UI_Lb_Top.LoadUI();
        UI_Lb_Bottom.LoadUI();
        UI_Lb_Right.LoadUI();
    }

    /// <summary>
    /// 进入大厅
    /// </summary>
    public static void EnterLobbyDo()
    {
        MusicManage.SetMusicOnOff(MusicManage.GetMusicOnOff());
        BY_AwardPoolPanel.isHaveAlertEnterFastMatchByUpdate = false;
        // A pending fast-match request from a fish scene opens the match mode once and then clears
        // the flag. Without one, the previously selected mode is restored.
        if (BY_AwardPoolPanel.isCommonFishSceneEnterFastMatch)
        {
            UI_ModeSelect.self.Logic_ClickModeBtn(UI_ModeSelect.ModeIndex.Index_Match, 1);
            BY_AwardPoolPanel.isCommonFishSceneEnterFastMatch = false;
        }
        else
        {
            UI_ModeSelect.self.Logic_ClickModeBtn(UI_ModeSelect.index_ModeSelected, 2);
        }

        UI_Lb_Top.self.RefreshPlayerInfo();
        UI_Lb_Top.self.RefreshGoldEtc();
        BY_LbMainMediator.Instance.FirstEnterGame();
        UI_Lb_Top.self.RefreshFirstPayBtn();
        BY_MinerNetSender.SendGetMinerInfo();
        Happy_BuYu.CustomActivity.CustomizeActivityNetSender.SendGetActivityInfo();

        BY_LbPlayerNode myBY_LbPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
        // These requests are sent only when the center server id is zero or less, or when coming
        // back from a game.
        if (myBY_LbPlayerNode.m_iCenterServerID <= 0 || BY_GlobalData.g_bReturnFromGame)
        {
            UI_MGMessage.SendMGMessage();
            UI_ShowQingTongPaoZuo.LoadEquipSeat();
            UI_DayTask.SendMsg_taskProgress();
        }

        if (UI_FirstKillRedPacketFish.isFromFirstKillRedPacketFish)
        {
            UI_FirstKillRedPacketFish.isFromFirstKillRedPacketFish = false;
            Faction.SendMsg_GetSelfClub();
        }

        if (BY_PlaneInfoPanel.isBackToLobbyFormJiujijing)
        {
            BY_PlaneInfoPanel.isBackToLobbyFormJiujijing = false;
        }

        if (BY_GlobalData.isBackLobbyFromFishScene)
        {
            // The finger state moves from 0 to 1 only at a gun bet of 50 or less. A bet of 50 sets
            // it; a bet of 100, or a state that is already nonzero, leaves it unchanged.
            if (myBY_LbPlayerNode.m_iGunBetValue <= 50 && UI_ModeSelect.finger_state == 0)
            {
                UI_ModeSelect.finger_state = 1;
            }
        }
        else if (!BY_GlobalData.g_bIsNewer)
        {
            UI_ActivityAdvertisement.SendGetNotice(true);
        }

        BY_AlertPanel.AlertNetType3G();
        UI_Lb_Top.self.IsAlertQuestion(2, 0);
        // The heartbeat and the message-server connection start last, after all lobby panels have
        // been refreshed.
        CHeart.StartSendHeart();
        BY_LbMainCommand.ConnectMessageServer();
    }

    /// <summary>
    /// Reversed by BackLobbyShowUI. The lobby camera, the info right anchor and every child of the
    /// UI-background camera are deactivated, and lobby clicks that open UIs are disabled.
    /// </summary>
    public static void EnterFishSenceHideUI()
    {
        if (self == null)
        {
            MyRoot.LoadRoot();
        }
        self.camera_Lb_Bg.gameObject.SetActive(false);
        self.go_XueHua.SetActive(false);
        self.anchor_Right_UI_Info.gameObject.SetActive(false);
        if (BY_LbChooseScenePanel.self != null && BY_GlobalData.IsFastMatchRoom(BY_LbChooseScenePanel.self.m_iEnterRoomType))
        {
            UI_ModeSelect.BackToModeSelect();
        }

        UIManager.EnterFishSceneHideUI();

        UIManager.isAllowClickOpenUI = false;
        if (BY_LbChooseScenePanel.self != null)
        {
            BY_LbChooseScenePanel.self.btn_ChooseRoom.gameObject.SetActive(false);
        }

        // Every child is turned off here, and BackLobbyShowUI turns every one back on, so the
        // earlier active state of each child is not kept.
        for (int i = 0; i < self.camera_UI_Bg.transform.childCount; i++)
        {
            self.camera_UI_Bg.transform.GetChild(i).gameObject.SetActive(false);
        }

        FishSceneOpenSpecialUI.Clear();

        UI_ExchangeShopInfo.infoList = null;
        BY_PlaneInfoPanel.isBackToLobbyFormJiujijing = false;

    }

    public static void BackLobbyShowUI()
    {
        // Requires self to be set, because it has no null check, unlike the show and hide helpers.
        self.camera_Lb_Bg.gameObject.SetActive(true);
        for (int i = 0; i < self.camera_UI_Bg.transform.childCount; i++)
        {
            self.camera_UI_Bg.transform.GetChild(i).gameObject.SetActive(true);
        }
        self.anchor_Right_UI_Info.gameObject.SetActive(true);

        if (UI_ModeSelect.self != null)
        {
            UI_ModeSelect.self.ShowUI(null);
        }
        else
        {
            UI_ModeSelect.LoadUI();
        }

        if (UI_BossFishCome.self != null)
        {
            UI_BossFishCome.self.PlayCancel();
        }

        UIManager.FishSceneBackLobbyHideUI();
    }

    public static void BackLoginHideUI()
    {
        // Hides or destroys the lobby panels listed by UIManager key. The choose-scene panel is
        // used directly and must exist.
        UIManager.HideUI("-201");


        BY_LbChooseScenePanel.self.HideUI();
        BY_LbChooseScenePanel.self.btn_ChooseRoom.gameObject.SetActive(false);


        UIManager.HideUI("-105");
        UIManager.DestroyUI("-203");
    }

    public static void Exit_FullScreenUI_Show()
    {
        // Only the camera components are re-enabled. Their GameObjects stay active, unlike the
        // scene-switch helpers, which toggle GameObjects.
        BY_LbIslandPanel.Set_IslandCamera(true);
        self.camera_Lb_Bg.enabled = true;
        self.camera_UI_Bg.enabled = true;
    }

    public static void Enter_FullScreenUI_Hide()
    {
        // Mirrors Exit_FullScreenUI_Show, disabling the island, lobby and UI-background cameras
        // while a full-screen UI covers them.
        BY_LbIslandPanel.Set_IslandCamera(false);
        self.camera_Lb_Bg.enabled = false;
        self.camera_UI_Bg.enabled = false;
    }

    void OnDestroy()
    {
        // Destroying the root sends the quit request, the same request the "onDestroy" note sends.
        CPrint.printString("MyRoot OnDestroy()");
        //退出游戏
        BY_LbHttpMsgReq.SendQuitReq();
    }
}
