/*
 * Runs the login screen. After delays, it either starts downloading the game config or runs a
 * version check, and it then shows the guest button. A guest click is blocked while a lock timer
 * from repeated failures is running. Otherwise the click stores the guest id and pid, marks the
 * platform login as done, and polls every 0.1 seconds. The poll waits until the config signal
 * object is active and then sends the lobby login request once. Static helpers open this panel,
 * load the lobby scene, or return to the login scene while clearing global data. A Line SDK guest
 * path saves the pid after a successful login.
 */
using System;
using UnityEngine;
using Happy_BuYu;
using GlobalVO = Happy_BuYu.GlobalVO;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYu.UITool;
using UserFobidden;
using PokerCommon.Model.Msg;
using Happy_BuYu.CustomActivity;

public class UI_LoginBase : BY_BasePanel
{
    private const string TAG = "UI_LoginBase ";
    public static UI_LoginBase self = null;

    /// <summary>
    /// Reset to false in Awake; decides whether the guest button is visible.
    /// </summary>
    public static bool useGuest = false;
    public static bool isNewGuest = false;//是否是新游客账号

    public static bool isOnlyGuest = false;//只剩游客账号登陆

    /// <summary>
	/// 上次游客账号Line登录成功时保存的PidType,如果没有登录成功过的游客,这个值就是空字符串""且保存在本机
	/// </summary>
	public static String last_LoginLineSuccess_PidType = "LastLoginLineSuccessPidType";	

	public UIButton youkeBtn;//游客
    public UILabel info;
    public UISprite info_spr;

    public UISprite circle_spr;
    public UISprite collider;

    public UILabel lab_version;//版本号

    /// <summary>
    /// Stays null during an in-game package download, in which case ListernStartUdp does not wait
    /// for it.
    /// </summary>
    private GameObject loadNetSuccess = null;

    #region 游戏内登陆
    public bool m_bLoginSucess = false;//WGPLATFORM登陆成功
    public bool isLoginIng = false;//是否正在登陆中
    public bool isAutoLogin = false;//登陆失败重走登陆流程

    /// <summary>
    /// OnClick handles the guest button only in State_Login, which StartShowLogin sets.
    /// </summary>
    public State_Login stateLogin = State_Login.State_No;//目前阶段
    #endregion


    #region 记录Login失败的情况
    /// <summary>
    /// Persisted in PlayerPrefs under name_Record_LoginJalberoFailCount and loaded in Awake, so the
    /// count survives restarts.
    /// </summary>
    private int count_LoginFail_Jalbero;//登陆失败次数

    /// <summary>
    /// Non-null and not timed out means guest login is currently locked.
    /// </summary>
    public MyTimeManager.MyTime myTime_LoginFail_Jalbero;

    private string name_Record_LoginJalberoFailCount = "LoginJalberoFailCount";
    /// <summary>
    /// The fifth recorded failure starts a lock of 600 seconds.
    /// </summary>
    private const int MAX_LoginFail_Jalbero = 5;//锁定前允许的失败次数
    private const float LOCK_SECONDS_LoginFail_Jalbero = 600f;//锁定时长
    #endregion

    public enum State_Login
    {
        State_No,
        State_CheckVer,//检查版本阶段
        State_Login,//显示游客按钮,可以登陆阶段
        /// <summary>
        /// Aliases of State_No, so all three compare equal.
        /// </summary>
        State_NONE = State_No,
        State_Lable = State_No,
    }

    public override void Awake()
    {
        useGuest = false;
        gameObject.SetActive(false);
        self = this;
        base.Awake();

		info.gameObject.SetActive(false);
		circle_spr.gameObject.SetActive(false);
		collider.gameObject.SetActive(false);

        if (!BY_LoginMainMediator.isInGameDownloadPackage)
        {
            // This object starts inactive and is handed to BY_LoadNetConf as startGo.
            // ListernStartUdp sends the lobby login only once it is active (without it, at once).
            loadNetSuccess = new GameObject();
            loadNetSuccess.name = "loadNetSuccess";
            loadNetSuccess.SetActive(false);

            youkeBtn.gameObject.SetActive(useGuest);                
	    }
        else
        {
            youkeBtn.gameObject.SetActive(false);
        }
      
        
        lab_version.text = "version " + PlatformAPI.GetVer_Name();

        if (isOnlyGuest)
        {
            // Centers the button horizontally and keeps its height; the two-argument Vector3 sets
            // z to 0.
            youkeBtn.transform.localPosition = new Vector3(0f, youkeBtn.transform.localPosition.y);
        }


        LoadPrefsData_LoginJalberoFailCount();
    }

    public override void Start()
    {
        base.Start();
    }

    protected override void OnClick(GameObject go)
    {
        if (CPrint.isPrint)
        {
            Debug.Log(TAG + "OnClick() go=" + go.name);
        }

        if(stateLogin == State_Login.State_Login)
        {
            if (go == youkeBtn.gameObject)
            {
                // While locked, the click only shows the remaining time and returns.
                if (myTime_LoginFail_Jalbero != null && !myTime_LoginFail_Jalbero.IsTimeOut)
                {
                    BY_AlertPanel.m_instance.Display("登录失败次数过多，请" + myTime_LoginFail_Jalbero.GetTimeStr(1) + "后再试", TextLib.GetText("alert_001"), null, false, null, 0, null);
                    return;
                }

                GuestLogin();//游客账号直接用“游客账号平台”登陆
            }		
        }       
    }

    #region 显示界面

    public override void HideUI()
    {
        base.HideUI();
    }

    public override void DestroyUI()
    {

        base.DestroyUI();
        self = null;
    }

    public override void ShowUI(object objEx)
    {
        stateLogin = State_Login.State_No;

        // base.ShowUI is deferred: it runs in InvokeDelayShowLogin after 1 second, and the config
        // step follows 2 seconds after that.
        Invoke("InvokeDelayShowLogin", 1);
    }

    private void InvokeDelayShowLogin()
    {
        //解决暗背景问题
        if(GameLogo_Root.self != null)
        {
            GameLogo_Root.self.gameObject.SetActive(false);
        }     

        //解决暗背景问题，这个需要延迟，自己清除自己并不能清除
        GlobalVO.UIManager.DestroyUI("-106");

        base.ShowUI(null);
        Invoke("StartDownloadGameConfig", 2f);
    }

    private void StartDownloadGameConfig()
    {
        if (!BY_LoginMainMediator.isInGameDownloadPackage)
        {
            // The loader receives loadNetSuccess; ListernStartUdp waits for that object to become
            // active.
            BY_LoadNetConf lc_loadNetConf = gameObject.AddComponent<BY_LoadNetConf>();
            lc_loadNetConf.startGo = loadNetSuccess;
        }
        else
        {
            StartCheckVer();
        }
    }


	public void StartCheckVer(){
        stateLogin = State_Login.State_CheckVer;
		InvokeDelayShowCheckVer();
		BY_LbHttpMsgReq.SendVersionCheckReq ();
	}

	public virtual void InvokeDelayShowCheckVer(){
        youkeBtn.gameObject.SetActive(false);

        info.text = TextLib.GetText("alert_142");
        info.MakePixelPerfect();
        // The bubble is 80 pixels wider than its text.
        info_spr.SetDimensions(info.width + 80, info_spr.height);

        info.gameObject.SetActive(true);
        circle_spr.gameObject.SetActive(true);
	}
	public virtual void InvokeDelayLineSdkInit(){}

	public virtual void StartShowLogin(){
		// CancelInvoke with no name cancels every pending Invoke on this component, including a
		// pending StartDownloadGameConfig and the ListernStartUdp poll.
		CancelInvoke ();
        stateLogin = State_Login.State_Login;
		
		youkeBtn.gameObject.SetActive(useGuest);
		info.gameObject.SetActive(false);
		circle_spr.gameObject.SetActive(false);
	}

    //设置是否允许玩家点击右下角界面,进行游客登陆，针对游客登陆
    //表示UI丢失连接，正在尝试登陆
    public void SetState_LoginJalberoUser(bool isTrue = true,int from=0)
    {
        if (CPrint.isPrint)
        {
            Debug.Log(TAG + "SetState_LoginJalberoUser() isTrue=" + isTrue);
        }

        if (isTrue)
        {
            collider.gameObject.SetActive(true);

            info.gameObject.SetActive(false);
            circle_spr.gameObject.SetActive(true);

            // Cancelling first keeps a single repeating poll even when this is called again while
            // a poll is already running.
            CancelInvoke("ListernStartUdp");
            InvokeRepeating("ListernStartUdp", 0.1f, 0.1f);
        }
        else
        {
            collider.gameObject.SetActive(false);

            info.gameObject.SetActive(false);
            circle_spr.gameObject.SetActive(false);
            isLoginIng = false;

            // Only from 0 clears isAutoLogin; other callers keep it.
            if(from == 0)
            {
                isAutoLogin = false;
            }
        }
    }

    //登陆平台成功，加载配置文件成功，所以接下去要登陆游戏服务器接续游戏
	private void ListernStartUdp(){

        if (CPrint.isPrint)
        {
            Debug.Log(TAG + "ListernStartUdp() m_bLoginSucess=" + m_bLoginSucess + ",loadNetSuccess.activeSelf=" + (loadNetSuccess != null && loadNetSuccess.activeSelf));
        }

		//配置文件已经下载完成，通知Load逻辑登陆平台成功
		if(m_bLoginSucess && (loadNetSuccess == null || loadNetSuccess.activeSelf)){
            // The request goes out only after the platform login flag is set and the config signal
            // is active or absent.
            Debug.Log(TAG + "发送登录大厅请求");
            Debug.Log(TAG + "openId=" + GlobalVO.BY_GlobalData.g_openId);
            // The open key is masked in the log and only its presence is shown.
            Debug.Log(TAG + "openKey=" + (string.IsNullOrEmpty(GlobalVO.BY_GlobalData.g_openKey) ? "" : "******"));
            Debug.Log(TAG + "pid=" + GlobalVO.BY_GlobalData.g_pid);
            Debug.Log(TAG + "guestId=" + GlobalVO.BY_GlobalData.g_guestId);

            #region 游戏服务器登陆
            BY_LbHttpMsgReq.SendUserLoginReq(
				GlobalVO.BY_GlobalData.g_openId,
				GlobalVO.BY_GlobalData.g_openKey,
				Sdk.Tools.str2int(GlobalVO.BY_GlobalData.g_pid),
				GlobalVO.BY_GlobalData.g_guestId);
            #endregion


            // Polling stops after the first send, so each SetState_LoginJalberoUser(true) sends at
            // most one request.
            CancelInvoke("ListernStartUdp");
        }
    }

    #endregion

    public virtual void GuestLogin() {
        isLoginIng = true;
        // Reads the stored guest id, which is 0 if none was saved; isNewGuest forces 0.
        int guestId = PlayerPrefs.GetInt("GuestId");
        if(isNewGuest)
        {
            guestId = 0;
        }

        BY_GlobalData.g_guestId = guestId;      
        // The pid is stored as the decimal text of the guest enum value and parsed back to int
        // when sent.
        BY_GlobalData.g_pid = "" + (int)PID_TYPE.PID_GUEST;

        isAutoLogin = false;

        //直接登陆成功
        m_bLoginSucess = true;
        // No separate platform call is made: the flag is set directly and the poll sends the lobby
        // login.
        SetState_LoginJalberoUser(true);
    }

    /// <summary>
    /// 静态方法进入大厅
    /// </summary>
    public static void EnterLobby()
    {
        UI_Loading.Init();

        //载入场景
        Application.LoadLevel(GlobalVO.BY_GlobalData.unitySceneNameArr[1]);//Lobby

        //destroy Login UI
        GlobalVO.UIManager.DestroyUI("-101");
        GlobalVO.UIManager.DestroyUI("-102");
    }


    #region 静态方法 open login ui
    public static void OpenUI()
    {
        // A no-op while a login panel already exists.
        if (self != null)
        {
            return;
        }

        string prefabName = "UI_Login";
        string prefabName_Tencent = "UI_Login_Tencent";
        // Overwrites the initial value: the Line infull type picks UI_Login_Line, and any other
        // type picks UI_Login_ObneNix.
        prefabName_Tencent = BY_CenterServerManage.m_infullType == BY_CenterServerManage.INFULL_TYPE.Line ? "UI_Login_Line" : "UI_Login_ObneNix";

        GlobalVO.UIManager.OpenUI("-101", "UIPrefab/Login/" + prefabName, prefabName_Tencent);


        if (!BY_LoginMainMediator.isInGameDownloadPackage)
        {
            // The active request is skipped during an in-game package download.
            BY_LbHttpMsgReq.SendActiveReq();
        }
    }
    #endregion

    /// <summary>
    /// 静态方法 切换账号 返回到登录
    /// </summary>
    public static void BackLogin()
    {
        UI_Loading.Init();
        UI_Loading.SetTips(GlobalVO.BY_LoadTipsProfiles.GetRandomTips());
        UI_Loading.SetProgress(1f);

        // The heartbeat is stopped before scene 0 loads and the global data is cleared.
        CHeart.StopSendHeart();
        Application.LoadLevel(GlobalVO.BY_GlobalData.unitySceneNameArr[0]);
        GlobalVO.BY_GlobalData.Clear();
        BY_LbCommMethod.LeaveLobby();

        MyRoot.BackLoginHideUI();
    }
    /// <summary>
    /// 返回登录
    /// </summary>
    public static void ReturnLogin()
    {
        UI_Loading.Init();
        UI_Loading.SetTips(GlobalVO.BY_LoadTipsProfiles.GetRandomTips());
        UI_Loading.SetProgress(1f);

        CHeart.StopSendHeart();
        Application.LoadLevel(GlobalVO.BY_GlobalData.unitySceneNameArr[0]);
        // Unlike BackLogin, this also empties the user property dictionary and calls
        // BackLobbyShowUI, but it does not call LeaveLobby.
        GlobalVO.BY_GlobalData.g_dicUserProp.Clear();
        GlobalVO.BY_GlobalData.Clear();

        MyRoot.BackLobbyShowUI();
        MyRoot.BackLoginHideUI();
    }


    #region 登陆失败记录
    public void DoLoginFailCount_Jalbero()
    {
        // Each failure is saved at once. The lock starts only when no lock is active, and the
        // count is not reset when the lock expires. If the count is 5, the lock expires and a
        // sixth failure occurs, a new lock starts. Only SetLoginJalberoFailCount0 brings the count
        // back below the threshold.
        count_LoginFail_Jalbero++;
        SavePrefsData_LoginJalberoFailCount();
        // Too many failures in a row lock the login for a while.
        if (count_LoginFail_Jalbero >= MAX_LoginFail_Jalbero && (myTime_LoginFail_Jalbero == null || myTime_LoginFail_Jalbero.IsTimeOut))
        {
            myTime_LoginFail_Jalbero = MyTimeManager.AddTime(LOCK_SECONDS_LoginFail_Jalbero, MyTimeCallBack, null);
        }
    }

    private void MyTimeCallBack(MyTimeManager.MyTime myTime, System.Object objEx)
    {
        if (CPrint.isPrint)
        {
            Debug.Log(TAG + "倒计时到了回调,myTime=" + myTime + ",objEx=" + objEx);
        }

        // Only the callback of the current lock timer clears it, which unlocks the guest button.
        if (myTime == myTime_LoginFail_Jalbero)
        {
            MyTimeManager.RemoveTime(myTime_LoginFail_Jalbero);
            myTime_LoginFail_Jalbero = null;
        }
    }

    public void SetLoginJalberoFailCount0()
    {
        // Resets the count to zero and persists it.
        count_LoginFail_Jalbero = 0;
        SavePrefsData_LoginJalberoFailCount();
    }

    #region 保存读取数据
    private void LoadPrefsData_LoginJalberoFailCount()
    {
        count_LoginFail_Jalbero = PlayerPrefs.GetInt(name_Record_LoginJalberoFailCount, 0);       
    }

    private void SavePrefsData_LoginJalberoFailCount()
    {
        PlayerPrefs.SetInt(name_Record_LoginJalberoFailCount, count_LoginFail_Jalbero);
        PlayerPrefs.Save();
    }
    #endregion

    #endregion

    #region PlatfromAPI
    /// <summary>
    /// 开始登陆
    /// </summary>
    public void StartLoginLb()
    {
        // Same as GuestLogin except that it sets no guest id or pid and leaves isLoginIng
        // unchanged.
        isAutoLogin = false;

        //直接登陆成功
        m_bLoginSucess = true;
        SetState_LoginJalberoUser(true);
    }

	public void OnGuestLogin()
	{
		// A successful init triggers a guest login with the current user id, and a successful
		// login saves the pid.
		LineSdk.Init(OnGuestInitResult, OnGuestLoginResult);
	}

    public void StartNotifyService(string config)
    {
        PlatformAPI_Android.startNotifyService(config);
    }

    private static void OnGuestInitResult(bool success, string failMsg)
    {
        Debug.Log(TAG + "游客初始化结果 success=" + success + ",failMsg=" + failMsg);
        if (success)
        {
            LineSdk.GuestLogin(BY_GlobalData.m_iUserId);
        }
    }

    private static void OnGuestLoginResult(bool success, string failMsg, LineSdk.LineUser user)
    {
        Debug.Log(TAG + "游客登录结果 success=" + success + ",failMsg=" + failMsg);
        if (success)
        {
            // Saves the pid under the key named by last_LoginLineSuccess_PidType.
            PlayerPrefs.SetString(last_LoginLineSuccess_PidType, BY_GlobalData.g_pid);
            PlayerPrefs.Save();
        }
    }
    #endregion


}
