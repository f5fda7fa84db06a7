/*
 * Plays the particle system on the object tagged CoinDestinationParticle, found once in Awake;
 * Play is meant to be wired to other objects' events in the inspector.
 */
using UnityEngine;

public class PlayCoinHighlight : MonoBehaviour {

	ParticleSystem coinHighlight;
	void Awake(){
		GameObject temp = GameObject.FindGameObjectWithTag("CoinDestinationParticle");		
		if(temp){
			coinHighlight = temp.GetComponent<ParticleSystem>();
			if(coinHighlight == null){
				Debug.LogWarning("CoinDestinationParticle <ParticleSystem> not found", temp);
			}
		}
		else{
			Debug.LogWarning("CoinDestinationParticle object not found, no object with tag?", gameObject);
		}
	}

#region sends these events
    // Used in the inspector by various objects.

	public void Play(){
		// A missing particle system, already warned about in Awake, only logs a message here.
		if(coinHighlight)
			coinHighlight.Play();
		else
			Debug.Log("ain't no particle", gameObject);
	}

#endregion
}
