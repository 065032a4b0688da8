// Stand-in for NGUI's layout containers (UIGrid, UITable): Reposition lays the active children out, top-left first, in local positions.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	/// <summary>
	/// Cells in a line before the next line starts; 0 for one endless line.
	/// </summary>
	public int maxPerLine;

	/// <summary>
	/// Order the children by name before laying them out.
	/// </summary>
	public bool sorted;

	/// <summary>
	/// Set to lay the children out on the next Update.
	/// </summary>
	public bool repositionNow;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>
	/// Puts the active children in cells: along x for Horizontal (lines going down), along -y for
	/// Vertical (lines going right). z is kept.
	/// </summary>
	public void Reposition()
	{
		List<Transform> children = UITable.ActiveChildren(transform, sorted);
		for (int i = 0; i < children.Count; i++)
		{
			int along = maxPerLine > 0 ? i % maxPerLine : i;
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			Transform t = children[i];
			float z = t.localPosition.z;
			if (arrangement == Arrangement.Horizontal)
			{
				t.localPosition = new Vector3(along * cellWidth, -line * cellHeight, z);
			}
			else
			{
				t.localPosition = new Vector3(line * cellWidth, -along * cellHeight, z);
			}
		}
	}
}

public class UITable : UIWidgetContainer
{
	/// <summary>
	/// Items in a row; 0 for a single column.
	/// </summary>
	public int columns;
	public Vector2 padding = Vector2.zero;

	/// <summary>
	/// Set to lay the children out on the next Update.
	/// </summary>
	public bool repositionNow;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>
	/// Stacks the active children (ordered by name) in rows: each item takes the size of the
	/// largest widget under it, each row the height of its tallest item.
	/// </summary>
	public void Reposition()
	{
		List<Transform> children = ActiveChildren(transform, true);
		float x = 0f;
		float y = 0f;
		float rowHeight = 0f;
		for (int i = 0; i < children.Count; i++)
		{
			Transform t = children[i];
			Vector2 size = ItemSize(t);
			t.localPosition = new Vector3(x + padding.x, y - padding.y, t.localPosition.z);
			x += size.x + padding.x * 2f;
			rowHeight = Mathf.Max(rowHeight, size.y + padding.y * 2f);
			if (columns <= 0 || (i + 1) % columns == 0)
			{
				x = 0f;
				y -= rowHeight;
				rowHeight = 0f;
			}
		}
	}

	private static Vector2 ItemSize(Transform t)
	{
		Vector2 size = Vector2.zero;
		UIWidget[] widgets = t.GetComponentsInChildren<UIWidget>(false);
		for (int i = 0; widgets != null && i < widgets.Length; i++)
		{
			size.x = Mathf.Max(size.x, widgets[i].width);
			size.y = Mathf.Max(size.y, widgets[i].height);
		}
		return size;
	}

	/// <summary>
	/// The children of t that are active, in child order or ordered by name.
	/// </summary>
	internal static List<Transform> ActiveChildren(Transform t, bool byName)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				list.Add(child);
			}
		}
		if (byName)
		{
			list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		}
		return list;
	}
}
