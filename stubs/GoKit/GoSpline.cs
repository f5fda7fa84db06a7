// Stand-in for GoKit's GoSpline: a path through its nodes, followed along straight segments by distance. A curved
// spline of four or more nodes takes its first and last as control points (as FlyToTarget.SetFlyPath builds them): the
// path runs from the second node to the last but one.
using UnityEngine;
using System;
using System.Collections.Generic;

public class GoSpline
{
	private List<Vector3> nodes;

	public GoSpline(IList<Vector3> nodes, bool useStraightLines = false)
	{
		this.nodes = new List<Vector3>(nodes);
		if (!useStraightLines && this.nodes.Count >= 4)
		{
			this.nodes.RemoveAt(this.nodes.Count - 1);
			this.nodes.RemoveAt(0);
		}
	}

	public void closePath()
	{
		if (nodes.Count > 1 && nodes[nodes.Count - 1] != nodes[0])
		{
			nodes.Add(nodes[0]);
		}
	}

	// t runs from 0 (first node) to 1 (last node).
	public Vector3 getPointOnPath(float t)
	{
		if (nodes.Count == 0)
		{
			return Vector3.zero;
		}
		float total = 0f;
		for (int i = 1; i < nodes.Count; i++)
		{
			total += Distance(nodes[i - 1], nodes[i]);
		}
		if (total <= 0f || t <= 0f)
		{
			return nodes[0];
		}
		float wanted = total * Mathf.Min(t, 1f);
		for (int i = 1; i < nodes.Count; i++)
		{
			float segment = Distance(nodes[i - 1], nodes[i]);
			if (wanted <= segment && segment > 0f)
			{
				float f = wanted / segment;
				Vector3 a = nodes[i - 1];
				Vector3 b = nodes[i];
				return new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);
			}
			wanted -= segment;
		}
		return nodes[nodes.Count - 1];
	}

	private static float Distance(Vector3 a, Vector3 b)
	{
		float x = b.x - a.x;
		float y = b.y - a.y;
		float z = b.z - a.z;
		return (float)Math.Sqrt(x * x + y * y + z * z);
	}
}
