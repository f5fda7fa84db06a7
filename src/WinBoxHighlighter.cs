/*
 * The box over one reel cell (reel, row) that WinBoxes shows around a winning symbol. It carries a
 * copy of the symbol on top of the darkened reels (topSymbol), a coloured frame, an "excited"
 * glow for symbols that light up as the reel stops, and the lock overlay (reelSymbolLockEffect).
 * Nothing is drawn: the parts are GameObjects switched on and off.
 */
using System.Collections.Generic;
using UnityEngine;

public class WinBoxHighlighter : MonoBehaviour
{
	public UISprite boxSprite;
	public ReelSymbol topSymbol;
	public GameObject excitedEffect;
	public ReelSymbolLockEffect reelSymbolLockEffect;

	[HideInInspector]
	public int reel;
	[HideInInspector]
	public int row;
	// The winning lines and the win-cycler entries this cell belongs to.
	[HideInInspector]
	public List<int> lineNumbers = new List<int>();
	[HideInInspector]
	public List<int> cycleGroups = new List<int>();
	[HideInInspector]
	public bool cycleWithOthers = true;
	[HideInInspector]
	public bool isLocked;
	[HideInInspector]
	public bool topSymbolAlwaysActive;

	public void Show(Color color, bool showBox, bool excited)
	{
		NGUITools.SetActive(gameObject, true);
		if (boxSprite != null)
		{
			boxSprite.color = color;
			NGUITools.SetActive(boxSprite.gameObject, showBox);
		}
		if (excitedEffect != null)
		{
			NGUITools.SetActive(excitedEffect, excited);
		}
		ShowTopSymbol(true);
	}

	public void ShowTopSymbol(bool state)
	{
		if (topSymbol == null)
		{
			return;
		}
		if (state)
		{
			SwapTopSprite(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.GetSymbol(reel, row));
		}
		NGUITools.SetActive(topSymbol.gameObject, state || topSymbolAlwaysActive);
	}

	public void SwapTopSprite(string symbol)
	{
		if (topSymbol != null && !string.IsNullOrEmpty(symbol))
		{
			topSymbol.SetSprite(symbol);
		}
	}

	public void SetLocked(bool state)
	{
		isLocked = state;
		if (reelSymbolLockEffect != null)
		{
			reelSymbolLockEffect.ShowLocked(state);
		}
	}

	/// <summary>
	/// Hides the box. With keepLocked a locked cell keeps its top symbol and lock overlay, and the
	/// cell stays in its wins for the cycling; without it the cell is cleared and unlocked.
	/// </summary>
	public void Hide(bool keepLocked)
	{
		if (boxSprite != null)
		{
			NGUITools.SetActive(boxSprite.gameObject, false);
		}
		if (excitedEffect != null)
		{
			NGUITools.SetActive(excitedEffect, false);
		}
		if (!keepLocked)
		{
			lineNumbers.Clear();
			cycleGroups.Clear();
			topSymbolAlwaysActive = false;
			SetLocked(false);
		}
		else if (isLocked)
		{
			return;
		}
		if (topSymbolAlwaysActive)
		{
			ShowTopSymbol(false);
			return;
		}
		NGUITools.SetActive(gameObject, false);
	}
}
