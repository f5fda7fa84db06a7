using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class BonusWheelWindow : ConnectionlessPopupSingleton<BonusWheelWindow>
{
	public UIRadialGrid grid;
	public GameObject wedge;
	public GoEaseType spinStage1Type;
	public GameObject spinButton;
	public UILabel numSpinsLabel;
	public UILabel timeLabel;
	public CountUpFormatLabel totalCounter;
	public GameObject continueButton;
	public LightEffects lightEffects;

	public GameObject wheelGroup;
	public GameObject storeGroup;
	public UILabel[] storeLabels;
	public GameObject winGroup;
	public GameObject addJackpotGroup;
	public GameObject wedgeHighlight;
	public UISprite spinButtonSprite;
	public ParticleSystem coinLauncher;
	public GameObject buyButton;
	public GameObject jackpotGroup;
	public GameObject jackpotButton;
	public GameObject doubleJackpotGroup;

	/// <summary>
	/// Number of wedges.
	/// </summary>
	public int count = 20;

	/// <summary>
	/// Number of full rotations in Degrees.
	/// </summary>
	public int rotations = 2;

	/// <summary>
	/// Starting Spin Speed in Degrees.
	/// </summary>
	public float startForce = -36f;

	/// <summary>
	/// The stage1 duration before the wheel reaches the end of the tween.
	/// </summary>
	public float stage1Duration = 3f;

	/// <summary>
	/// The stage2 movement type.
	/// </summary>
	public GoEaseType spinStage2Type = GoEaseType.CubicInOut;

	/// <summary>
	/// The stage2 duration before the wheel reaches the end of the tween.
	/// </summary>
	public float stage2Duration = 10f;

	/// <summary>
	/// The stage3 movement type.
	/// </summary>
	public GoEaseType spinStage3Type = GoEaseType.ElasticPunch;

	/// <summary>
	/// Spin Speed Ending in Degrees.
	/// </summary>
	public float stopForce = 36f;

	/// <summary>
	/// The stage3 duration before the wheel reaches the end of the tween.
	/// </summary>
	public float stage3Duration = 3f;

	/// <summary>
	/// The idle spin button color.
	/// </summary>
	public Color idleSpinColor = Color.green;

	/// <summary>
	/// The active spin button color.
	/// </summary>
	public Color activeSpinColor = Color.white;

	/// <summary>
	/// The bonus wheel wedges.
	/// </summary>
	public List<WheelWedgeData> BWW = new List<WheelWedgeData>();

	/// <summary>
	/// Gets a value indicating whether this <see cref="BonusWheelWindow"/> is spinning.
	/// </summary>
	/// <value><c>true</c> if this instance is spinning; otherwise, <c>false</c>.</value>
	public bool IsSpinning {
		get {
			return this.isSpinning;
		}
	}

	GoTweenChain tweenChain;
	bool isSpinning;

	/// <summary>
	/// Reference to the Wheel Tally Close Animation
	/// </summary>
	public BonusWheelTallyCloseAnimation tallyCloseAnimation;

	/// <summary>
	/// The wheel spin sound.
	/// </summary>
	public AudioClip wheelSpinSound;

	/// <summary>
	/// The wheel stop sound.
	/// </summary>
	public AudioClip wheelStopSound;

	/// <summary>
	/// The wheel win sound.
	/// </summary>
	public AudioClip wheelWinSound;

	/// <summary>
	/// The wheel spin sound.
	/// </summary>
	private AudioSource wheelSpinLooping;

	/// <summary>
	/// The daily jackpot label.
	/// </summary>
	public UILabel jackpotLabel;

	/// <summary>
	/// Must match the Grand Wedge value in
	/// BonusWheelManager.wedgeGrades.
	/// </summary>
	public int dailyJackpotTotal;

	private bool jackpotClaimed;

	/// <summary>
	/// The light effects.
	/// </summary>
	public LightEffects jplightEffects;

	/// <summary>
	/// The coin Label.
	/// </summary>
	public UILabel coinLabel;

	/// <summary>
	/// The duration for the numbers to scale from 0 to the total merit points.
	/// </summary>
	public float countDuration = 5;

	/// <summary>
	/// The final results duration.
	/// </summary>
	public float finalResultsDuration = 1.5f;

	/// <summary>
	/// The current value.
	/// </summary>
	private decimal currentValue;

	/// <summary>
	/// Gets or sets the current value and updates
	/// all linked UI Labels using the new value.
	/// </summary>
	/// <value>The current value.</value>
	public decimal CurrentValue {
		get {
			return this.currentValue;
		}

		set {
			currentValue = value;
			UpdateCoinLabel (currentValue);
		}
	}
	private AudioSource countUpSound;
	public TweenPosition jackpotTweenPos;

	// These are the effects that should be closed when the window itself is closed
	[SerializeField]
	private UITweener[] windowCloseTweens;

	[SerializeField]
	private UITweener WheelGroupTween;

	[SerializeField]
	private UITweener StoreGroupTween;

	[SerializeField]
	private UITweener JackpotGroupTween;

	private decimal total;

	private decimal GetCachedPrize()
	{
		if (PlayerPrefs.HasKey("BonusWheelPrizeCache"))
		{
			return decimal.Parse(PlayerPrefs.GetString("BonusWheelPrizeCache"));
		}

		return 0;
	}

	#region MonoBehaviour

	void OnEnable()
	{
		Register();

		//To Open The SpecialOffer.
		if(BonusWheelManager.Instance.openStoreFirst)
		{
			BonusWheelManager.Instance.openStoreFirst = false;
			SetActiveStoreGroup(true);
			SetActiveWheelGroup(false);
		}
		else
		{
			// If we have spin left, then show that part of the window
			if(BonusWheelManager.NumberOfSpinsStatic <= 0)
			{
				// If we don't have spins left, check to see if we have a cached bonus to collect
				// We have a cached bonus we need to handle, do that now
				if(GetCachedPrize() > 0 || BonusCollect.CanCollect())
				{
					total = GetCachedPrize();
					InitBonusCollectWindow();
					NGUITools.SetActive(this.gameObject, false);
					return;
				}
			}

			ShowMainWheelScreen(null);
		}

		//nice to have, but not required
		NGUITools.SetActive(continueButton, true);

		//ensure the UI is synced with the manager data
		UpdateUI(null);

		// ensure that the light effects are idle.
		lightEffects.ChangeState(BaseLightEffects.STATE.IDLE);

		// These should be turned off.
		SetActiveWinGroup(false);

		// Turn the buy this button on
		SetActiveBuyButton(true);
		SetActiveAddJackpotGroup(false);
		SetActiveAddJackpotButton(true);

		// Setup the credits for each tab
		SetUpStoreLabels();
	}

	void Start()
	{
		//prepare the positions of all the wedges based on their bonusWheel values.
		SetJackpot();
		PrepareWheel();
	}

	void Update()
	{
		UpdateSpinTimeLabel();

		if (this.winGroup.activeSelf)
		{
			this.winGroup.transform.localRotation = this.grid.transform.localRotation;
		}
	}

	void LateUpdate()
	{
	}

	void OnDisable()
	{
		Unregister();

		// ensure that the light effects are off.
		this.lightEffects.ForceStopAllAnimations();
	}
	#endregion

	/// <summary>
	/// Populates the list.
	/// </summary>
	void PopulateList ()
	{
		if (BWW.Count != this.count)
		{
			for (int i = 0; i < this.count; i++)
			{
				// Spawn.
				WheelWedgeData WWD = NGUITools.AddChild (this.grid.gameObject, this.wedge).GetComponent<WheelWedgeData> ();

				// Add to list.
				BWW.Add (WWD);
			}
		}

		// Resets The Position of Each Wedge
		this.grid.Reposition();
	}

	/// <summary>
	/// Prepares the wheel.
	/// </summary>
	public void PrepareWheel ()
	{
		PopulateList ();

		// Set New Info to Each Wedge.
		int jackpotWedgeIndex = 0;

		for (int i = 0; i < count; i++)
		{
			// Get wedge info from BonusWheelManger with a given reward and index.
			int wedgeGradeIndex = BonusWheelManager.Instance.GetGradeIndexFromValue(Economy.bonusWheel[i]);

			if (BonusWheelManager.Instance.wedgeGrades[wedgeGradeIndex].uniqueName == "Jackpot")
			{
				jackpotWedgeIndex = i;
			}

			float angle = 90 - BWW[i].transform.localRotation.eulerAngles.z;

			// Makes sure  that angle doesn't have a -0 value
			if (angle <= -1)
				angle += 360;

			BWW[i].SetWedge (BonusWheelManager.Instance.wedgeGrades[wedgeGradeIndex].value,
				             BonusWheelManager.Instance.wedgeGrades[wedgeGradeIndex].uniqueName,
				             BonusWheelManager.Instance.wedgeGrades[wedgeGradeIndex].textColor,
				             BonusWheelManager.Instance.wedgeGrades[wedgeGradeIndex].effectColor,
				             BonusWheelManager.Instance.wedgeGrades[wedgeGradeIndex].wedgeColor,
				             BonusWheelManager.Instance.wedgeGrades[wedgeGradeIndex].frameColor,
				             angle,
				             BWW[i].transform.localRotation.eulerAngles.z,
				             "{0:#,##0}");
		}

		// Current wedge is the 'Grand Prize Wedge'.
		// Determine the next 6 possible wedge position.
		int start = jackpotWedgeIndex - 3;
		int end = jackpotWedgeIndex + 3;

		System.Random random = new System.Random ();
		int random_range = random.Next (start, end + 1);

		// Hard code the Grand Prize Wedge to a predetermine position.
		int resultIndex = (random_range + this.BWW.Count) % this.BWW.Count;
		
		this.grid.gameObject.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, BWW[resultIndex].angle));
	}

	#region Event Handlers
	void Register()
	{
		UIEventListener.Get (this.spinButton).onClick += this.SpinButtonClick;
		this.gameObject.AddEventListener("BonusWheelUpdateUI", BonusWheelManager.Instance.gameObject, new Action<IEventObject>(UpdateUI));
		this.gameObject.AddEventListener("ReturnToMainWheelScreen", BonusWheelManager.Instance.gameObject, new Action<IEventObject>(ShowMainWheelScreen));
	}

	void Unregister()
	{
		UIEventListener.Get (this.spinButton).onClick -= this.SpinButtonClick;

		if (BonusWheelManager.Instance != null)
		{
			this.gameObject.RemoveEventListener("BonusWheelUpdateUI", BonusWheelManager.Instance.gameObject, new Action<IEventObject>(UpdateUI));

			this.gameObject.RemoveEventListener("ReturnToMainWheelScreen", BonusWheelManager.Instance.gameObject, new Action<IEventObject>(ShowMainWheelScreen));
		}
	}

	/// <summary>
	/// Raises the spin button click event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	void SpinButtonClick(GameObject sender)
	{
		this.Spin();
	}

	void UpdateUI (IEventObject ieObject)
	{
		this.SetActiveAddJackpotButton(!BonusWheelManager.Instance.HasPurchasedJackpotWedge);
		this.UpdateSpinCountLabel (BonusWheelManager.Instance.NumberOfSpins);
	}

	void ShowMainWheelScreen (IEventObject ieObject)
	{
		// NOTE: The BonusWheel will fail to spin due to AddJackpot as it is locking Spin.
		// Turn off the Add Jackpot Group.
		this.SetActiveAddJackpotGroup(false);

		// Show the Wheel Group.
		this.SetActiveStoreGroup(false);
		this.SetActiveWheelGroup (true);

		this.WheelGroupTween.Play(false);
		this.StoreGroupTween.Reset();
		this.JackpotGroupTween.Reset();
	}
	#endregion

	#region Update UI Methods
	void UpdateSpinTimeLabel()
	{
		this.timeLabel.text = Localization.Localize("next_free_spin", string.Empty) + 
		BonusWheelManager.Instance.TimerMessage;
	}

	void UpdateSpinCountLabel (int num)
	{
		this.numSpinsLabel.text = num.ToString();
	}

	void ChangeSpinButtonColor()
	{
		if (BonusWheelManager.Instance.NumberOfSpins > 0)
		{
			if (this.isSpinning)
			{
				this.spinButtonSprite.color = this.activeSpinColor;
			}
			else
			{
				this.spinButtonSprite.color = this.idleSpinColor;
			}
		}
		else
		{
			this.spinButtonSprite.color = this.activeSpinColor;
		}
	}
	#endregion

	#region Spin Methods
	void SetJackpot ()
	{
		this.dailyJackpotTotal = (int)BonusWheelManager.Instance.wedgeGrades[0].value;
		this.jackpotLabel.text = this.dailyJackpotTotal.ToString("#,##0");
	}

	/// <summary>
	/// Spin the wheel if the currently has spins.
	/// </summary>
	private void Spin ()
	{
		if (this.isSpinning)
		{
			return;
		}

		if (BonusWheelManager.Instance.NumberOfSpins <= 0)
		{
			this.buyButton.SendMessage("OnClick");
			return;
		}

		this.SetActiveWinGroup (false);
		NGUITools.SetActive (this.continueButton, false);
		this.SetActiveBuyButton (false);
		this.SetActiveAddJackpotButton(false);

		// We are using a spin so make sure everything seems right and keep the streak going
		this.isSpinning = true;

		Economy.spinBonusWheel ();

		// The angle that the wheel should end on, the result.
		float toValue = BWW[Economy.bonusWheelResultIndex].angle;

		// Highlight Wedge Position in Relation to the Indicator.
		this.wedgeHighlight.transform.localRotation = Quaternion.Euler(new Vector3 (0, 0, BWW[Economy.bonusWheelResultIndex].highlightAngle));

		// Stop the lights from going.
		this.lightEffects.ForceStopAllAnimations ();

		// Decrement our spins
		BonusWheelManager.Instance.RemoveSpins (1);

		// Turn off the button to prevent double spin
		this.ToggleSpinCollider (false);

		// Value representing number of rotations.
		float rotationCombination = 360 * this.rotations;

		// Stage 1
		this.tweenChain = new GoTweenChain ();

		GoTweenConfig config1 = new GoTweenConfig()
			.localEulerAngles (new Vector3(0, 0, this.startForce), true)
			.setEaseType (this.spinStage1Type)
			.onComplete ((AbstractGoTween chargeComplete) => 
			{
			this.lightEffects.ChangeState (BaseLightEffects.STATE.ACTION);
		}
		);

		// Stage 2
		GoTweenConfig config2 = new GoTweenConfig()
			.localEulerAngles(new Vector3(0, 0, (rotationCombination + toValue)), false)
			.setEaseType (this.spinStage2Type)
			.onComplete ((AbstractGoTween spinStage2Complete) => 
			{
			DetermineWin ();
		}
		);

		// Stage 3
		GoTweenConfig config3 = new GoTweenConfig()
			.localEulerAngles(new Vector3(0, 0, this.stopForce), true)
			.setEaseType (this.spinStage3Type)
			.onComplete ((AbstractGoTween punchComplete) => 
			{
			OnSpinComplete (toValue);
		}
		);
		
		GoTween tween1 = new GoTween (this.grid.gameObject.transform, stage1Duration, config1);
		GoTween tween2 = new GoTween (this.grid.gameObject.transform, stage2Duration, config2);
		GoTween tween3 = new GoTween (this.grid.gameObject.transform, stage3Duration, config3);

		this.tweenChain
			.append (tween1)
			.append (tween2)
			.append (tween3)
			.autoRemoveOnComplete = true;

		// start the chain up.
		this.tweenChain.play ();

		this.wheelSpinLooping = SoundManager.PlaySFX (wheelSpinSound, looping: true);
	}

	private void OnSpinComplete (float angle)
	{
		// Make Sure it matches the angle in the Dictionary.
		this.grid.gameObject.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, angle));

		this.ToggleSpinCollider (true);
		this.lightEffects.ChangeState (BaseLightEffects.STATE.IDLE);
		this.isSpinning = false;
		this.SetActiveWinGroup(false);
		this.SetActiveBuyButton(true);
		this.SetActiveAddJackpotButton(true);
	}
	
	void StopWheelSound()
	{
		//stop the looping sound and start the end spin sound
		if (this.wheelSpinLooping)
		{
			SoundManager.StopSFXObject (this.wheelSpinLooping);
		}

		SoundManager.PlaySFX (this.wheelStopSound);

		//delay it a little so that it goes off after the wheel stop  - from feedback
		SoundManager.PlaySFX (this.wheelWinSound, false, 0.3f);
	}

	/// <summary>
	/// Determines win state. Check if the result winning was the same as the 'Grand Prize Wedge' (actually named 'Jackpot').
	/// Increment the Total Wedge and update the user Credit total.
	/// Reward them with the result (prize wedge). Also handles the Jackpot Sequence if there was a win.
	/// </summary>
	void DetermineWin ()
	{
		if (Economy.bonusWheelResult == this.dailyJackpotTotal)
		{
			this.SetActiveJackpotWin(true);
		}

		// make the particles shoot out and show win
		this.coinLauncher.Play();
		this.SetActiveWinGroup (true);

		// stop the spinning of the wheel and anything else that needs to adjust
		this.StopWheelSound ();

		// add the last result to our total
		this.total += Economy.bonusWheelResult;
		this.totalCounter.SetText(this.total);

		// show the continue button now that we're done.
		NGUITools.SetActive (continueButton, true);

		#region Feathers ?.
		DailyGoalsManager.sendEvent(GoalType.Collect, 1);
		AdsNonBuyerScore.Instance.Call(AdsNonBuyerScore.Actions.Bonus_Farming);
		#endregion
		
		if (FeatureLocker.FeatureExists("CLUBS") && FeatureLocker.IsFeatureUnlocked("CLUBS", 10))
		{
			ClubManager.contribute(ClubManager.ClubPointsEarned_CollectBonus, ContributionCondition.BONUS_COLLECT, true);
		}

		// Cache the Reward Wedge until Collected
		PlayerPrefs.SetString("BonusWheelPrizeCache", total.ToString());
	}
	#endregion

	#region Helpers
	void ToggleSpinCollider(bool isActive)
	{
		this.spinButton.collider.enabled = isActive;
	}

	void SetActiveWinGroup (bool isActive)
	{
		NGUITools.SetActive (this.winGroup, isActive);
	}

	void SetActiveBuyButton (bool isActive)
	{
		NGUITools.SetActive (this.buyButton, isActive);
	}

	void SetActiveWheelGroup (bool isActive)
	{
		NGUITools.SetActive (this.wheelGroup, isActive);
	}

	void SetActiveStoreGroup (bool isActive)
	{
		NGUITools.SetActive (this.storeGroup, isActive);
	}

	void SetActiveAddJackpotGroup (bool isActive)
	{
		NGUITools.SetActive (this.addJackpotGroup, isActive);
	}

	void SetActiveJackpotWin (bool isActive)
	{
		if (isActive == true)
		{
			this.ShowJackpot();
		}
		else
		{
			this.CloseJackpot();
		}
	}

	void SetActiveAddJackpotButton (bool isActve)
	{
		// Turn off the Jackpot Button when we're spinning Jackpot.
		if (this.isSpinning)
		{
			NGUITools.SetActive (this.jackpotButton, false);
			
			if (this.doubleJackpotGroup)
			{
				NGUITools.SetActive (this.doubleJackpotGroup, true);
			}
			
			return;
		}
		
		// Turn off the Jackpot Button when we've already purchased.
		if (BonusWheelManager.Instance.HasPurchasedJackpotWedge)
		{
			NGUITools.SetActive (this.jackpotButton, false);
			
			if (this.doubleJackpotGroup)
			{
				NGUITools.SetActive (this.doubleJackpotGroup, true);
			}
			
			return;
		}
		
		NGUITools.SetActive (this.jackpotButton, isActve);
		
		if (this.doubleJackpotGroup)
		{
			NGUITools.SetActive (this.doubleJackpotGroup, !isActve);
		}
	}

	void SetUpStoreLabels ()
	{
		// Get every 'SpinWheel' credit multiplier from the server
		int i = 0;
		
		foreach (var item in SpinWheelPurchaseHandler.SpecialPurchases())
		{
			if (item.ContainsKey("credits")) // A 'SpinWheel' has a credits key.
			{
				var credit_multiplier = decimal.Parse(item["credits"], NumberStyles.Any);
				storeLabels[i].text = credit_multiplier.ToString(Game.numberFormatInt);
				i++;
			}
		}
	}

	/// <summary>
	/// Add another spin until its locked true.
	/// </summary>
	private void AddSpinCheat()
	{
		if (Application.isEditor)
		{
			BonusWheelManager.Instance.AddSpins(1);
		}
	}
	#endregion

	#region Grand Wedge Sequence Methods
	/// <summary>
	/// Play the countup animation.
	/// </summary>
	/// <param name="targetValue">Target value.</param>
	public void Play(decimal targetValue)
	{
		StartCoroutine(DoEffect(targetValue));
	}

	/// <summary>
	/// Updates the coin label.
	/// </summary>
	/// <param name="currentValue">Current value. (As a coin balance)</param>
	private void UpdateCoinLabel(decimal currentValue)
	{
		this.coinLabel.text = currentValue.ToString(Game.numberFormatInt);
	}

	/// <summary>
	/// Count up coins with the sound and coin label.
	/// </summary>
	/// <param name="targetValue">Target value.</param>
	public IEnumerator DoEffect(decimal targetValue)
	{
		yield return new WaitForSeconds(jackpotTweenPos.duration + jackpotTweenPos.delay + 0.1f);
		StartCountUp(targetValue);
	}

	private void StartCountUp(decimal targetValue)
	{
		currentValue = 0;
		StartCoroutine(CountUp(targetValue));
	}
	
	private IEnumerator CountUp(decimal targetValue)
	{
		// Rate at which the spins' value will be increased per frame.
		decimal incrementPerFrame = (targetValue - currentValue) / (decimal)countDuration;
		
		// Start counting up
		while (currentValue < targetValue)
		{
			// Update the current value based off of the speed up, the increment rate, and the time between frames
			currentValue += incrementPerFrame * (decimal)Time.deltaTime;
			
			// Update the UI and the UI
			UpdateCoinLabel(currentValue);
			
			// Wait a little
			yield return null;
		}

		GoTweenConfig punchConfiguration = new GoTweenConfig()
			.localPosition(new Vector3(0f, 10, 0f), false)
			.setEaseType(GoEaseType.ElasticPunch)
			.onComplete((completed) => {
			OnPunchComplete();
		});

		Go.to (this.coinLabel.transform, 0.5f, punchConfiguration);

		// Once we have exited the loop, the current value should be equal to the target value, but we want to make sure
		currentValue = targetValue;
		
		// Update the UI to tell the player how many Spin Coins they earned
		UpdateCoinLabel(currentValue);
	}

	void OnPunchComplete()
	{
		this.jackpotTweenPos.Play(false);
		Invoke ("CloseJackpot", this.jackpotTweenPos.duration + this.jackpotTweenPos.delay);
	}

	private void ShowJackpot()
	{
		// Play the entral jackpot win tweens.
		this.jackpotTweenPos.Reset();
		this.jackpotTweenPos.Play(true);
		
		//show the Jackpot Panel to display the results.
		NGUITools.SetActive(this.jackpotGroup, true);
		
		// Clear the Text within the Wheel.
		this.coinLabel.text = string.Empty;
		
		//play the lights
		this.jplightEffects.Idle1();
		
		//play the counting with the sound
		this.Play((decimal)this.dailyJackpotTotal);
	}

	private void CloseJackpot()
	{
		//stop the jackpot lights
		this.jplightEffects.ForceStopAllAnimations();
		NGUITools.SetActive(this.jackpotGroup, false);
		
		// Let the visualizer update itself
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
	#endregion

	#region Bonus Collection Methods

	/// <summary>
	/// Show Bonus Unavailable Window
	/// </summary>
	public void ShowBonusCompleteWindow()
	{
		//no more spins 
		this.lightEffects.ForceStopAllAnimations();
		
		// This will fill and show the collection window, and play the tallies
		this.InitBonusCollectWindow();
		
		float closeTweenTime = 0f;
		
		for (int i = 0; i < this.windowCloseTweens.Length; ++i)
		{
			if ((this.windowCloseTweens[i].delay + this.windowCloseTweens[i].duration) > closeTweenTime)
			{
				closeTweenTime = this.windowCloseTweens[i].delay + this.windowCloseTweens[i].duration;
			}
			
			this.windowCloseTweens[i].Play(false);
		}
		
		// Deactivate this window after the DelayInSeconds
		this.DelayCloseBonusWheelComplete(closeTweenTime);
	}

	public decimal GetTotalWheelWinnings()
	{
		return this.total;
	}

	/// <summary>
	/// Show BonusCollect Window
	/// </summary>
	private void InitBonusCollectWindow()
	{
		ConnectionlessPopupManager.EnableWindow<LoginBonusPopup>(120, true);
	}

	/// <summary>
	/// Inited when the BonusCollect is closed
	/// </summary>
	public void HandleBonusCollected()
	{
		// This prevents an issue where the user could accidently open the bonus wheel again.
		this.total = 0;
		PlayerPrefs.SetString("BonusWheelPrizeCache", "0");
	}

	/// <summary>
	/// Close the bonus wheel window after a delay
	/// </summary>
	public void DelayCloseBonusWheelComplete(float delay)
	{
		CancelInvoke();
		Invoke("DeactivateBonusWheelCompleteWindow", delay);
	}

	/// <summary>
	/// Close the bonus wheel window after a delay
	/// </summary>
	private void DeactivateBonusWheelCompleteWindow()
	{
		NGUITools.SetActive(this.gameObject, false);
	}

	#endregion
}
