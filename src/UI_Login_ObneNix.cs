/*
 * Runs the login screen. Awake places the buttons and loads localized art, and OnClick routes
 * button presses. An Obnenix press goes through the consent dialog, or skips it when the skip is
 * armed, and reaches CallBack_Sdk, which starts the SDK login. The SDK replies through
 * OnObneNixSdkResult, registered by GameObject name and method name, with a pipe-separated string.
 * That reply is parsed and passed to OnObneNixLoginResult, which fills the global pid, openId and
 * openKey and moves the state forward. Guest login and auto-login work on the same
 * UI_LoginBase.self state: isLoginIng, isAutoLogin and the circle spinner.
 */
using UnityEngine;
using Happy_BuYu;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using Happy_BuYu.Login;
using Happy_BuYu.Lobby;

/// <summary>
/// Login screen for Obnenix and guest sign-in. The consent answer decides whether the Obnenix nickname
/// and thumbnail are sent or replaced by placeholders. The static flags below outlive any single
/// instance of this screen.
/// </summary>
public class UI_Login_ObneNix : UI_LoginBase {	
	private const string TAG = "UI_Login_ObneNix ";
	public UIButton weixiBtn;
	public UIButton qqBtn;
	public UIButton obnenixBtn;
	public UIButton help_btn;
	public UIButton leave_btn;
	public UISprite help_spr;
	public UISprite leave_spr;
	public UILabel youke_lab;
	public UISprite login_btn2_spr;
	/// <summary>
	/// Each text and name array is indexed by (int)BY_CenterServerManage.languageType, and only
	/// slots 1 to 3 hold values.
	/// </summary>
	string[] lineTexts = new string[] {string.Empty, "Facebook登入", "Facebook Login", "ObneNix Login"};
	string[] guestTexts = new string[] {string.Empty, "訪客登入", "GUEST Login", "GUEST Login"};
	string[] serviceTexts = new string[] {string.Empty, "在線客服", "Online service", "온라인 서비스"};
	string[] helpNames = new string[] {string.Empty, "by_lobby_stbg05_big", "by_lobby_stbg05", "by_lobby_stbg05_big4"};
	string[] leaveNames = new string[] {string.Empty, "by_lobby_stbg13_big", "by_lobby_stbg13", "by_lobby_stbg13_big4"};
	string[] texturePaths = new string[] {string.Empty, "BY/Textures-Big5-GUI", "BY/Textures-GUI", "BY/Textures-Big4-GUI"};
	UITexture logo_BYDR;
	UITexture logo_For_Obnenix;
	Material logo_BYDR_sg;
	/// <summary>
	/// isCloseUserTerms lets the next Obnenix click skip the consent dialog once.
	/// isConfirmUseUserInfo decides whether real profile data is sent and is restored from
	/// PlayerPrefs in Awake.
	/// </summary>
	private static bool isCloseUserTerms = false;
	private static bool isConfirmUseUserInfo = false;
	private static bool isConfirmGuestLogin = false;
	private static int loginRetryCount = 0;
	
	public override void Awake() {
		loginRetryCount = 0;
		base.Awake();	
		logo_BYDR = transform.FindChild("stretch/login/logo_BYDR/logo_BYDR").GetComponent<UITexture>();
		logo_For_Obnenix =  transform.FindChild("stretch/login/logo_BYDR/logo_For_Obnenix").GetComponent<UITexture>();
		// Unity's renderer.material gives this renderer its own material instance, so the texture
		// swap in LabReadMoreFormLib changes only this logo.
		logo_BYDR_sg = transform.FindChild("stretch/login/logo_BYDR/logo_BYDR_sg").renderer.material;
		qqBtn.gameObject.SetActive(false);
		weixiBtn.gameObject.SetActive(false);
		obnenixBtn.gameObject.SetActive(true);
		// The guest button has a fixed spot. The Obnenix button sits higher (-220) when a guest
		// option exists and lower (-260) when it doesn't.
		youkeBtn.transform.localPosition = new Vector3(0, -316, 0);
		// In the in-game download package the Obnenix button is hidden whatever useGuest says.
		if(!BY_LoginMainMediator.isInGameDownloadPackage){
			if(useGuest) {
				obnenixBtn.transform.localPosition = new Vector3(0, -220, 0);
			}else {
				obnenixBtn.transform.localPosition = new Vector3(0, -260, 0);
			}
		}else {			
			obnenixBtn.gameObject.SetActive(false);			
		}
		if(logo_For_Obnenix != null) {
			logo_For_Obnenix.gameObject.SetActive(true);
		}
		// A guest-only screen hides the Obnenix button even after the placement above.
		if(isOnlyGuest) {
			obnenixBtn.gameObject.SetActive(false);
		}
		// Restores consent given in an earlier run. Only the key's presence is checked, not its
		// value.
		if(PlayerPrefs.HasKey("ConfirmUseUserInfo")) {
			isConfirmUseUserInfo = true;
		}
		LabReadMoreFormLib();
		login_btn2_spr.spriteName = "btn_guest_bg_Korea";
	}
	
	/// <summary>
	/// PlayerPrefs key that is set to 1 after a successful Obnenix login.
	/// </summary>
	public static string name_Record_HaveLoginLineSuccess = "HaveLoginLineSuccess";
	
	protected  override void OnClick(GameObject go) {		
		Debug.Log("UI_Login_ObneNix OnClick() go=" + go.name + ",isLoginIng=" + isLoginIng + ",stateLogin=" + stateLogin);
		// Clicks are ignored while a login is in progress and before the screen has left the none
		// and version-check states.
		if(isLoginIng || stateLogin == State_Login.State_NONE || stateLogin == State_Login.State_CheckVer) {
			return;
		}
		base.OnClick(go);
		if(stateLogin == State_Login.State_Login) {			
			if(go == obnenixBtn.gameObject) {
				// After repeated failures a lockout timer blocks Obnenix login until it runs out.
				if(myTime_LoginFail_Jalbero != null && !myTime_LoginFail_Jalbero.IsTimeOut) {
					BY_AlertPanel.m_instance.Display("Login failed too many times，Please" + myTime_LoginFail_Jalbero.GetTimeStr(1) + "try again later", TextLib.GetText("alert_001"));
					return;
				}
				BY_GlobalData.m_loginType = BY_GlobalData.LoginType.OBNENIX;
				// One-shot skip armed by CheckAutoLogin: login starts with the current consent
				// value and no dialog is shown.
				if(isCloseUserTerms) {
					isCloseUserTerms = false;
					CallBack_Sdk(0, new string[]{"btn_agree"});
				}else {				
					OpenUserTerms();
				}
			}else if(go == leave_btn.gameObject) {//离开
				BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_030"), TextLib.GetText("alert_001"), new MessageCallBack(BY_LoginMain.QuitGame), true, null, 0, null, true);
			}else if(go == help_btn.gameObject) {//帮助
				string url = GameSet.confData_lineCustomerServiceURL;
				// The web view title is the service label for the current language.
				PlatformAPI.OpenWebView(url, serviceTexts[(int)BY_CenterServerManage.languageType], true, "|1");
			}
		}
	}
	
	/// <summary>
	/// Expects "command|code|info", for example "login|0|[{...}]". Fewer than three parts shows
	/// failure 2, and only the "login" command is acted on. int.Parse throws if the code part is
	/// not an integer.
	/// </summary>
	public void OnObneNixSdkResult(string callInfoStr) {
		Debug.Log("Unity OnObneNixResult res:" + callInfoStr);
		if(string.IsNullOrEmpty(callInfoStr)) {
			BY_AlertPanel.m_instance.Display("Failed [0x00000001]", TextLib.GetText("alert_035"));
			return;
		}		
		string[] resInfos = callInfoStr.Split(new char[]{'|'});
		if(resInfos.Length < 3) {
			BY_AlertPanel.m_instance.Display("Failed [0x00000002]", TextLib.GetText("alert_035"));
			return;
		}
		if(resInfos[0] == "login") {
			OnObneNixLoginResult(int.Parse(resInfos[1]), resInfos[2]);
		}
	}
	
	/// <summary>
	/// Code 0 means success, and loginInfo is then a JSON array whose first object has id, nickname
	/// and thumbnailImagePath. Any other code treats loginInfo as a message to show.
	/// </summary>
	private void OnObneNixLoginResult(int iResult, string loginInfo) {
		if(iResult == 0) {
			System.Collections.Generic.List<JSONObject> userInfoList = JSON.MakeJSONArray(loginInfo);
			if(userInfoList.Count == 0) {
				BY_AlertPanel.m_instance.Display("Login Failed", TextLib.GetText("alert_035"));
				UI_LoginBase.self.isLoginIng = false;
				UI_LoginBase.self.isAutoLogin = false;
				UI_LoginBase.self.circle_spr.gameObject.SetActive(false);
				return;
			}			
			JSONObject userInfo = userInfoList[0];
			// pid is the numeric Obnenix PidType written as a string.
			BY_GlobalData.g_pid = "" + (int)BY_CenterServerManage.PidType.Obnenix;
			BY_GlobalData.g_openId = userInfo.optLong("id").ToString();
			System.Collections.Generic.List<object> keyInfoList = JSON.MakeArray();
			// openKey becomes a two-element JSON array [nickname, thumbnail]. Without consent it
			// is ["Obnenix User", ""], so no profile data is sent.
			if(isConfirmUseUserInfo) {
				keyInfoList.Add(userInfo.optString("nickname"));
				keyInfoList.Add(userInfo.optString("thumbnailImagePath"));
			}else {
				keyInfoList.Add("Obnenix User");
				keyInfoList.Add(string.Empty);
			}
			BY_GlobalData.g_openKey = JSON.ToJson(keyInfoList);
			Debug.Log("UI_Login_ObneNix ObneNix MID=" + BY_GlobalData.g_openId);
			Debug.Log("UI_Login_ObneNix ObneNix Token=" + BY_GlobalData.g_openKey);
			// A Obnenix login replaces the guest identity. Recording Obnenix as the last successful
			// pid lets CheckAutoLogin retry Obnenix on the next start.
			PlayerPrefs.DeleteKey("GuestId");
			PlayerPrefs.SetString(UI_LoginBase.last_LoginLineSuccess_PidType, BY_GlobalData.g_pid);
			PlayerPrefs.SetInt(name_Record_HaveLoginLineSuccess, 1);
			PlayerPrefs.Save();
			// Success is applied to the shared self instance, and its SetState_LoginJalberoUser
			// moves the login flow forward.
			if(UI_LoginBase.self != null) {
				UI_LoginBase.self.isAutoLogin = false;
				UI_LoginBase.self.m_bLoginSucess = true;
				UI_LoginBase.self.SetState_LoginJalberoUser(true, 0);
			}						
		}else {
			if(UI_LoginBase.self != null) {
				CPrint.printString("UI_Login_ObneNix isAutoLogin=" + UI_LoginBase.self.isAutoLogin);
				// Auto-login failures are silent, while a manual attempt shows the SDK message if
				// there is one. The flags are cleared so clicks are accepted again.
				if(!UI_LoginBase.self.isAutoLogin && !string.IsNullOrEmpty(loginInfo)) {
					BY_AlertPanel.m_instance.Display(loginInfo, TextLib.GetText("alert_035"));
				}
				UI_LoginBase.self.isLoginIng = false;
				UI_LoginBase.self.isAutoLogin = false;
				UI_LoginBase.self. circle_spr.gameObject.SetActive(false);
			}else {
				BY_AlertPanel.m_instance.Display(loginInfo, TextLib.GetText("alert_035"));
			}
		}
	}
	
	public override void GuestLogin() {
		// Reuses the stored guest id, which is 0 when none is stored or when isNewGuest is set.
		int guestId = PlayerPrefs.GetInt("GuestId", 0);
		if(isNewGuest) {
			guestId = 0;
		}
		
		//游客登陆
		isLoginIng = true;
		
		BY_GlobalData.g_guestId = guestId;			
		BY_GlobalData.g_pid = "" + (int)BY_CenterServerManage.PidType.Guest;
		isAutoLogin = false;
		m_bLoginSucess = true;		
			
		SetState_LoginJalberoUser(true, 0);
	}
	
	public override void InvokeDelayShowCheckVer() {
		base.InvokeDelayShowCheckVer();		
		// The Obnenix button is hidden during the version check. StartShowLogin shows it again
		// unless the screen is guest-only.
		obnenixBtn.gameObject.SetActive(false);
	}
	
	public override void StartShowLogin() {		
		base.StartShowLogin();	
		obnenixBtn.gameObject.SetActive(!isOnlyGuest);
		CheckAutoLogin();
	}
	
	/// <summary>
	/// Auto-login fires only when the last successful login was Obnenix. On a repeat login
	/// isAutoLogin is not set here and keeps its earlier value.
	/// </summary>
	void CheckAutoLogin() {
		CPrint.printString("UI_Login_ObneNix 检测自动登录");
		if(!BY_GlobalData.m_bRepeatLogin) {
			isAutoLogin = true;//是否自动登录	
		}
		
		// Compares with the pid string that OnObneNixLoginResult stored after the last success.
		if(isAutoLogin && PlayerPrefs.GetString(last_LoginLineSuccess_PidType, string.Empty) == "" + (int)BY_CenterServerManage.PidType.Obnenix) {			
			isLoginIng = true;
			circle_spr.gameObject.SetActive(true);
			ObnenixAPI.SetCallBack(this.gameObject.name, "OnObneNixSdkResult");
			ObnenixAPI.ObnenixLogin();
		}		
		
		// Both flags are one-shot. The first simulates a Obnenix click. The second hides the guest
		// button and arms the consent skip for the next Obnenix click.
		if(BY_GlobalData.m_bAutoLoginClick) {
			BY_GlobalData.m_bAutoLoginClick = false;
			// Goes through the normal click path, so the lockout and the consent dialog still
			// apply. If the auto-login above already set isLoginIng, this click returns without
			// effect.
			OnClick(obnenixBtn.gameObject);
		}else if(BY_GlobalData.m_bHideGuestLogin) {
			BY_GlobalData.m_bHideGuestLogin = false;
			// Because isCloseUserTerms is static, the skip stays armed until the next Obnenix
			// click consumes it.
			isCloseUserTerms = true;
			youkeBtn.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Clears consent in memory and in storage, so the next Obnenix click asks again.
	/// </summary>
	public static void ObnenixUnRegister_UseCarefully() {
		isCloseUserTerms = false;
		isConfirmUseUserInfo = false;
		// Removing the key also stops Awake from restoring consent on later runs.
		PlayerPrefs.DeleteKey("ConfirmUseUserInfo");
		PlayerPrefs.Save();
	}
	
	private static void OpenUserTerms() {
		// Both buttons go on to CallBack_Sdk. They differ only in whether consent is stored and
		// whether profile data is sent.
		BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_691"), TextLib.GetText("alert_001"), new MessageCallBack(ConfirmUserTerms), true, new MessageCallBack(CancelUserTerms), 0, null, true);
	}
	
	private static void ConfirmUserTerms() {
		isConfirmUseUserInfo = true;
		// Saved so that Awake can restore consent on later runs.
		PlayerPrefs.SetInt("ConfirmUseUserInfo", 1);
		PlayerPrefs.Save();
		CallBack_Sdk(0, new string[]{"btn_agree"});
	}
	
	private static void CancelUserTerms() {
		// Declining is not saved, and login still goes ahead with placeholder profile data.
		isConfirmUseUserInfo = false;
		CallBack_Sdk(0, new string[]{"btn_agree"});
	}
	
	/// <summary>
	/// Only an infoArr[0] starting with "btn_agree" acts. An empty array throws, and result is
	/// ignored. m_loginType chooses guest or Obnenix.
	/// </summary>
	public static void CallBack_Sdk(int result, string[] infoArr) {
		if(infoArr == null) {
			return;
		}		
		if(infoArr[0].StartsWith("btn_agree")) {
			if(BY_GlobalData.m_loginType == BY_GlobalData.LoginType.GUEST) {
				isConfirmGuestLogin = true;
				// self is the live screen, so its GuestLogin override runs even though this method
				// is static.
				self.GuestLogin();
			}else {					
				BY_GlobalData.g_pid = "" + (int)BY_CenterServerManage.PidType.Obnenix;
				// The Obnenix branch works on UI_LoginBase.self because this static method has no
				// instance of its own.
				UI_LoginBase.self.isLoginIng = true;
				UI_LoginBase.self. circle_spr.gameObject.SetActive(true);
				ObnenixAPI.SetCallBack(UI_LoginBase.self.gameObject.name, "OnObneNixSdkResult");
				ObnenixAPI.ObnenixLogin();
			}	
		}	
	}
	
	private void LabReadMoreFormLib() {
		// Localized art replaces the scene defaults only when texts are read from the library.
		if(!BY_BasePanel.isReadFromLib) {
			return;
		}
		youke_lab.text = guestTexts[(int)BY_CenterServerManage.languageType];
		help_spr.spriteName = helpNames[(int)BY_CenterServerManage.languageType];
		help_spr.MakePixelPerfect();
		leave_spr.spriteName = leaveNames[(int)BY_CenterServerManage.languageType];
		leave_spr.MakePixelPerfect();
		// For languageType 2 this loads "BY/Textures-GUI/bydr_text". A missing asset leaves
		// mainTexture null.
		logo_BYDR.mainTexture = Resources.Load(texturePaths[(int)BY_CenterServerManage.languageType] + "/bydr_text", typeof(Texture)) as Texture;
		logo_BYDR_sg.mainTexture = Resources.Load(texturePaths[(int)BY_CenterServerManage.languageType] + "/bydr_text_light", typeof(Texture)) as Texture;
	}
}
