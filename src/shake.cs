/*
 * Shakes this object (a camera, a panel) for duration seconds around where it stands, by up to
 * amount in x and y, easing off; Shake starts it again.
 */
using UnityEngine;

public class shake : MonoBehaviour
{
	public float duration = 0.5f;
	public Vector3 amount = new Vector3(10f, 10f, 0f);

	private Vector3 restPosition;
	private float timeLeft;

	public void Shake()
	{
		if (timeLeft <= 0f)
		{
			restPosition = transform.localPosition;
		}
		timeLeft = duration;
	}

	private void Update()
	{
		if (timeLeft <= 0f)
		{
			return;
		}
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0f)
		{
			transform.localPosition = restPosition;
			return;
		}
		float strength = timeLeft / duration;
		transform.localPosition = restPosition + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z)) * strength;
	}
}
