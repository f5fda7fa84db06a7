/*
 * Rotation tween that interpolates Euler angles linearly before converting them, so a target
 * beyond 360 degrees produces full extra turns. GameWheel's multi-rotation spins rely on this.
 */
using UnityEngine;

public class SpecialTweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;
	

	Transform mTrans;

	/// <summary>
	/// Cache the transform.
	/// </summary>

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	/// <summary>
	/// Tween's current value.
	/// </summary>

	public Quaternion rotation { get { return cachedTransform.localRotation; } set { cachedTransform.localRotation = value; } }

	protected override void OnUpdate (float factor, bool isFinished)
	{
		// Lerping the vectors keeps a move from 0 to 720 as two full turns, whereas the matching
		// quaternions would not differ.
		cachedTransform.localRotation = Quaternion.Euler(Vector3.Lerp(from,to,factor));
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public SpecialTweenRotation Begin (GameObject go, float duration, Quaternion rot)
	{
		SpecialTweenRotation comp = UITweener.Begin<SpecialTweenRotation>(go, duration);
		comp.from = comp.rotation.eulerAngles;
		comp.to = rot.eulerAngles;

		// A zero or negative duration samples the end value at once and disables the tween.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
