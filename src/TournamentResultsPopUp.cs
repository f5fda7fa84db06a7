/*
 * Sets up the tournament results popup each time it is enabled. It first lays out the collect and
 * increase buttons by player level against the multiplier wheel's minimum level. It then fills
 * place, payout, the win group and a multiplier perk line from the tournament handler singleton.
 * Increase opens the multiplier wheel. Collect and Continue both call the handler's
 * clearAndCollect before the popup hides itself.
 */
using System;
using UnityEngine;

public class TournamentResultsPopUp : MonoBehaviour
{
	public UILabel amountLabel;

	public UILabel placeLabel;

	public Ordinal ordinal;

	public GameObject winGroup;

	public UILabel perkLabel;

	public BYOCTournament byocTournament;

	private decimal payout;

	private decimal fixPayout;

	private decimal currentMultiplier = 1.0m;

	public GameObject btnIncrease;

	public Transform btnCollect;

	private float originalCollectButtonX;

	private bool firstTime = true;

	private void OnEnable()
	{
		SetUpUI();
	}

	private void SetUpUI()
	{
		if (firstTime)
		{
			// Captures the collect button's designed X only on the first enable, before any move
			// to 0, so later enables can restore it.
			originalCollectButtonX = ((Component)btnCollect).transform.localPosition.x;
			firstTime = false;
		}
		// Below the wheel's minimum level, the collect button is centred at x = 0 and the increase
		// button is hidden.
		if (App.Player.level < MultiplierWheelManager.minLevelValue)
		{
			((Component)btnCollect).transform.localPosition = new Vector3(0f, ((Component)btnCollect).transform.localPosition.y, ((Component)btnCollect).transform.localPosition.z);
			btnIncrease.SetActive(value: false);
		}
		else
		{
			((Component)btnCollect).transform.localPosition = new Vector3(originalCollectButtonX, ((Component)btnCollect).transform.localPosition.y, ((Component)btnCollect).transform.localPosition.z);
			btnIncrease.SetActive(value: true);
		}
		// When the handler is missing, the button layout is still applied but the labels keep
		// whatever they showed before.
		if (MonoSingleton<UIBYOCTournamentHandler>.Instance == null)
		{
			return;
		}
		byocTournament = MonoSingleton<UIBYOCTournamentHandler>.Instance.currentTornament;
		if (byocTournament == null)
		{
			Debug.LogError("[TournamentResultsPopup (BYOCTournament)] - A tournament just completed while the player is in the game scene, but the currentTournament reference is null.");
			CloseWindow();
			return;
		}
		int playerPlace = byocTournament.getPlayerPlace();
		placeLabel.text = playerPlace.ToString();
		ordinal.SetOrdinalString(playerPlace);
		payout = MonoSingleton<UIBYOCTournamentHandler>.Instance.TotalTournamentPayment;
		amountLabel.text = payout.ToString("#,##0");
		// The win group appears only for a payout above zero.
		NGUITools.SetActive(winGroup, payout > 0.0m);
		decimal totalWinningsMultiplier = TotalWinningsMultiplier;
		// Truncates the multiplier to three decimals without rounding, e.g. 1.23456 becomes 1.234.
		// The format drops trailing zeros, so 2.000 shows as "2".
		perkLabel.text = string.Format(Localization.Localize("include_x_tournament_wins", "Includes {0}X Tournament Winnings"), (Math.Truncate(totalWinningsMultiplier * 1000.0m) / 1000.0m).ToString("##,##0.###"));
		// The perk line shows only when the total multiplier exceeds 1.
		NGUITools.SetActive(((Component)perkLabel).gameObject, totalWinningsMultiplier > 1.0m);
	}

	private void Increase()
	{
		MonoSingleton<UIBYOCTournamentHandler>.Instance.ShowMultiplierWheel();
		CloseWindow();
	}

	private decimal TotalWinningsMultiplier => MonoSingleton<UIBYOCTournamentHandler>.Instance.TotalMultiplier;

	public void SetAmount(decimal amount)
	{
		fixPayout = amount;
	}

	public void AddMultiplier(decimal amount)
	{
		// Multipliers compound, e.g. 2 then 1.5 gives 3.
		currentMultiplier *= amount;
	}

	private void Collect()
	{
		if (!(MonoSingleton<UIBYOCTournamentHandler>.Instance == null))
		{
			MonoSingleton<UIBYOCTournamentHandler>.Instance.clearAndCollect();
			// Resets to 1 so the next result starts without a carried-over multiplier.
			currentMultiplier = 1.0m;
			MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.wins.collectWinSound, "UI", false);
			CloseWindow();
		}
	}

	private void Continue()
	{
		if (!(MonoSingleton<UIBYOCTournamentHandler>.Instance == null))
		{
			// Unlike Collect, this leaves currentMultiplier unchanged and plays no sound.
			MonoSingleton<UIBYOCTournamentHandler>.Instance.clearAndCollect();
			CloseWindow();
		}
	}

	private void CloseWindow()
	{
		NGUITools.SetActive(base.gameObject, state: false);
	}
}
