/*
 * Runs the screens of a timed tapping game. Start waits timeDelay, then a ready prompt leads into
 * a countdown whose end calls tapManager.StartTapping and shows the tap button. GameCountdown
 * starts a per-frame timer display that also flashes random tap texts, and GameOver stops it.
 * ShowMultiplierWindow switches to the multiplier window after 2 s. ShowScoreMultipliedResults
 * counts the score up, and a second later shows the win window or the sorry screen.
 */
using UnityEngine;
using System.Collections;

public class TapGameUI : MonoBehaviour {

	[SerializeField]
	private GameObject WinWindow;
	[SerializeField]
	private RewardsWindow winReward;
	
	[SerializeField]
	private GameObject sorryScreen;

	[SerializeField]
	public GameObject instructionsScreen;
	[SerializeField]
	private TapManager tapManager;
	
	[SerializeField]
	private GameObject tapButton;	
	/// <summary>
	/// Running tap tally. Its label updates on every AddTapAmount, and it is the start value for
	/// the multiplier count-up.
	/// </summary>
	int winningsAmtIncrement = 0;
	[SerializeField]
	private UILabel winningsAmtIncrementLabel;
	[SerializeField]
	private ParticleSystem amtParticles;
	
	[SerializeField]
	private GameObject tapScreen;
	[SerializeField]
	private ParticleSystem tapParticles;
	[SerializeField]
	private GameObject tapEffectPrefab;
	[SerializeField]
	private GameObject tapTrailPrefab;
	[SerializeField]
	private GameObject[] tapTrailPath;
	[SerializeField]
	private GameObject[] tapTexts;
	[SerializeField]
	private GameObject tapInstruction;
	[SerializeField]
	private GameObject darkBG;
	[SerializeField]
	private UILabel countdownToStartLabel;
	[SerializeField]
	private GameObject goLabel;
	
	[SerializeField]
	private UILabel gameCountdownTime;
	[SerializeField]
	private GameObject gameCountdownTimer;
	[SerializeField]
	private UILabel timeUpLabel;

	[SerializeField]
	private GameObject multiplierWindow;	
	[SerializeField]
	public UILabel multiplierLabel;
	[SerializeField]
	private UILabel multiplierScoreLabel;
	
	float showTextTime = 0;
	
	[SerializeField]
	private float timeDelay = 3.0f;
	[SerializeField]
	private int startCountdownTime = 3;

	UISprite tapButtonSprite;
	
	// Use this for initialization
	void Start () {
		winningsAmtIncrementLabel.text = winningsAmtIncrement.ToString();
		tapButtonSprite = tapButton.GetComponentInChildren<UISprite>();
		
		base.Invoke("ShowReady", timeDelay);
	}

	decimal finalAmount = 0;
	public void ShowScoreMultipliedResults(decimal multiplier, decimal amount)
	{
		CountUpFormatLabel countUp = multiplierScoreLabel.GetComponent<CountUpFormatLabel>();
		countUp.startValue = winningsAmtIncrement;
		// The count-up runs from the tally to the tally × multiplier (37 × 3 ends at 111). The
		// separate amount decides the reward shown.
		countUp.targetValue = winningsAmtIncrement * multiplier;
		countUp.formatString = "#,##0";
		countUp.enabled = true;

		finalAmount = amount;
		base.Invoke("DelayShowResults", 1f);
	}

	void DelayShowResults()
	{
		ShowResults(finalAmount);
	}

	public void ShowResults(decimal amount)
	{
		// Amounts below 1 show the sorry screen and skip the win window, so 0.5 counts as a loss.
		bool sorry = (amount < 1M) ? true : false;
		if (sorry) {
			sorryScreen.gameObject.SetActive(true);
			return;
		}
		WindowsManager.Instance.AddToQueue(WinWindow);
		
		winReward.Amount = amount;
	}
	
	public void AddTapAmount(int amt)
	{
		winningsAmtIncrement += amt;
		winningsAmtIncrementLabel.text = winningsAmtIncrement.ToString();
		
		// Replays particles whenever the tally lands exactly on a multiple of 10. Steps of 3 go 9
		// to 12 and never fire at 10.
		if (winningsAmtIncrement % 10 == 0)
		{
			amtParticles.gameObject.SetActive(true);			
			// Stopping first makes Play restart the effect even if it is still running.
			amtParticles.Stop();
			amtParticles.Play();
		}
	}
	
	public void ChangeTapButtonSprite(string spriteName) 
	{
		tapButtonSprite.spriteName = spriteName;
	}
	
	public void HideUI() 
	{
		WindowsManager.Instance.CloseCurrentWindow();
	}
	
	void ShowReady()
	{
		NGUITools.SetActive(tapInstruction, true);
		NGUITools.SetActive(countdownToStartLabel.gameObject, true);		
		base.Invoke("StartCountdown", 1f);
	}
	
	void StartCountdown()
	{		
		countdownToStartLabel.text = startCountdownTime.ToString();
		NGUITools.SetActive(countdownToStartLabel.gameObject, true);
		countdownToStartLabel.text = Localization.Localize("ready_tap","");
		StartCoroutine(DoStartCountdown());
	}
	
	IEnumerator DoStartCountdown()
	{
		// With startCountdownTime 3, passes 3, 2 and 1 each show a number for 1 s. Pass 0 hides
		// the label and shows "go". Pass -1 starts tapping, then sets the hidden label's text and
		// waits one more second before the loop ends.
		int i = startCountdownTime;
		while (i >= -1) {
			// Each pass rewinds and replays the label's scale and alpha tweens so every number
			// pulses.
			TweenScale ts = countdownToStartLabel.GetComponent<TweenScale>();
			TweenAlpha ta = countdownToStartLabel.GetComponent<TweenAlpha>();
			ts.Reset();
			ta.Reset();
			ts.Play(true);
			ta.Play(true);
			
			if (i == -1)
			{
				NGUITools.SetActive(countdownToStartLabel.gameObject, false);
				NGUITools.SetActive(goLabel, false);
				tapManager.StartTapping();
				NGUITools.SetActive(tapButton, true);
				NGUITools.SetActive(winningsAmtIncrementLabel.gameObject, true);
				NGUITools.SetActive(darkBG, false);
				yield return null;
			}
			if (i == 0)
			{
				NGUITools.SetActive(countdownToStartLabel.gameObject, false);
				NGUITools.SetActive(goLabel, true);
				NGUITools.SetActive(tapInstruction, false);
			}
			countdownToStartLabel.text = i.ToString();
			yield return new WaitForSeconds(1f);
			i--;
		}
	}
	
	float gameLength = 0;
	float endTime = 0;
	bool isGameCountdown = false;
	public void GameCountdown(float time)
	{
		NGUITools.SetActive(gameCountdownTimer, true);
		gameLength = time;
		// endTime is an absolute Time.time, so Update derives the remaining time without counting
		// frames.
		endTime = Time.time + gameLength;
		isGameCountdown = true;		
		showTextTime = 0;
	}
	
	void Update() 
	{
		if (!isGameCountdown)
			return;
		
		// Nothing here stops at zero; the display keeps counting until GameOver clears
		// isGameCountdown.
		float timeLeft = endTime - Time.time;
		gameCountdownTime.text = timeLeft.ToString("0.00");
		
		// Grows by 0.01 per frame, not per second, so a tap text appears about every 40 frames and
		// more often at higher frame rates.
		showTextTime += 0.01f;
		if (showTextTime > 0.4f)
		{
			showTextTime = 0;
			showRandomTapText();
		}
	}
	
	public void GameOver() 
	{
		gameCountdownTime.text = "0.00";
		isGameCountdown = false;
		NGUITools.SetActive(darkBG, true);
		NGUITools.SetActive(timeUpLabel.gameObject, true);
	}
	
	public void ShowMultiplierWindow()
	{
		base.Invoke("ShowMultiplierWindowNow", 2f);
	}
	
	void ShowMultiplierWindowNow()
	{
		multiplierScoreLabel.text = winningsAmtIncrement.ToString();
		NGUITools.SetActive(gameCountdownTimer, false);
		NGUITools.SetActive(tapScreen, false);
		NGUITools.SetActive(timeUpLabel.gameObject, false);
		NGUITools.SetActive(multiplierWindow, true);
	}
	
	public void TapEffectActivate()
	{
		// The effect prefab is optional. When it is set, every call adds a new child to the tap
		// button.
		if (tapEffectPrefab)
			NGUITools.AddChild(tapButton.gameObject, tapEffectPrefab);
		
		tapParticles.gameObject.SetActive(true);
		
		tapParticles.Stop();
		tapParticles.Play();
	}
	
	private void showRandomTapText()
	{
		// Needs at least one entry, because the int overload of Range excludes Length.
		GameObject go = tapTexts[UnityEngine.Random.Range(0, tapTexts.Length)];
		go.SetActive(true);
		
		TweenAlpha ta = go.GetComponent<TweenAlpha>();
		ta.Reset();
		ta.Play(true);
	}
}
