/*
 * Bridges native platform callbacks into the game. GetInstance lazily builds one persistent helper
 * object and registers it with PlatformAPI, which delivers pipe-separated messages to
 * CallBack_Sdk. That method sends numeric messages to App Store payment handling and app lifecycle
 * and web view close events to MyRoot. Everything else is split into a name, a result code and
 * arguments and passed to LineSdkHelper. DoIosSet separately applies key-prefixed settings to the
 * logging, server and login dispatcher configuration.
 */
using UnityEngine;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Login;
using Happy_BuYu.Lobby;

public class SdkHelper : MonoBehaviour
{
    private const string TAG = "SdkHelper ";
    
	public static SdkHelper self;
    
    public static SdkHelper GetInstance()
    {
        if (self == null)
        {
            GameObject m_go = Sdk.Tools.makeInstance(PokerCommon.Util.AssetUtil.resRelativeDir + "UIPrefab/MyRoot/Go_SdkHelper");
            // The fixed object name is what SetCallBack receives below, so native messages can
            // address this object by name.
            m_go.name = "Go_SdkHelper";
			self = m_go.GetComponent<SdkHelper>();

            // The object is kept across scene loads so callbacks still find a receiver after the
            // login scene is replaced.
            DontDestroyOnLoad(m_go);
            PlatformAPI.SetCallBack(m_go.name, "CallBack_Sdk");
        }
        return self;
    }

    void Awake()
    {
        if(CPrint.isPrint)
        {
            Debug.Log(TAG + "Awake()");
        }
    }
    
    void Start()
    {
    }
    
    /// <summary>
    /// Messages look like name|result|arg1|arg2. For example, "login|0|a|b" gives methodName
    /// "login", result 0 and infoStrArr {"a","b"}. A bare "onPause" keeps result 1 and leaves
    /// infoStrArr null.
    /// </summary>
    public void CallBack_Sdk(string callInfoStr)
    {
        if(CPrint.isPrint)
        {
            Debug.Log(TAG + "CallBack_Sdk() SDK回调,callInfoStr=" + callInfoStr);
        }
        string[] infoArrFirst = callInfoStr.Split('|');
        string methodName = infoArrFirst[0];
        // A numeric first field marks an App Store payment message, which is passed on whole and
        // unsplit.
        if(Sdk.Tools.IsNum(methodName))
        {
            PayWay_Appstore.Callback_Appstore(callInfoStr);
            return;
        }
        
        int result = 1;
        if(infoArrFirst.Length > 1)
        {
            // int.Parse throws on a non-numeric second field, which ends the callback at this
            // point.
            result = int.Parse(infoArrFirst[1]);
        }
        string[] infoStrArr = null;
        // Only fields after the first two become arguments. With two or fewer fields the array
        // stays null.
        int infoStrArrLenth = infoArrFirst.Length - 2;
        if(infoStrArrLenth > 0)
        {
            infoStrArr = new string[infoStrArrLenth];
            System.Array.Copy(infoArrFirst, 2, infoStrArr, 0, infoStrArr.Length);
        }
        
        switch(methodName)
        {
            case "onResume":
            case "onPause":
            case "onDestroy":
				MyRoot.self.PauseOrResume(methodName);
                break;
            case "IosSet":
                break;
			case "webclose":
				MyRoot.self.WebViewClose();
				break;
        	default:
				LineSdkHelper.CallBack_Sdk(methodName, result, infoStrArr);
            	break;
        }
    }
    
    /// <summary>
    /// Each entry is tested against every key prefix, so one entry can set more than one value. Run
    /// type and lobby version override the server settings only when present. The URL, version and
    /// dispatcher refresh below runs on every call that gets a non-null array, and it needs
    /// BY_LoginMain.self to exist.
    /// </summary>
    public static void DoIosSet(string[] infoArr)
    {
    	if(infoArr == null)
        {
            return;
        }
        byte m_iRunType_IosSet = 0;
        string m_szLobbyVersion_IosSet = string.Empty;
        for(int i = 0; i < infoArr.Length; i++)
        {
            string info = infoArr[i];
            if(info.StartsWith("isUseLogout"))
            {
                // The isUseLogout entry switches CPrint.isPrint, which gates debug logging
                // throughout.
                CPrint.isPrint = Sdk.Tools.getBooleanProperty(info, "isUseLogout");
            }
            if(info.StartsWith("m_iRunType"))
            {
                m_iRunType_IosSet = Sdk.Tools.getByteProperty(info, "m_iRunType");
            }
            if(info.StartsWith("lobby_version"))
            {
                m_szLobbyVersion_IosSet = Sdk.Tools.getStrProperty(info, "lobby_version");
            }
            if(info.StartsWith("isUseLocalTime"))
            {
                GameSet.isUseLocalTime = Sdk.Tools.getBooleanProperty(info, "isUseLocalTime");
            }
            if(info.StartsWith("isLineDebug"))
            {
                LineSdk.isLineDebug = Sdk.Tools.getBooleanProperty(info, "isLineDebug");
            }
            Debug.Log(TAG + "isLineDebug=" + LineSdk.isLineDebug);
        }
        if(CPrint.isPrint)
        {
            Debug.Log(TAG + "m_iRunType_IosSet=" + m_iRunType_IosSet);
            Debug.Log(TAG + "m_szLobbyVersion_IosSet=" + m_szLobbyVersion_IosSet);
            Debug.Log(TAG + "isUseLocalTime_IosSet=" + GameSet.isUseLocalTime);
        }
        
        // Zero means the entry was absent or zero, and the current run type is kept.
        if(m_iRunType_IosSet > 0) 
        {
            BY_CenterServerManage.m_iRunType = m_iRunType_IosSet;
        }
        if(!string.IsNullOrEmpty(m_szLobbyVersion_IosSet))
        {
            BY_CenterServerManage.m_szLobbyVersion = m_szLobbyVersion_IosSet;
        }
        // Global params are refreshed first because the dispatcher key and URLs below are copied
        // from them.
        PokerCommon.Util.GDUtil.globalParams.SetGameInfo(BY_CenterServerManage.GetWebUrl(), BY_CenterServerManage.GetWebBackUrl()); //设置api动态web
        PokerCommon.Util.GDUtil.globalParams.m_strVersionNum = BY_CenterServerManage.m_szLobbyVersion;
        // 重新设置
        BY_LoginMain.self.m_sceneMainInitInfo.dispatcherInitInfo.m_dispatcherKey = PokerCommon.Util.GDUtil.globalParams.m_strKey; //设置api动态密钥
        BY_LoginMain.self.m_sceneMainInitInfo.dispatcherInitInfo.m_strURL = PokerCommon.Util.GDUtil.globalParams.m_strUrl;
        BY_LoginMain.self.m_sceneMainInitInfo.dispatcherInitInfo.m_strBakURL = PokerCommon.Util.GDUtil.globalParams.m_strBakUrl;
        if(CPrint.isPrint)
        {
            Debug.Log(TAG + "重新设置webUrl");
        }
    }
    
    #region 执行后续操作
	private void OnIsAuthValidResultResult(bool success, string failMsg)
	{
		Debug.Log(TAG + "line认证用户是否有效结果 success=" + success + ",failMsg=" + failMsg);
		if(success)
		{
		}
		else if(string.IsNullOrEmpty(failMsg))
        {
			if(UI_LoginBase.self != null)
			{
				UI_LoginBase.self.isLoginIng = false;
				UI_LoginBase.self.isAutoLogin = false;
			}
			if(BY_GlobalData.GetGameState() == BY_GlobalData.State_Game.State_Lobby)
			{
				BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_466"), TextLib.GetText("alert_035"), UI_LoginBase.BackLogin, false,
					null, 0, UI_LoginBase.BackLogin, 0);
			}
			else if(BY_GlobalData.GetGameState() == BY_GlobalData.State_Game.State_Game)
			{
				BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_466"), TextLib.GetText("alert_035"), UI_LoginBase.ReturnLogin, false,
					null, 0, UI_LoginBase.ReturnLogin, 0);
			}
		}
	}
	#endregion
}
