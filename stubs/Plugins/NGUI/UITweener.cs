// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenPosition, TweenColor, TweenScale, TweenRotation): they run on the engine's virtual clock while enabled and, at the end, apply the end value and call onFinished and eventReceiver.callWhenFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	public Method method = Method.Linear;
	public float delay;
	public float duration = 1f;

	/// <summary>
	/// Run when the tween reaches its end (either way).
	/// </summary>
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	/// <summary>
	/// Object that gets the message named callWhenFinished at the end.
	/// </summary>
	public GameObject eventReceiver;
	public string callWhenFinished;

	// 0 at from, 1 at to.
	private float mFactor;
	// +1 playing forward, -1 in reverse.
	private float mDirection = 1f;
	private bool mStarted;
	private float mStartTime;

	/// <summary>
	/// The values the tween was given in the editor are not known here, so until a script sets
	/// them from and to hold the object's current state and a tween that plays on its own changes
	/// nothing.
	/// </summary>
	protected virtual void Awake()
	{
		TakeCurrentIfUnset();
	}

	protected abstract void TakeCurrentIfUnset();

	/// <summary>
	/// Applies the value at factor f (0 = from, 1 = to).
	/// </summary>
	protected abstract void OnUpdate(float f);

	void Update()
	{
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = Time.time + delay;
		}
		if (Time.time < mStartTime)
		{
			return;
		}
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor += mDirection * step;
		bool finished = (mDirection > 0f && mFactor >= 1f) || (mDirection < 0f && mFactor <= 0f);
		mFactor = Mathf.Clamp01(mFactor);
		OnUpdate(Ease(mFactor));
		if (finished)
		{
			enabled = false;
			mStarted = false;
			EventDelegate.Execute(onFinished);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private float Ease(float f)
	{
		switch (method)
		{
			case Method.EaseIn:
				return f * f;
			case Method.EaseOut:
				return 1f - (1f - f) * (1f - f);
			case Method.EaseInOut:
				return f * f * (3f - 2f * f);
			default:
				return f;
		}
	}

	public void PlayForward()
	{
		mDirection = 1f;
		enabled = true;
	}

	public void PlayReverse()
	{
		mDirection = -1f;
		enabled = true;
	}

	/// <summary>
	/// Goes back to the start of the current direction (from when forward, to when reversed) and
	/// waits the delay again.
	/// </summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection > 0f ? 0f : 1f;
		OnUpdate(Ease(mFactor));
	}
}

/// <summary>
/// Fades the UIRect (widget or panel) on its object, or the first one under it.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	private UIRect Target
	{
		get
		{
			UIRect rect = GetComponent<UIRect>();
			if (rect == null)
			{
				UIRect[] rects = GetComponentsInChildren<UIRect>(true);
				if (rects != null && rects.Length > 0)
				{
					rect = rects[0];
				}
			}
			return rect;
		}
	}

	protected override void TakeCurrentIfUnset()
	{
		UIRect rect = Target;
		if (from == 1f && to == 1f && rect != null)
		{
			from = to = rect.alpha;
		}
	}

	protected override void OnUpdate(float f)
	{
		UIRect rect = Target;
		if (rect != null)
		{
			rect.alpha = Mathf.Lerp(from, to, f);
		}
	}
}

/// <summary>
/// Moves the object's local position.
/// </summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void TakeCurrentIfUnset()
	{
		if (from == Vector3.zero && to == Vector3.zero)
		{
			from = to = transform.localPosition;
		}
	}

	protected override void OnUpdate(float f)
	{
		transform.localPosition = Vector3.Lerp(from, to, f);
	}
}

/// <summary>
/// Colours the widget on its object.
/// </summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void TakeCurrentIfUnset()
	{
		UIWidget w = GetComponent<UIWidget>();
		if (from == Color.white && to == Color.white && w != null)
		{
			from = to = w.color;
		}
	}

	protected override void OnUpdate(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null)
		{
			w.color = Color.Lerp(from, to, f);
		}
	}
}

/// <summary>
/// Scales the object (local scale).
/// </summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void TakeCurrentIfUnset()
	{
		if (from == Vector3.one && to == Vector3.one)
		{
			from = to = transform.localScale;
		}
	}

	protected override void OnUpdate(float f)
	{
		transform.localScale = Vector3.Lerp(from, to, f);
	}
}

/// <summary>
/// Turns the object: from and to are local Euler angles.
/// </summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void TakeCurrentIfUnset()
	{
		if (from == Vector3.zero && to == Vector3.zero)
		{
			from = to = transform.localEulerAngles;
		}
	}

	protected override void OnUpdate(float f)
	{
		transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f));
	}
}
