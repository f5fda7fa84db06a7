/*
 * Lays out the children of this transform at evenly increasing rotations around one axis,
 * optionally spacing their positions too. It runs in edit mode, so ticking repositionNow in the
 * inspector lays the children out once.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIRadialGrid : MonoBehaviour
{
	public enum AXIS
	{
		X,
		Y,
		Z
	}

	public AXIS axis = AXIS.Z;

	public bool perfectCircle;

	public float degrees = 25f;

	public bool repositionNow;

	public bool includeInactive = true;

	[Tooltip("Spaces out the positions, useful for creating cascaded/overlapping looking rotations or a helix shape depending on the axis")]
	public bool usePositionOffset;

	[Tooltip("Spaces out the positions, useful for creating cascaded/overlapping looking rotations or a helix shape depending on the axis")]
	public Vector3 positionOffset = new Vector3(0f, 0f, 0f);

	private void Start()
	{
		Reposition();
	}

	private void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		CalculateAndRotate();
	}

	private void CalculateAndRotate()
	{
		int childCount = base.transform.childCount;
		if (perfectCircle)
		{
			// A perfect circle divides 360 by the counted children, so 8 children give 45 degrees.
			degrees = 360f / (float)((!includeInactive) ? GetActiveChildren(base.transform) : childCount);
		}
		// The first child starts one step in, not at zero, so 8 children sit at 45 through 360.
		// Inactive children that are skipped do not advance the angle.
		float num = degrees;
		for (int i = 0; i < childCount; i++)
		{
			Transform child = base.transform.GetChild(i);
			if (!includeInactive && !child.gameObject.activeSelf)
			{
				continue;
			}
			RotationOnAxis(child, num);
			num += degrees;
			if (usePositionOffset)
			{
				// The centering term uses the total child count. With offset (0,0,1) and 4
				// children, child 0 lands 2 units out and child 3 lands at 5.
				Vector3 vector = positionOffset * base.transform.childCount / 2f;
				child.position = base.transform.position + positionOffset * i + vector;
			}
		}
	}

	private int GetActiveChildren(Transform target)
	{
		int num = 0;
		for (int i = 0; i < target.childCount; i++)
		{
			if (target.GetChild(i).gameObject.activeSelf)
			{
				num++;
			}
		}
		return num;
	}

	private void RotationOnAxis(Transform t, float rotationalDegree)
	{
		switch (axis)
		{
		case AXIS.X:
			t.localRotation = Quaternion.Euler(new Vector3(rotationalDegree, 0f, 0f));
			break;
		case AXIS.Y:
			t.localRotation = Quaternion.Euler(new Vector3(0f, rotationalDegree, 0f));
			break;
		case AXIS.Z:
			t.localRotation = Quaternion.Euler(new Vector3(0f, 0f, rotationalDegree));
			break;
		}
	}
}
