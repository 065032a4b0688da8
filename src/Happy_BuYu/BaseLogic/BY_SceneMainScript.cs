/*
 * Sets up a Unity scene at startup. In Awake it records the screen size. In Start it asks a
 * subclass for a SceneMainInitInfo, then either loads that info's resource batches one at a time
 * or goes straight to initialization. Each batch's loader reports progress and completion back
 * through the IAssetLoadEvent callbacks, and the last completion starts InitStart. InitStart runs
 * the UI asset, mediator, command and message dispatch steps in a fixed order, because each later
 * step uses the lists the earlier ones fill. OnDestroy tears down the socket dispatcher named by
 * the init info's key.
 */
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using PokerCommon.BaseBusiness;
using PokerCommon.MsgIntercept.Interface;
using PokerCommon.Music;
using PokerCommon.Resource;
using PokerCommon.Util;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Happy_BuYu.BaseLogic
{
	/// <summary>
	/// The empty virtual methods are hooks a subclass overrides, and each is called at a fixed
	/// point of the startup sequence below.
	/// </summary>
	public class BY_SceneMainScript : MonoBehaviour , IAssetLoadEvent
    {
        /// <summary> 本类名 </summary>
        private const string TAG = "BY_SceneMainScript ";
        /// <summary> 当前加载资源次数 </summary>
        private int m_iCurAlreadyAssetLoadNum;
        /// <summary> 当前场景需要initInfo数据 </summary>
        public SceneMainInitInfo m_sceneMainInitInfo;
        /// <summary> 加载的ui list </summary>
        private List<Component> m_lisComponents = new List<Component>();
        /// <summary> 需要的中介 </summary>
        private List<IGameLogicMediator> m_lisMediators = new List<IGameLogicMediator>();
        /// <summary> 需要的命令 </summary>
        private List<IGameLogicCommand> m_lisCommands = new List<IGameLogicCommand>();

        /// <summary>
        /// Called from InitAsset with the main UI object, which is null when the asset lookup
        /// returns nothing, so overrides must handle null.
        /// </summary>
        protected virtual void SetMainUIGO(GameObject mainUIGo)
        {
        }

        /// <summary>
        /// Receives the merged mediator list before it is handed to the dispatch center, so
        /// mediators added here are registered too.
        /// </summary>
        protected virtual void OtherInitMediator(List<IGameLogicMediator> lisMediators, List<Component> lisComponents)
        {
        }

        /// <summary>
        /// Called even when m_bInitUIAsset is false, in which case the component list is still
        /// empty.
        /// </summary>
        protected virtual void OtherInitAsset(List<Component> lisComponents)
        {
        }

        /// <summary>
        /// Returning null makes Start log an error and return, so nothing is loaded or initialized.
        /// </summary>
        protected virtual SceneMainInitInfo GetMainInitInfo()
        {
            return new SceneMainInitInfo();
        }

        protected virtual void AwakeInitInfo()
        {
        }

        protected virtual void InitBefore()
        {
        }

        protected virtual void InitFinal()
        {
        }

        protected virtual void Destory()
        {
        }

        /// <summary>
        /// Gets progress within the current batch (iCurNum of iCurLoadTotalNum) plus the 1-based
        /// batch number out of iTotalNum; for example, the second of three batches at 5 of 20
        /// arrives as (5, 20, 2, 3).
        /// </summary>
        public virtual void CallBackCurrentProcess(int iCurNum, int iCurLoadTotalNum, int iCurLoadFinishalNum, int iTotalNum)
        {
        }

		private void Awake()
        {
            int width = Screen.width;
            int height = Screen.height;
            // In portrait the width and height are swapped so w_Screen holds the longer side, for
            // example 720x1280 gives w_Screen 1280 and h_Screen 720; in landscape the globals are
            // left unchanged.
            if (width < height)
            {
                BY_GlobalData.w_Screen = height;
                BY_GlobalData.h_Screen = width;
            }
            Debug.Log(string.Concat(new object[]
            {
                "BY_SceneMainScript Screen.width=",
                Screen.width,
                ",",
                BY_GlobalData.w_Screen
            }));
            Debug.Log(string.Concat(new object[]
            {
                "BY_SceneMainScript Screen.height=",
                Screen.height,
                ",",
                BY_GlobalData.h_Screen
            }));
            // Runs after the screen-size globals are set, so overrides can read them.
            this.AwakeInitInfo();
        }

        private void Start()
        {
            // InitBefore runs before GetMainInitInfo, so m_sceneMainInitInfo has not been assigned
            // from it yet.
            this.InitBefore();
            this.m_sceneMainInitInfo = this.GetMainInitInfo();
            if (this.m_sceneMainInitInfo == null)
            {
                Debug.LogError("screenMain Init Info = null");
                return;
            }
            if (this.m_sceneMainInitInfo.m_bLoadAsset)
            {
                this.LoadAsset();
            }
            else
            {
                this.InitStart();
            }
        }

        private void LoadAsset()
        {
            // The index is the number of finished batches, so batches load strictly in list order.
            // The list must hold at least one entry when m_bLoadAsset is true, because index 0 is
            // read directly.
            ResourceDataInfo resourceDataInfo = this.m_sceneMainInitInfo.m_lisResourceDataInfos[this.m_iCurAlreadyAssetLoadNum];
			// Passes this object as the listener, so the loader reports back through
			// SetCurrentProcess and LoadAssetFinal.
			resourceDataInfo.assetLoad.StartLoad(resourceDataInfo.assetScanMode, resourceDataInfo.lisOtherAssetScanMode, this, resourceDataInfo.iType, resourceDataInfo.wearhouses);
        }

        /// <summary> 设置本次加载进度--IAssetLoadEvent方法
        /// IAssetLoadEvent方法
        /// </summary>
        public void SetCurrentProcess(int iTotalNum, int iCurrentNum)
        {
            this.CallBackCurrentProcess(iCurrentNum, iTotalNum, this.m_iCurAlreadyAssetLoadNum + 1, this.m_sceneMainInitInfo.m_lisResourceDataInfos.Count);
        }

        /// <summary> 本次加载资源结束--IAssetLoadEvent方法
        /// IAssetLoadEvent方法
        /// </summary>
        public void LoadAssetFinal()
        {
            // With three batches, the third completion raises the count to 3 and switches to
            // InitStart; any earlier completion starts the next batch.
            this.m_iCurAlreadyAssetLoadNum++;
            if (this.m_iCurAlreadyAssetLoadNum >= this.m_sceneMainInitInfo.m_lisResourceDataInfos.Count)
            {
                // After the last batch the list is emptied, then unreferenced assets are unloaded
                // and garbage is collected before the scene is built.
                this.m_sceneMainInitInfo.m_lisResourceDataInfos.Clear();
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
                // Invoke by name with zero delay defers InitStart out of the loader's callback,
                // and the string must match the method name.
                base.Invoke("InitStart", 0f);
                return;
            }
            this.LoadAsset();
        }

        /// <summary> 开始初始化
        /// 开始初始化
        /// </summary>
        private void InitStart()
        {
            this.InitAsset();
            this.InitMediator();
            this.InitCommand();
            this.InitMsgForwardCenter();
            this.InitFinal();
        }

        /// <summary> 初始化当前场景需要使用到的资源
        /// 初始化当前场景需要使用到的资源
        /// </summary>
        private void InitAsset()
        {
            if (this.m_sceneMainInitInfo.m_bInitUIAsset)
            {
                GameObject gameObject = AssetUtil.GetAsset(this.m_sceneMainInitInfo.m_sMainUIAssetType, this.m_sceneMainInitInfo.m_sMainUIAssetPath) as GameObject;
                if (gameObject != null)
                {
                    gameObject.SetActive(true);
                    // Moves the loaded object up one level in the hierarchy, which requires it to
                    // have a parent.
                    gameObject.transform.parent = gameObject.transform.parent.parent;
                }
                this.SetMainUIGO(gameObject);
                if (gameObject != null)
                {
                    // Attaches scripts to every UIPanel under the object, resolved from the panel
                    // namespace, and replaces the component list with the returned components.
                    this.m_lisComponents = BY_UIReflection.UIViewAddScript(gameObject.GetComponentsInChildren<UIPanel>(), this.m_sceneMainInitInfo.m_sMainUIPanelNameSpace);
                }
            }
            this.OtherInitAsset(this.m_lisComponents);
        }

        /// <summary> 初始化中介命令
        /// 初始化中介命令
        /// </summary>
        private void InitMediator()
        {
            // Mediators found by namespace scanning come first, then the ones listed explicitly;
            // duplicates are not filtered.
            if (this.m_sceneMainInitInfo.m_sMediatorNameSpace != string.Empty)
            {
                List<IGameLogicMediator> mediator = CommandGetterUtil.GetMediator(this.m_sceneMainInitInfo.m_sMediatorNameSpace);
                this.m_lisMediators.AddRange(mediator);
            }
            this.m_lisMediators.AddRange(this.m_sceneMainInitInfo.m_lisGameLogicMediator);
			this.OtherInitMediator(this.m_lisMediators, this.m_lisComponents);
        }

        /// <summary> 初始化command
        /// 初始化command
        /// </summary>
        private void InitCommand()
        {
            // Commands follow the same rule: namespace-scanned first, then explicit entries.
            if (this.m_sceneMainInitInfo.m_sCommandNameSpace != string.Empty)
            {
                List<IGameLogicCommand> command = CommandGetterUtil.GetCommand(this.m_sceneMainInitInfo.m_sCommandNameSpace);
                this.m_lisCommands.AddRange(command);
            }
            this.m_lisCommands.AddRange(this.m_sceneMainInitInfo.m_lisGameLogicCommand);
        }

        /// <summary> 初始化消息转发中心
        /// 初始化消息转发中心
        /// </summary>
        private void InitMsgForwardCenter()
        {
            // Only logs which connection stage applies; the game state does not change the setup
            // that follows.
            if (CPrint.isPrint)
            {
				BY_GlobalData.State_Game gameState = BY_GlobalData.GetGameState();
                if (gameState == BY_GlobalData.State_Game.Unknow_Field)
                {
                    Debug.Log("BY_SceneMainScript 初始化网络连接对象，开始连接-大厅地址（登录）");
                }
				else if (gameState == BY_GlobalData.State_Game.State_Lobby)
                {
                    Debug.Log("BY_SceneMainScript 初始化网络连接对象，开始连接-大厅地址（大厅）");
                }
				else if (gameState == BY_GlobalData.State_Game.State_Game)
                {
                    Debug.Log("BY_SceneMainScript 初始化网络连接对象，开始连接-中心服务器");
                }
            }
            // The main dispatcher lives on this object. Commands and mediators are added before
            // StartAction so they are in place when it starts.
            BY_SimpleMsgDispatchCenter bY_SimpleMsgDispatchCenter = base.gameObject.AddComponent<BY_SimpleMsgDispatchCenter>();
            bY_SimpleMsgDispatchCenter.Init(this.m_sceneMainInitInfo.dispatcherInitInfo);
            bY_SimpleMsgDispatchCenter.AddCommand(this.m_lisCommands);
            bY_SimpleMsgDispatchCenter.AddMediator(this.m_lisMediators);
            bY_SimpleMsgDispatchCenter.StartAction(true);
            // Adds a second dispatcher on the main camera, built from the global connection and
            // proxy settings. It carries only a BulletGameLogic command, has no mediators and is
            // started with false.
            if (this.m_sceneMainInitInfo.m_bBullConnect)
            {
                BY_SimpleMsgDispatchCenter bY_SimpleMsgDispatchCenter2 = Camera.main.gameObject.AddComponent<BY_SimpleMsgDispatchCenter>();
                DispatcherInitInfo dispatcherInitInfo = new DispatcherInitInfo();
                dispatcherInitInfo.m_dispatcherKey = GDUtil.globalParams.m_strBullKey;
                dispatcherInitInfo.m_strIp = GDUtil.globalParams.m_strIP;
                dispatcherInitInfo.m_iPort = GDUtil.globalParams.m_iBullPort;
                dispatcherInitInfo.m_strIntranetIp = GDUtil.globalParams.m_strIntranetIP;
                dispatcherInitInfo.m_iIntranetPort = GDUtil.globalParams.m_iIntranetBullPort;

				dispatcherInitInfo.ipArr_Proxp = BY_GlobalData.ipArr_Proxp;
				dispatcherInitInfo.portArr_Proxy = BY_GlobalData.portArr_Proxy;


                bY_SimpleMsgDispatchCenter2.Init(dispatcherInitInfo);
                List<IGameLogicCommand> list = new List<IGameLogicCommand>();
                list.Add(new BulletGameLogic());
                bY_SimpleMsgDispatchCenter2.AddCommand(list);
                bY_SimpleMsgDispatchCenter2.StartAction(false);
            }
        }

        /// <summary>
        /// Teardown exceptions are caught and logged, including the case where Start returned early
        /// and m_sceneMainInitInfo is null.
        /// </summary>
        private void OnDestroy()
        {
            try
            {
                this.Destory();
                if (this.m_sceneMainInitInfo.dispatcherInitInfo.m_dispatcherKey != string.Empty)
                {
                    DispatcherUtil.DestorySocketDispatcher(this.m_sceneMainInitInfo.dispatcherInitInfo.m_dispatcherKey);
                }
                MusicManage.Destroy();
            }
            catch (Exception ex)
            {
                Debug.Log(ex);
            }
        }
    }
}
