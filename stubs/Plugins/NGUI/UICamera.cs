// Stand-in for NGUI's event side (UICamera, UIEventListener, NGUITools): UICamera.Notify delivers an NGUI event (OnClick, OnPress(bool), OnDrag(Vector2)…) to an object as a message; UIEventListener turns those messages into delegate calls.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	private static List<UICamera> list = new List<UICamera>();

	/// <summary>
	/// The camera that draws the UI: the first enabled UICamera's, else the main camera.
	/// </summary>
	public static Camera mainCamera
	{
		get
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i] != null)
				{
					Camera cam = list[i].GetComponent<Camera>();
					if (cam != null)
					{
						return cam;
					}
				}
			}
			return Camera.main;
		}
	}

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	/// <summary>
	/// Delivers the NGUI event funcName (e.g. "OnClick" with null, "OnPress" with true/false) to
	/// every script on go. An object that is missing or not active in the hierarchy gets nothing.
	/// </summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy)
		{
			return;
		}
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>
/// Calls its delegates when its object gets the NGUI events.
/// </summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public BoolDelegate onSelect;
	public VectorDelegate onDrag;

	void OnClick()
	{
		if (onClick != null)
		{
			onClick(gameObject);
		}
	}

	void OnPress(bool isPressed)
	{
		if (onPress != null)
		{
			onPress(gameObject, isPressed);
		}
	}

	void OnSelect(bool selected)
	{
		if (onSelect != null)
		{
			onSelect(gameObject, selected);
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (onDrag != null)
		{
			onDrag(gameObject, delta);
		}
	}

	/// <summary>
	/// The listener of go, added if it has none.
	/// </summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
		{
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}
}

public static class NGUITools
{
	/// <summary>
	/// The T on go, added if go has none.
	/// </summary>
	public static T AddMissingComponent<T>(GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
		{
			comp = go.AddComponent<T>();
		}
		return comp;
	}
}
