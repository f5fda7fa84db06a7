/*
 * Stretches the object's vertical scale by the reels' symbol aspect ratio once at start.
 */
using UnityEngine;

public class ScaleToSymbolAspect : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		float symbolAspect 	= MonoSingleton<ReelsManager>.Instance.reelDisplayConfig.symbolAspectRatio;
		
		if (Mathf.Approximately(symbolAspect, 1f))
		{
			//no need to scale
			enabled = false;
			return;
		}
		// Example: an aspect of 1.5 turns a y scale of 2 into 3, while x and z are left as they
		// were.
		transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * symbolAspect, transform.localScale.z);
	}
	
	void Update()
	{
	}
}
