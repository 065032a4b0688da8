// Stand-in for the Obnenix login SDK's native bridge (ObnenixAPI): login signs a stand-in user in and answers "login|0|[user json]" to the registered object and method on the next frame.
using UnityEngine;

public class ObnenixAPI
{
	private const string TAG = "ObnenixAPI ";

	/// <summary>
	/// The stand-in user, as the JSON array whose first element the login answer carries.
	/// </summary>
	private const string STAND_IN_USER = "[{\"id\":10001,\"nickname\":\"Obnenix User\",\"thumbnailImagePath\":\"\"}]";

	private static string m_callbackObject;
	private static string m_callbackMethod;

	/// <summary>
	/// The object (by name) and method that get the SDK's answers.
	/// </summary>
	public static void SetCallBack(string objName, string method)
	{
		m_callbackObject = objName;
		m_callbackMethod = method;
	}

	/// <summary>
	/// Signs the stand-in user in: answers "login|0|" + the user JSON.
	/// </summary>
	public static void ObnenixLogin()
	{
		Debug.Log(TAG + "ObnenixLogin -> " + m_callbackObject + "." + m_callbackMethod);
		NativeCallbacks.SendToObject(m_callbackObject, m_callbackMethod, "login|0|" + STAND_IN_USER);
	}
}
