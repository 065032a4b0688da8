// Stand-in for NGUI's widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel, UIAtlas, UIDrawCall): they keep the state the scripts set; nothing is drawn.
using System.Text;
using UnityEngine;

/// <summary>
/// Base of everything with an alpha on screen (widgets and panels).
/// </summary>
public class UIRect : MonoBehaviour
{
	/// <summary>
	/// Nearest UIRect on a parent object, or null.
	/// </summary>
	public UIRect parent
	{
		get
		{
			Transform t = transform.parent;
			while (t != null)
			{
				UIRect rect = t.GetComponent<UIRect>();
				if (rect != null)
				{
					return rect;
				}
				t = t.parent;
			}
			return null;
		}
	}

	public virtual float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
	public Pivot pivot = Pivot.Center;

	/// <summary>
	/// Alpha is the colour's alpha.
	/// </summary>
	public override float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	/// <summary>
	/// The stand-in has no art to measure, so the size stays as it is.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
	}
}

public class UIBasicSprite : UIWidget
{
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UITexture : UIBasicSprite
{
	/// <summary>
	/// The texture a prefab gives the widget is art, which is never shipped: it starts as a blank
	/// placeholder (scripts read it, e.g. as the default head); scripts may replace it.
	/// </summary>
	public Texture mainTexture = new Texture2D();

	/// <summary>
	/// Made by NGUI only when the texture is rendered; nothing is rendered here, so it stays null.
	/// </summary>
	public UIDrawCall drawCall;
}

public class UILabel : UIWidget
{
	// Size of one full-width character in the printedSize estimate.
	private const int FONT_SIZE = 20;

	public string text = string.Empty;

	/// <summary>
	/// Estimated size of the printed text: full-width (CJK) characters count one font size, others
	/// half; one line per '\n'. NGUI colour and style codes such as [ff0000], [-] and [b] print nothing.
	/// </summary>
	public Vector2 printedSize
	{
		get
		{
			if (string.IsNullOrEmpty(text))
			{
				return new Vector2(0f, 0f);
			}
			string[] lines = StripCodes(text).Split('\n');
			float maxWidth = 0f;
			for (int i = 0; i < lines.Length; i++)
			{
				float w = 0f;
				foreach (char c in lines[i])
				{
					w += c >= 0x2E80 ? FONT_SIZE : FONT_SIZE / 2f;
				}
				if (w > maxWidth)
				{
					maxWidth = w;
				}
			}
			return new Vector2(maxWidth, lines.Length * FONT_SIZE);
		}
	}

	private static string StripCodes(string s)
	{
		StringBuilder sb = new StringBuilder(s.Length);
		int i = 0;
		while (i < s.Length)
		{
			if (s[i] == '[')
			{
				int end = s.IndexOf(']', i + 1);
				if (end > i && IsCode(s.Substring(i + 1, end - i - 1)))
				{
					i = end + 1;
					continue;
				}
			}
			sb.Append(s[i]);
			i++;
		}
		return sb.ToString();
	}

	private static bool IsCode(string code)
	{
		if (code == "-" || code == "b" || code == "/b" || code == "i" || code == "/i" || code == "u" || code == "/u"
			|| code == "s" || code == "/s" || code == "sub" || code == "/sub" || code == "sup" || code == "/sup" || code == "c" || code == "/c")
		{
			return true;
		}
		if (code.Length != 6 && code.Length != 8)
		{
			return false;
		}
		foreach (char c in code)
		{
			if (!System.Uri.IsHexDigit(c))
			{
				return false;
			}
		}
		return true;
	}
}

/// <summary>
/// A sprite atlas: art only, no members are read.
/// </summary>
public class UIAtlas : MonoBehaviour
{
}

/// <summary>
/// A batch of rendered widgets.
/// </summary>
public class UIDrawCall : MonoBehaviour
{
	public int renderQueue;
}
