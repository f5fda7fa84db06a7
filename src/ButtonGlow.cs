/*
 * Fades a glow object to glowAlpha or to transparent over glowTime seconds after glowDelay, and
 * can fade it in once at Start.
 */
using UnityEngine;

public class ButtonGlow : MonoBehaviour
{
	public GameObject glowObject;
	public bool glowOnStart = false;
	
	public float glowDelay = 0f;
	public float glowAlpha = 1f;
	public float glowTime = .5f;
	
	void Start()
	{
		// With no glow object assigned, this object's own alpha is tweened.
		if (!glowObject)
		{
			glowObject = gameObject;
		}
		
		if (glowOnStart)
		{
			GlowOn();
		}
	}
	
	void Update () 
	{
	}
	
	public void GlowOn()
	{
		 TweenAlpha.Begin(glowObject, glowTime, glowAlpha).delay = glowDelay;
	}
	public void GlowOff()
	{
		 TweenAlpha.Begin(glowObject, glowTime, 0f).delay = glowDelay;

	}
}
