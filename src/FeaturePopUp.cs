/*
 * Popup announcing a FeatureLocker feature. SetUp fills in the title, icon, info and button text,
 * hides the option group and warning, and enables the alpha tween only for features without launch
 * options. Launching hands the feature name to FeatureLocker.LaunchingFeature and destroys the
 * popup; ContinueLaunchFeature does this with no scene check.
 */
using UnityEngine;

public class FeaturePopUp : MonoBehaviour {

	public UILabel titleLabel;
	public UILabel buttonLabel;
	public UILabel infoLabel;
	public UISprite featureIcon;

	public FreezeScale iconFreezeScale;
	
	public GameObject optionGroup;

	public TweenAlpha alphaTween;
	private bool showGroup;
	private string m_featureName = string.Empty;

	public GameObject mainMessage;
	public GameObject warningMessage;

	private string fiveStarWarnring = "[ffc800]Warning:[-] This will exit the machine. Any star progress will be lost.";

	public void SetUp(string featureName, string localizedName, string spriteName, UIAtlas atlas, bool launchOptions, string infoText) {

		NGUITools.SetActive(optionGroup, false);
		NGUITools.SetActive(warningMessage, false);
		NGUITools.SetActive(mainMessage, true);
		// Remembered so that ShowOptions, which yieldShowOptions can delay by half a second,
		// reveals the option group only for launchable features.
		showGroup = launchOptions;
		m_featureName = featureName;
		titleLabel.text = localizedName;
		if(atlas != null) {
			featureIcon.atlas = atlas;
		}
		featureIcon.spriteName = spriteName;
		featureIcon.MakePixelPerfect();
		iconFreezeScale.Rescale();
		alphaTween.enabled = !launchOptions;
		buttonLabel.text = Localization.Localize("go_to", "GO TO") + " " + localizedName;
		infoLabel.text = infoText;
	}

	public void DestroyPopUp() {
		NGUITools.SetActive(this.gameObject, false);
		NGUITools.Destroy(this.gameObject);
	}

	public void ShowOptions() {
		NGUITools.SetActive(optionGroup, showGroup);
	}

	private void yieldShowOptions() {
		Invoke("ShowOptions", 0.5f);
	}

	public void ContinueLaunchFeature() {
		Debug.Log("[LAUNCHING FEATURE, " + m_featureName + "]");
		FeatureLocker.Instance.LaunchingFeature(m_featureName);
		DestroyPopUp();
	}
	
	public void LaunchFeature() {
		// Scene index 0 launches directly. Elsewhere a FiveStar machine shows the warning message
		// instead of launching, and any other machine type launches.
		if ((int)Game.currentScene == 0) {
			Debug.Log("[LAUNCHING FEATURE, " + m_featureName + "]");
			FeatureLocker.Instance.LaunchingFeature(m_featureName);
			DestroyPopUp();
		} else {
			if (LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.FiveStar) {
				Debug.Log("[LAUNCHING FEATURE, " + m_featureName + "]");
				FeatureLocker.Instance.LaunchingFeature(m_featureName);
				DestroyPopUp();
			} else {
				NGUITools.SetActive(mainMessage, false);
				NGUITools.SetActive(warningMessage, true);
			}
		}
	}
}
