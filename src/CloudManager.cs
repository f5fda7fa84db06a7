/*
 * Builds and scrolls a vertical stack of cloud rows. Start resets the static state and reads a
 * saved count of cleared rows. It then adds the starting rows and offsets the drag panel and
 * background so the view begins above the cleared rows, and enables the first row after 0.25 s.
 * Each pick arrives as CloudPickedN. It dims the current row and advances currentRow, then does
 * one of three things: scrolls and enables the next row, ends with the final win at topRow, or
 * ends with results. Game over saves the cleared-row count.
 */
using UnityEngine;
using System.Collections.Generic;

public class CloudManager : MonoBehaviour {

	/// <summary>
	/// Static and zero-based. It indexes cloudRows and is also read by BigCloudRewardButton.
	/// </summary>
	public static int currentRow;
	public int topRow = 50;
	public int initialNumberOfRows = 6;
	public float rowSpacing = 32.0f;
	public float scrollStartOffset = 0.0f;
	public float scrollMomentum = 16.0f;
	
	public float parallaxAmt = 0.15f;
	public float cloudSwayAmount = 3.0f;
	
	public CloudRow cloudRowPrefab;
	List<CloudRow> cloudRows;
	UITable table;
	public UIPanel dragPanel;
	public GameObject background;
	
	/// <summary>
	/// Static count of rows built so far. Each new row takes it as its one-based number and name.
	/// </summary>
	public static int numberOfRows = 0;
	
	public static bool GameOver;
		
	public bool initializing = true;
	
	public Stairway_GameUI stairway_GameUI;
	public AudioClip[] cloudWinSounds = new AudioClip[6];
	
	int clearedRows;
	
	// Use this for initialization
	public void Start () {
		GameOver = false;
		currentRow = 0;
		numberOfRows = 0;
		initializing = true;
		
		clearedRows = PlayerPrefs.GetInt("Stairway_ClearedRows");
		// A saved count beyond topRow is discarded, so the climb restarts from the bottom.
		if (clearedRows > topRow) clearedRows = 0;
		
		table = gameObject.GetComponent(typeof(UITable)) as UITable;
		cloudRows = new List<CloudRow>();
		
		// Builds only as many rows as remain below the top. With topRow 50 and 47 cleared, 3 rows
		// are built instead of 6.
		if (topRow - clearedRows < initialNumberOfRows) 
			initialNumberOfRows = topRow - clearedRows;
		
		for (int i = 0; i < initialNumberOfRows; i++) {
			AddRow();
		}
		
		// The panel drops by clearedRows × rowSpacing, while the background rises by a fixed 0.15
		// of that. With 5 cleared and spacing 32, the panel sits at -160 and the background at
		// +24.
		dragPanel.transform.localPosition = new Vector3(dragPanel.transform.localPosition.x, -(clearedRows * rowSpacing) + scrollStartOffset, dragPanel.transform.localPosition.z);
		background.transform.localPosition = new Vector3(background.transform.localPosition.x, ((float)clearedRows * rowSpacing * 0.15f) + scrollStartOffset, background.transform.localPosition.z);
		
		// initializing becomes false before this delayed enable runs, so rows added after Start
		// scroll the view.
		Invoke("EnableCurrentRow", 0.25f);
		initializing = false;
	}
	
	// Update is called once per frame
	public void Update () {	}
	
	public void AddRow() {
		numberOfRows++;
		CloudRow row = NGUITools.AddChild(gameObject, cloudRowPrefab.gameObject).GetComponent(typeof(CloudRow)) as CloudRow;
		cloudRows.Add(row);
		
		row.name = numberOfRows.ToString();
		row.rowNumber = numberOfRows;
		
		row.Init();
		
		// Row y is (clearedRows + numberOfRows) × rowSpacing. The first row with 5 cleared sits at
		// 6 × 32 = 192.
		row.transform.localPosition = new Vector3(row.transform.localPosition.x, ((float)clearedRows + numberOfRows) * rowSpacing, row.transform.localPosition.z);
		
		if (!initializing) ScrollUp();
		
		//SWAY CLOUDS
		Vector3 swayFrom = new Vector3(cloudSwayAmount, row.gameObject.transform.localPosition.y, row.gameObject.transform.localPosition.z);		
		row.gameObject.transform.localPosition = swayFrom;
		swayFrom.x = -swayFrom.x;
		Vector3 swayTo = swayFrom;
		TweenPosition tw = TweenPosition.Begin(row.gameObject, Random.Range(6.0f,18.0f), swayTo);
		
		tw.method = UITweener.Method.EaseInOut;
		
		// Style and delay go to the first UITweener that GetComponent returns on the row.
		UITweener uitween = row.GetComponent(typeof(UITweener)) as UITweener;
		uitween.style = UITweener.Style.PingPong;
		uitween.delay = Random.Range(0f,2f);
	}
	
	public void ScrollUp() {
		// Panel target y is -(currentRow + clearedRows) × rowSpacing + scrollStartOffset. The
		// background gets 0.15 of that distance, positive.
		Vector2 newPos = new Vector2(0.0f, -((currentRow + clearedRows) * rowSpacing) + scrollStartOffset);
		SpringPanel.Begin(dragPanel.gameObject, newPos, scrollMomentum);
		
		// parallaxAmt only switches the background move on or off; the factor stays 0.15.
		if (parallaxAmt != 0) {
		Vector3 newPosPar = new Vector3(background.transform.localPosition.x, ((float)(currentRow + clearedRows) * rowSpacing * 0.15f) + scrollStartOffset, background.transform.localPosition.z);
		SpringPosition.Begin(background, newPosPar, scrollMomentum);
		}
	}
	
	/// <summary>
	/// num is not used; the row picked is always cloudRows[currentRow].
	/// </summary>
	public void CloudPicked(int num) {
		cloudRows[currentRow].DisableRowSeeThru();
		
		currentRow++;
		
		// The top is measured across runs: 45 cleared plus 5 picks reaches topRow 50.
		bool reachedTop = currentRow + clearedRows >= topRow;
		if (reachedTop) {
			stairway_GameUI.ShowFinalWin();
			GameOver = true;
			clearedRows = 0;
		} else if (currentRow < numberOfRows && !GameOver) {
			Invoke("ScrollUp", 0.5f);
			Invoke("ShowNextTurnUI", 0.5f);
			Invoke("EnableCurrentRow",0.5f);
		} else if (currentRow >= numberOfRows - 1 && !GameOver) {
			GameOver = true;
			stairway_GameUI.ShowResults();
		}
		
		if (GameOver) {
			// A run that stops short of the top saves currentRow - 1 more cleared rows. For
			// example, 0 cleared plus a loss on the third pick (currentRow 3) saves 2. Reaching
			// the top saves 0.
			if (!reachedTop) clearedRows += currentRow-1;
			PlayerPrefs.SetInt("Stairway_ClearedRows", clearedRows);
		}
	}
	
	public void CloudPicked1() {
		CloudPicked(1);
	}
	
	public void CloudPicked2() {
		CloudPicked(2);
	}
	
	public void CloudPicked3() {
		CloudPicked(3);
	}
	
	public void CloudPicked4() {
		CloudPicked(4);
	}
	
	public void EnableCurrentRow() {
		// Callers keep currentRow below numberOfRows, which equals cloudRows.Count after Start.
		cloudRows[currentRow].EnableRow();
	}
	
	public void ShowNextTurnUI() {
		stairway_GameUI.HideUI();
	}
	
	public void HideBackgroundGame() {
		if (MonoSingleton<GameControlUI>.Instance != null)
			MonoSingleton<GameControlUI>.Instance.SuspendMainGame();
	}	
	
}
