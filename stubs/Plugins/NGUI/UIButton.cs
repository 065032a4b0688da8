// Stand-in for NGUI's interactive controls (UIWidgetContainer, UIButtonColor, UIButton, UIButtonScale, UIToggle, UIProgressBar, UIInput): they keep their state and answer the NGUI messages (OnClick) that UICamera.Notify delivers.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}

public class UIButtonColor : UIWidgetContainer
{
}

public class UIButton : UIButtonColor
{
	/// <summary>
	/// Run on each click while the button is enabled.
	/// </summary>
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>
	/// A disabled button ignores clicks.
	/// </summary>
	public bool isEnabled = true;

	void OnClick()
	{
		if (enabled && isEnabled)
		{
			EventDelegate.Execute(onClick);
		}
	}
}

/// <summary>
/// Scales the button while pressed: a look only.
/// </summary>
public class UIButtonScale : MonoBehaviour
{
}

public class UIToggle : UIWidgetContainer
{
	public bool value;

	/// <summary>
	/// A click flips the toggle.
	/// </summary>
	void OnClick()
	{
		if (enabled)
		{
			value = !value;
		}
	}
}

public class UIProgressBar : UIWidgetContainer
{
	private float mValue = 1f;

	/// <summary>
	/// Fill from 0 to 1.
	/// </summary>
	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UIInput : MonoBehaviour
{
	private string mValue = string.Empty;
	private UILabel mLabel;

	/// <summary>
	/// Most characters the value keeps; 0 for no limit.
	/// </summary>
	public int characterLimit;
	public bool isSelected;

	/// <summary>
	/// Run when the text is submitted.
	/// </summary>
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	/// <summary>
	/// Run each time the value changes.
	/// </summary>
	public List<EventDelegate> onChange = new List<EventDelegate>();

	/// <summary>
	/// The label that shows the text: the first UILabel under the input unless one is set.
	/// </summary>
	public UILabel label
	{
		get
		{
			if (mLabel == null)
			{
				UILabel[] labels = GetComponentsInChildren<UILabel>(true);
				if (labels != null && labels.Length > 0)
				{
					mLabel = labels[0];
				}
			}
			return mLabel;
		}
		set { mLabel = value; }
	}

	/// <summary>
	/// The typed text. Setting it cuts it to characterLimit, shows it on the label and, when it
	/// changed, runs onChange.
	/// </summary>
	public string value
	{
		get { return mValue; }
		set
		{
			string v = value ?? string.Empty;
			if (characterLimit > 0 && v.Length > characterLimit)
			{
				v = v.Substring(0, characterLimit);
			}
			bool changed = v != mValue;
			mValue = v;
			UILabel lab = label;
			if (lab != null)
			{
				lab.text = v;
			}
			if (changed)
			{
				EventDelegate.Execute(onChange);
			}
		}
	}
}
