/*
 * Every 30th frame, starting with the first, puts the localized name of the current happy hour
 * into the optional mini display label.
 */
using UnityEngine;

public class HappyHourManager : MonoBehaviour {

	private int currentFrame;
	private int frameSkipper = 30;
	public UILabel miniDisplay;

	void UpdateDisplay () {
		if (miniDisplay != null && SpecialsManager.GetCurrentHappyHour() != null){
			miniDisplay.text = Localization.Localize(SpecialsManager.GetCurrentHappyHour()["id"].ToString(),string.Empty);
		}
	}

	void Update(){
		if (currentFrame % frameSkipper == 0){
			UpdateDisplay();
		}
		currentFrame ++;
	}
}
