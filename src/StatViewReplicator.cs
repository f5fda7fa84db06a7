/*
 * Shows a copy of the player's stats bar (credits, level) inside a window that covers the main
 * one. SetStatViewActive switches that copy on or off, faded in when fade is set.
 */
using UnityEngine;

public class StatViewReplicator : MonoBehaviour
{
	public GameObject statView;
	public float fadeDuration = 0.3f;

	public void SetStatViewActive(bool state, bool fade)
	{
		if (statView == null)
		{
			return;
		}
		NGUITools.SetActive(statView, state);
		if (state)
		{
			PlayerScore.Instance.UpdateCreditsDisplays(false, 0f);
			if (fade)
			{
				TweenAlpha.Begin(statView, 0f, 0f);
				TweenAlpha.Begin(statView, fadeDuration, 1f);
			}
		}
	}
}
