/*
 * Fills a label with a random message from the shared message asset each time the object is
 * enabled, using the asset's filtering for the chosen set.
 */
using UnityEngine;

public class RandomMessage : MonoBehaviour {
	public UILabel label = null;
	public RandomMessageSetting.RMSet displaySet = RandomMessageSetting.RMSet.GamePlay;
	
	void Awake()
	{
		if (label == null)
		{
			label = GetComponent<UILabel>();
		}
		// No RMSet member is 0, so an unset value falls back to GamePlay.
		if (displaySet == 0)
		{
			displaySet = RandomMessageSetting.RMSet.GamePlay;
		}
	}
	
	void OnEnable()
	{
		// The message is drawn anew on every enable; without a label or a loaded asset the text is
		// left unchanged.
		if (label == null || RandomMessageSetting.currentSetting == null)
			return ;
		label.text = RandomMessageSetting.currentSetting.GetRandomMessageInSet(displaySet);
	}
}
