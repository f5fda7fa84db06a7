/*
 * On a click, starts or stops the assigned particle system, depending on which effect value is
 * selected.
 */
using UnityEngine;

public class UIButtonPlayParticleEffect : MonoBehaviour {
	
	public ParticleSystem		particles;
	public PlayOrStop			effect			= PlayOrStop.Play;
	
	
	public enum PlayOrStop {
		Play,
		Stop
	}
	
	
	private void OnClick () {
		if ( effect == PlayOrStop.Play ) {
			particles.Play();
		}
		else {
			particles.Stop();
		}
	}
	
}
