/*
 * Boxes around winning symbols. CreateWinBoxes puts one WinBoxHighlighter (from winBoxPrefab) over
 * every reel cell, under the reels manager's highlighters panel; AddWinBox shows the box at a cell
 * in a colour, HideAll / HideAllOnRow take them down again. It also locks cells (lock overlay over
 * a held symbol), dims the reels behind the boxes (darkenBG) and sends the flying star / flying
 * symbol effects from a cell to a target. Nothing is drawn: boxes are GameObjects switched on and
 * off.
 */
using UnityEngine;

public class WinBoxes : MonoSingleton<WinBoxes>
{
	public WinBoxHighlighter winBoxPrefab;
	public UIWidget darkenBG;
	public GameObject flyingStarPrefab;
	[Tooltip("Hide the symbol on the reel strip while its box shows a copy on top")]
	public bool hideBackgroundSymbolWhenHighlighting;

	private WinBoxHighlighter[,] winBoxes = new WinBoxHighlighter[0, 0];

	private void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnWinningLineColorChange");
	}

	private void OnDestroy()
	{
		NotificationCenter.DefaultCenter.RemoveObserver(this, "OnWinningLineColorChange");
	}

	/// <summary>
	/// The win cycler moved on to its next win: only the boxes of that win (its line, or its entry)
	/// show, in its colour; boxes that don't cycle with the others stay as they are.
	/// </summary>
	private void OnWinningLineColorChange(Notification notification)
	{
		ReelWinCycler cycler = MonoSingleton<ReelWinCycler>.Instance;
		ReelWinProperties current = cycler.GetCurrentFlashingWin;
		int index = cycler.GetReelWinPropIndex(current);
		foreach (WinBoxHighlighter box in winBoxes)
		{
			if (box == null || !box.cycleWithOthers || (box.lineNumbers.Count == 0 && box.cycleGroups.Count == 0))
			{
				continue;
			}
			bool show = box.cycleGroups.Contains(index) || (current.lineObject != null && box.lineNumbers.Contains(current.lineNumber));
			if (show)
			{
				box.Show(current.highlightColor, true, false);
				SetStripSymbolVisible(box.reel, box.row, false);
			}
			else
			{
				HideBox(box, true);
			}
		}
	}

	public void CreateWinBoxes()
	{
		foreach (WinBoxHighlighter old in winBoxes)
		{
			if (old != null)
			{
				Destroy(old.gameObject);
			}
		}

		SlotMachine machine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine;
		ReelsManager reelsManager = MonoSingleton<ReelsManager>.Instance;
		GameObject parent = reelsManager.highlightersPanel != null ? reelsManager.highlightersPanel.gameObject : gameObject;

		winBoxes = new WinBoxHighlighter[machine.numberOfReels, machine.numberOfRows];
		for (int reel = 0; reel < machine.numberOfReels; reel++)
		{
			for (int row = 0; row < machine.numberOfRows; row++)
			{
				GameObject go = NGUITools.AddChild(parent, winBoxPrefab.gameObject);
				go.name = "WinBox " + reel + "," + row;
				go.transform.position = reelsManager.GetSymbolPosition(reel, row);
				WinBoxHighlighter box = go.GetComponent<WinBoxHighlighter>();
				box.reel = reel;
				box.row = row;
				winBoxes[reel, row] = box;
				NGUITools.SetActive(go, false);
			}
		}
	}

	public WinBoxHighlighter GetWinBoxHighlighter(int reel, int row)
	{
		if (reel < 0 || row < 0 || reel >= winBoxes.GetLength(0) || row >= winBoxes.GetLength(1))
		{
			return null;
		}
		return winBoxes[reel, row];
	}

	/// <summary>
	/// Shows the box at (reel, row). lineNumber is the winning line (0 for none), cycleGroup the index
	/// of the win in ReelWinCycler (-1 for none); both are kept so the box shows again when the
	/// cycler comes back to that win. excited lights the glow of a symbol that stopped.
	/// </summary>
	public void AddWinBox(int reel, int row, int lineNumber, Color color, bool showBox, int cycleGroup, bool cycleWithOthers, bool excited)
	{
		WinBoxHighlighter box = GetWinBoxHighlighter(reel, row);
		if (box == null)
		{
			return;
		}
		if (lineNumber > 0 && !box.lineNumbers.Contains(lineNumber))
		{
			box.lineNumbers.Add(lineNumber);
		}
		if (cycleGroup >= 0 && !box.cycleGroups.Contains(cycleGroup))
		{
			box.cycleGroups.Add(cycleGroup);
		}
		box.cycleWithOthers = cycleWithOthers;
		box.Show(color, showBox, excited);
		SetStripSymbolVisible(reel, row, false);
	}

	public void HideAll(bool keepLocked)
	{
		foreach (WinBoxHighlighter box in winBoxes)
		{
			HideBox(box, keepLocked);
		}
	}

	public void HideAllOnRow(int row, bool keepLocked)
	{
		for (int reel = 0; reel < winBoxes.GetLength(0); reel++)
		{
			HideBox(GetWinBoxHighlighter(reel, row), keepLocked);
		}
	}

	private void HideBox(WinBoxHighlighter box, bool keepLocked)
	{
		if (box == null)
		{
			return;
		}
		box.Hide(keepLocked);
		if (!box.gameObject.activeSelf)
		{
			SetStripSymbolVisible(box.reel, box.row, true);
		}
	}

	/// <summary>
	/// Locks or unlocks the cell; a locked cell shows its symbol on top with the lock overlay.
	/// noEffect is set when a lock is re-applied rather than new; no lock animation is played
	/// here either way.
	/// </summary>
	public void LockSymbol(int reel, int row, bool locked, bool showTopSymbol, bool noEffect)
	{
		WinBoxHighlighter box = GetWinBoxHighlighter(reel, row);
		if (box == null)
		{
			return;
		}
		if (locked)
		{
			NGUITools.SetActive(box.gameObject, true);
			box.ShowTopSymbol(showTopSymbol);
			box.SetLocked(true);
			SetStripSymbolVisible(reel, row, false);
		}
		else
		{
			box.SetLocked(false);
			HideBox(box, false);
		}
	}

	/// <summary>Unlocks every cell the machine no longer holds.</summary>
	public void ClearLocks()
	{
		SlotMachine machine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine;
		foreach (WinBoxHighlighter box in winBoxes)
		{
			if (box != null && box.isLocked && !machine.symbolsLocked[box.reel, box.row])
			{
				LockSymbol(box.reel, box.row, false, false, false);
			}
		}
	}

	public void SynchronizeEffects()
	{
		foreach (WinBoxHighlighter box in winBoxes)
		{
			if (box != null && box.isLocked && box.reelSymbolLockEffect != null)
			{
				box.reelSymbolLockEffect.SynchronizeEffect();
			}
		}
	}

	public void SetTopSymbolAlwaysActive(int reel, int row, bool state)
	{
		WinBoxHighlighter box = GetWinBoxHighlighter(reel, row);
		if (box != null)
		{
			box.topSymbolAlwaysActive = state;
		}
	}

	public void DarkenReels()
	{
		if (darkenBG != null)
		{
			NGUITools.SetActive(darkenBG.gameObject, true);
		}
	}

	public void Undarken()
	{
		if (darkenBG != null)
		{
			NGUITools.SetActive(darkenBG.gameObject, false);
		}
	}

	public void CreateFlyingStarEffect(int reel, int row, Transform flyTo, string showAmount, GameObject sendReachedEventTo, float delay, bool useMidPoint, GoEaseType easeType)
	{
		CreateFlyingGenericEffect(flyingStarPrefab, reel, row, flyTo, showAmount, sendReachedEventTo, delay, useMidPoint, easeType);
	}

	/// <summary>
	/// Puts a copy of prefab over the cell and flies it (FlyToTarget) to flyTo after delay seconds,
	/// through the free-spin panel's midpoint when useMidPoint is set. On arrival FlyToTarget sends
	/// "DestinationReached" to sendReachedEventTo.
	/// </summary>
	public void CreateFlyingGenericEffect(GameObject prefab, int reel, int row, Transform flyTo, string showAmount, GameObject sendReachedEventTo, float delay, bool useMidPoint, GoEaseType easeType)
	{
		if (prefab == null || flyTo == null)
		{
			return;
		}
		ReelsManager reelsManager = MonoSingleton<ReelsManager>.Instance;
		GameObject parent = reelsManager.highlightersPanel != null ? reelsManager.highlightersPanel.gameObject : gameObject;
		GameObject effect = NGUITools.AddChild(parent, prefab);
		Vector3 start = reelsManager.GetSymbolPosition(reel, row);
		effect.transform.position = start;

		if (!string.IsNullOrEmpty(showAmount))
		{
			UILabel label = effect.GetComponentInChildren<UILabel>();
			if (label != null)
			{
				label.text = showAmount;
			}
		}

		FlyToTarget flyer = effect.GetComponent<FlyToTarget>();
		if (flyer == null)
		{
			flyer = effect.AddComponent<FlyToTarget>();
		}
		flyer.flyDelay = delay;
		flyer.flyEaseType = easeType;

		Vector3 end = flyTo.position;
		FreeSpinFlyingStarsPanel panel = useMidPoint ? FindObjectOfType<FreeSpinFlyingStarsPanel>() : null;
		Vector3[] path;
		if (panel != null && panel.flyingStarMidPoint != null)
		{
			Vector3 mid = panel.flyingStarMidPoint.position;
			path = new Vector3[] { start - (mid - start), start, mid, end, end - (mid - end) };
		}
		else
		{
			path = new Vector3[] { start - (end - start), start, end, end - (start - end) };
		}
		flyer.Fly(path, sendReachedEventTo);
	}

	private void SetStripSymbolVisible(int reel, int row, bool visible)
	{
		ReelsManager reelsManager = MonoSingleton<ReelsManager>.Instance;
		if (reelsManager == null || reel >= reelsManager.reels.Length || reelsManager.reels[reel].reel2DSymbolStrips.Count == 0 || reelsManager.reels[reel].reel2DSymbolStrips[0] == null)
		{
			return;
		}
		if (visible)
		{
			reelsManager.reels[reel].reel2DSymbolStrips[0].ShowSymbol(row);
		}
		else
		{
			reelsManager.reels[reel].reel2DSymbolStrips[0].HideSymbol(row);
		}
	}
}
