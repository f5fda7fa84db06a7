/*
 * When DestinationReached runs, it hides the sprite, plays the particles, posts a notification if
 * one is named, and deactivates a target. Start and Update are empty.
 */
using UnityEngine;

public class DestinationReachedEffect : MonoBehaviour {

	public ParticleSystem particles;
	public UISprite sprite;
	public Transform immediatelyDisableOnReached;
	public bool destroySelf = true;
	public float destroyDelay = 0.25f;
	public string postNotification = string.Empty;

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void DestinationReached()
	{
		if (sprite)
		{
			sprite.alpha = 0;
		}

		if (particles)
		{
			particles.Play();
		}

		if (postNotification != string.Empty)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, postNotification);
		}
		if (destroySelf)
		{
			// Destruction is deferred through Invoke by destroyDelay seconds, 0.25 by default; the
			// deactivation below still happens at once.
			Invoke("DestroySelf", destroyDelay);
		}

		if (immediatelyDisableOnReached)
		{
			NGUITools.SetActive(immediatelyDisableOnReached.gameObject, false);
		}
	}

	void DestroySelf()
	{
		NGUITools.Destroy(gameObject);
	}
}
