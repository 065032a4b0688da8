/*
 * A Unity MonoBehaviour that draws an immediate-mode test panel: a scrolling text log on top and a
 * column of buttons, each of which triggers one LGCoreLite API call. Pressing Init creates the API
 * instance through LGCoreLiteAPIFactory.createInstance, registers the static login handlers and
 * initializes it. The other buttons fetch that instance with getInstance and skip the call when it
 * is null. Every result, including asynchronous callbacks, goes through LogDebug into traceLog,
 * which OnGUI redraws on each GUI pass. Application pause and resume events are forwarded to the
 * same instance.
 */
using System;
using UnityEngine;
using LGCoreLite;

public class Demo : MonoBehaviour
{
	/// <summary>
	/// phase is never assigned here, so both init calls receive the enum's default value.
	/// </summary>
	LGCPhase phase;
	LGCoreLiteAPI lgCoreLiteAPI;
	/// <summary>
	/// Shared by LogDebug, ClearLog and OnGUI; LogDebug and ClearLog only move the vertical offset
	/// and keep x unchanged.
	/// </summary>
	Vector2 scrollPosition = new Vector2();
	string appId = "YOUR_APP_ID";
	/// <summary>
	/// Public, so it can be set in the Inspector; it is the timeout used by the second init call in
	/// the Init handler.
	/// </summary>
	public int timeoutInterval = 15;
	public LGCLogLevel logLevel = LGCLogLevel.LGCLogLevelDebug;
	/// <summary>
	/// Grows with every LogDebug call until ClearLog resets it; OnGUI shows it as a single label.
	/// </summary>
	string traceLog = string.Empty;

	void Start()
	{
	}

	void Update()
	{
	}

	/// <summary>
	/// Writes to the Unity console and appends the message plus a blank line to the on-screen log.
	/// Setting y to PositiveInfinity lets the scroll view clamp to its maximum on the next draw, so
	/// the newest entry stays in view.
	/// </summary>
	void LogDebug(string msg)
	{
		Debug.Log (msg);
		traceLog += msg + "\n\n";
		scrollPosition = new Vector2 (scrollPosition.x, float.PositiveInfinity);
	}

	/// <summary>
	/// Empties the log and scrolls back to the top.
	/// </summary>
	void ClearLog()
	{
		traceLog = string.Empty;
		scrollPosition = new Vector2 (scrollPosition.x, 0);
	}

	/// <summary>
	/// Runs for every GUI event; GUI.Button returns true only on the event in which it is clicked.
	/// Buttons use fixed pixel rectangles 70 px apart, for example Login at y=460 and Delete Auth
	/// Info at y=530.
	/// </summary>
	void OnGUI()
	{
		GUILayout.BeginArea (new Rect (15, 10, 450, 300));
		// The returned position is stored so that user scrolling persists between frames and
		// LogDebug's infinite offset is applied here.
		scrollPosition =GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(450), GUILayout.Height(300));
		GUILayout.Label (traceLog);
		GUILayout.EndScrollView();

		GUILayout.EndArea ();

		if (GUI.Button (new Rect (15, 320, 100, 60), "Clear")) {
			ClearLog();
		}

		if (GUI.Button (new Rect (15, 390, 450, 60), "Init")) {
		
			// Only this button uses createInstance; every other handler calls getInstance and
			// relies on an instance that already exists.
			using(LGCoreLiteAPI api = LGCoreLiteAPIFactory.createInstance()){
				if(api != null)
					api.init(appId, logLevel, phase, 10);
				if(api != null)
				{
					// These handlers are static fields, so they remain set after the using block
					// ends, and pressing Init again replaces them through plain assignment.
					LGCoreLiteAPI.OnRetryLogin = delegate() {
						LogDebug("OnRetryLogin");
						GC.Collect();
					};

					// Three outcomes: logged in with auth info prints the profile, logged in with
					// null auth info is reported as a guest, and any other state takes the error
					// branch.
					LGCoreLiteAPI.OnLoginResult = delegate(LGCLoginState loginState, UserAuth authInfo, Error error) {
						LogDebug("OnLoginResult: [" + loginState + "]");
						if (LGCLoginState.LGCLoginStateLoggedIn == loginState) {

							if(null != authInfo)
							{
								// Only reports whether a token is present, never its value.
								LogDebug("access token: " + (string.IsNullOrEmpty(authInfo.getAccessToken()) ? "(none)" : "(received)"));
								
								LogDebug("profile: {\n\t" + 
									authInfo.getUserProfile().getUserId() + ",\n\t" + 
									authInfo.getUserProfile().getDisplayName() + ",\n\t" +
									authInfo.getUserProfile().getPictureUrl() + ",\n\t" +
									authInfo.getUserProfile().getStatusMessage()
									+ "\n}");
								
								Debug.LogWarning("userId=" + authInfo.getUserProfile().getUserId());
								Debug.LogWarning("DisplayName=" + authInfo.getUserProfile().getDisplayName());
								Debug.LogWarning("PictureUrl=" + authInfo.getUserProfile().getPictureUrl());
								Debug.LogWarning("StatusMessage=" + authInfo.getUserProfile().getStatusMessage());
							}
							else
							{
								LogDebug("Guest logged in");
							}
						}
						else
						{
							// A web authentication failure adds a hint first; every failure then
							// logs its code and message.
							if (Error.ErrorCode.EC_LOGIN_WEB_AUTH_FAIL == error.getCode()) {
								LogDebug("web login error, you can display dialog to remind user about wrong account or password");
							}
							
							LogDebug("Error["+error.getCode()+"]: "+error.getMessage());
						}
						
						GC.Collect();
					};

					LogDebug("Initializing: " + appId + ", " + logLevel + ", " + timeoutInterval);
					LGCInitState state = api.init(appId, logLevel, phase, timeoutInterval);

					// Crash reporting is enabled only when init reports the Initialized state.
					if (LGCInitState.LGCInitStateInitialized == state) {
						api.enableCrashReport();
						LogDebug("LGCoreLiteAPI Initialization Success");
					} else {
						LogDebug ("LGCoreLiteAPI Initialization Failed: " + state);
					}
				}
				else
				{
					LogDebug("Initialization Failed: Cannot create LGCoreLiteAPI instance");
				}
				
			}

			GC.Collect();
		}

		// Login reports no result itself; the outcome arrives later through the OnLoginResult
		// handler set by Init.
		if (GUI.Button (new Rect (15, 460, 450, 60), "Login")) {
			using(LGCoreLiteAPI api = LGCoreLiteAPIFactory.getInstance()){
				if(api != null)
				{
					LogDebug("LGCoreLiteAPI starting login...");
					LoginInfo loginInfo = LoginInfo.buildLineLoginInfo();
					api.login(loginInfo);
				}
				else
				{
					LogDebug("Failed to login: LGCoreLiteAPI instance is null");
				}
			}	
			
			GC.Collect();
		}

		if (GUI.Button (new Rect (15, 530, 450, 60), "Delete Auth Info")) {
			// Unlike the other handlers, this one has no using block; a null instance is skipped
			// without any log entry.
			LGCoreLiteAPI api = LGCoreLiteAPIFactory.getInstance();
			
			if(api != null)
			{
				LogDebug("Delete Auth Info");
				api.deleteAuthInfo();
			}
			
			GC.Collect();
		}
		
		if (GUI.Button (new Rect (15, 600, 450, 60), "Get User Profile")) {
			using(LGCoreLiteAPI api = LGCoreLiteAPIFactory.getInstance()){
				
				if(api != null)
				{
					LogDebug("Get User Profile");
					
					// The error argument is read only on the failure branch, and the profile only
					// on success.
					api.getUserProfile(delegate (bool isSuccess, UserProfile myProfile, Error error) {
						LogDebug("getUserProfile callback: " + isSuccess);
						
						if(isSuccess)
						{
							LogDebug("profile: {\n\t" + 
								myProfile.getUserId() + ",\n\t" + 
								myProfile.getDisplayName() + ",\n\t" +
								myProfile.getPictureUrl() + ",\n\t" +
								myProfile.getStatusMessage()
								+ "\n}");
						}
						else
						{
							LogDebug("Error["+error.getCode()+"]: "+error.getMessage());
						}
					});
				}
			}	
			
			GC.Collect();	
		}

		if(GUI.Button(new Rect(15, 670, 450, 60), "Get User Friends"))
		{
			using(LGCoreLiteAPI api = LGCoreLiteAPIFactory.getInstance()){
				
				if(api != null)
				{
					LogDebug("Get User Friends [1, 20]");
					// Requests offset 1 and limit 20; on success the callback echoes the offset,
					// limit and total it receives.
					api.getUserFriends(1, 20, delegate(bool isSuccess, int offset, int limit, int total, UserProfileList userProfileList, Error error) {
						LogDebug("getUserFriends callback: " + isSuccess);
						
						if(isSuccess)
						{
							LogDebug("["+offset+", "+limit+", "+total+"]");
							LogDebug("user profile list: [\n");
							
							foreach(UserProfile myProfile in userProfileList)
							{
								LogDebug("\t{\n\t\t" + 
									myProfile.getUserId() + ",\n\t\t" + 
									myProfile.getDisplayName() + ",\n\t\t" +
									myProfile.getPictureUrl() + ",\n\t\t" +
									myProfile.getStatusMessage()
									+ "\n\t},\n");
							}
							
							LogDebug("]");
						}
						else
						{
							LogDebug("Error["+error.getCode()+"]: "+error.getMessage());
						}
					});
				}
			}
			
			GC.Collect();
		}
		
		
		if(GUI.Button(new Rect(15, 740, 450, 60), "Get Game Friends"))
		{
			using(LGCoreLiteAPI api = LGCoreLiteAPIFactory.getInstance())
			{
				if(api != null)
				{
					LogDebug("Get Game Friends [1, 20]");
					// Same paging arguments and output format as the user-friends request.
					api.getGameFriends(1, 20, delegate(bool isSuccess, int offset, int limit, int total, UserProfileList userProfileList, Error error) {
						LogDebug("getGameFriends callback: " + isSuccess);
						
						if(isSuccess)
						{
							LogDebug("["+offset+", "+limit+", "+total+"]");
							LogDebug("user profile list: [\n");
							
							foreach(UserProfile myProfile in userProfileList)
							{
								LogDebug("\t{\n\t\t" + 
									myProfile.getUserId() + ",\n\t\t" + 
									myProfile.getDisplayName() + ",\n\t\t" +
									myProfile.getPictureUrl() + ",\n\t\t" +
									myProfile.getStatusMessage()
									+ "\n\t},\n");
							}
							
							LogDebug("]");
						}
						else
						{
							LogDebug("Error["+error.getCode()+"]: "+error.getMessage());
						}
					});
				}
			}
			
			GC.Collect();
		}
		
		if(GUI.Button(new Rect(550, 740, 450, 60), "Get NonGame Friends"))
		{

			using(LGCoreLiteAPI api = LGCoreLiteAPIFactory.getInstance())
			{
				if(api != null)
				{
					LogDebug("Get NonGame Friends");
					// Takes no paging arguments, so the success branch logs the list's own Count
					// rather than offset, limit and total.
					api.getNonGameFriends(delegate(bool isSuccess, int offset, int limit, int total, UserProfileList userProfileList, Error error) {
						LogDebug("getNonGameFriends callback: " + isSuccess);
						
						if(isSuccess)
						{
							LogDebug("Total: " + userProfileList.Count + "\n");
							
							foreach(UserProfile myProfile in userProfileList)
							{
								LogDebug("\t{\n\t\t" + 
									myProfile.getUserId() + ",\n\t\t" + 
									myProfile.getDisplayName() + ",\n\t\t" +
									myProfile.getPictureUrl() + ",\n\t\t" +
									myProfile.getStatusMessage()
									+ "\n\t},\n");
							}
						}
						else
						{
							// Missing or expired access tokens are reported as auth errors that
							// need a new login; every other code is reported as a retryable
							// internal error.
							if(error.getCode() == Error.ErrorCode.EC_NOT_EXIST_ACCESS_TOKEN
								|| error.getCode() == Error.ErrorCode.EC_EXPIRED_ACCESS_TOKEN)
							{
								LogDebug("Error["+error.getCode()+"]: "+error.getMessage() + " -- " + "Auth Error, relogin please");
							}
							else
							{
								LogDebug("Error["+error.getCode()+"]: "+error.getMessage() + " -- " + "Internal Error, wait then retry please");
							}
						}
					});
				}
			}
			
			GC.Collect();
		}	
		
		if(GUI.Button(new Rect(15, 810, 450, 60), "Get Profiles"))
		{
			using(LGCoreLiteAPI api = LGCoreLiteAPIFactory.getInstance())
			{
				if(api != null)
				{
					LogDebug("Get Game Friends [1, 20]");
					// Builds a fixed list of two user IDs to look up.
					LGCoreLite.StringList userIdList = new LGCoreLite.StringList();
					userIdList.Add("u00000000000000000000000000000001");
					userIdList.Add("u00000000000000000000000000000002");
					api.getProfiles(userIdList, delegate(bool isSuccess, int offset, int limit, int total, UserProfileList userProfileList, Error error) {
						LogDebug("getProfiles callback: " + isSuccess);
						
						if(isSuccess)
						{
							LogDebug("["+offset+", "+limit+", "+total+"]");
							LogDebug("user profile list: [\n");
							
							foreach(UserProfile myProfile in userProfileList)
							{
								LogDebug("\t{\n\t\t" + 
									myProfile.getUserId() + ",\n\t\t" + 
									myProfile.getDisplayName() + ",\n\t\t" +
									myProfile.getPictureUrl() + ",\n\t\t" +
									myProfile.getStatusMessage()
									+ "\n\t},\n");
							}
							
							LogDebug("]");
						}
						else
						{
							LogDebug("Error["+error.getCode()+"]: "+error.getMessage());
						}
					});
				}
			}
			
			GC.Collect();
		}

		if(GUI.Button(new Rect(15, 880, 450, 60), "Send Message"))
		{
			using(LGCoreLiteAPI api = LGCoreLiteAPIFactory.getInstance())
			{
				if(api != null)
				{
					LogDebug("Send Message");
					LGCoreLite.StringList userIdList = new LGCoreLite.StringList();
					userIdList.Add("u00000000000000000000000000000001");

					// The message combines a template id with a key/value map for the template's
					// main text, here the keys title and owner.
					Message msg = new Message();
					msg.setTemplateId("tp_lgsample_ivt_en");
					StringStringMap mainText = new StringStringMap();
					mainText["title"] = "LGCoreLite Qt TestApp";
					mainText["owner"] = "LINE";
					msg.setMainText(mainText);
					
					// Success logs only the flag; failure also logs the code and message.
					api.sendMessage(userIdList, msg, delegate(bool isSuccess, Error error){
						LogDebug("sendMessage callback: " + isSuccess);
						
						if(!isSuccess)
						{
							LogDebug("Error["+error.getCode()+"]: "+error.getMessage());
						}
					});
				}
			}
			
			GC.Collect();
		}
	}

	/// <summary>
	/// A true pauseStatus pauses the instance and false resumes it; without an instance, nothing is
	/// logged or called.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		LGCoreLiteAPI instance = LGCoreLiteAPIFactory.getInstance ();
		if(instance != null)
		{
			if(pauseStatus)
			{
				LogDebug("applicationWillResignActive or onPause");
				instance.pause();
			}
			else
			{
				LogDebug ("applicationDidBecomeActive or onResume");
				instance.resume();
			}
		}
	}
}
