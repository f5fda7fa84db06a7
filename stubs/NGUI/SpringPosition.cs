// Stand-in for NGUI's SpringPosition: springs a transform to a target over the simulated clock.
using UnityEngine;

/// <summary>
/// Snaps to the target and disables itself within 0.1 units, with no finished callback as NGUI's
/// has.
/// </summary>
public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace = false;

	void Update()
	{
		Transform t = transform;
		Vector3 now = worldSpace ? t.position : t.localPosition;
		Vector3 next = Vector3.Lerp(now, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
		if ((next - target).sqrMagnitude < 0.01f)
		{
			next = target;
			enabled = false;
		}
		if (worldSpace) t.position = next;
		else t.localPosition = next;
	}

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}
