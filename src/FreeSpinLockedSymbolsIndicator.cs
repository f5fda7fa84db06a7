/*
 * Shows which kinds of symbol are locked on the reels and how many respins remain. OnSpinStarted
 * updates only the respin count. OnSpinEnded calls RefreshLocked, which also scans every reel and
 * row of the engine's locked grid and splits locked cells into wilds and non-wilds to choose which
 * sprites and the locked label show. Show sets the counter-only and count-source flags that later
 * refreshes read, undoSimpleCounter clears them, and Hide deactivates the whole object.
 */
using UnityEngine;

/// <summary>
/// Show/Hide the Lock symbols followed by a number representing the amount of lock symbols left in a free spin scenario.
/// Original prefab - BonusGameMisc.prefab
/// </summary>
public class FreeSpinLockedSymbolsIndicator : MonoBehaviour
{
	/// <summary>The unlocked wild sprite.</summary>
	public Transform unlockedWild;
	/// <summary>The unlocked high paying symbol.</summary>
	public Transform unlockedHigh;
	/// <summary>The label where the numeric value of the locked symbols will be put.</summary>
	public UILabel lockedIn;
	/// <summary>Label reflecting the remaining free spins for the bonus game</summary>
	public UILabel respinsRemaining;
	/// <summary>If the game struct uses the coummt from the PlatoSlotMachine instead of the base SlotMachine count dictionary.</summary>
	public bool usePlatoMachineCount;
	/// <summary>use this flag to run this like a simple counter without symbols.</summary>
	public bool justShowCounter;
	/// <summary>a group of items to hide to just show a simple number counter.</summary>
	public GameObject lockSymbolGroup;
	/// <summary>This is a black box behind the lock symbol, that for some games we want to be visible and some not.</summary>
	public GameObject backBlackBox;
	
	/// <summary>
	/// Hides the symbol sprites and the locked count label whenever this object is enabled.
	/// </summary>
	public void OnEnable()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
		NGUITools.SetActive(unlockedWild.gameObject, false);
		NGUITools.SetActive(unlockedHigh.gameObject, false);
		NGUITools.SetActive(lockedIn.gameObject, false);
	}
	
	/// <summary>
	/// Refreshes the locked symbols display.
	/// </summary>
	/// <param name="notification">Used to pass notification info in case we need it.</param>
	public void OnSpinEnded(Notification notification)
	{
		RefreshLocked();
	}
	
	/// <summary>called right when a spin starts to update the remaining respin count</summary>
	public void OnSpinStarted()
	{
		UpdateRemainingRespins();
	}
	
	/// <summary>
	/// Show the symbols that are locked in this panel, and how many there are.
	/// </summary>
	public void RefreshLocked()
	{
		UpdateRemainingRespins();
			
		// Any locked wild cell sets hasUnlockedWild, and any other locked cell sets
		// hasUnlockedHigh. Both stay false when nothing is locked. For example, a grid whose only
		// locked cell is a wild shows just the wild sprite and the label.
		bool hasUnlockedHigh = false;
		bool hasUnlockedWild = false;
		for (int reelNum = 0; reelNum < MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels; reelNum++)
		{
			for (int rowNum = 0; rowNum < MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfRows; rowNum++)
			{
				if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.symbolsLocked[reelNum, rowNum])
				{
					if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.GetSymbol(reelNum, rowNum) == SlotMachine.SYMBOL_WILD)
					{
						hasUnlockedWild = true;
					}
					else
					{
						hasUnlockedHigh = true;
					}
				}
			}
		}
		
		// In counter mode the symbol group and black box are hidden only when lockSymbolGroup is
		// assigned, and the individual sprites and label keep their current state.
		if (!justShowCounter)
		{
			if (lockSymbolGroup != null)
			{
				NGUITools.SetActive(lockSymbolGroup, true);
			}
			
			if (backBlackBox != null)
			{
				NGUITools.SetActive(backBlackBox, true);
			}
			
			NGUITools.SetActive(unlockedHigh.gameObject, hasUnlockedHigh);
			NGUITools.SetActive(unlockedWild.gameObject, hasUnlockedWild);
			// The locked label shows whenever at least one cell of either kind is locked.
			NGUITools.SetActive(lockedIn.gameObject, (hasUnlockedHigh || hasUnlockedWild) ? true : false);
		}
		else if (lockSymbolGroup != null)
		{
			NGUITools.SetActive(lockSymbolGroup, false);
			if (backBlackBox != null)
			{
				NGUITools.SetActive(backBlackBox, false);
			}
		}	
	}

	/// <summary>
	/// Look up the remaining respin count and update the display
	/// </summary>
	private void UpdateRemainingRespins()
	{
		// UnityEngine.Object's bool conversion skips the update when the label is unassigned or
		// destroyed.
		if (respinsRemaining)
		{
			// The Plato count needs the engine's machine to be a PlatoSlotMachine, because the
			// cast throws InvalidCastException otherwise.
			if (usePlatoMachineCount)
			{
				respinsRemaining.text = ((PlatoSlotMachine)MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine).respinFeatureSpins.ToString();
			}
			else
			{
				respinsRemaining.text = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.GetTokenCount(SlotMachine.SpinType.RESPIN).ToString();
			}
    	}
	}
	
	/// <summary>
	/// This will reveal the panel and has the option to show it as just a number counter
	/// </summary>
	/// <param name="in_justShowCounter">If set to <c>true</c> in_just show counter just shows the respin count without the symbols.</param>
	public void Show(bool in_justShowCounter = false, bool in_usePlatoCount = false)
	{
		justShowCounter = in_justShowCounter;
		usePlatoMachineCount = in_usePlatoCount;

		// Activating the object runs OnEnable, which hides the sprites and label, and the lines
		// below then set them for the chosen mode.
		NGUITools.SetActive(this.gameObject, true);
		if (lockSymbolGroup != null)
		{
			NGUITools.SetActive(lockSymbolGroup, !justShowCounter);
		}
		// In symbol mode Show turns both sprites on whatever is locked, and the next RefreshLocked
		// narrows them to the actual locked kinds.
		NGUITools.SetActive(unlockedHigh.gameObject, !justShowCounter);
		NGUITools.SetActive(unlockedWild.gameObject, !justShowCounter);
		NGUITools.SetActive(lockedIn.gameObject, !justShowCounter);
	}
	
	/// <summary>
	/// This hides the panel.
	/// </summary>
	public void Hide()
	{
		NGUITools.SetActive(this.gameObject, false);
	}
	
	/// <summary>
	/// Undoes any set on this panel that was done by the simple counter.
	/// </summary>
	public void undoSimpleCounter()
	{
		// Only the flags are reset here; the display is unchanged until the next Show or
		// RefreshLocked.
		usePlatoMachineCount = false;
		justShowCounter = false;
	}
}
