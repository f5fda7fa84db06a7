/*
 * On each enable, sets the label to the localised current machine name; with OnlyIfNotEnglish and
 * the language code "en", the label is blanked instead.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class SetLabelToLocalizedMachineName : MonoBehaviour {
	
    public LocalizeOption whenToLocalize = LocalizeOption.OnlyIfNotEnglish;
    public enum LocalizeOption
    {
        Always,
        OnlyIfNotEnglish
    }

	void OnEnable()
	{
		UILabel label = GetComponent<UILabel>();

		if (whenToLocalize == LocalizeOption.OnlyIfNotEnglish && Localization.instance.currentLanguage == "en")
		{
			label.text = string.Empty;
		}
		else
		{
			label.text = Localization.Localize(LevelManager.currentLevelName, string.Empty);
		}
	}
}
