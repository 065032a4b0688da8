using System;
using UnityEngine;
using Happy_BuYu.BaseLogic;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYu.UITool;
using PokerCommon.MsgIntercept.Interface;
using PokerCommon.Net.HttpImpl;
using PokerCommon.Resource;
using PokerCommon.Util;
using PokerUtil;
using Happy_BuYus.Util;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// Scene main of the login scene, added to the logo scene's God object by GameLogo_Root_KK.
    /// It talks to the lobby web API over HTTP (version check, device active, user login), whose
    /// replies BY_LoginMainMediator handles, and opens the language select or the login panel.
    /// </summary>
    public class BY_LoginMain : BY_SceneMainScript
    {
        private const string TAG = "BY_LoginMain ";

        public static BY_LoginMain self;

        protected override void AwakeInitInfo()
        {
            base.AwakeInitInfo();
            self = this;
        }

        protected override void InitBefore()
        {
            GDUtil.init(null, null, typeof(BY_LBGlobalParam), true);

            // The web url and the infull type (which login panel opens) come from the centerManager
            // file, which BY_LoadNetConf would read only later; LoadFile runs once. The developer
            // files (GameSet.CreateResPath: config.txt sets useGuest) stay with BY_LoadNetConf,
            // after the login panel's Awake.
            BY_CenterServerManage.LoadFile();

            SetRunData();
        }

        /// <summary>
        /// 初始化游戏级全局信息
        /// </summary>
        void SetRunData()
        {
            GDUtil.globalParams.m_iGameId = BY_GlobalData.g_iGameId;
            GDUtil.globalParams.m_iServerId = 0;
            GDUtil.globalParams.SetGameInfo(BY_CenterServerManage.GetWebUrl(), BY_CenterServerManage.GetWebBackUrl());
            GDUtil.globalParams.m_strVersionNum = BY_CenterServerManage.m_szLobbyVersion;
        }

        protected override SceneMainInitInfo GetMainInitInfo()
        {
            SceneMainInitInfo sceneMainInitInfo = new SceneMainInitInfo();

            // The login scene preloads nothing (empty scan list); the load only paces the start.
            sceneMainInitInfo.m_bLoadAsset = true;
            ResourceDataInfo resourceDataInfo = new ResourceDataInfo();
            GameObject wearseHouse = new GameObject("wearseHouse");
            resourceDataInfo.assetScanMode = new BY_AssetLoginUIResourceMode();
            resourceDataInfo.assetLoad = wearseHouse.AddComponent<AssetResourceLoad>();
            resourceDataInfo.iType = 0;
            resourceDataInfo.wearhouses = wearseHouse;
            sceneMainInitInfo.m_lisResourceDataInfos.Add(resourceDataInfo);

            //初始化Http分发器 设置可能的URL备用URL
            sceneMainInitInfo.dispatcherInitInfo.m_type = DispatcherInitInfo.DispathcerType.HTTP;
            sceneMainInitInfo.dispatcherInitInfo.m_dispatcherKey = GDUtil.globalParams.m_strKey;
            sceneMainInitInfo.dispatcherInitInfo.m_aesDec = new BY_HttpAesDecMd5();
            sceneMainInitInfo.dispatcherInitInfo.m_logicDataBale = new HttpLogicDataPackDefault(GDUtil.globalParams.m_iUserId, GDUtil.globalParams.m_strUserToken);
            sceneMainInitInfo.dispatcherInitInfo.m_httpDataPack = new HttpDataPackDefault();
            sceneMainInitInfo.dispatcherInitInfo.m_strURL = GDUtil.globalParams.m_strUrl;
            sceneMainInitInfo.dispatcherInitInfo.m_strBakURL = GDUtil.globalParams.m_strBakUrl;

            // The login panels are opened one by one through UIManager, not from a main UI asset.
            sceneMainInitInfo.m_bInitUIAsset = false;
            sceneMainInitInfo.m_sMainUIPanelNameSpace = string.Empty;

            sceneMainInitInfo.m_lisGameLogicMediator.Add(BY_LoginMainMediator.CreateInstance(this));
            return sceneMainInitInfo;
        }

        protected override void InitFinal()
        {
            // UI root with the cameras and anchors, and the alert panels.
            MyRoot.LoadRoot();

            if (UI_LanguageSelect.isHaveSelectLanguage)
            {
                UI_LoginBase.OpenUI();
            }
            else
            {
                UI_LanguageSelect.OpenUI();
            }
        }

        protected override void Destory()
        {
            BY_LoginMainMediator.ReleaseInstance();
            if (self == this)
            {
                self = null;
            }
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public static void QuitGame()
        {
            Sdk.Tools.Exit();
        }
    }
}
