/*
 * Moves the label's object vertically by a fixed amount for each line gained or lost since Start.
 * Update watches the text length and calls Reposition only when that length changes.
 */
using UnityEngine;

public class LabelHeightAlignment : MonoBehaviour {
	UILabel label;
	
	[SerializeField]
	float heightOffsetPerLine = .075f;
	int cachedLineNumber = -1;
	Vector3 cachedPosition;
	int lastKnownLabelLength = -1;
	
	// Use this for initialization
	void Start () {
		label = gameObject.GetComponent<UILabel>();
		cachedLineNumber = label.text.Split('\n').Length;
		cachedPosition = transform.localPosition;
	}

	void Reposition()
	{
		label = gameObject.GetComponent<UILabel>();
		if(!label.multiLine || label.lineWidth > 1)
			return;
		// With 3 lines at Start and 1 now, the difference is 2, so the label moves 0.15 along its
		// local y.
		int lineDifference = cachedLineNumber-label.text.Split('\n').Length;
		// Restoring the cached position first makes the offset absolute rather than cumulative
		// across calls.
		transform.localPosition = cachedPosition;
		transform.Translate(0f,(heightOffsetPerLine*lineDifference),0f);
		lastKnownLabelLength = label.text.Length;
	}
	
	void Update()
	{
		if(label.text.Length != lastKnownLabelLength)
		{
			Reposition();
		}
	}
}
