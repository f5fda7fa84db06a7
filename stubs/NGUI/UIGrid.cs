// Stand-in for NGUI's UIGrid: lays its children out in cells, in order (by name when sorted).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Repositioning here only moves the children, whereas NGUI 2.x afterwards also updates the
/// scrollbars of a UIDraggablePanel above the grid.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public enum Center
	{
		None,
		Horizontal,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow = false;
	public bool sorted = false;
	public bool hideInactive = true;
	public Center center = Center.None;

	bool mStarted = false;

	void Start()
	{
		mStarted = true;
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		Reposition(false);
	}

	public void Reposition(bool now)
	{
		if (!mStarted && !now)
		{
			repositionNow = true;
			return;
		}

		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (t != null && (!hideInactive || t.gameObject.activeSelf)) list.Add(t);
		}
		if (sorted) list.Sort(delegate(Transform a, Transform b) { return string.Compare(a.name, b.name); });

		// Centred grids put the middle of the first line on the grid's origin.
		int perLine = (maxPerLine > 0) ? Mathf.Min(maxPerLine, list.Count) : list.Count;
		float shift = (center == Center.Horizontal && perLine > 0) ? -(perLine - 1) * cellWidth * 0.5f : 0f;

		int x = 0;
		int y = 0;
		foreach (Transform t in list)
		{
			float depth = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(shift + cellWidth * x, -cellHeight * y, depth) :
				new Vector3(shift + cellWidth * y, -cellHeight * x, depth);

			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
