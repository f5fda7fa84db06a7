using System;
using EventHandler = System.EventHandler;
using UnityEngine;

/// <summary>
/// Manages the PressLuck minigame, controlling all logic and communication between MonoBehaviours.
/// </summary>
public class PressLuckManager : MonoBehaviour
{
	public PressLuckBox[] pressLuckBoxes;
	
	private PressLuckGameUI pressLuckGameUI;
	
	public AudioClip beepSound;
	public AudioClip winSound;
	public AudioClip BGLoop;
	public AudioClip collectSound;
	
	private bool firstPressed = true;
	private bool continueButtonsLocked = true;
	private bool hiddenItemCollectButtonLocked = true;
	
	// ============ game settings ============
	public static int itemsToFind = 20;
	private static decimal[] values = {0.0m, 0.1600000000000000000000000000m, 0.2800000000000000000000000000m, 0.3600000000000000000000000000m, 0.4800000000000000000000000000m};
	
	public static int numTurns = 3;
	private static int[] valueindexes = {0,1,1,1,2,2,2,2,3,3,3,3,4,4,4};
	private static int[] board = new int[9];
	private static decimal winnings = 0;
	
	private static RandomSet indexRoller = new RandomSet();
	private static RandomSet boardRoller = new RandomSet();
	
	private static int boardSelector = 4;
	private static float timeToShuffleBoard = -1.0f;
	private static float timeToShuffleSelector = -1.0f;
	
	private static float timeToStopButtonUnlock = -0.5f;
	
	private static float gameTick = 0.3f;
	
	private static bool shuffling = false;
	
	private static bool stopButtonLocked = true;
	
	private static bool hasShownCoinResultsThisTurn = false; // if true, debounce do next turn stuff for multiple golden items
	
	private static decimal totalWinnings = 0;
	private static decimal dalneVexAmount = 3m;
	
	public static int turn = 1;
	
	// itemsFound persists between games in PlayerPrefs and is only reduced
	// when the dalnevex is awarded.
	private static int itemsFound {
		get { return PlayerPrefs.GetInt("PressLuck_ItemsFound", 0); }
		set { PlayerPrefs.SetInt("PressLuck_ItemsFound", value); }
	}

	public void Start() {
		pressLuckGameUI = FindObjectOfType(typeof(PressLuckGameUI)) as PressLuckGameUI;
		
		indexRoller.clear();
		indexRoller.addIntRange(0, valueindexes.Length - 1);
		boardRoller.clear();
		boardRoller.addIntRange(0, board.Length - 1);
		
		winnings = 0;
		turn = 1;
		totalWinnings = 0;
		
		pressLuckGameUI.UpdateStats(itemsFound);
		Invoke("StartBoard", 1.8f);
	}
	
	private void startBGLoop() {
		SoundManager.PlaySFXLoop(gameObject, BGLoop, true, 0.5f, float.MaxValue, 0.0f);
	}
	
	public void Update()
	{
		// I'm just lazy and implemented shuffling w/ nonblocking timers.
		if (shuffling == false)
		{
			return;
		}
		
		// Ideally timers don't mature and behave erraticly if you hiccup
		// and take forever to get back to running code. So just tick by max
		// 100ms steps to lazily resolve this.
		float delta = Mathf.Min(0.1f, Time.deltaTime);
		timeToShuffleBoard -= delta;
		timeToShuffleSelector -= delta;
		timeToStopButtonUnlock -= delta;

		// slower speed of image shuffling than kicking to new selected image
		// for shuffling the selection feel
		if (timeToShuffleBoard < 0.0f)
		{
			ShuffleBoard();
			timeToShuffleBoard += gameTick * 2;
		}
		
		if (timeToShuffleSelector < 0.0f)
		{
			ShuffleSelector();
			timeToShuffleSelector += gameTick * 2;
			SoundManager.PlaySFX(beepSound, false, 0.0f, 0.5f);	
		}
		
		if (stopButtonLocked && timeToStopButtonUnlock < 0.0f && timeToStopButtonUnlock > -0.5)
		{
			stopButtonLocked = false;	// will cause button to show, we need to debounce the button click issue somehow
			timeToStopButtonUnlock = -1;
			pressLuckGameUI.ShowStopButton(true);
		}
	}// Update
	
	public void StartBoard() {
		boardRoller.reset();
		indexRoller.reset();
		
		for (int i = 0; i < board.Length; i++)
		{
			board[i] = indexRoller.roll(false);
			pressLuckBoxes[i].Reset();
		}
		
		boardSelector = boardRoller.roll();
		
		timeToShuffleBoard = gameTick;
		timeToShuffleSelector = 0.0f;
		
		shuffling = true;
		
		stopButtonLocked = true;
		timeToStopButtonUnlock = 1.0f;
		
		winnings = 0;
		
		hasShownCoinResultsThisTurn = false;
		
		pressLuckGameUI.HideUI();
		pressLuckGameUI.UpdateStats(itemsFound);
		
		continueButtonsLocked = true;
		hiddenItemCollectButtonLocked = true;
	} // StartBoard
	
	// These shuffling functions generate the randomness in the board. Do not
	// put any logic related to payoffs in here! This is debug & polish spinning
	// and does not control the outcome.
	private void ShuffleBoard()
	{
		boardRoller.reset();
		indexRoller.reset();
		
		// Choose 5 random boxes to be empty
		for (int i = 0; i < 5; i++)
		{
			board[boardRoller.roll()] = -1;
		}
		
		// Roll the rest of the empty boxes for random values.
		for (int i = 0; i < board.Length; i++)
		{
			indexRoller.use(board[i]);
		}
		for (int i = 0; i < board.Length; i++)
		{
			if (board[i] == -1)
			{
				board[i] = indexRoller.roll();
			}
			
			decimal val = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.calcMinigameWinnings(values[valueindexes[board[i]]]);
			bool of_no_value = val == 0;
			pressLuckBoxes[i].SetValue(val.ToString(), of_no_value);
		}
	}// ShuffleBoard

	private void ShuffleSelector()
	{
		boardRoller.reset();
		boardRoller.use(boardSelector);
		
		pressLuckBoxes[boardSelector].SetSelected(false);	// clear old selection
		boardSelector = boardRoller.roll();
		pressLuckBoxes[boardSelector].SetSelected(true);
	} // ShuffleSelector
	
	private void StopButtonPressed()
	{
		if (stopButtonLocked == true)
		{
			return;
		}
		
		stopButtonLocked = true;	// re-lock button
		shuffling = false;
		// Only do this once...
		if(firstPressed) {
			pressLuckGameUI.instructionsScreen.SetActive(false);
			firstPressed = false;
		}
		
		// give extra .75 seconds and display a game over screen at the end
		Invoke("StopGame", 0.75f);
		SoundManager.PlaySFX(winSound, false);
		
		pressLuckGameUI.ShowTurnsRemaining(numTurns-turn);
	} // StopButtonPressed
	
	private void StopGame()
	{
		pressLuckGameUI.ShowStopButton(false);
		
		boardSelector = Math.Min(board.Length - 1, Math.Max(0, boardSelector));
		
		int selected = board[boardSelector];
		
		decimal selectedValue = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.calcMinigameWinnings(values[valueindexes[selected]]);
		Debug.LogWarning("DEBUG: selected = index:" + selected + " value:" + selectedValue);
		
		if(selectedValue == 0) {
			itemsFound++;
			hasShownCoinResultsThisTurn = true;
			Invoke("ShowHiddenItemResults", 1.5f);
		} else {
			Debug.LogWarning("DEBUG: display what you won flashy");
			pressLuckBoxes[boardSelector].ShowMoney(true);
			pressLuckBoxes[boardSelector].DoAwesomeFlashWin();
			pressLuckBoxes[boardSelector].ShowValue(false);
			winnings += selectedValue;
			totalWinnings += winnings;
		
			Invoke("ShowCoinResults", 1.5f); // give time for the reveal...
		}
		
		continueButtonsLocked = false;
		hiddenItemCollectButtonLocked = false;
	} // StopGame
	
	private void handleHiddenItemCollect() {
		if(hiddenItemCollectButtonLocked) {
			return;
		}
		hiddenItemCollectButtonLocked = true;
		Debug.LogWarning("####~~~ DEBUG: handleHiddenItemCollect");
		// check if item found means we found 20, we reset collected amt and award theta dalneVexAmount
		if(itemsFound >= itemsToFind) {
			Invoke("ShowDalneVexResults", 1.5f);
		} else {	// no new cash, just goto next turn or game end
			handleNormalTurnCollect();
		}
	}
	
	private void handleDalneVexCollect() {
		// since final winnings is added at this point, just proceed to the next turn like normal
		handleNormalTurnCollect();
	}
	
	private void handleNormalTurnCollect() {
		if(continueButtonsLocked) {
			return;
		}
		continueButtonsLocked = true;
		if(numTurns - turn <= 0) {
			Invoke("ShowGameOver", 1.5f);
		}  else {
			Debug.LogWarning("#### resetForNextTurn");
			resetForNextTurn();
		}
	}

	private void ShowGameOver()
	{
		Debug.LogWarning("#### DEBUG: ShowGameOver");
		pressLuckGameUI.ShowGameOver(totalWinnings);
		SoundManager.PlaySFX(collectSound, false);
		// Allow caller access to total credits won as commerce
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.minigameCreditValue += totalWinnings;
	}

	private void ShowHiddenItemResults()
	{
		Debug.LogWarning("#### DEBUG: ShowHiddenItemResults");
		pressLuckGameUI.UpdateStats(itemsFound);
		pressLuckBoxes[boardSelector].ShowGoldenAwesome();
		pressLuckBoxes[boardSelector].ShowValue(false);
		// show empty board and player must swipe upwards to collect
		// after collecting move on to dalneVex screen
		pressLuckGameUI.ShowHiddenCollect();
		
	} // ShowHiddenItemResults
	
	private void ShowDalneVexResults()
	{
		Debug.LogWarning("#### DEBUG: ShowDalneVexResults");
		decimal finalAmount = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.calcMinigameWinnings(dalneVexAmount, false);
		pressLuckGameUI.ShowDalneVex(finalAmount);
		itemsFound %= itemsToFind;
		winnings += finalAmount;
		totalWinnings += winnings;
	}// ShowDalneVexResults
	
	/// <summary>
	/// Show that they have won some credits
	/// </summary>
	private void ShowCoinResults() {
		Debug.LogWarning("#### DEBUG: ShowCoinResults");
		pressLuckGameUI.UpdateStats(itemsFound);
		pressLuckGameUI.ShowNormalCoinWin(winnings);
	}

	// =================  Press Luck UI Gameme  ================
	/// <summary>
	/// Suspends the main slot game so that it cannot accidentally be played
	/// in the background.
	/// </summary>
	public void HideBackgroundGame()
	{
		if (MonoSingleton<GameControlUI>.Instance != null)
		{
			MonoSingleton<GameControlUI>.Instance.SuspendMainGame();
		}
	}

	// this plays the game to the end, returns what you would have won!
	public static decimal sampleGame() {
		
		indexRoller.clear();
		indexRoller.addIntRange(0, valueindexes.Length - 1);
		
		winnings = 0;
		
		for(int turn = 0; turn < 3; turn++) {
			indexRoller.reset();
			decimal selectedValue = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.calcMinigameWinnings(values[valueindexes[indexRoller.roll()]]);
			winnings += selectedValue;
			if(selectedValue == 0) {
				itemsFound++;
			}
			// if DALNEVEX happens in the middle, make sure it is awarded and they can keep playing
			if(itemsFound>=itemsToFind) {
				decimal finalAmount = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.calcMinigameWinnings(dalneVexAmount, false);
				itemsFound %= itemsToFind;
				winnings += finalAmount;
			}
		}
		
		return winnings;
	}
	
	private void resetForNextTurn() {
		turn++;
		Invoke("StartBoard", 1.3f);
	}
} // class PressLuckManager
