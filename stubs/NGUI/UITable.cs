// Stand-in for NGUI's UITable: lays its children out in rows and columns by their widget bounds.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public enum Direction
	{
		Down,
		Up,
	}

	public int columns = 0;
	public Direction direction = Direction.Down;
	public Vector2 padding = Vector2.zero;
	public bool sorted = false;
	public bool hideInactive = true;
	public bool repositionNow = false;

	List<Transform> mChildren = new List<Transform>();
	bool mStarted = false;

	// As in NGUI, the list is filled again whenever it is found empty.
	public List<Transform> children
	{
		get
		{
			if (mChildren.Count == 0)
			{
				Transform myTrans = transform;
				for (int i = 0; i < myTrans.childCount; ++i)
				{
					Transform t = myTrans.GetChild(i);
					if (t != null && t.gameObject != null && (!hideInactive || t.gameObject.activeSelf)) mChildren.Add(t);
				}
				if (sorted) mChildren.Sort(delegate(Transform a, Transform b) { return string.Compare(a.name, b.name); });
			}
			return mChildren;
		}
	}

	void Start()
	{
		mStarted = true;
		Reposition();
	}

	void LateUpdate()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		if (!mStarted)
		{
			repositionNow = true;
			return;
		}

		mChildren.Clear();
		List<Transform> list = children;
		float x = 0f;
		float y = 0f;
		float rowHeight = 0f;
		int col = 0;

		foreach (Transform t in list)
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
			Vector3 scale = t.localScale;
			Vector3 min = Vector3.Scale(b.min, scale);
			Vector3 max = Vector3.Scale(b.max, scale);
			Vector3 pos = t.localPosition;
			pos.x = x + padding.x - min.x;
			pos.y = (direction == Direction.Down) ? -(y + padding.y + max.y) : y + padding.y - min.y;
			t.localPosition = pos;

			// Each cell starts where the previous one in its row ends, so cells of different
			// widths leave the columns unaligned. NGUI's table lines each column up by its widest
			// cell.
			x += (max.x - min.x) + padding.x * 2f;
			rowHeight = Mathf.Max(rowHeight, (max.y - min.y) + padding.y * 2f);

			if (columns > 0 && ++col >= columns)
			{
				col = 0;
				x = 0f;
				y += rowHeight;
				rowHeight = 0f;
			}
		}
	}
}
