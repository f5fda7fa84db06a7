/*
 * Runs a timed tapping minigame. StartTapping opens a 10-second window, each tap is counted and
 * shown, and when the timer runs out the player picks a multiplier button. That pick maps the tap
 * count to a tier, rolls a multiplier from a tier-adjusted set of 1 to 5, and adds the payout to
 * the machine's minigame credit. The round state lives in static fields, so sampleGame can
 * simulate a round with the same tiers and limits.
 */
using UnityEngine;

public class TapManager : MonoBehaviour
{
	private TapGameUI tapGameUI;
	
	static decimal tapWorth = .0005M;
	static int minTaps = 28;
	static int maxTaps = 78;
	/// <summary>
	/// Thresholds for tiers 0 to 4. Any count below 36, including one below 28, lands in tier 0.
	/// </summary>
	static int[] tiers = {28,36,45,55,66};
	
	public AudioClip tapSound;
	public AudioClip collectSound;
	
	static decimal winnings = 0;
	
	[SerializeField]
	TapButton[] multiplierButtons;
	
	static float timeToTap = -1f;
	static bool tapping = false;
	static int numTaps = 0;
	
	static bool choosing = false;
	
	bool firstPressed = true;
	
	// Use this for initialization
	public void Start()
	{
		foreach(TapButton button in multiplierButtons)
		{
			button.ButtonSelected += new System.EventHandler(MultiplierButtonPressed);
		}
		tapGameUI = FindObjectOfType(typeof(TapGameUI)) as TapGameUI;
		winnings = 0;
	}
	
	// Update is called once per frame
	public void Update()
	{
		if(!tapping)
		{
			return;	
		}
		timeToTap -= Time.deltaTime;
		if(timeToTap < 0)
		{
			TappingDone();	
		}
	}
	
	#region EVENTS
	
	public void StartTapping()
	{
		numTaps = 0;
		timeToTap = 10f;
		
		tapping = true;
		choosing = false;
		
		tapGameUI.GameCountdown(timeToTap);		
	}
	
	
	void tapButtonClicked()
	{
		if(!tapping)
		{
			return;
		}
		
		numTaps++;
		SoundManager.PlaySFX(tapSound);
		tapGameUI.AddTapAmount(1);
		
	}
	
	void tapButtonPressed()
	{
		if(!tapping)
		{
			return;
		}
		tapGameUI.ChangeTapButtonSprite("button2");
	}
	
	void tapButtonReleased()
	{
		if(!tapping)
		{
			return;
		}
		tapGameUI.ChangeTapButtonSprite("button1");
	}
	
	void TappingDone()
	{
		// The guard makes the timeout fire its UI transition only once per round.
		if(!tapping)
		{
			return;
		}
		tapping = false;
		choosing = true;
		tapGameUI.GameOver();
		tapGameUI.ShowMultiplierWindow();
	}
	
	void MultiplierButtonPressed(object sender, System.EventArgs e)
	{
		if(!choosing)
		{
			return;
		}
		// Cleared first, so a second multiplier press in the same round is ignored.
		choosing = false;

		// decide tier
		
		int t = 4;
		// Steps down from the top tier until the count reaches a threshold or tier 0. For example,
		// 50 taps fails 66 and 55 and stops at tier 2.
		for(; numTaps<tiers[t] && t>0; t--){}
		
		RandomSet wagerSet = new RandomSet();
		wagerSet.addIntRange(1,5);
		// Tier 0 passes 1 and 2 to use, tier 1 passes 1, tier 2 passes nothing, tier 3 passes 5,
		// and tier 4 passes 5 and 4.
		if(t < 2)
			wagerSet.use(1);
		if(t < 1)
			wagerSet.use(2);
		if(t > 2)
			wagerSet.use(5);
		if(t > 3)
			wagerSet.use(4);
		
		decimal wager = (decimal) wagerSet.roll(false);
		
		// final answer		
		numTaps = Mathf.Max(Mathf.Min(numTaps,maxTaps),minTaps);
		// The count is clamped to 28..78 after tiering, so the base passed to calcMinigameWinnings
		// runs from 0.014 to 0.039.
		winnings = SlotsEngine.Instance.machine.calcMinigameWinnings((decimal)numTaps*tapWorth,true)*wager;
		
		(sender as TapButton).RevealValue(wager);
		tapGameUI.ShowScoreMultipliedResults(wager,winnings);
		SoundManager.PlaySFX(collectSound);
		
		
		SlotsEngine.Instance.machine.minigameCreditValue += winnings;
	}
	
	
	public void HideBackgroundGame()
	{
		if(GameControlUI.Instance != null)
		{
			GameControlUI.Instance.SuspendMainGame();
		}
	}
	
	public static decimal sampleGame()
	{
		// The random count is already inside the limits, so no clamp is applied here. This
		// overwrites the static numTaps and winnings.
		numTaps = RandomSet.singleInRange(minTaps,maxTaps);
		
		int t = 4;
		for(; numTaps<tiers[t] && t>0; t--){}
		
		RandomSet wagerSet = new RandomSet();
		wagerSet.addIntRange(1,5);
		if(t < 2)
			wagerSet.use(1);
		if(t < 1)
			wagerSet.use(2);
		if(t > 2)
			wagerSet.use(5);
		if(t > 3)
			wagerSet.use(4);
		
		decimal wager = (decimal) wagerSet.roll(false);
		
		// final answer		
		winnings = SlotsEngine.Instance.machine.calcMinigameWinnings((decimal)numTaps*tapWorth,true)*wager;
		return winnings;
	}

	#endregion EVENTS

}	
