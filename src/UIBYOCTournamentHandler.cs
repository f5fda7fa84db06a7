/*
 * Ties the in-game tournament screens to the BYOC tournament of the machine being played. It
 * picks up the machine's tournament (checkTournamentStatus, also every frame of the tournament
 * HUD), has the HUD show it, and when the tournament's time is up shows the results. The payment
 * is the player's payout times the multipliers (the 2x tournament timed sale and the multiplier
 * wheel); clearAndCollect pays it, clears the finished tournament and picks up the next round.
 * Leaving a tournament with a paying place is confirmed first (TournamentLeavePopUp).
 */
using System;
using System.Collections;
using UnityEngine;

public class UIBYOCTournamentHandler : MonoSingleton<UIBYOCTournamentHandler>
{
	public enum TournamentStatus
	{
		disabled,
		enabled,
		finished
	}

	public GlobalTournamentStatsUI statsUI;

	[NonSerialized]
	public TournamentStatus status = TournamentStatus.disabled;
	[NonSerialized]
	public BYOCTournament currentTornament;
	[NonSerialized]
	public bool backToMenuOnLeaving = true;

	private decimal wheelMultiplier = 1m;

	public decimal TotalMultiplier
	{
		get
		{
			decimal multiplier = wheelMultiplier;
			if (MonoSingletonSelfGenerating<TimedSalesHandler>.Instance.IsTimedSaleActive(SaleType.TimedSale10_2xTournamentWinning))
			{
				multiplier *= 2m;
			}
			return multiplier;
		}
	}

	public decimal TotalTournamentPayment
	{
		get
		{
			if (currentTornament == null)
			{
				return 0m;
			}
			return Math.Floor(currentTornament.getPlayerPayout() * TotalMultiplier);
		}
	}

	private void Start()
	{
		checkTournamentStatus();
	}

	// The HUD stops asking once the time is up; the results wait for the manager to end the tournament.
	private void Update()
	{
		if (status == TournamentStatus.enabled)
		{
			checkTournamentStatus();
		}
	}

	/// <summary>
	/// Starts showing the machine's tournament when there is one, and shows the results once its
	/// time is up.
	/// </summary>
	public void checkTournamentStatus()
	{
		if (status == TournamentStatus.disabled)
		{
			if (BYOCTournamentManager.Instance == null)
			{
				return;
			}
			BYOCTournament tournament = BYOCTournamentManager.Instance.getTournamentForMachine(LevelManager.currentLevelName);
			if (tournament == null || tournament.getSecondsLeft() <= 0)
			{
				return;
			}
			currentTornament = tournament;
			wheelMultiplier = 1m;
			status = TournamentStatus.enabled;
			if (statsUI == null)
			{
				statsUI = FindObjectOfType(typeof(GlobalTournamentStatsUI)) as GlobalTournamentStatsUI;
			}
			if (statsUI != null)
			{
				statsUI.RefreshUITournament();
			}
			return;
		}

		// Finished once the manager has ended it (and listed it to claim when it pays), so that it is paid once.
		if (status == TournamentStatus.enabled && currentTornament != null && currentTornament.getSecondsLeft() <= 0 && !BYOCTournamentManager.Instance.getTournamentList().Contains(currentTornament))
		{
			status = TournamentStatus.finished;
			ConnectionlessPopupManager.EnableWindow<TournamentResultsPopUp>(128, true);
		}
	}

	/// <summary>
	/// Pays the tournament payment, clears the finished tournament and shows the machine's next round.
	/// </summary>
	public void clearAndCollect()
	{
		if (currentTornament == null)
		{
			return;
		}
		decimal payment = TotalTournamentPayment;
		if (payment > 0)
		{
			App.Player.AddCredits(payment);
			App.Tracker.track(Events.TOURNAMENT_WIN, "Amount", payment);
			App.Player.SaveState();
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		}
		if (BYOCTournamentManager.Instance != null)
		{
			BYOCTournamentManager.Instance.clearFinishedTourney(currentTornament);
		}
		currentTornament = null;
		wheelMultiplier = 1m;
		status = TournamentStatus.disabled;
		checkTournamentStatus();
	}

	/// <summary>
	/// Stops showing the tournament (it goes on without the player) and, when leaving from the
	/// back button, goes back to the menu.
	/// </summary>
	public void LeaveTournament()
	{
		status = TournamentStatus.disabled;
		currentTornament = null;

		TournamentLeavePopUp popup = ConnectionlessPopupManager.GetWindow<TournamentLeavePopUp>();
		if (popup != null)
		{
			NGUITools.SetActive(popup.gameObject, false);
		}

		if (backToMenuOnLeaving)
		{
			ButtonBackToMenu button = FindObjectOfType(typeof(ButtonBackToMenu)) as ButtonBackToMenu;
			if (button != null)
			{
				button.OnClick();
			}
		}
		backToMenuOnLeaving = true;
	}

	/// <summary>
	/// Asked by the back button: true when the player would leave a tournament in a paying place,
	/// in which case the leave popup is shown first.
	/// </summary>
	public static bool confirmBeforeBackToMenu()
	{
		UIBYOCTournamentHandler handler = Instance;
		if (handler == null || handler.status != TournamentStatus.enabled || handler.currentTornament == null)
		{
			return false;
		}
		if (handler.currentTornament.getPlayerPayout() <= 0)
		{
			return false;
		}
		handler.backToMenuOnLeaving = true;
		ConnectionlessPopupManager.EnableWindow<TournamentLeavePopUp>(128, true);
		return true;
	}

	#region Multiplier wheel
	public void ShowMultiplierWheel()
	{
		MultiplierWheelManager.BindToFeature(GetLocalizedFeatureNameForMW, GetLocalizedFeatureWinForMW, GetInitialAmountForMW, HandleMultiplierClosed, HandleMultiplierSpun);
		MultiplierWheelManager.ShowMultiplierWheel();
	}

	private string GetLocalizedFeatureNameForMW()
	{
		return Localization.Localize("tournament_title", "Tournament");
	}

	private string GetLocalizedFeatureWinForMW()
	{
		return Localization.Localize("multiplierTournamentWinType", "TOURNAMENT WIN!");
	}

	private decimal GetInitialAmountForMW()
	{
		return TotalTournamentPayment;
	}

	private void HandleMultiplierSpun(Hashtable data)
	{
		wheelMultiplier *= Math.Max(MultiplierWheelManager.LastMultiplierValue, 1m);
	}

	private void HandleMultiplierClosed(Hashtable data)
	{
		MultiplierWheelManager.UnbindToFeature(GetLocalizedFeatureNameForMW, GetLocalizedFeatureWinForMW, GetInitialAmountForMW, HandleMultiplierClosed, HandleMultiplierSpun);
		ConnectionlessPopupManager.EnableWindow<TournamentResultsPopUp>(128, true);
	}
	#endregion
}
