/*
 * The 3-D lobby carousel: its children (carousel nodes) stand round a circle of radius, StopAngle
 * degrees apart (Reposition). The ring turns on hingeJoint, whose transform carries the rotation:
 * SpringHingeAtPosition springs it to an angle, and while the hinge's spring (or motor) is on,
 * Update turns it towards the spring's target (or at the motor's speed). HingeAngle and
 * HingeVelocity report the turn; savedRotation remembers the last machine chosen.
 */
using UnityEngine;

public class UICarousel : MonoBehaviour
{
	public new HingeJoint hingeJoint;
	public SaveRotation savedRotation;
	public float radius = 5f;
	public float StopAngle = 30f;
	public float nonDragSpringStrength = 10f;

	private float hingeVelocity;

	/// <summary>The hinge's turn in degrees, from -180 to 180.</summary>
	public float HingeAngle
	{
		get
		{
			float angle = hingeJoint.transform.localRotation.eulerAngles.y % 360f;
			if (angle > 180f)
			{
				angle -= 360f;
			}
			else if (angle < -180f)
			{
				angle += 360f;
			}
			return angle;
		}
	}

	/// <summary>Degrees per second the hinge turned in the last frame.</summary>
	public float HingeVelocity
	{
		get { return hingeVelocity; }
	}

	public void Reposition()
	{
		int index = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf)
			{
				continue;
			}
			Quaternion rotation = Quaternion.Euler(0f, index * StopAngle, 0f);
			child.localRotation = rotation;
			child.localPosition = rotation * new Vector3(0f, 0f, -radius);
			index++;
		}
	}

	public void SpringHingeAtPosition(float angle, float strength)
	{
		hingeJoint.useMotor = false;
		hingeJoint.useSpring = true;
		JointSpring spring = hingeJoint.spring;
		spring.targetPosition = angle;
		spring.spring = strength;
		hingeJoint.spring = spring;
	}

	private void Update()
	{
		if (hingeJoint == null || Time.deltaTime <= 0f)
		{
			hingeVelocity = 0f;
			return;
		}
		float step = 0f;
		if (hingeJoint.useMotor)
		{
			step = hingeJoint.motor.targetVelocity * Time.deltaTime;
		}
		else if (hingeJoint.useSpring)
		{
			step = (hingeJoint.spring.targetPosition - HingeAngle) * Mathf.Clamp01(hingeJoint.spring.spring * Time.deltaTime);
		}
		if (step != 0f)
		{
			hingeJoint.transform.localRotation = Quaternion.Euler(0f, HingeAngle + step, 0f);
		}
		hingeVelocity = Mathf.Abs(step) / Time.deltaTime;
	}
}
