/*
 * Plays every UITweener on this object when the level loading soon or menu loading soon
 * notification arrives, each kind gated by its own flag.
 */
using UnityEngine;

public class PlayTweenOnLevelLoadingSoon : MonoBehaviour {

	public UITweener[] tweeners;
	public bool onMenuLoadingSoon;
	public bool onLevelLoadingSoon = true;
// Use this for initialization
	void Start () {
		// Registers for both notifications by the names of its handler methods.
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelLoadingSoon");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnMenuLoadingSoon");
		// Replaces any tweeners assigned in the inspector with all tweeners on this object.
		tweeners = GetComponents<UITweener> ();
	}

	void OnLevelLoadingSoon()
	{
		if(onLevelLoadingSoon)
			PlayTweens();
	}

	void OnMenuLoadingSoon()
	{
		if (onMenuLoadingSoon)
			PlayTweens();
	}

	void PlayTweens()
	{
		foreach(var tween in tweeners)
		{
			// Each tween is enabled and then played forward.
			tween.enabled = true;
			tween.Play(true);
		}
	}
}
