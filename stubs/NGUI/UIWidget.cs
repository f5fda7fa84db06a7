// Stand-in for NGUI's UIWidget: keeps colour, pivot and depth; draws nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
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

	public enum E_Check
	{
		No,
		Yes,
	}

	public enum E_Direction
	{
		Up,
		Down,
		Left,
		Right,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mDepth = 0;

	public E_Check BeGradient = E_Check.No;
	public Color color01 = Color.white;

	public Color color { get { return mColor; } set { mColor = value; } }

	public float alpha { get { return mColor.a; } set { mColor.a = value; } }

	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public Transform cachedTransform { get { return transform; } }

	public Vector3 relativeSize { get { return Vector3.one; } }

	public Vector2 pivotOffset
	{
		get
		{
			Vector2 v = Vector2.zero;
			if (mPivot == Pivot.Top || mPivot == Pivot.Center || mPivot == Pivot.Bottom) v.x = -0.5f;
			else if (mPivot == Pivot.TopRight || mPivot == Pivot.Right || mPivot == Pivot.BottomRight) v.x = -1f;
			if (mPivot == Pivot.Left || mPivot == Pivot.Center || mPivot == Pivot.Right) v.y = 0.5f;
			else if (mPivot == Pivot.BottomLeft || mPivot == Pivot.Bottom || mPivot == Pivot.BottomRight) v.y = 1f;
			return v;
		}
	}

	/// <summary>
	/// These four do nothing here. In NGUI they mark the widget or its geometry for an update, so
	/// here nothing is refreshed after a change.
	/// </summary>
	public void MarkAsChanged() { }

	public void ForceUpdate() { }

	public void MakePixelPerfect() { }

	public void ParentHasChanged() { }
}
