/*
 * Shows the player's live standing in the current tournament and keeps it updated.
 * RefreshUITournament reads the tournament from UIBYOCTournamentHandler, but only while that
 * handler is enabled. It fills in the stats and the machine logos and switches on per-frame
 * updates. UpdateLogic then runs the countdown and refreshes the stats every two seconds of
 * countdown until time runs out. Notifications collapse the thumb menu when another UI element is
 * shown or free spins start. mainIsOpen, read from the thumb scale tween, decides whether the
 * money-place tooltip shows and whether a collapse clicks the thumb first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GlobalTournamentStatsUI : FrameSkipper
{
	/// <summary>
	/// The hour digit is always 0 and minutes come from TimeSpan.Minutes, so 1h 5m 3s left shows as
	/// 0:05:03.
	/// </summary>
	public const string timeFormat = "0:{0:00}:{1:00}";

	public TweenPosition hudTweenPos;

	public UILabel prizeMetricLabel;

	public UILabel placeLabel;
	
	public Ordinal placeOrdinal;
	
	public UILabel pointsLabel;
	
	public UILabel timeLabel;

	public UnityEngine.GameObject moneyPlaceTooltip;

	public TweenScale thumbTweenScale;

	public TweenRotation thumbTweenRotation;

	public UnityEngine.GameObject thumbButton;

	public UILabel prizePoolLabel;
	
	public GlobalTournamentUIPlayer[] players = new GlobalTournamentUIPlayer[3];

	public UnityEngine.GameObject gameLogoPrefab;

	public UITable logoTable;

	[SerializeField] private UnityEngine.ParticleSystem newTournamentPopper;
	[SerializeField] private Color noPayoutPlaceColor;
	[SerializeField] private Color payoutPlaceColor;

	/// <summary>
	/// Paired by index with prizeLabels: label i shows the payout at place placePrizePoints[i].
	/// </summary>
	int[] placePrizePoints = {1,2,3,5,10,25,50};
	public UILabel[] prizeLabels = new UILabel[7];

	public List<InGameLoadLevel> miniLogos = new List<InGameLoadLevel>();

	private BYOCTournament currentTournament;

	private bool updateUITournament;

	private decimal currentPayout;

	/// <summary>
	/// The seconds left at the last stats refresh, which UpdateLogic uses to space out refreshes.
	/// </summary>
	private double updateStatsTime;

	public TweenColor[] buttonTweenColors = new TweenColor[3];
	
	private void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLeaveTournament");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnFreeSpinsStart");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDisplayUIElement");	
		SetTweenColors();
	}

	void OnEnable()
	{
		if (BYOCTournamentManager.Instance != null)
		{
			BYOCTournamentManager.Instance.UpdateTournamentsRapidly = true;
		}
	}

	public void RefreshUITournament()
	{
		if(UIBYOCTournamentHandler.Instance == null) 
			return;
		
		if(UIBYOCTournamentHandler.Instance.status != UIBYOCTournamentHandler.TournamentStatus.enabled)
			return;

		currentTournament = UIBYOCTournamentHandler.Instance.currentTornament;

		if (currentTournament == null)
			return;

		// Nothing happens in UpdateLogic until this flag is set; it clears again once time runs
		// out.
		updateUITournament = true;
		updateStatsTime = currentTournament.getSecondsLeft();
		updateStatsAndPlayers();

		if (newTournamentPopper != null)
		{
			newTournamentPopper.Play(true);
		}
		//update buttons
		SetUpMachines();

	}

	private void ToggleUI()
	{
		if(!mainIsOpen)
			NotificationCenter.DefaultCenter.PostNotification(this, "OnDisplayUIElement");
	}

	/// <summary>
	/// Notifications this panel sent itself are ignored, so opening it does not collapse it.
	/// </summary>
	public void OnDisplayUIElement(Notification n)
	{
		if(n.sender != this)
			StartCoroutine(CollapseMenu(false));
	}

	protected override void UpdateLogic()
	{
		if (!updateUITournament)
			return;

		if (currentTournament == null)
			return;

		TimeSpan ts = currentTournament.timeEnd - System.DateTime.Now;
		timeLabel.text = string.Format(timeFormat,Math.Max(ts.Minutes, 0),Math.Max(ts.Seconds, 0));

		var secondsLeft = ts.TotalSeconds;
		// Refresh once the countdown has dropped two or more seconds since the last refresh. For
		// example, with the last refresh at 120, the next comes at 118 or less. There is also a
		// final refresh when time is up.
		if(secondsLeft + 2 <= updateStatsTime || secondsLeft <= 0)
		{
			updateStatsAndPlayers();
			updateStatsTime = secondsLeft;
		}
		

		UIBYOCTournamentHandler.Instance.checkTournamentStatus();

		// After this, only another RefreshUITournament call restarts updates.
		if (secondsLeft <= 0)
		{
			updateUITournament = false;
		}
	}

	private void updateStatsAndPlayers()
	{
		decimal prizePool = currentTournament.prize;
		prizePoolLabel.text = prizePool.ToString(Game.numberFormatInt);
		prizeMetricLabel.text = MetricSystem.ConvertCurrencyToMetric(prizePool, 1, 0, 1, 3);
		
		pointsLabel.text = currentTournament.playerScore.ToString("#,##0");
		
		int place = currentTournament.getPlayerPlace();
		placeLabel.text = place.ToString();
		placeOrdinal.SetOrdinalString(place);

		decimal payout = currentTournament.getPayoutAtPlace(place);

		// The three rows show the place above the player, the player's own place with its payout,
		// and the place below.
		players[0].updateStats(place - 1, false, 0);
		players[1].updateStats(place, true, payout);
		players[2].updateStats(place + 1, false, 0);

		updateUIOnPlace(payout);

		for(int i = 0; i < placePrizePoints.Length; i ++)
		{
			decimal prize = currentTournament.getPayoutAtPlace(placePrizePoints[i]);
			
			// Only the per-place prize labels are doubled here; the payout passed to the player
			// row and the tooltip is not.
			if (MonoSingletonSelfGenerating<TimedSalesHandler>.Instance.IsTimedSaleActive(SaleType.TimedSale10_2xTournamentWinning))
			{
				prize *= 2;
			} 
			if(prizeLabels[i] != null)
				prizeLabels[i].text = prize.ToString("#,##0");
		}
	}

	private void updateUIOnPlace(decimal playerPayout)
	{
		// A positive payout with zero score, while the main panel is closed, leaves the tooltip as
		// it is.
		if(playerPayout > 0 && currentTournament.playerScore > 0 && !moneyPlaceTooltip.activeSelf && !mainIsOpen)
		{
			NGUITools.SetActive(moneyPlaceTooltip , true);
		}
		else if(playerPayout <= 0 || mainIsOpen)
		{
			if(moneyPlaceTooltip.activeSelf)
			{
				NGUITools.SetActive(moneyPlaceTooltip , false);
			}
		}

		// Colours change only when the payout changes; currentPayout starts at 0, so a zero payout
		// at first keeps the inspector colours.
		if (currentPayout != playerPayout)
		{
			bool isPayoutPlace = playerPayout > 0;

			placeLabel.color = isPayoutPlace ? payoutPlaceColor : noPayoutPlaceColor;
			placeLabel.effectColor = isPayoutPlace ? Color.black : Color.white;
			placeOrdinal.ordinalLabel.color = isPayoutPlace ? payoutPlaceColor : noPayoutPlaceColor;
			placeOrdinal.ordinalLabel.effectColor = isPayoutPlace ? Color.black : Color.white;
		}
	
		currentPayout = playerPayout;
	}

	public void OnLeaveTournament(Notification n)
	{
		if (currentTournament == null)
			return;
		UIBYOCTournamentHandler.Instance.backToMenuOnLeaving = false;

		// With a payout the player gets a confirmation popup; without one they leave at once.
		if (currentTournament.getPlayerPayout() > 0)
		{
			ConnectionlessPopupManager.EnableWindow<TournamentLeavePopUp>(128, true);
		}
		else
		{
			UIBYOCTournamentHandler.Instance.LeaveTournament();
		}
	}

	public void TweenIn(bool isActive)
	{
		hudTweenPos.Play(isActive);
	}
	
	private void OnFreeSpinsStart(Notification notification)
	{
		StartCoroutine(CollapseMenu(false));
	}

	bool mainIsOpen
	{
		// Open means the thumb is scaled up and its scale tween is not running.
		get { return thumbTweenScale.transform.localScale.y > 0.01f && !thumbTweenScale.enabled; }
	}

	public IEnumerator CollapseMenu(bool hideUI = false)
	{
		if (mainIsOpen )
		{
			// Closes the menu by faking a thumb click, then waits for the rotation tween to finish
			// before any hide.
			thumbButton.SendMessage("OnClick");
			yield return new WaitForSeconds(thumbTweenRotation.duration + thumbTweenRotation.delay);
		}

		if (hideUI)
		{
			SetActiveUI(false);
		}
	}

	public void HideAndDisable()
	{
		StartCoroutine(CollapseMenu(true));
	}

	public void SetActiveUI(bool isActive)
	{
		NGUITools.SetActive(gameObject, isActive);
	}

	private void SetTweenColors()
	{
		for (int i = 0; i < buttonTweenColors.Length; i++)
		{
			buttonTweenColors[i].to = GameColorTheme.currentGameColorTheme.buttonSecondary;
		}
	}
	void SetUpMachines()
	{
		// Only the first eight machines are considered. Unavailable ones and the machine being
		// played are skipped, so fewer logos may show. Pooled logos are reused by index, and
		// pooled logos beyond machineCount are hidden here.
		int numLogos = Math.Min(currentTournament.machineList.Count, 8);
		//place machines on the table
		InGameLoadLevel logoObj;
		int machineCount = 0;
		for(int i = 0; i < numLogos; i ++)
		{
			string machSlug = currentTournament.machineList[i];
			if (!LevelManager.IsMachineTruelyAvailable(machSlug) || machSlug == Game.levelName)
				continue;
			if (machineCount >= miniLogos.Count)
			{
				logoObj = NGUITools.AddChild(logoTable.gameObject, gameLogoPrefab).GetComponent<InGameLoadLevel>();
				miniLogos.Add(logoObj);
			}
			else
			{
				logoObj = miniLogos[machineCount];
				NGUITools.SetActive(logoObj.gameObject, true);
			}
			logoObj.SetLevel(machSlug);
			machineCount ++;
		}
		for (int j = machineCount; j < miniLogos.Count; j++)
		{
			NGUITools.SetActive(miniLogos[j].gameObject, false);
		}
		logoTable.Reposition();
	}

}
