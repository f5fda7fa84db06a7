/*
 * Test hook used only in the editor: releasing U either plays the particle system at once or emits
 * one particle per frame for defaultEmissionTime seconds.
 */
using System.Collections;
using UnityEngine;

public class EmitParticleScript : MonoBehaviour {
	
	[SerializeField] private ParticleSystem particleSystem;
	[SerializeField] private float defaultEmissionTime = 1f;
	public bool playImmediately;
	
	void doEmission() {
		if (playImmediately) {
			particleSystem.Play(true);
			return;
		}
		StartCoroutine( Emit(defaultEmissionTime) );
	}
	
	// This is the logic to rapidly emit a single particle over 'duration' seconds
	// NOTE: This may look like it emits particles right away - but its actually just rapidly emitting particles.
	IEnumerator Emit (float duration) {
		
		// Emits one particle per frame, so the count follows the frame rate: one second at 60
		// frames per second gives about 60 particles.
		float endTime = Time.time + duration;
		
		while (Time.time < endTime) {
			
			particleSystem.Emit (1);
			yield return null;
		}
		yield return null;
	}
	
	// This is debug code to test the effect
	void Update () {
		if (Application.isEditor && Input.GetKeyUp(KeyCode.U)) {
			doEmission();
		}
	}
}
