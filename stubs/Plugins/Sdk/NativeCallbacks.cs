// Stand-in for the native plug-ins' way back into the game: answers are queued and delivered on the next frame by a kept object, as a native plug-in's answers arrive on Unity's main thread.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class NativeCallbacks : MonoBehaviour
{
	private static NativeCallbacks s_runner;
	private static readonly Queue<Action> s_queue = new Queue<Action>();

	/// <summary>
	/// Runs the action on the next frame.
	/// </summary>
	public static void Post(Action action)
	{
		if (s_runner == null)
		{
			GameObject go = new GameObject("NativeCallbacks");
			UnityEngine.Object.DontDestroyOnLoad(go);
			s_runner = go.AddComponent<NativeCallbacks>();
		}
		s_queue.Enqueue(action);
	}

	/// <summary>
	/// Runs the action on the first frame after that many seconds of wall-clock time.
	/// </summary>
	public static void PostAfter(double seconds, Action action)
	{
		DateTime due = DateTime.UtcNow.AddSeconds(seconds);
		Post(delegate { s_later.Add(new KeyValuePair<DateTime, Action>(due, action)); });
	}

	private static readonly List<KeyValuePair<DateTime, Action>> s_later = new List<KeyValuePair<DateTime, Action>>();

	/// <summary>
	/// Sends "method" with the text to the object named objName, the way a native plug-in answers
	/// (UnitySendMessage); nothing happens if that object is gone by then.
	/// </summary>
	public static void SendToObject(string objName, string method, string text)
	{
		Post(delegate
		{
			GameObject go = string.IsNullOrEmpty(objName) ? null : GameObject.Find(objName);
			if (go == null)
			{
				Debug.LogWarning("NativeCallbacks no object " + objName + " for " + method + "(" + text + ")");
				return;
			}
			go.SendMessage(method, text, SendMessageOptions.DontRequireReceiver);
		});
	}

	void Update()
	{
		int n = s_queue.Count;
		for (int i = 0; i < n && s_queue.Count > 0; i++)
		{
			s_queue.Dequeue()();
		}
		for (int i = 0; i < s_later.Count; i++)
		{
			if (s_later[i].Key <= DateTime.UtcNow)
			{
				Action action = s_later[i].Value;
				s_later.RemoveAt(i--);
				action();
			}
		}
	}

	void OnDestroy()
	{
		if (s_runner == this)
		{
			s_runner = null;
			s_queue.Clear();
			s_later.Clear();
		}
	}
}
