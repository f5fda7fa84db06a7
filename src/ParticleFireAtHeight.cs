/*
 * Plays the particle system once its object rises above triggerY in world space, then destroys
 * this component. An optional random delay is chosen once in Awake and applied before playing.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleFireAtHeight : MonoBehaviour {

	public float triggerY			= 0.5f;
	private ParticleSystem particles;
	private bool triggered = false;
	public Vector2 randomDelay;
	private float randomDelayValue;
	
	// Use this for initialization
	void Awake () 
	{
		particles = gameObject.GetComponent<ParticleSystem>();
		// A zero randomDelay leaves randomDelayValue at 0, so Poof runs in the same frame.
		if ( randomDelay.magnitude > 0.001 ) 
		{
			randomDelayValue = Random.Range( randomDelay.x, randomDelay.y );
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if ( !triggered && transform.position.y > triggerY ) 
		{
			if ( randomDelayValue > 0 ) 
			{
				triggered = true;
				Invoke( "Poof", randomDelayValue );
			}
			else 
			{
				Poof();
			}
		}
	}
	
	void Poof () 
	{
		triggered = true;
		particles.Play();
		NGUITools.Destroy( this );
	}
}
