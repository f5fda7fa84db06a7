/*
 * Builds a fixed row of four timeline items in Start and fills them from
 * FeatureLocker.TimelineFeatures. FeatureLocker also calls SetUpTimeLine after each level-up.
 */
using UnityEngine;
using System.Collections.Generic;


public class FeatureTimeLine : MonoBehaviour
{
	public UITable table;
	public GameObject timeLinePrefab;
	public UILabel completeLabel;

	private List<TimelineItem> timeLineList = new List<TimelineItem> ();
	private int itemCount = 4;

	private bool isReady;

	// Use this for initialization
	void Start ()
	{
		CreateItems ();
		SetUpTimeLine ();
	}

	private void CreateItems ()
	{
		for (int i = 0; i < itemCount; i++) {
			GameObject timeLineItem = NGUITools.AddChild (table.gameObject, timeLinePrefab);
			timeLineItem.name = "timeline_" + i;
			TimelineItem item = timeLineItem.GetComponent<TimelineItem> ();
			timeLineList.Add (item);
		}
		table.Reposition ();
		isReady = true;
	}

	public void SetUpTimeLine ()
	{
		// Calls made before CreateItems has run in Start are ignored.
		if (!isReady) {
			return;
		}
		if(timeLineList.Count == itemCount && FeatureLocker.Instance != null) {
			List<FeatureLocker.LockedFeature> timeLineTypes = FeatureLocker.Instance.TimelineFeatures;
			
			// An empty list means nothing is left to unlock, so the completion text shows.
			completeLabel.text = timeLineTypes.Count > 0 ? string.Empty : "ALL FEATURES UNLOCKED!";

			for (int i = 0; i < itemCount; i++) {
				// Items beyond the list's length are hidden, and entries past the fourth are never
				// shown.
				if (timeLineTypes.Count > 0 && i < timeLineTypes.Count) {
					NGUITools.SetActive(timeLineList[i].gameObject, true);
					FeatureLocker.LockedFeature type = timeLineTypes[i];
					timeLineList[i].SetUp(type.featureName, type.unlockLevel, type.spriteName, type.spriteAtlas);
				} else {
					NGUITools.SetActive(timeLineList[i].gameObject, false);
				}
			}
		}
	}
}
