/*
 * Drives the LINE login screen on top of UI_LoginBase. Awake arranges and localizes the buttons,
 * and StartShowLogin calls CheckAutoLogin, which can start LineSdk.Init with OnLineInitResult and
 * OnLineLoginResult as callbacks. Init then either validates stored auth through
 * OnIsAuthValidResultResult or calls LineSdk.Login. A successful login stores the account in
 * BY_GlobalData and PlayerPrefs and moves on through SetState_LoginJalberoUser. The LINE button
 * and guest confirmation open the user terms page, and agreement returns through CallBack_Sdk. The
 * static callbacks reach the live panel through UI_LoginBase.self.
 */
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using Happy_BuYu.Login;

/// <summary>
/// Line登录界面
/// </summary>
public class UI_Login_Line : UI_LoginBase 
{
	private const string TAG = "UI_Login_Line ";

	public UIButton weixiBtn;
    public UIButton qqBtn;
	public UIButton help_btn;
	public UIButton leave_btn;
    public UISprite help_spr;
    public UISprite leave_spr;
    public UILabel weixi_lab;
	public UILabel youke_lab;

    public static string name_Record_HaveLoginLineSuccess = "HaveLoginLineSuccess";
    
	private UITexture logo_BYDR;
    private Material logo_BYDR_sg;

	private static bool isCloseUserTerms;
	private static bool isConfirmGuestLogin;
	private static int loginRetryCount;

    /// <summary>
    /// These tables are indexed by (int)languageType. Indices 0 and 3 hold empty entries, so only
    /// language values 1 and 2 give visible text or sprite names.
    /// </summary>
    private string[] lineTexts = { string.Empty, "與LINE連動", "LINE Login", string.Empty };
	private string[] guestTexts = { string.Empty, "訪客登入", "GUEST Login", string.Empty };
	private string[] serviceTexts = { string.Empty, "在線客服", "Online service", string.Empty };

	private string[] helpNames = { string.Empty, "by_lobby_stbg05_big", "by_lobby_stbg05", string.Empty};
	private string[] leaveNames = { string.Empty, "by_lobby_stbg13_big", "by_lobby_stbg13", string.Empty};

    /// <summary>
    /// Folder per language for the logo textures, indexed the same way as the text tables.
    /// </summary>
    private string[] texturePaths = { string.Empty, "BY/Textures-Big5-GUI", "BY/Textures-GUI", string.Empty};


	public override void Awake()
	{
        // Reset on each new panel, so every fresh login screen allows one token retry again.
        loginRetryCount = 0;
        
		base.Awake();

        logo_BYDR = transform.FindChild("stretch/login/logo_BYDR/logo_BYDR").GetComponent<UITexture>();
        logo_BYDR_sg = transform.FindChild("stretch/login/logo_BYDR/logo_BYDR_sg").renderer.material;

		qqBtn.gameObject.SetActive(false);
		youkeBtn.transform.localPosition = new Vector3(0f, -316f, 0f);
		// During an in-game package download the LINE button is hidden. Otherwise it sits at -220
		// when guest login is enabled and at -260 when it is not, with the guest button at -316.
		if (!Happy_BuYu.Lobby.BY_LoginMainMediator.isInGameDownloadPackage)
		{
			if(useGuest)
			{
				weixiBtn.transform.localPosition = new Vector3(0f, -220f, 0f);
			}
			else
			{
				weixiBtn.transform.localPosition = new Vector3(0f, -260f, 0f);
			}
		}
		else
		{
			weixiBtn.gameObject.SetActive(false);
		}
		if(isOnlyGuest)
		{
			weixiBtn.gameObject.SetActive(false);
		}
        // Without LINE verification, the guest confirmation dialogs in GuestLogin are skipped.
        if(!BY_GlobalData.g_bLineVerify)
        {
            isConfirmGuestLogin = true;
        }
		LabReadMoreFormLib();
	}

	#region line初始化回调
	/// <summary>
	/// On success, an auto-login first checks whether the stored auth is still valid, while a
	/// manual attempt goes straight to LineSdk.Login. On failure the message is shown and the busy
	/// state and spinner are cleared.
	/// </summary>
	private static void OnLineInitResult(bool success, string failMsg)
	{
        Debug.Log(TAG + "line初始化结果 success=" + success + ",failMsg=" + failMsg);
		if(success)
		{
			if(UI_LoginBase.self != null)
			{
                Debug.Log(TAG + "line初始化结果处理 isAutoLogin=" + UI_LoginBase.self.isAutoLogin);
				if(UI_LoginBase.self.isAutoLogin)
				{
					LineSdk.IsAuthValid(OnIsAuthValidResultResult);
				}
				else
				{
					LineSdk.Login();
				}
			}
		}
		else
		{
			BY_AlertPanel.m_instance.Display(failMsg, "ok", null);
			if(UI_LoginBase.self != null)
			{
				UI_LoginBase.self.isLoginIng = false;
				UI_LoginBase.self.isAutoLogin = false;
				UI_LoginBase.self.circle_spr.gameObject.SetActive(false);
			}
		}
	}
	#endregion

	#region line登录回调
	private static void OnLineLoginResult(bool success, string failMsg, LineSdk.LineUser user)
	{
		Debug.Log(TAG + "line登录结果 success=" + success + ",failMsg=" + failMsg);
		if(success)
		{
			// A success still needs both mid and token. If either is missing, the login is
			// abandoned and the busy state cleared.
			if(string.IsNullOrEmpty(user.mid) || string.IsNullOrEmpty(user.token))
            {
				BY_AlertPanel.m_instance.Display("Auth Success,Because mid=" + user.mid + ",token=" + user.token + ",So Login Failed",
					TextLib.GetText("alert_035"), null);
				UI_LoginBase.self.isLoginIng = false;
				UI_LoginBase.self.isAutoLogin = false;
				UI_LoginBase.self.circle_spr.gameObject.SetActive(false);
				return;
            }
			
			// Pid 4 marks a LINE account, and GuestLogin uses 3.
			BY_GlobalData.g_pid = "" + 4;
			BY_GlobalData.g_openId = user.mid;
			BY_GlobalData.g_openKey = user.token;
			Debug.Log(TAG + "Line MID=" + BY_GlobalData.g_openId);
			Debug.Log(TAG + "Line Token=***");

			// Dropping GuestId makes a later guest login start from id 0. The saved pid type is
			// read back by OnIsAuthValidResultResult.
			PlayerPrefs.DeleteKey("GuestId");
			PlayerPrefs.SetString(last_LoginLineSuccess_PidType, BY_GlobalData.g_pid);
            PlayerPrefs.SetInt(name_Record_HaveLoginLineSuccess, 1);
            PlayerPrefs.Save();
            
			if(UI_LoginBase.self != null)
			{
				UI_LoginBase.self.isAutoLogin = false;
				UI_LoginBase.self.m_bLoginSucess=true;
				UI_LoginBase.self.SetState_LoginJalberoUser();
            }
        }
        else if(UI_LoginBase.self != null)
        {
            // A failure that mentions "token" gets one retry after the stored auth is cleared. For
            // example, a first "Token expired" retries, and a second falls through to the alert
            // branch below.
            if(failMsg != null && failMsg.ToLowerInvariant().IndexOf("token") != -1 && loginRetryCount < 1)
            {
                // 登录失效  重新获取登录令牌ID(token)重试一次
                LineSdk.deleteAuthInfo();
                LineSdk.Login();
                loginRetryCount++;
            }
            else
            {
				CPrint.printString(TAG + "isAutoLogin=" + UI_LoginBase.self.isAutoLogin);
				// No dialog appears during auto-login, so a failed background attempt stays
				// silent.
				if(!UI_LoginBase.self.isAutoLogin && !string.IsNullOrEmpty(failMsg))
				{
					BY_AlertPanel.m_instance.Display(failMsg, TextLib.GetText("alert_035"), null);
				}

				UI_LoginBase.self.isLoginIng = false;
				UI_LoginBase.self.isAutoLogin = false;
				UI_LoginBase.self.circle_spr.gameObject.SetActive(false);
            }
        }
        else if(failMsg.StartsWith("登录失效"))
        {
            BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_466"), TextLib.GetText("alert_035"), BackLogin, false,
                null, 0, BackLogin, 0);
        }
        else
        {
            // LoginBase对象为空时调用-重新登录
            BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_620"), TextLib.GetText("alert_035"), BackLogin, false,
                null, 0, BackLogin, 0);
        }
    }
	#endregion

	#region line是否认证用户回调
	/// <summary>
	/// On success the auto-login continues with LineSdk.Login. On failure the busy state is
	/// cleared, and an empty failMsg also deletes the stored auth. If guest login is enabled and
	/// the last saved pid was 3, it falls back to a guest login. With no panel, non-guest players
	/// get an alert that returns them to login.
	/// </summary>
	private static void OnIsAuthValidResultResult(bool success, string failMsg)
	{
		Debug.Log(TAG + "line认证用户是否有效结果 success=" + success + ",failMsg=" + failMsg);
		if(success)
		{
				if(UI_LoginBase.self != null)
				{
					LineSdk.Login();
				}
        }
        else if(UI_LoginBase.self != null)
        {
			UI_LoginBase.self.isLoginIng = false;
			UI_LoginBase.self.isAutoLogin = false;
			UI_LoginBase.self.circle_spr.gameObject.SetActive(false);
            if(string.IsNullOrEmpty(failMsg))
            {
                LineSdk.deleteAuthInfo();
            }
            
            if(useGuest && PlayerPrefs.GetString(last_LoginLineSuccess_PidType, string.Empty) == "" + 3)
            {
                UI_LoginBase.self.GuestLogin();
            }
        }
        else if(!BY_GlobalData.IsGuest())
        {
            BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_466"), TextLib.GetText("alert_035"), BackLogin, false,
                null, 0, BackLogin, 0);
        }
    }
	#endregion

	protected override void OnClick(GameObject go)
	{
		CPrint.printString(TAG + "OnClick() go=" + go.name + ",isLoginIng=" + isLoginIng + ",stateLogin=" + stateLogin);
		// Clicks are ignored while a login runs and during the label and version-check states.
		if(isLoginIng || stateLogin == State_Login.State_Lable || stateLogin == State_Login.State_CheckVer)
		{
			return;
		}
		
		base.OnClick(go);
				
		if(stateLogin == State_Login.State_Login)
		{
			if(go == weixiBtn.gameObject)
            {
                // After repeated failures, a lock-out timer blocks the LINE button until it
                // expires.
                if(myTime_LoginFail_Jalbero != null && !myTime_LoginFail_Jalbero.IsTimeOut)
                {
                    BY_AlertPanel.m_instance.Display("Login failed too many times，Please" +  myTime_LoginFail_Jalbero.GetTimeStr(1) + "try again later",
                        TextLib.GetText("alert_001"), null, false, null, 0, null, false);
                }
                else
                {
					BY_GlobalData.m_loginType = BY_GlobalData.LoginType.LINE;
					// isCloseUserTerms is set by CheckAutoLogin when guest login is hidden. It
					// skips the terms page once by feeding a synthetic btn_agree to CallBack_Sdk.
					if(isCloseUserTerms)
					{
						isCloseUserTerms = false;
						CallBack_Sdk(0, new string[] { "btn_agree" });
					}
					else
                    {
						OpenUserTerms();
                    }
				}
			}
			else if(go == leave_btn.gameObject)
            {
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_030"), TextLib.GetText("alert_001"), BY_LoginMain.QuitGame, true);
			}
			else if(go == help_btn.gameObject)
			{
				string url = GameSet.confData_lineCustomerServiceURL;
                // The web view title is chosen from serviceTexts by the current language.
                PlatformAPI.OpenWebView(url, serviceTexts[(int)BY_CenterServerManage.languageType], true, "|1");
            }
        }
    }
    
	/// <summary>
	/// The stored GuestId is reused unless isNewGuest forces 0. A new guest (id 0) must confirm
	/// through dialogs and the terms page unless guest login is already confirmed. Otherwise login
	/// proceeds at once with pid 3.
	/// </summary>
	public override void GuestLogin()
	{
        int guestId = PlayerPrefs.GetInt("GuestId", 0);
        if(isNewGuest)
        {
            guestId = 0;
        }
		if(guestId == 0 && !isConfirmGuestLogin)
        {
			// 2016.01.27 不显示用户条款界面，而是要用户二次确认是否需要以访客方式登录
			BY_AlertPanel_S.m_instance.Display(TextLib.GetText("alert_640"), TextLib.GetText("alert_638"), TextLib.GetText("alert_639"),  
                OpenUserTerms, ContinueConfirmGuestLogin);

		}
		else
		{
			isLoginIng = true;
			BY_GlobalData.g_guestId = guestId;
			BY_GlobalData.g_pid = "" + 3;
			isAutoLogin = false;
			m_bLoginSucess = true;
			SetState_LoginJalberoUser();
		}
	}

    /// <summary>
    /// This is a second confirmation step, whose callback marks the guest login type and opens the
    /// terms page.
    /// </summary>
    private void ContinueConfirmGuestLogin()
    {
        BY_AlertPanel_S.m_instance.Display(TextLib.GetText("alert_641"), ConfirmGuestLogin);
    }
    
	private void ConfirmGuestLogin()
	{
		BY_GlobalData.m_loginType = BY_GlobalData.LoginType.GUEST;
		OpenUserTerms();
	}

	public override void InvokeDelayShowCheckVer()
	{
		base.InvokeDelayShowCheckVer();
		
		weixiBtn.gameObject.SetActive(false);
	}
		
	public override void StartShowLogin()
	{
		base.StartShowLogin();
		weixiBtn.gameObject.SetActive(!isOnlyGuest);
		#region 执行自动登录

        CheckAutoLogin();
		#endregion
	}
    
    /// <summary>
    /// Auto-login is switched on unless this is a repeated login, and when it is on the SDK init
    /// starts immediately. An m_bAutoLoginClick request then simulates one LINE button press.
    /// Otherwise m_bHideGuestLogin hides the guest button and sets isCloseUserTerms.
    /// </summary>
    private void CheckAutoLogin()
    {
        CPrint.printString("UI_Login_Line 检测自动登录");
		if(!BY_GlobalData.m_bRepeatLogin)
		{
			isAutoLogin = true;
		}
		if(isAutoLogin)
		{
			isLoginIng = true;
			circle_spr.gameObject.SetActive(true);

			LineSdk.Init(OnLineInitResult, OnLineLoginResult);
		}
        if(BY_GlobalData.m_bAutoLoginClick) 
        {
			BY_GlobalData.m_bAutoLoginClick = false;
            OnClick(weixiBtn.gameObject);
        }
        else if(BY_GlobalData.m_bHideGuestLogin)
        {
			BY_GlobalData.m_bHideGuestLogin = false;
			isCloseUserTerms = true;
            youkeBtn.gameObject.SetActive(false);
        }
    }

	public override void InvokeDelayLineSdkInit()
    {
        #region 执行Line登录
        // Cancelling first means repeated agreements schedule only one init, which runs 2 seconds
        // later.
        CancelInvoke("DelayLineSdkInit");
        Invoke("DelayLineSdkInit", 2.0f);
        #endregion
    }
    
    private void DelayLineSdkInit()
    {
        LineSdk.Init(OnLineInitResult, OnLineLoginResult);
    }

	private static void OpenUserTerms()
	{
		string[] titles = { string.Empty, "用戶條款", "User terms", string.Empty };
		// The terms page is a local Android asset shown in the platform web view, titled by the
		// current language.
		string url = "file:///android_asset/provision.html";
		PlatformAPI.OpenWebView(url, titles[(int)BY_CenterServerManage.languageType], true, "|1");
	}

	/// <summary>
	/// Only a first argument starting with btn_agree acts, and a null array does nothing. For the
	/// guest login type, guest login is marked confirmed and run. Otherwise pid 4 is set, the
	/// spinner is shown and a delayed LINE init is scheduled.
	/// </summary>
	public static void CallBack_Sdk(int result, string[] infoArr)
	{
		if(infoArr == null)
		{
			return;
		}
		if(infoArr[0].StartsWith("btn_agree"))
		{
			if(BY_GlobalData.m_loginType == BY_GlobalData.LoginType.GUEST)
			{
				isConfirmGuestLogin = true;
				UI_LoginBase.self.GuestLogin();
			}
			else
			{
				BY_GlobalData.g_pid = "" + 4;
				UI_LoginBase.self.isLoginIng = true;
				UI_LoginBase.self.circle_spr.gameObject.SetActive(true);
				UI_LoginBase.self.InvokeDelayLineSdkInit();
			}
		}
	}

	#region 从语言包中读取动态文字

	/// <summary>
	/// Runs only when isReadFromLib is set. It uses the logo texture and material looked up in
	/// Awake, so it must run after those lookups.
	/// </summary>
	private void LabReadMoreFormLib()
	{
		if(!BY_BasePanel.isReadFromLib)
		{
			return;
		}
		
		weixi_lab.text = lineTexts[(int)BY_CenterServerManage.languageType];
		youke_lab.text = guestTexts[(int)BY_CenterServerManage.languageType];

		help_spr.spriteName = helpNames[(int)BY_CenterServerManage.languageType];
		help_spr.MakePixelPerfect();
		
		leave_spr.spriteName = leaveNames[(int)BY_CenterServerManage.languageType];
		leave_spr.MakePixelPerfect();

        // The logo and its highlight load from the language folder.
        logo_BYDR.mainTexture = Resources.Load(texturePaths[(int)BY_CenterServerManage.languageType] + "/bydr_text", typeof(Texture)) as Texture;
        logo_BYDR_sg.mainTexture = Resources.Load(texturePaths[(int)BY_CenterServerManage.languageType] + "/bydr_text_light", typeof(Texture)) as Texture;
	}
	#endregion
}
