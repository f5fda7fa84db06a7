/*
 * Gates a UI object behind the FeatureLocker entry named by featureName. It subscribes to the
 * static check event in Awake, and when a check runs with init true it loads the unlock level and
 * purchase rule. Each check then shows or hides the object by level and purchaser status, inverted
 * when hidesInstead is set. Features with launchOptions also join the launch event and registry,
 * so a launch request can click through to them. Once unlocked, the object unsubscribes from both
 * events.
 */
using UnityEngine;

public class FeatureCreeper : MonoBehaviour {
	public bool hidesInstead;

	[HideInInspector] public string featureName = string.Empty;

	private int unlockLevel;
	private bool purchaseRequired;
	private bool launchOptions;
	private bool alreadyUnlocked;

	private bool isReady;
	private bool isGameScene;

	private LoadSceneButton loadSceneButton;

	void Awake () {
		RegisterCheck();
	}

	void Start() {
		isGameScene = Game.currentScene == Game.GameScenes.game;

		LoadSceneButton[] loads = transform.GetComponentsInChildren<LoadSceneButton>(true);
		if (loads.Length > 0) {
			loadSceneButton = loads[0];
		}
		// unlockLevel stays 0 until SetUp reads a feature, so this runs setup and the lock check
		// when OnDataReady has not already done it (or when the feature unlocks at level 0).
		if (unlockLevel == 0) {
			FeatureCheck(true);
		}


		// A launch requested before this object started, held in the static featureToLaunch, is
		// replayed now.
		if (FeatureLocker.featureToLaunch != string.Empty) {
			LaunchFeature(FeatureLocker.featureToLaunch);
		}
	}

	void OnDestroy() {
		UnregisterCheck();
		UnregisterLaunch();
	}

	private void RegisterCheck() {
		FeatureLocker.CheckFeatureCreepers += new FeatureLocker.CheckFeatures(FeatureCheck);
	}

	private void RegisterLaunch() {
		FeatureLocker.LaunchFeatureCreepers += new FeatureLocker.LaunchFeatures(LaunchFeature);
		FeatureLocker.Instance.RegisteredLaunchCreeps.Add(this);
	}

	private void UnregisterCheck() {
		FeatureLocker.CheckFeatureCreepers -= new FeatureLocker.CheckFeatures(FeatureCheck);
		if (FeatureLocker.Instance != null) {
			FeatureLocker.Instance.RegisteredLaunchCreeps.Remove(this);
		}
	}

	private void UnregisterLaunch() {
		FeatureLocker.LaunchFeatureCreepers -= new FeatureLocker.LaunchFeatures(LaunchFeature);
		if (FeatureLocker.Instance != null) {
			FeatureLocker.Instance.RegisteredLaunchCreeps.Remove(this);
		}
	}

	private void SetUp(FeatureLocker.LockedFeature feature) {
		if (feature == null) {
			this.UnregisterLaunch();
			// Destroy is deferred, so the caller's CheckLock still runs with unlockLevel 0 and
			// treats the object as unlocked.
			Destroy(this);
			return;
		}
		
		unlockLevel = feature.unlockLevel;
		purchaseRequired = feature.purchaseRequired;
		launchOptions = feature.launchOptions;

		if (launchOptions) {
			// Unsubscribing first keeps the handler and registry entry from being added twice when
			// SetUp runs more than once.
			UnregisterLaunch();
			RegisterLaunch();
		}
	}

	private void FeatureCheck(bool init = false) {
		if (init == true) {
			SetUp(FeatureLocker.Instance.GetFeatureFromName(featureName));
		}
		CheckLock();
	}

	public void LaunchFeature(string launchName) {
		if (launchOptions && launchName == featureName) {
			// In the game scene with no LoadSceneButton to click, the launch falls back to
			// returning to the main menu.
			if (isGameScene && loadSceneButton == null) {
				FeatureLocker.Instance.BackToMainMenu();
				UnregisterLaunch();
				return;
			}

			if (loadSceneButton != null) {
				loadSceneButton.OnClick();
			} else if (null == this.gameObject || null == this.transform) { // in case this Behaviour goes away
				Debug.LogWarning ("Getting a null transform on " + this.name + ", featureCreeper for " + featureName);
			} else {
				// Without a scene button, OnClick is sent to this object and then to every
				// descendant, depth first.
				RecurisivelySendMessage(this.transform);
			}

			FeatureLocker.featureToLaunch = string.Empty;
			UnregisterLaunch();
		}
	}

	private void RecurisivelySendMessage(Transform t) {
		if (null == t) {
			Debug.LogWarning ("Getting a null transform on " + this.name + ", featureCreeper for " + featureName);
			return;
		}

		t.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);

		if (t.childCount > 0) {
			foreach (Transform child in t) {
				if (null == child) {
					Debug.LogWarning ("Getting a null child transform on " + this.name + ", featureCreeper for " + featureName);
					continue;
				}
				RecurisivelySendMessage(child);
			}
		}
	}
	
	private void CheckLock() {
		if (alreadyUnlocked == true) {
			return;
		}

		if (purchaseRequired == true && FeatureLocker.PlayerIsPurchaser == false) { // check to see if they are purchaser
			// Hidden when hidesInstead is false and shown when it is true; purchase-gated features
			// stay locked and keep listening until a purchase reruns the check.
			NGUITools.SetActive(this.gameObject, hidesInstead == false ? false : true);
			return;
		} 

		// Example: with unlockLevel 10 and PlayerLevel 12 the object unlocks once and stops
		// listening; with PlayerLevel 8 it stays locked until the next check.
		if (FeatureLocker.Instance.PlayerLevel >= unlockLevel) {
			alreadyUnlocked = true;
			this.UnregisterCheck();
			this.UnregisterLaunch();
			NGUITools.SetActive(this.gameObject, hidesInstead == false ? true : false);
		} else {
			NGUITools.SetActive(this.gameObject, hidesInstead == false ? false : true);
		}
	}
}
