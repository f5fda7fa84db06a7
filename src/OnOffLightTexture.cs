/*
 * Blinks the sibling UITexture forever. The texture waits for a fixed or random delay, then stays
 * on for duration seconds and turns off again. Invoke chains toggleTextureOn and toggleTextureOff
 * into an endless loop.
 */
using UnityEngine;

public class OnOffLightTexture : MonoBehaviour {
	
	public bool			randomDelay		= false;
	public float			delay			= 1.0f;
	public Vector2			randomDelayRange	= new Vector2( 1, 2 );
	public float			duration		= 1.0f;
	public bool			startEnable		= false;
	
	UITexture texture;
	// Use this for initialization
	void Start () 
	{
		texture = GetComponent<UITexture> ();
		// With startEnable false, the texture keeps whatever state it has until the first delay
		// ends.
		if ( !startEnable ) 
		{
			enableTexture();
		}
		else 
		{
			toggleTextureOn();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void enableTexture() 
	{
		if ( !randomDelay ) 
		{
			Invoke( "toggleTextureOn", delay );
		}
		else 
		{
			// Random.Range with floats includes both ends, so a 1 to 2 range waits anywhere from 1
			// to 2 seconds.
			float r = UnityEngine.Random.Range( randomDelayRange.x, randomDelayRange.y );
			Invoke ( "toggleTextureOn", r );
		}
	}
	
	void toggleTextureOn () 
	{
		texture.enabled = true;
		Invoke( "toggleTextureOff", duration );
	}
	
	void toggleTextureOff () 
	{
		texture.enabled = false;
		enableTexture();
	}
}
