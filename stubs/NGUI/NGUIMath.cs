// Stand-in for NGUI's NGUIMath: the bounds helper the game uses, from widget sizes and transforms.
using UnityEngine;

public static class NGUIMath
{
	// Bounds of every widget under the given transform, in that transform's local space.
	// As in NGUI 2.x, a widget covers relativeSize scaled by its transform, placed by its pivot.
	public static Bounds CalculateRelativeWidgetBounds(Transform root)
	{
		UIWidget[] widgets = root.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);

		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);

		foreach (UIWidget w in widgets)
		{
			Vector3 size = w.relativeSize;
			Vector2 offset = w.pivotOffset;
			Vector3 a = new Vector3(offset.x * size.x, offset.y * size.y - size.y, 0f);
			Vector3 b = new Vector3(offset.x * size.x + size.x, offset.y * size.y, 0f);
			a = root.InverseTransformPoint(w.cachedTransform.TransformPoint(a));
			b = root.InverseTransformPoint(w.cachedTransform.TransformPoint(b));
			min = Vector3.Min(min, Vector3.Min(a, b));
			max = Vector3.Max(max, Vector3.Max(a, b));
		}

		Bounds bounds = new Bounds(min, Vector3.zero);
		bounds.Encapsulate(max);
		return bounds;
	}
}
