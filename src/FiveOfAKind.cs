/*
 * Emits one blast particle delay seconds after each enable; disabling clears the particles.
 */
using UnityEngine;

public class FiveOfAKind : MonoBehaviour
{
	public ParticleSystem blast;

	public float delay = 0.45f;

	private void OnEnable()
	{
		Invoke("Blast", delay);
	}

	private void OnDisable()
	{
		blast.Clear();
	}

	private void Blast()
	{
		blast.Emit(1);
	}
}
