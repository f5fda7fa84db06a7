/*
 * Lays out the child wedges of this wheel evenly around a circle on Start, and spins the wheel so
 * that a chosen wedge comes to rest. Reposition stores each wedge's angle in its
 * WheelWedge.Rotation. SpinTo later reads that angle to set the tween target, so Reposition has to
 * run before any spin.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameWheel : MonoBehaviour {
	[SerializeField]
	SpecialTweenRotation rotateTween;
	
	[SerializeField]
	float Radius = 5f;
	[SerializeField]
	bool hideInactive = true;
	[SerializeField]
	int numExtraRotations = 3;
	WheelWedge chosenWheel;
	// Use this for initialization
	void Start () {
		Reposition();
	}

	public static int SortByName(Transform a, Transform b)
	{
		return string.Compare(a.name, b.name);
	}
	
	void Reposition ()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (t)
			{
				if (!hideInactive || NGUITools.GetActive(t.gameObject))
				{
					children.Add(t);
				}
			}
		}


		// Sort the list of children so that they are in order
		children.Sort(SortByName);
		
		// With four counted children the step is 90 degrees, so the wedges get 0, 90, 180 and 270
		// in sorted name order.
		float deg = 360f/children.Count;

		for (int i = 0, imax = children.Count; i < imax; ++i)
		{
			float angle = deg * i ;
			children[i].transform.position = Vector3.zero;
			children[i].transform.rotation = Quaternion.identity;
			// The angle is truncated to int here, and SpinTo subtracts it from 360 to undo this
			// rotation.
			children[i].GetComponent<WheelWedge>().Rotation = (int)angle;
			children[i].transform.rotation = Quaternion.Euler(new Vector3(0f,0f,angle));
			children[i].transform.localPosition = Vector3.zero;
		}
	}	
	
	public void SpinTo(WheelWedge w)
	{
		chosenWheel = w;
		// With 3 extra rotations and a wedge at 90 degrees, the target is 1080 + 270 = 1350
		// degrees about the z axis.
		int spinTo = 360*numExtraRotations + (360 - w.Rotation);
		this.rotateTween.Reset();
		this.rotateTween.to = (Vector3.forward)*spinTo;
		this.rotateTween.Play(true);
	}
	
}//EOF
