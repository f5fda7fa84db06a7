/*
 * Keeps the stairway game's win tally and panels. Start zeroes the static totals, hides the
 * outcome panels, loads per-level lifetime stats, and starts looping background sound after 1 s.
 * AddWin accumulates values and steps through win sounds. PlayResult shows the win or lost panel.
 * ShowResults credits the machine, saves the stats, tracks an event, and opens the results window
 * after 2.5 s. ShowFinalWin adds a bonus after 1 s, then calls ShowResults.
 */
using UnityEngine;
using System.Collections;

public class Stairway_GameUI : MonoBehaviour {

	public GameObject winUI;
	public GameObject nextTurnUI;
	public GameObject lostUI;
	public GameObject finalWinUI;
	public UILabel winUILabel;
	public UILabel resultUILabel;
	public UILabel finalWinBonusLabel;
	
	public UIPanel resultsWindow;
	public UILabel finalResultsLabel;
	/// <summary>
	/// Static, so other scripts can read it; Start resets it for each game.
	/// </summary>
	public static decimal totalWon;
	public static decimal lastWin;
	
	public AudioClip BGSound;
	public AudioClip[] winSounds;
	public AudioClip collectSound;
	
	/// <summary>
	/// Index into winSounds. It advances on each nonzero win and stays on the last clip.
	/// </summary>
	private int currentWin = 0;	
	private decimal totalWonMiniGame;
	private int totalPlaysMiniGame;
	
	// Use this for initialization
	public void Start () {
		totalWon = 0;
		lastWin = 0;
		HideUI();
		
		// The stats are keyed by level name, so each level keeps its own lifetime totals.
		totalWonMiniGame = (decimal)PlayerPrefs.GetFloat("totalWonMiniGame_" + LevelManager.CurrentLevel.levelName, 0);
		totalPlaysMiniGame = PlayerPrefs.GetInt("totalPlaysMiniGame_" + LevelManager.CurrentLevel.levelName, 0);

		currentWin = 0;
		
		Invoke("playBG",1.0f);
	}
	
	void playBG() {
		SoundManager.PlaySFXLoop(gameObject, BGSound, true, float.MaxValue, float.MaxValue);
	}
	
	public void StopBGMusic() {
		//_STOP BEAT MUSIC
		SoundManager.StopSFX();
	}
	
	public void HideUI() {
		NGUITools.SetActive(winUI, false);
		NGUITools.SetActive(lostUI, false);
		NGUITools.SetActive(finalWinUI, false);
		
		ShowNextTurn(true);
	}
	
	public void ShowNextTurn(bool state) {
		NGUITools.SetActive(nextTurnUI, state);
	}
	
	public void PlayResult(decimal won) {
		if (won > 0) {
			NGUITools.SetActive(winUI, true);
			
			// With PlayerScore present, the win panel gets "+amount". Otherwise the plain amount
			// goes to the result label.
			if (PlayerScore.Instance) {
				winUILabel.text = "+"+won.ToString(Game.numberFormatInt);
			} else {
				resultUILabel.text = won.ToString("#,##0");
			}
			
			ShowNextTurn(false);
		} else {
			NGUITools.SetActive(lostUI, true);
			winUILabel.text = "0";
			ShowNextTurn(false);
		}
	}
	
	public void AddWin(decimal val) {
		if (val != 0) {
			// A nonzero win needs a non-empty winSounds. With three clips, successive wins play
			// clips 0, 1, 2, 2, …
			SoundManager.PlaySFX(winSounds[currentWin]);
			if (currentWin < winSounds.Length-1) currentWin++;

			Debug.Log("WINS: "+currentWin);
		}
		
		totalWon += val;
		
		lastWin = val;
		// With PlayerScore present, the label shows the running total; otherwise it shows only
		// this value.
		if (PlayerScore.Instance) {
			resultUILabel.text = totalWon.ToString(Game.numberFormatInt);
		} else {
			resultUILabel.text = val.ToString("#,##0");
		}
		
	}
	
	public void ShowResults() {

		// Crediting the machine and updating the saved stats happen only when a PlayerScore
		// instance exists.
		if (PlayerScore.Instance != null) {
			MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.minigameCreditValue += totalWon;
			totalWonMiniGame += totalWon;			
			
			PlayerPrefs.SetFloat("totalWonMiniGame_" + LevelManager.CurrentLevel.levelName, (float)totalWonMiniGame);
			totalPlaysMiniGame++;
			PlayerPrefs.SetInt("totalPlaysMiniGame_" + LevelManager.CurrentLevel.levelName, totalPlaysMiniGame);
		}
				
		// Track minigame wins
		if (App.Tracker != null) {
				var map = new System.Collections.Generic.Dictionary<string,object>();
				// The amount is capped at int.MaxValue before tracking.
				map.Add("Amount", System.Math.Min(totalWon, int.MaxValue));
				// The free-spin event name is used when the machine's next token is FREESPIN. The
				// level name is then appended to either name.
				string eventName = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.NextToken() == SlotMachine.SpinType.FREESPIN ? Events.FREE_SPIN_WIN : Events.MINIGAME_WIN;
				eventName += " " + LevelManager.CurrentLevel.levelName;
				
				App.Tracker.track(eventName, map, true);
				App.Player.SaveState();
		}
		
		StartCoroutine(ShowResultsDelayed());
	}
	
	IEnumerator ShowResultsDelayed() {
		yield return new WaitForSeconds(2.5f);
  		NGUITools.SetActive(resultsWindow.gameObject, true);
		finalResultsLabel.text = totalWon.ToString(Game.numberFormatInt);
	}
	
	public void ShowFinalWin () {
		StartCoroutine(ShowFinalWinDelayed());
	}
	
	IEnumerator ShowFinalWinDelayed() {
		yield return new WaitForSeconds(1.0f);
  		NGUITools.SetActive(finalWinUI.gameObject, true);
		decimal finalWinBonus = 20 * MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.spinBetLevel * MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.spinLineLevel;
		AddWin(finalWinBonus);
		
		finalWinBonusLabel.text = "+"+finalWinBonus.ToString(Game.numberFormatInt);
		
		SoundManager.PlaySFX(collectSound);
		
		ShowResults();
	}
	
}
