/*
 * Cycles through groups of NGUI tweens, showing one group at a time in an endless loop. Awake
 * records the longest duration among all tweens. OnEnable hides every group but the first and
 * starts a coroutine. On each pass, the coroutine plays the previous group backward and waits
 * inBetweenTime. It then activates the next group, plays it forward, and waits the longer of the
 * longest tween duration and minimumCycleTime before starting itself again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TweenCycler : MonoBehaviour
	
{
	 	[Serializable]
		public class TweenGroup {
			public UITweener[] tweens;
		}
	
	public TweenGroup[] tweenGroups;
	private int currentGroup;
	private int previousGroup;
	
	
	[Tooltip("Set a lower limit on a cycle, to prevent cycles from happening too fast.\n Will cycle at this rate, or by longest tween duration (whichever is greater)")]
	public float minimumCycleTime;
	
	private float longestTweenDuration;
	
	[Tooltip("Time to wait between")]
	public float inBetweenTime = 0.3f;
	private bool firstCycle;
	
	
	void Awake()
	{
		UpdateLongestTweenDuration();
	}
	
	/// <summary>
	/// The value starts at zero and only grows, so it ends as the maximum duration over every tween
	/// in every group.
	/// </summary>
	private void UpdateLongestTweenDuration()
	{
		// iterate though tweens updating longest tween duration
		foreach(TweenGroup tweenGroup in tweenGroups)
		{
			foreach(UITweener tween in tweenGroup.tweens)
			{
				if (tween.duration > longestTweenDuration)
				{
					longestTweenDuration = tween.duration;
				}
			}
		}
	}

	void OnEnable()
	{
		// Stopping coroutines first keeps a re-enable from running two cycles at once.
		StopAllCoroutines();
		if (tweenGroups.Length == 0)
			return;
			
		// Starting at the last index makes the first pass wrap to group 0: with 3 groups,
		// currentGroup is 2, becomes 3, exceeds 2 and resets to 0.
		currentGroup = tweenGroups.Length - 1;
		InitGroups();
		// On the first pass nothing is shown yet, so hiding the previous group is skipped.
		firstCycle = true;
		StartCoroutine(ShowNextGroup());
	}
	
	private IEnumerator ShowNextGroup()
	{
		// update current & previous groups
		previousGroup = currentGroup;
		currentGroup++;
		if (currentGroup > (tweenGroups.Length - 1))
		{
			currentGroup = 0;
		}
		
		//  hide and disable previous group
		if (!firstCycle)
		{
			foreach(UITweener tw in tweenGroups[previousGroup].tweens)
			{
				tw.Play(false);
			}
			yield return new WaitForSeconds(inBetweenTime);
		}
		
		//  show and enable current group
		foreach(UITweener tw in tweenGroups[currentGroup].tweens)
		{
			NGUITools.SetActive(tw.gameObject, true);
			tw.Play(true);
			tw.Reset();
		}

		// For example, a longest tween of 0.5 s and a minimumCycleTime of 1.2 s gives a 1.2 s
		// wait.
		yield return new WaitForSeconds(longestTweenDuration > minimumCycleTime ? longestTweenDuration : minimumCycleTime);
		firstCycle = false;
		// Each pass launches a fresh coroutine for the next group instead of looping inside this
		// one.
		StartCoroutine(ShowNextGroup());
	}
	
	// initialize all groups-only make first visible
	private void InitGroups()
	{
		for(int i = 0; i < tweenGroups.Length; i++)
		{
			if (i != 0)
			{
				foreach(UITweener tw in tweenGroups[i].tweens)
				{
					NGUITools.SetActive(tw.gameObject, false);
				}
			}
		}
	}
}
