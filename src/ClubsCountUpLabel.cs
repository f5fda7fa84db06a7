/*
 * Animates a label counting from startValue up to targetValue each time the object is enabled. It
 * waits startDelay, writes prefix, formatted number and suffix every frame, and ends on the exact
 * target.
 */
using System.Collections;
using System;
using UnityEngine;

public class ClubsCountUpLabel : MonoBehaviour {
	
	public UILabel uiLabel;
	public float startDelay;
	public float countDuration = 2f;
	public string prefixString = string.Empty;
	public string formatString = "#,##0";
	public string suffixString = string.Empty;
	public iTween.EaseType easeType = iTween.EaseType.easeInOutExpo;

	public decimal startValue;
	public decimal targetValue;
	
	public bool disableAfterFinished;
	
	void Start () {
		uiLabel = gameObject.GetComponent<UILabel>();
		if (uiLabel == null) {
			uiLabel = gameObject.AddComponent<UILabel>();
		}
	}
	
	void Update () {
	}

	public System.Collections.IEnumerator SetText(decimal val)
	{
		// OnEnable runs before Start, so this first yield lets Start assign uiLabel before any
		// text is written.
		yield return new WaitForSeconds(startDelay);

		decimal currValue = startValue;
		
		// Each frame steps by at least 180: a gap of 36000 advances 200 at a time over 180 frames,
		// and a gap of 900 advances 180 at a time over 5 frames. If the target is not above the
		// start, only the final text is written.
		decimal increment = Math.Max(180, (val - currValue) / 180);
		
		while (val > currValue)
		{
			uiLabel.text = prefixString + currValue.ToString(formatString) + suffixString;
			yield return new WaitForEndOfFrame();
			currValue += increment;
		}
		
		uiLabel.text = prefixString + val.ToString(formatString) + suffixString;
	}

    private void UpdateCoinLabel(float startValue) {
		uiLabel.text = prefixString + startValue.ToString(formatString) + suffixString;
    }

	private void LabelScoreCounter(decimal targetValue){
		uiLabel.text = targetValue.ToString(formatString);
	}

	public void OnEnable() {
		StartCoroutine(SetText(targetValue));
	}
}
