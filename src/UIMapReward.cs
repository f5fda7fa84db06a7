/*
 * Runs the level-up window. Each time it is enabled, it shows the player's new level, plays the
 * open tweens and picks the reward text and button label from the Economy flags. Pressing the
 * button grants the flagged rewards, such as coins, doubled credits, a mini-game or a purchase
 * doubler, then plays the window's close tweens in reverse and deactivates it. For coin rewards, a
 * delayed Invoke shows the coin cluster. InitializeAnimations cancels pending invokes so that
 * reopening the window starts clean.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIMapReward : MonoBehaviour {

	#region Localization Variables
	private const string REWARD_KEY = "Free_Credit";
	private const string PERIODIC_KEY = "periodicIncrease";
	private const string DOUBLEXP_KEY = "doubleEXP";
	private const string DOUBLEREWARD_KEY = "doubleReward";
	private const string DOUBLEPURCHASE_KEY = "doublePurchase";
	private const string GAME_KEY = "bonusGame";
	private const string COLLECT_KEY = "COLLECT";
	private const string CONTINUE_KEY = "CONTINUE";
	private const string PLAY_KEY = "PLAY";
	private const string MAX_BET_KEY = "max_bet_increase";
	#endregion

	// Show reward when player levels up
	public LevelUpRewardCluster rewardsCluster;	//Point animation about credits
	private string locationName = string.Empty;			//Name of the new unlocked location
	public float rewardsClusterDelay = 0.5f;			//delay for setting rewards active

	public UILabel levelLabel; 				// New level number
	public UITweener windowScaleTween;		// Scale tween effect
	public UITweener windowBGFadeTween;		// BG alpha tween effect

	public UIButton collectButton;			// Collect button
	public UILabel collectLabel;			// Collect button label
	public UISprite locationSprite;			// Unlocked location sprite
	public UILabel detailLabel;				// Details of location
	public GameObject betIncrGroup;			// Group containing bet increase icon and label
	public UILabel betIncrLabel;			// Label that contains increased bet

	public GameObject bgCollect;
	public GameObject bgContinue;

	/// <summary>
	/// Keeps the click handler from being subscribed twice, since OnEnable runs on every opening
	/// but Unregister runs only on destroy.
	/// </summary>
	bool hasRegistered = false;

	// Called when window is opened
	void OnEnable () {
		if (!hasRegistered) {
			Register ();
		}
		levelLabel.text = App.Player.level.ToString ();
		MonoSingleton<SlotsSounds>.Instance.PlaySound (MonoSingleton<SlotsSounds>.Instance.rewards.levelUp, "UI");
		InitializeAnimations ();
		SetUpRewardType();

		// Only a non-null result from IsNewMachineUnlocked is recorded; it is looked up a second
		// time to pass it along.
		if (SlotsApp.Data.IsNewMachineUnlocked (App.Player.level) != null) {
			SlotsApp.Data.AddNewlyUnlockedLocations (SlotsApp.Data.IsNewMachineUnlocked (App.Player.level));
		}
	}
	void OnDisable() {
		NGUITools.SetActive (rewardsCluster.gameObject, false);

		// The share popup opens only when the window closes at exactly player level 4 and a share
		// dialog is available.
		if (App.Player.level == 4 && FacebookPlugin.CanShareDialog()) {
			ShareViralPopup.Mode = "facebook";
			ConnectionlessPopupManager.EnableWindow<ShareViralPopup> (128, true);
		}
	}

	#region Initialization Functions

	//Called when destroying this object
	void OnDestroy() {
		Unregister ();
	}

	//Initialize window animations
	void InitializeAnimations() {
		collectButton.isEnabled = true;
		RewardsClusterSetActive (false);
		NGUITools.SetActive (rewardsCluster.coinStackManager.gameObject, false);
		NGUITools.SetActive (rewardsCluster.gameObject, false);

		CancelInvoke (); //in case player spam taps, ensure that rewardsCluster doesn't get 2 coin-fill steps

		// Reset before Play makes both tweens replay from the start on every opening instead of
		// resuming where they last ended.
		windowScaleTween.Reset ();
		windowScaleTween.Play (true);	
		
		windowBGFadeTween.Reset ();
		windowBGFadeTween.Play (true);

	}

	//Close animation
	void CloseAnimation() {
		windowScaleTween.Play (false);	
		windowBGFadeTween.Play (false);
		// Waits for the reversed scale tween's full length before deactivating; deactivation then
		// runs OnDisable.
		StartCoroutine (yieldCloseWindow(windowScaleTween.duration + windowScaleTween.delay));
	}

	//Close window
	IEnumerator yieldCloseWindow(float delay) {
		yield return new WaitForSeconds (delay);
		MapHandler.Instance.mapManager.PlayAlphaTween();
		NGUITools.SetActive (gameObject, false);
	}

	/// <summary>
	/// Gets the localized string for level up rewards.
	/// </summary>
	/// <returns>The localized string.</returns>
	/// <param name="key">Key.</param>
	private string GetLocalizedString(string key) {
		// Keys not listed return an empty string; several entries are fixed English text rather
		// than localization lookups.
		string localizedString = string.Empty;
		switch (key) {
		case REWARD_KEY:
			localizedString = Localization.Localize ("free_chips_upper", "Free Coins!");
			break;
		case PERIODIC_KEY:
			localizedString = "Login Bonus Now Worth";
			break;
		case DOUBLEXP_KEY:
			localizedString = "Next 20 Spins are Double XP!";
			break;
		case DOUBLEREWARD_KEY:
			localizedString = "We doubled your Coin Balance!";
			break;
		case DOUBLEPURCHASE_KEY:
			localizedString = "Recieve double coins on next purchase!";
			break;
		case GAME_KEY:
			localizedString = "Bonus Game!";
			break;
		case COLLECT_KEY:
			localizedString = Localization.Localize("collect", COLLECT_KEY);
			break;
		case CONTINUE_KEY:
			localizedString = Localization.Localize(CONTINUE_KEY, CONTINUE_KEY);
			break;
		case PLAY_KEY:
			localizedString = PLAY_KEY;
			break;
		case MAX_BET_KEY:
			localizedString = Localization.Localize(MAX_BET_KEY, "Max Bet Increase!");
			break;
		}
		return localizedString;
	}

	/// <summary>
	/// Called when the player will completed the level up level up window.
	/// </summary>
	private void SetUpRewardType() {
		if (betIncrGroup) {
			betIncrGroup.SetActive(false);
		}
		if (bgCollect && bgContinue) {
			bgCollect.SetActive(true);
			bgContinue.SetActive(false);
		}
		// The first two branches exclude each other, but each later independent check overwrites
		// detailLabel and collectLabel. When several flags are set, the last one checked,
		// nextPurchase2X, decides the text.
		if (Economy.incLevelCreditBonus) {
			Debug.LogWarning ("increase level credit bonus");
			detailLabel.text = GetLocalizedString(REWARD_KEY);
			Invoke(@"ShowRewardsCluster", rewardsClusterDelay);

			collectLabel.text = GetLocalizedString(COLLECT_KEY);
		} else if (Economy.incMaxBet) {
			Debug.LogWarning ("increase max bet");
			detailLabel.text = GetLocalizedString(MAX_BET_KEY);
			
			collectLabel.text = GetLocalizedString(CONTINUE_KEY);

			if (betIncrGroup && betIncrLabel) {
				betIncrGroup.SetActive(true);
				// Shows the highest bet entry multiplied by the machine's line count.
				betIncrLabel.text = (Economy.getBet(Economy.getBetCount() - 1) * SlotsEngine.Instance.machine.numberOfLines).ToString(); 
			}

			if (bgCollect && bgContinue) {
				bgCollect.SetActive(false);
				bgContinue.SetActive(true);
				// If the selected bet was the previous highest entry, the selection moves up to
				// the new maximum. This check sits inside the background block, so it runs only
				// when both backgrounds are assigned.
				if (SlotsEngine.Instance.betLevelSelection == Economy.getBet (Economy.getBetCount () - 2)) {
					SlotsEngine.Instance.SetMaxBetLevel ();
				}
			}
		}
		if (Economy.incPeriodicBonus) {
			Debug.LogWarning ("increase login bonus");
			detailLabel.text = GetLocalizedString(PERIODIC_KEY) + " " + Economy.periodicCreditBonus.ToString();

			collectLabel.text = GetLocalizedString(CONTINUE_KEY);
		}
		if (Economy.doubleXP20Spins) {
			Debug.LogWarning ("double xp 20 spins");
			detailLabel.text = GetLocalizedString(DOUBLEXP_KEY);
			
			collectLabel.text = GetLocalizedString(CONTINUE_KEY);
		}
		if (Economy.doubleCredits) {
			Debug.LogWarning ("double credits");
			detailLabel.text = GetLocalizedString(DOUBLEREWARD_KEY);
			Invoke(@"ShowRewardsCluster", rewardsClusterDelay);
			
			collectLabel.text = GetLocalizedString(COLLECT_KEY);
		}
		if (Economy.bonusGame) {
			Debug.LogWarning ("bonus game");
			detailLabel.text = GetLocalizedString(GAME_KEY);
			
			collectLabel.text = GetLocalizedString(PLAY_KEY);
		}
		if (Economy.nextPurchase2X) {
			Debug.LogWarning ("next purchase 2x");
			detailLabel.text = GetLocalizedString(DOUBLEPURCHASE_KEY);
			
			collectLabel.text = GetLocalizedString(CONTINUE_KEY);
		}
	}

	#endregion

	#region Button Functions
	//Register events
	private void Register(){
		// The handler is attached to the button's GameObject through NGUI's UIEventListener and
		// removed again in Unregister.
		UIEventListener.Get(collectButton.gameObject).onClick += onCollectButtonClicked;
		hasRegistered = true;
	}

	//Unregister events
	private void Unregister(){
		UIEventListener.Get(collectButton.gameObject).onClick -= onCollectButtonClicked;
		hasRegistered = false;
	}

	//Collect button functions
	private void onCollectButtonClicked(GameObject sender){
		HandleClick ();
	}

	/// <summary>
	/// Handles the click for level up level up windows.
	/// </summary>
	private void HandleClick() {
		// Disabling the button blocks repeat grants while the close is pending;
		// InitializeAnimations enables it again on the next opening.
		collectButton.isEnabled = false;
		if (Economy.incLevelCreditBonus) {
			rewardsCluster.coinStackManager.CashOutStacks();
			PlayerScore.Instance.AddCredits(
				(decimal)Economy.levelCreditBonus, 1.3f);
		}
		if (Economy.doubleCredits) {
			// The balance is read before the stacks cash out and credits are added, so the amount
			// added equals the balance at the moment of the click.
			decimal tempCredit = App.Player.credits;
			rewardsCluster.coinStackManager.CashOutStacks();
			PlayerScore.Instance.AddCredits(
				tempCredit, 1.3f);
		}
		if (Economy.bonusGame) {
			SlotsEngine.Instance.machine.minigameCreditValue = 0;
			MonoSingleton<GameControlUI>.Instance.PlayMiniGame((decimal)App.Player.level, true);
		}
		if (Economy.nextPurchase2X) {
			// The stat is set to 1 whether or not the key exists, then saved right away.
			if (App.Player.PLAYER_STATS.ContainsKey ("Purchase_Doubler")) {
				App.Player.PLAYER_STATS["Purchase_Doubler"] = 1;
			} else {
				App.Player.PLAYER_STATS.Add ("Purchase_Doubler", 1);
			}
			App.Player.SaveState();
		}
		// Closing starts one second after the click; a reopening before then cancels it through
		// CancelInvoke.
		Invoke (@"CloseAnimation", 1.0f);
	}
	#endregion

	/// <summary>
	/// Shows the rewards cluster.
	/// </summary>
	private void ShowRewardsCluster() {
		RewardsClusterSetActive (true);
	}

	/// <summary>
	/// Sets the rewards cluster to be active or inactive
	/// </summary>
	/// <param name="isActive">If set to <c>true</c> is active.</param>
	private void RewardsClusterSetActive(bool isActive) {
		// The cluster is activated before InitMapReward runs, so its setup happens on an active
		// object.
		NGUITools.SetActive (rewardsCluster.gameObject, isActive);

		if (isActive) {
			rewardsCluster.InitMapReward ();
		}
	}
}
