// Stand-in for NGUI's panels and scrolling (UIPanel, UIScrollView, UIDragScrollView, SpringPanel) and the placement helpers (UIAnchor, UIFollowTarget): plain state, SpringPanel moves on the virtual clock.
using UnityEngine;

public class UIPanel : UIRect
{
	public int depth;
}

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragFinished();

	/// <summary>
	/// Called when a drag of the view ends.
	/// </summary>
	public OnDragFinished onDragFinished;

	/// <summary>
	/// Direction of the last drag (positive: pulled up).
	/// </summary>
	public float dir;
	public bool isDragFinished;
	public bool isToTopOrBottom;

	/// <summary>
	/// Puts the content back at its start: nothing is dragged in the stand-in, so the drag state is
	/// cleared.
	/// </summary>
	public void ResetPosition()
	{
		dir = 0f;
		isDragFinished = false;
		isToTopOrBottom = false;
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

/// <summary>
/// Moves a panel's object to a target local position, easing in like a spring.
/// </summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null)
		{
			sp = go.AddComponent<SpringPanel>();
		}
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
		}
		transform.localPosition = after;
	}
}

/// <summary>
/// Keeps a widget tree at a screen side; the stand-in has no screen, it only marks the node.
/// </summary>
public class UIAnchor : MonoBehaviour
{
}

/// <summary>
/// Keeps a UI object over a 3D target.
/// </summary>
public class UIFollowTarget : MonoBehaviour
{
	public Transform target;

	/// <summary>
	/// The UI node that is turned to face the target's way.
	/// </summary>
	public Transform forwardTrans;
}
