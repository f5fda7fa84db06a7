/*
 * Collects a spin's wins as ReelWinProperties and highlights them one at a time on a one-second
 * timer. ShowWinnings builds the list from the engine's line or ways results and registers a win
 * box for each winning symbol; line wins are switched on as they are added, so all of them appear
 * together at first. Update then hides that all-wins display at the next timer expiry and steps
 * through the entries, running each entry's show and hide callbacks. HideWinnings must run before
 * the next set of wins, because it clears the list, lines, win boxes and blinks and resets the
 * cycle.
 */
using UnityEngine;
using System.Collections.Generic;

public class SymbolCoordinates
{
	public int column;
	public int row;

	public SymbolCoordinates(int Column, int Row)
	{
		column = Column;
		row = Row;
	}
}

public class ReelWinProperties
{
	private List<SymbolCoordinates> _reelSymbolPos;

	private Color _highlightColor = Color.white;

	private int _lineNumber;

	private LineMaker _lineObject;

	private bool _cycleWithOthers = true;

	private string _symbolText = string.Empty;

	/// <summary>
	/// Optional callbacks: ChangeWin runs them when this win starts and stops flashing, and
	/// HideWinnings runs hideAction once more. Either may be null.
	/// </summary>
	public System.Action showAction;

	public System.Action hideAction;

	public ReelWinProperties(List<SymbolCoordinates> reelSymbolPositions, Color highlight, bool cycleWithOthers, string symbolText)
	{
		_reelSymbolPos = reelSymbolPositions;
		_highlightColor = highlight;
		_cycleWithOthers = cycleWithOthers;
		_symbolText = symbolText;
	}

	public ReelWinProperties(LineMaker lineObject, int lineNumber, Color lineColor, List<SymbolCoordinates> reelSymbolPositions)
	{
		_lineObject = lineObject;
		_lineNumber = lineNumber;
		_highlightColor = lineColor;
		_cycleWithOthers = true;
		_reelSymbolPos = reelSymbolPositions;
	}

	public ReelWinProperties(List<SymbolCoordinates> reelSymbolPositions, Color highlight, bool cycleWithOthers, string symbolText, System.Action show, System.Action hide)
	{
		_reelSymbolPos = reelSymbolPositions;
		_highlightColor = highlight;
		_cycleWithOthers = cycleWithOthers;
		_symbolText = symbolText;
		showAction = show;
		hideAction = hide;
	}

	public List<SymbolCoordinates> reelSymbolPos
	{
		get
		{
			return _reelSymbolPos;
		}
	}

	public Color highlightColor
	{
		get
		{
			return _highlightColor;
		}
	}

	public int lineNumber
	{
		get
		{
			return _lineNumber;
		}
	}

	public LineMaker lineObject
	{
		get
		{
			return _lineObject;
		}
	}

	public string symbolText
	{
		get
		{
			return _symbolText;
		}
	}
}

public class ReelWinCycler : MonoSingleton<ReelWinCycler>
{
	private SlotsEngine slotsEngine;

	private LinesManager linesManager;

	private List<ReelWinProperties> reelWinProps = new List<ReelWinProperties>();

	private int currentFlashing;

	private int lastFlashing;

	/// <summary>
	/// Counts down in seconds from winFlashingCycleDelay; the cycle advances when it drops below
	/// zero.
	/// </summary>
	private float currentFlashingWinTimeLeft;

	private float winFlashingCycleDelay = 1f;

	/// <summary>
	/// Set by HideWinnings so the first step after the next ShowWinnings happens even when there is
	/// only one win.
	/// </summary>
	private bool firstCycle;

	/// <summary>
	/// True from ShowWinnings until the first timer expiry, while all line wins are displayed
	/// together.
	/// </summary>
	private bool showingAllWins;

	public ReelWinProperties GetCurrentFlashingWin
	{
		// Throws when no wins are stored, because the list indexer is used directly.
		get { return reelWinProps[currentFlashing]; }
	}

	public ReelWinProperties GetReelWinPropertyByIndex(int index)
	{
		// A negative index gives null, which matches the −1 from GetReelWinPropIndex; an index
		// past the end throws.
		if (index < 0)
			return null;

		return reelWinProps[index];
	}

	public int GetReelWinPropIndex(ReelWinProperties prop)
	{
		if(reelWinProps.Count > 0)
		{
			for(int i = 0; i < reelWinProps.Count; i++)
			{
				if(reelWinProps[i] == prop)
					return i;
			}
		}
		Debug.LogError("GetReelWinPropIndex is -1. Could not find the ReelWinProperty in the reelWinProps list");
		return -1;
	}

	public void AddWinProperty(List<SymbolCoordinates> reelSymbolPositions, Color highlightColor, System.Action showAction, System.Action hideAction, bool cycleWithOthers = true, string symbolText = "")
	{
		ReelWinProperties newRWP = new ReelWinProperties(reelSymbolPositions, highlightColor, cycleWithOthers, symbolText, showAction, hideAction);
		reelWinProps.Add(newRWP);
		for (int i = 0; i < newRWP.reelSymbolPos.Count; i++)
		{
			// One win box per symbol, tagged with this entry's position in the list (Count − 1
			// right after Add).
			MonoSingleton<WinBoxes>.Instance.AddWinBox(newRWP.reelSymbolPos[i].column, newRWP.reelSymbolPos[i].row, 0, newRWP.highlightColor, true, reelWinProps.Count - 1, cycleWithOthers, false);
		}
	}

	public void AddWinProperty(List<SymbolCoordinates> reelSymbolPositions, Color highlightColor, bool cycleWithOthers = true, string symbolText = "")
	{
		ReelWinProperties newRWP = new ReelWinProperties(reelSymbolPositions, highlightColor, cycleWithOthers, symbolText);
		reelWinProps.Add(newRWP);
		for (int i = 0; i < newRWP.reelSymbolPos.Count; i++)
		{
			MonoSingleton<WinBoxes>.Instance.AddWinBox(newRWP.reelSymbolPos[i].column, newRWP.reelSymbolPos[i].row, 0, newRWP.highlightColor, true, reelWinProps.Count - 1, cycleWithOthers, false);
		}
	}

	public void AddWinProperty(LineMaker lineObject, int lineNumber, List<SymbolCoordinates> reelSymbolPositions)
	{
		// Line wins take their colour from the lines manager and are shown as soon as they are
		// added.
		ReelWinProperties newRWP = new ReelWinProperties(lineObject, lineNumber, linesManager.GetLineColor(lineNumber), reelSymbolPositions);
		reelWinProps.Add(newRWP);
		for (int i = 0; i < newRWP.reelSymbolPos.Count; i++)
		{
			MonoSingleton<WinBoxes>.Instance.AddWinBox(newRWP.reelSymbolPos[i].column, newRWP.reelSymbolPos[i].row, lineNumber, newRWP.highlightColor, true, -1, true, false);
		}
		ShowReelWin(newRWP);
	}

	private new void Awake()
	{
		slotsEngine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
		linesManager = MonoSingleton<LinesManager>.Instance;
	}

	private void Update()
	{
		UpdateFlashingWins();
	}

	private void UpdateFlashingWins()
	{
		if (reelWinProps.Count > 0)
		{
			// Example with three wins after ShowWinnings: at expiry all lines are hidden, then
			// ChangeWin hides entry 0 and shows entry 1; each later second moves on to 2, then to
			// 0, then to 1.
			currentFlashingWinTimeLeft -= Time.deltaTime;
			if (currentFlashingWinTimeLeft < 0f)
			{
				currentFlashingWinTimeLeft = winFlashingCycleDelay;
				if (showingAllWins)
				{
					firstCycle = true;
					linesManager.HideAllLines();
					// For ways pay, the win boxes are hidden as well.
					if (slotsEngine.machine.waysPay)
					{
						MonoSingleton<WinBoxes>.Instance.HideAll(true);
					}
				}
				showingAllWins = false;
				// A single win is changed only once, on the step that follows the all-wins
				// display; later expiries leave it showing.
				if (firstCycle)
				{
					firstCycle = false;
					ChangeWin();
				}
				else if (reelWinProps.Count > 1)
				{
					ChangeWin();
				}
			}
		}
	}

	private void ChangeWin()
	{
		if (reelWinProps.Count > 0)
		{
			HideReelWin(reelWinProps[currentFlashing]);
			lastFlashing = currentFlashing;
			if(reelWinProps[lastFlashing].hideAction != null)
			{
				reelWinProps[lastFlashing].hideAction();
			}

			// Wraps to 0 past the last entry, so with three wins the order is 1, 2, 0, 1.
			currentFlashing++;
			if (currentFlashing >= reelWinProps.Count)
			{
				currentFlashing = 0;
			}

			ShowReelWin(reelWinProps[currentFlashing]);
			if(reelWinProps[currentFlashing].showAction != null)
			{
				reelWinProps[currentFlashing].showAction();
			}
			NotificationCenter.DefaultCenter.PostNotification(this, "OnWinningLineColorChange");
		}
	}

	void AddLineWins()
	{
		for (int i = 0; i < slotsEngine.machine.numberOfLines; i++)
		{
			if (slotsEngine.machine.lineCreditValues[i] > 0)
			{
				List<SymbolCoordinates> symbolCoords = new List<SymbolCoordinates>();
				for (int j = 0; j < slotsEngine.machine.numberOfReels; j++)
				{
					// Row of the winning symbol on reel j, or -1 when that reel is not part of
					// this line's win.
					int row = slotsEngine.machine.lineWinningSymbols[i][j];
					if (row > -1)
					{
						symbolCoords.Add(new SymbolCoordinates(j, row));
					}
				}
				// Line numbers are 1-based here; ShowReelWin and HideReelWin subtract one to index
				// linesManager.lines.
				AddWinProperty(linesManager.lines[i], i + 1, symbolCoords);
			}
		}
	}

	void AddWaysWins()
	{
		for (int i = 0; i < slotsEngine.machine.waysWinningSymbols.Count; i++)
		{
			List<SymbolCoordinates> symbolCoords = new List<SymbolCoordinates>();
			for (int j = 0; j < slotsEngine.machine.waysWinningSymbols[i].GetLength(0); j++)
			{
				for (int k = 0; k < slotsEngine.machine.waysWinningSymbols[i].GetLength(1); k++)
				{
					if (slotsEngine.machine.waysWinningSymbols[i][j, k])
					{
						symbolCoords.Add(new SymbolCoordinates(j, k));
					}
				}
			}
			// Each ways win gets a random highlight colour.
			AddWinProperty(symbolCoords, new Color(Random.value, Random.value, Random.value), false);
		}
	}

	public void ShowWinnings()
	{	
		if (!slotsEngine.machine.waysPay)
		{
			AddLineWins();
		}
		else
		{
			AddWaysWins();
		}
		// Makes the next timer expiry clear the all-wins display before cycling starts.
		showingAllWins = true;
	}

	public void HideWinnings()
	{
		if (reelWinProps.Count > 0)
		{
			firstCycle = true;
			for (int i = 0; i < reelWinProps.Count; i++)
			{
				// Callbacks run before the list is cleared, and line entries switch their line off
				// at once through the line object.
				if(reelWinProps[i].hideAction != null)
				{
					reelWinProps[i].hideAction();
				}
				if(reelWinProps[i].lineObject != null)
				{
					reelWinProps[i].lineObject.InstantLineActive(false);
				}
				else
				{
					HideReelWin(reelWinProps[i]);
				}
			}
			reelWinProps.Clear();
		}
		// Resetting the timer and indices means the next set of wins starts cycling one full delay
		// after ShowWinnings.
		currentFlashingWinTimeLeft = winFlashingCycleDelay;
		linesManager.ClearLineLabel();
		currentFlashing = 0;
		lastFlashing = 0;
		linesManager.HideAllLines();
		MonoSingleton<WinBoxes>.Instance.HideAll(true);
		MonoSingleton<ReelsManager>.Instance.StopAllBlinks();
	}

	private void ShowReelWin(ReelWinProperties property)
	{
		if(property.lineObject != null)
		{
			linesManager.lines[property.lineNumber-1].LineActive(true); 
		}
	}


	private void HideReelWin(ReelWinProperties property)
	{
		if(property.lineObject != null)
		{
			linesManager.lines[property.lineNumber-1].LineActive(false); 
		}
	}
}
