// Stand-in for the LINE SDK's Unity bridge (LineSdk): init succeeds, login and guest login sign a stand-in user in, the session stays valid until deleteAuthInfo, the user has two LINE friends and none of them plays the game, messages are logged, and a payment is cancelled unless a test has called SetTestPaid(true). Answers reach the callbacks the game passed, on the next frame.
using System.Collections.Generic;
using UnityEngine;

public class LineSdk
{
	private const string TAG = "LineSdk ";

	/// <summary>
	/// The stand-in LINE user.
	/// </summary>
	private const string STAND_IN_MID = "U00000000000000000000000000000001";
	private const string STAND_IN_TOKEN = "stand-in-line-token";

	/// <summary>
	/// The stand-in user's LINE friends; none of them plays the game.
	/// </summary>
	public static readonly List<LGCoreLite.UserProfile> Friends = new List<LGCoreLite.UserProfile>
	{
		new LGCoreLite.UserProfile("U00000000000000000000000000000002", "LINE Friend 1", string.Empty, string.Empty),
		new LGCoreLite.UserProfile("U00000000000000000000000000000003", "LINE Friend 2", string.Empty, string.Empty),
	};

	public delegate void ResultCallback(bool success, string failMsg);
	public delegate void LoginCallback(bool success, string failMsg, LineUser user);
	public delegate void FriendsCallback(bool success, string failMsg, List<LGCoreLite.UserProfile> friends);

	/// <summary>
	/// result: 0 paid, 1 failed, 2 cancelled; a paid answer carries { LINE order number, receipt,
	/// the game's order number }.
	/// </summary>
	public delegate void PayCallback(int result, string[] infoArr);

	private const int PAY_SUCCESS = 0;
	private const int PAY_CANCEL = 2;

	/// <summary>
	/// A signed-in LINE user: mid is the user id, token the access token.
	/// </summary>
	public class LineUser
	{
		public string mid;
		public string token;
	}

	/// <summary>
	/// Set by the native settings (SdkHelper.DoIosSet).
	/// </summary>
	public static bool isLineDebug;

	// The login callback of the last Init; Login and GuestLogin answer through it.
	private static LoginCallback m_loginCallback;

	// The stand-in user is signed in on this device until deleteAuthInfo.
	private static bool m_authValid = true;

	// Whether payments go through; only a test sets it.
	private static bool m_testPaid;
	private static int m_payCount;

	/// <summary>
	/// Sets the SDK up and keeps onLogin for the later logins; onInit is told it succeeded.
	/// </summary>
	public static void Init(ResultCallback onInit, LoginCallback onLogin)
	{
		Debug.Log(TAG + "Init");
		m_loginCallback = onLogin;
		if (onInit != null)
		{
			NativeCallbacks.Post(delegate { onInit(true, string.Empty); });
		}
	}

	/// <summary>
	/// Tells whether the stored sign-in is still valid (an empty failMsg when it is not).
	/// </summary>
	public static void IsAuthValid(ResultCallback onResult)
	{
		bool valid = m_authValid;
		Debug.Log(TAG + "IsAuthValid " + valid);
		if (onResult != null)
		{
			NativeCallbacks.Post(delegate { onResult(valid, string.Empty); });
		}
	}

	/// <summary>
	/// Signs the stand-in user in.
	/// </summary>
	public static void Login()
	{
		m_authValid = true;
		LineUser user = new LineUser();
		user.mid = STAND_IN_MID;
		user.token = STAND_IN_TOKEN;
		Answer(user);
	}

	/// <summary>
	/// Signs the game's guest account userId in.
	/// </summary>
	public static void GuestLogin(int userId)
	{
		LineUser user = new LineUser();
		user.mid = "guest" + userId;
		user.token = STAND_IN_TOKEN;
		Answer(user);
	}

	private static void Answer(LineUser user)
	{
		Debug.Log(TAG + "login mid=" + user.mid);
		LoginCallback callback = m_loginCallback;
		if (callback == null)
		{
			Debug.LogWarning(TAG + "login before Init: no callback");
			return;
		}
		NativeCallbacks.Post(delegate { callback(true, string.Empty, user); });
	}

	/// <summary>
	/// Forgets the stored sign-in.
	/// </summary>
	public static void deleteAuthInfo()
	{
		Debug.Log(TAG + "deleteAuthInfo");
		m_authValid = false;
	}

	/// <summary>
	/// The user's LINE friends who play the game: none.
	/// </summary>
	public static void GetGameFriends(FriendsCallback onResult)
	{
		if (onResult != null)
		{
			NativeCallbacks.Post(delegate { onResult(true, string.Empty, new List<LGCoreLite.UserProfile>()); });
		}
	}

	/// <summary>
	/// A LINE message to the friend mid: logged only.
	/// </summary>
	public static void SendMessage(string mid, string text)
	{
		Debug.Log(TAG + "SendMessage to=" + mid + ",text=" + text);
	}

	/// <summary>
	/// Makes the payments that follow go through (true) or be cancelled (false, the default). For
	/// tests only.
	/// </summary>
	public static void SetTestPaid(bool paid)
	{
		m_testPaid = paid;
	}

	/// <summary>
	/// Pays for productId under the game's order number orderNo: cancelled, unless a test has
	/// called SetTestPaid(true).
	/// </summary>
	public static void Pay(string productId, string orderNo, PayCallback onResult)
	{
		Debug.Log(TAG + "Pay productId=" + productId + ",orderNo=" + orderNo + ",paid=" + m_testPaid);
		if (onResult == null)
		{
			return;
		}
		if (!m_testPaid)
		{
			NativeCallbacks.Post(delegate { onResult(PAY_CANCEL, null); });
			return;
		}
		m_payCount++;
		string lineOrderNo = "LINEPAY" + m_payCount.ToString("D8");
		string[] infoArr = new string[] { lineOrderNo, "stand-in-receipt:" + productId + ":" + orderNo, orderNo };
		NativeCallbacks.Post(delegate { onResult(PAY_SUCCESS, infoArr); });
	}

	/// <summary>
	/// Calls onResult once per finished purchase that was not handed over yet: every stand-in
	/// payment is handed over when it is made, so there are none.
	/// </summary>
	public static void QueryInventory(PayCallback onResult)
	{
		Debug.Log(TAG + "QueryInventory: none");
	}
}
