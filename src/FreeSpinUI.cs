/*
 * The free-spin screens of the slots game. When a spin triggers free spins, ShowFreeSpinWindow
 * shows the start bar ("N free spins", Spin 'Em button); OnStartFreeSpinPressed closes it, shows the
 * status bar (spins left, total won, 2x/3x labels), posts "OnFreeSpinsStart" and spins. The status
 * bar follows each spin; EndFreeSpin posts "OnFreeSpinsEnd" and goes to the results: Five Star's
 * multiplier pick (ChooseABonus) or Atlantis City's results first, which then call SpinResults, or
 * SpinResults straight away. It also holds the machine-specific parts (five-star bar, bonus stars,
 * birthday-party choice, prize choice).
 */
using UnityEngine;

public class FreeSpinUI : MonoSingleton<FreeSpinUI>
{
	public FreeSpinStartBar freeSpinStartBar;
	public FreeSpinStatusBar freeSpinStatusBar;
	public FiveStarFillBar fiveStarsFillBar;
	public BonusStarsBar bonusStarsBar;
	public BirthdayPartyChoiceSelection birthdayPartyChoice;
	public ChooseABonus chooseABonus;
	public AtlantisCityResults atlantisCityResults;

	[Tooltip("The machine shows a prize choice (choosePrize) when free spins are triggered")]
	public bool hasPrizeSelection;
	public GameObject choosePrize;

	public GameObject spinResultsWindow;
	public UILabel spinResultsLabel;
	public float spinResultsTime = 3f;

	private bool showingFreeSpinUI;

	public bool ShowingFreeSpinUI
	{
		get { return showingFreeSpinUI; }
	}

	public bool isChoosingPrize
	{
		get { return choosePrize != null && choosePrize.activeInHierarchy; }
	}

	private SlotMachine machine
	{
		get { return MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine; }
	}

	private void Start()
	{
		SetActive(freeSpinStartBar, false);
		SetActive(freeSpinStatusBar, false);
		if (spinResultsWindow != null)
		{
			NGUITools.SetActive(spinResultsWindow, false);
		}
	}

	/// <summary>Free spins were won: show the start bar with the number of spins.</summary>
	public void ShowFreeSpinWindow()
	{
		if (freeSpinStartBar == null)
		{
			OnStartFreeSpinPressed();
			return;
		}
		if (freeSpinStartBar.spinsStartLabel != null)
		{
			freeSpinStartBar.spinsStartLabel.text = machine.freespinsGained.ToString();
		}
		MonoSingleton<GameControlUI>.Instance.HideSpinControls();
		// Off and on again: a bar closed without fade tweens is still active, and enabling it
		// re-arms its button.
		NGUITools.SetActive(freeSpinStartBar.gameObject, false);
		NGUITools.SetActive(freeSpinStartBar.gameObject, true);
	}

	public void OnStartFreeSpinPressed()
	{
		if (freeSpinStartBar != null && freeSpinStartBar.gameObject.activeSelf)
		{
			freeSpinStartBar.CloseAnimation();
		}

		if (!showingFreeSpinUI)
		{
			showingFreeSpinUI = true;
			SetActive(freeSpinStatusBar, true);
			if (freeSpinStatusBar != null && freeSpinStatusBar.spinsTotalWonLabel != null)
			{
				freeSpinStatusBar.spinsTotalWonLabel.SetText(machine.totalFreespinPayout, 0);
			}
			MonoSingleton<GameControlUI>.Instance.TweenReelFrames(false);
			NotificationCenter.DefaultCenter.PostNotification(this, "OnFreeSpinsStart");
		}
		UpdateFreeSpinsRemaining();

		SlotsEngine slotsEngine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
		if (slotsEngine.IsIdle())
		{
			slotsEngine.PlayerPressSpinButton();
		}
		else
		{
			// Still finishing the spin that won them, or retriggered during free spins: in its respin state the engine
			// tries again each second until its overlay is gone.
			slotsEngine.SetState(SlotsEngine.State.RESPIN);
			slotsEngine.Invoke("Spin", 0f);
		}
	}

	public void UpdateFreeSpinsRemaining()
	{
		if (freeSpinStatusBar != null && freeSpinStatusBar.spinsRemainingLabel != null)
		{
			freeSpinStatusBar.spinsRemainingLabel.text = machine.GetTokenCount(SlotMachine.SpinType.FREESPIN).ToString();
		}
	}

	public void UpdateFreeSpinsText()
	{
		if (freeSpinStatusBar != null && freeSpinStatusBar.spinsTotalWonLabel != null)
		{
			freeSpinStatusBar.spinsTotalWonLabel.SetText(machine.totalFreespinPayout);
		}
	}

	public void Spin2xLabelSetActive(bool state)
	{
		if (freeSpinStatusBar != null && freeSpinStatusBar.freeSpin2XLabel != null)
		{
			NGUITools.SetActive(freeSpinStatusBar.freeSpin2XLabel, state);
		}
	}

	public void Spin3xLabelSetActive(bool state)
	{
		if (freeSpinStatusBar != null && freeSpinStatusBar.freeSpin3XLabel != null)
		{
			NGUITools.SetActive(freeSpinStatusBar.freeSpin3XLabel, state);
		}
	}

	/// <summary>A flying star reached the bonus-star bar and won free spins.</summary>
	public void freeSpinReachedBonusStar(int freespinsGained)
	{
		UpdateFreeSpinsRemaining();
	}

	/// <summary>A full bonus-star bar (free spins won) empties again.</summary>
	public void RefreshStarsInBar()
	{
		if (bonusStarsBar != null && machine.freespinsGained > 0)
		{
			bonusStarsBar.SetVisibleStars(0, 1f);
		}
	}

	public void ShowChoosePrize()
	{
		if (choosePrize != null)
		{
			NGUITools.SetActive(choosePrize, true);
		}
	}

	public void ShowBirthdayPartyChoice()
	{
		birthdayPartyChoice.Show();
	}

	/// <summary>The last free spin is over.</summary>
	public void EndFreeSpin()
	{
		if (!showingFreeSpinUI)
		{
			return;
		}
		showingFreeSpinUI = false;
		Spin2xLabelSetActive(false);
		Spin3xLabelSetActive(false);
		SetActive(freeSpinStatusBar, false);
		NotificationCenter.DefaultCenter.PostNotification(this, "OnFreeSpinsEnd");

		if (machine.type == SlotMachine.MachineType.FiveStar && chooseABonus != null)
		{
			NGUITools.SetActive(chooseABonus.gameObject, true);
		}
		else if (machine.type == SlotMachine.MachineType.AtlantisCity && atlantisCityResults != null)
		{
			MonoSingletonSelfGenerating<SlotsEngine>.Instance.AddOverlay();
			NGUITools.SetActive(atlantisCityResults.gameObject, true);
		}
		else
		{
			SpinResults();
		}
	}

	public void SpinResults()
	{
		SpinResults(machine.totalFreespinPayout);
	}

	/// <summary>Shows what the free spins won, then gives the spin controls back.</summary>
	public void SpinResults(decimal totalWon)
	{
		if (spinResultsWindow != null)
		{
			if (spinResultsLabel != null)
			{
				spinResultsLabel.text = totalWon.ToString(Game.numberFormatInt);
			}
			NGUITools.SetActive(spinResultsWindow, true);
			Invoke("FinishSpinResults", spinResultsTime);
		}
		else
		{
			FinishSpinResults();
		}
	}

	private void FinishSpinResults()
	{
		if (spinResultsWindow != null)
		{
			NGUITools.SetActive(spinResultsWindow, false);
		}
		MonoSingleton<GameControlUI>.Instance.FinishSpinResults();
	}

	private void SetActive(Component component, bool state)
	{
		if (component != null)
		{
			NGUITools.SetActive(component.gameObject, state);
		}
	}
}
