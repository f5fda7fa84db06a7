/*
 * Builds and toggles the payline drawings for the current slot machine. Init must run after the
 * engine has a machine. It first builds a grid of point transforms from ReelsManager symbol
 * positions pushed outward by extendLineDistance: one row per machine row, one column per reel,
 * plus an extra column before the first reel and after the last. Each payline then gets a
 * LineMaker whose points follow its line string through that grid. The preview and hide methods
 * switch these lines on and off by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class LinesManager : MonoSingleton<LinesManager>
{
	// Dependencies
	SlotsEngine slotsEngine;

	public GameObject linesRoot;
	public LineMaker[] lines;

	[SerializeField]
	private Material lineMaterial;

	[SerializeField]
	private GameObject pointsRoot;
	private Transform[,] linePoints;

	[SerializeField]
	[Tooltip("Line colors to display")]
	private Color[] lineColor;

	List<LineMaker> linesFlashing;

	bool isReady = false;

	[SerializeField]
	private UILabel currentShownLineLabel;

	[Tooltip("How far to extend the lines beyond the first and last reels (visual)")]
	[SerializeField]
	float extendLineDistance = 2f;

	[SerializeField]
	float lineThickness = 3.5f;

	[SerializeField]
	float vlineFadeDuration = 0.2f;

	[SerializeField]
	float lineFlashingCycleDelay = 0.15f;

	[SerializeField]
	float cycleFadeInSpeed = 0.25f;

	[SerializeField]
	float cycleFadeOutSpeed = 1.25f;

	[Tooltip("For testing, turn this on and change the active lines to view what WinBoxes are asociated with what lines")]
	bool showWinBoxesInLinePreview = false;

	int currentFlashingLine = 0;
	float currentFlashingLineTimeLeft = 0f;

	int lastFlashingLine = 0;

	bool showingAllWonLines = false;

	public Color GetLineColor(int index)
	{
		return lineColor[index % lineColor.Length];
	}

	void Awake ()
	{
		slotsEngine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;

		if (!linesRoot) 
			linesRoot = GameObject.FindGameObjectWithTag("Lines");
		if (!linesRoot)
			Debug.LogError("Unable to find lines root, should be tagged with 'Lines' or connected in the inspector.", this.gameObject);
		// The points root is created as a sibling of linesRoot under the same parent.
		pointsRoot = NGUITools.AddChild(linesRoot.transform.parent.gameObject);
		pointsRoot.name = "Points Root";
	}

	void Start () 
	{
		NGUITools.SetActive(linesRoot, true);
		NGUITools.SetActive(pointsRoot, true);
	}
	
	public void Init () 
	{
		CreateLinePoints();

		// One LineMaker per payline, each with two more points than its line string, for the
		// extended tips.
		lines = new LineMaker[slotsEngine.machine.numberOfLines];
		linesFlashing = new List<LineMaker>();

		for (int i = 0; i < lines.Length; i++)
		{
			Color color = GetLineColor(i + 1);

			// BlazingSevens lines are fully transparent.
			if (slotsEngine.machine.type == SlotMachine.MachineType.BlazingSevens)
			{
				color = new Color(0, 0, 0, 0);
			}

			int[] lineString = slotsEngine.machine.lineStrings[i];

			LineMaker line = NGUITools.AddChild<LineMaker>(linesRoot);
			line.points = new Transform[lineString.Length + 2];

			line.lineMaterial = lineMaterial;
			line.joins = Vectrosity.Joins.Weld;
			line.color = color;
			line.thickness = lineThickness;
			line.fadeDuration = vlineFadeDuration;

			for (int col = 0; col < line.points.Length; col++)
			{
				string pointName = "point" + i + col;

				// Point column col maps to reel col - 1; the clamp gives the first extra column
				// the first reel's row and the last extra column the last reel's row. Example with
				// 5 reels and line string {1,0,0,0,1}: columns 0 to 6 take rows 1,1,0,0,0,1,1.
				int row = lineString[Mathf.Clamp(col - 1, 0, (slotsEngine.machine.numberOfReels - 1))];

				if (linePoints[col, row] == null)
				{
					Debug.LogError("linePoints[" + col + ", " + row + "] was null");
				}

				Transform lp = linePoints[col, row];
				if (lp)
				{
					line.points[col] = lp.transform;
				}
				else
				{
					Debug.LogError("initializing lines manager did not find or create point named " + pointName);
				}
			}
			lines[i] = line;
		}
		isReady = true;
	}

	void CreateLinePoints ()
	{
		// The grid is offset by one: reel -1 is stored in column 0 and reel numberOfReels in the
		// last column.
		linePoints = new Transform[slotsEngine.machine.numberOfReels + 2, slotsEngine.machine.numberOfRows];
		for (int reel = -1; reel < slotsEngine.machine.numberOfReels + 1; reel++)
		{
			for (int row = 0; row < slotsEngine.machine.numberOfRows; row++)
			{
				linePoints[reel + 1, row] = CreateLinePoint(reel, row, ReelsManager.Instance.GetSymbolPosition(reel, row, extendLineDistance));
			}
		}
	}

	Transform CreateLinePoint (int reel, int row, Vector3 position)
	{
		GameObject game = NGUITools.AddChild(linesRoot);
		game.name = "point" + (reel + 1) + row;

		// The z value comes from the parent so all points sit in linesRoot's plane.
		Vector3 p = new Vector3(position.x, position.y, game.transform.parent.position.z);

		game.transform.position = p;
		return game.transform;
	}

	public int GetCurrentFlashingLine()
	{
		// The win that ReelWinCycler shows: its line number, 0 for a win that is no line.
		return MonoSingleton<ReelWinCycler>.Instance.GetCurrentFlashingWin.lineNumber;
	}

	#region Line management switches
	void InstantHideLine(int indexNumber)
	{
		lines[indexNumber].InstantLineActive(false);
	}

	void InstantShowLine (int indexNumber)
	{
		lines[indexNumber].InstantLineActive(true);
	}

	void HideLine (int indexNumber)
	{
		// An index of -1 means no line and is ignored.
		if (indexNumber > -1)
		{
			lines[indexNumber].LineActive(false);
		}
	}

	void ShowLine (int indexNumber)
	{
		if (indexNumber > -1)
		{
			// Nothing is activated when cycleFadeInSpeed is 0, yet the label below still updates,
			// showing the 1-based number.
			if (cycleFadeInSpeed != 0f)
			{
				lines[indexNumber].LineActive(true);
			}
		}

		if (currentShownLineLabel)
		{
			currentShownLineLabel.text = (indexNumber + 1).ToString();
		}
	}
			
	public void ShowLinesPreview (int lineNumber)
	{
		ReelWinCycler.Instance.HideWinnings();
		WinBoxes.Instance.DarkenReels();

		if (slotsEngine.machine.type == SlotMachine.MachineType.BlazingSevens)
		{
			return;
		}

		for (int i = 0; i < lines.Length; i++)
		{
			if (i < lineNumber)
			{
				ShowLine(i);
			}
			else
			{
				HideLine(i);
			}
		}
	}

	public void HideAllLines ()
	{
		// Uses the instant switch, with no fade.
		for (int i = 0; i < lines.Length; i++)
		{
			InstantHideLine(i);
		}
	}

	public void ClearLineLabel()
	{
		if (currentShownLineLabel)
		{
			currentShownLineLabel.text = string.Empty;
		}
	}

	#endregion
}
