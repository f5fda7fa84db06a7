/*
 * Plays a random clip from sound on the UI channel, delay seconds after each enable. It can skip
 * the first enable, and disabling cancels any pending play.
 */
using UnityEngine;

public class PlaySoundOnActivate : MonoBehaviour {

	public AudioClip[] sound;
	public float	delay			= 0f;
	
	private bool disabled = true;
	public bool dontPlayOnFirstEnable = false;
	
	private bool firstEnable = true;
		
	public void Start () {
	}
	public void OnEnable () {
		if ( !dontPlayOnFirstEnable || !firstEnable ) {
			Invoke( "Activated", delay );
		}
		firstEnable = false;
	}
	
	public void OnDisable () {
		CancelInvoke();
	}

	public void Activated () {
		SoundManager.PlayCappedSFX( sound[ UnityEngine.Random.Range(0, sound.Length) ], "UI" );
	}
}
