// Stand-in for iTween: MoveTo/ScaleTo/ScaleAdd/PunchPosition add a tween component that runs on the engine's virtual clock and at its end calls DoTweenCallBack(Hashtable) on the "myoncomplete" object.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>
/// One running tween on its object. Arguments (keys read case-insensitively): "position" / "scale" /
/// "amount" (the target or offset), "time" (seconds) or "speed" (units a second, for moves),
/// "delay", "islocal" (move in local space), "easetype" (EaseType or its name), "myoncomplete"
/// (object whose DoTweenCallBack(Hashtable) runs at the end) and "myoncompleteparam" (its argument).
/// </summary>
public class iTween : MonoBehaviour
{
	private const string TAG = "iTween ";

	public enum EaseType
	{
		linear,
		easeInBack,
		easeInOutSine,
		easeOutCubic,
	}

	private enum Kind
	{
		Move,
		Scale,
		ScaleAdd,
		PunchPosition,
	}

	private Kind m_kind;
	private Hashtable m_args;
	private Vector3 m_value;
	private bool m_isLocal;
	private float m_time;
	private float m_speed;
	private float m_delay;
	private EaseType m_ease = EaseType.linear;

	private bool m_started;
	private float m_elapsed;
	private Vector3 m_from;
	private Vector3 m_to;

	/// <summary>
	/// A Hashtable from key, value, key, value…
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move, "position");
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale, "scale");
	}

	/// <summary>
	/// Grows the local scale by "amount".
	/// </summary>
	public static void ScaleAdd(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.ScaleAdd, "amount");
	}

	/// <summary>
	/// Shakes the position by "amount", dying away and ending where it started.
	/// </summary>
	public static void PunchPosition(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.PunchPosition, "amount");
	}

	private static void Launch(GameObject target, Hashtable args, Kind kind, string valueKey)
	{
		if (target == null || args == null)
		{
			return;
		}
		Hashtable lower = new Hashtable();
		foreach (DictionaryEntry e in args)
		{
			lower[e.Key.ToString().ToLowerInvariant()] = e.Value;
		}
		iTween tw = target.AddComponent<iTween>();
		tw.m_kind = kind;
		tw.m_args = lower;
		tw.m_value = lower[valueKey] is Vector3 ? (Vector3)lower[valueKey] : Vector3.zero;
		tw.m_isLocal = lower["islocal"] is bool && (bool)lower["islocal"];
		tw.m_time = ToFloat(lower["time"], 1f);
		tw.m_speed = ToFloat(lower["speed"], 0f);
		tw.m_delay = Mathf.Max(0f, ToFloat(lower["delay"], 0f));
		object ease = lower["easetype"];
		if (ease is EaseType)
		{
			tw.m_ease = (EaseType)ease;
		}
		else if (ease is string)
		{
			try
			{
				tw.m_ease = (EaseType)Enum.Parse(typeof(EaseType), (string)ease, true);
			}
			catch (ArgumentException)
			{
				Debug.LogWarning(TAG + "unknown easetype " + ease);
			}
		}
	}

	private static float ToFloat(object o, float dflt)
	{
		if (o == null)
		{
			return dflt;
		}
		return Convert.ToSingle(o);
	}

	void Update()
	{
		if (!m_started)
		{
			m_elapsed += Time.deltaTime;
			if (m_elapsed < m_delay)
			{
				return;
			}
			Begin();
			m_elapsed = 0f;
		}
		else
		{
			m_elapsed += Time.deltaTime;
		}
		float t = m_time > 0f ? Mathf.Clamp01(m_elapsed / m_time) : 1f;
		Apply(t);
		if (t >= 1f)
		{
			Complete();
		}
	}

	/// <summary>
	/// Starts after the delay: takes the current value as the start and stops any other running
	/// tween of the same kind on the object, so the newest one wins.
	/// </summary>
	private void Begin()
	{
		m_started = true;
		iTween[] others = GetComponents<iTween>();
		for (int i = 0; i < others.Length; i++)
		{
			iTween other = others[i];
			if (other != this && other.m_started && other.enabled && other.m_kind == m_kind)
			{
				other.enabled = false;
				Destroy(other);
			}
		}
		switch (m_kind)
		{
			case Kind.Move:
				m_from = m_isLocal ? transform.localPosition : transform.position;
				m_to = m_value;
				if (m_speed > 0f)
				{
					m_time = Vector3.Distance(m_from, m_to) / m_speed;
				}
				break;
			case Kind.Scale:
				m_from = transform.localScale;
				m_to = m_value;
				break;
			case Kind.ScaleAdd:
				m_from = transform.localScale;
				m_to = m_from + m_value;
				break;
			case Kind.PunchPosition:
				m_from = transform.localPosition;
				m_to = m_from;
				break;
		}
	}

	private void Apply(float t)
	{
		switch (m_kind)
		{
			case Kind.Move:
				Vector3 pos = m_from + (m_to - m_from) * Ease(t);
				if (m_isLocal)
				{
					transform.localPosition = pos;
				}
				else
				{
					transform.position = pos;
				}
				break;
			case Kind.Scale:
			case Kind.ScaleAdd:
				transform.localScale = m_from + (m_to - m_from) * Ease(t);
				break;
			case Kind.PunchPosition:
				// A sine shake of a few swings whose size falls to nothing at the end.
				float swing = Mathf.Sin(t * Mathf.PI * 6f) * (1f - t);
				transform.localPosition = m_from + m_value * swing;
				break;
		}
	}

	private float Ease(float t)
	{
		switch (m_ease)
		{
			case EaseType.easeInBack:
				const float s = 1.70158f;
				return t * t * ((s + 1f) * t - s);
			case EaseType.easeInOutSine:
				return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			case EaseType.easeOutCubic:
				float u = 1f - t;
				return 1f - u * u * u;
			default:
				return t;
		}
	}

	/// <summary>
	/// Removes the tween, then calls DoTweenCallBack(myoncompleteparam) on the "myoncomplete"
	/// object unless that object is gone.
	/// </summary>
	private void Complete()
	{
		enabled = false;
		Destroy(this);
		object receiver = m_args["myoncomplete"];
		if (receiver == null)
		{
			return;
		}
		UnityEngine.Object unityObj = receiver as UnityEngine.Object;
		if (unityObj != null || !(receiver is UnityEngine.Object))
		{
			MethodInfo method = receiver.GetType().GetMethod("DoTweenCallBack",
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(Hashtable) }, null);
			if (method != null)
			{
				try
				{
					method.Invoke(receiver, new object[] { m_args["myoncompleteparam"] as Hashtable });
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}
	}
}
