// Stand-in for the native platform bridge (PlatformAPI, PlatformAPI_Android): web views, browser, app links, vibration and notifications are logged (the player leaves a page after a few seconds, and the game hears it closed); device queries answer plain fixed values.
using UnityEngine;

public class PlatformAPI
{
	private const string TAG = "PlatformAPI ";

	/// <summary>
	/// The object and method that native answers go to (SdkHelper's "Go_SdkHelper"/"CallBack_Sdk").
	/// </summary>
	private static string m_callbackObject;
	private static string m_callbackMethod;

	public static void SetCallBack(string objName, string method)
	{
		m_callbackObject = objName;
		m_callbackMethod = method;
		Debug.Log(TAG + "SetCallBack " + objName + "." + method);
	}

	/// <summary> Wall-clock seconds the player stays on a page (web view, browser, app) before coming back </summary>
	private const double PAGE_SECONDS = 6;

	/// <summary>
	/// An in-app web page: there is no screen for it, so it is only logged.
	/// </summary>
	public static void OpenWebView(string url, string title, bool showClose, string extra)
	{
		Debug.Log(TAG + "OpenWebView url=" + url + ",title=" + title + ",showClose=" + showClose + ",extra=" + extra);
		ClosePageLater();
	}

	public static void OpenBrowser(string url)
	{
		Debug.Log(TAG + "OpenBrowser " + url);
		ClosePageLater();
	}

	public static void OpenApp(string url)
	{
		Debug.Log(TAG + "OpenApp " + url);
		ClosePageLater();
	}

	/// <summary> The player comes back from the page: the native side tells MyRoot (WebViewClose). </summary>
	private static void ClosePageLater()
	{
		NativeCallbacks.PostAfter(PAGE_SECONDS, delegate
		{
			Debug.Log(TAG + "page closed");
			GameObject go = GameObject.Find("MyRoot");
			if (go != null)
			{
				go.SendMessage("WebViewClose", SendMessageOptions.DontRequireReceiver);
			}
		});
	}

	public static void StartVibrator(int milliseconds)
	{
		Debug.Log(TAG + "StartVibrator " + milliseconds + "ms");
	}

	/// <summary>
	/// Free memory in MB.
	/// </summary>
	public static int GetFreeMemory()
	{
		return 1024;
	}

	/// <summary>
	/// The network kind ("WIFI", "GPRS"…).
	/// </summary>
	public static string GetNetMode()
	{
		return "WIFI";
	}

	public static string GetPhoneInfo()
	{
		return "StandIn Device";
	}

	public static string GetVer_Name()
	{
		return "1.0.0";
	}

	public static int GetVer_Code()
	{
		return 1;
	}
}

public class PlatformAPI_Android
{
	/// <summary>
	/// Local notifications: logged only.
	/// </summary>
	public static void startNotifyService(string config)
	{
		Debug.Log("PlatformAPI_Android startNotifyService " + config);
	}
}
