/*
 * Drives the minigame's on-screen state: result windows, per-turn result labels, the
 * turns-remaining text, the stop button and the hidden-item collect button. Callers pass in the
 * amounts to show. Result windows are handed to WindowsManager's queue, while HideUI and
 * ShowGameOver switch them off directly. The per-turn slots are indexed by the static
 * PressLuckManager.turn.
 */
using UnityEngine;

/// <summary>
/// Is in charge of UI updates, does not hold any logic specific to values
/// </summary>
public class PressLuckGameUI : MonoBehaviour
{
	[SerializeField] private GameObject WinWindow;
	[SerializeField] private GameObject FinalWinWindow;
	[SerializeField] private GameObject DalneVexWindow;
	[SerializeField] private UILabel dalneVexLabel;
	[SerializeField] private RewardsWindow winReward;
	[SerializeField] private RewardsWindow finalReward;
	[SerializeField] private RewardsWindow dalneVexReward;
	[SerializeField] private UILabel itemProgressLabel;
	
	[SerializeField] public GameObject instructionsScreen;
	
	[SerializeField] private GameObject stopButton;
	[SerializeField] private UILabel[] turnLabels;
	[SerializeField] private UILabel turnsRemainingLabel;
	[SerializeField] private GameObject hiddenItemCollectButton;
	[SerializeField] private GameObject[] hiddenGemTurn;
	
	// put the amounts into the UI
	public int dalneVexAmt = -1;
	public int winAmt = -1;

	private void Start()
	{
		NGUITools.SetActive(instructionsScreen, false);
	} // Start
	
	public void UpdateStats(int itemsFound)
	{
		// The total comes from the static PressLuckManager.itemsToFind; 7 found with a total of 20
		// reads "7 / 20".
		itemProgressLabel.text = itemsFound + " / " + PressLuckManager.itemsToFind;
	} // UpdateStats
	
	public void ShowTurnsRemaining(int num) {
		int trimmedNum = num;
		// Zero or below reads "No", and only exactly 1 drops the plural: 1 gives "1 turn
		// remaining", 0 gives "No turns remaining", 3 gives "3 turns remaining".
		string numStr = (trimmedNum <= 0) ? "No" : trimmedNum.ToString();
		string postFix = (trimmedNum != 1) ? "s" : string.Empty;
		turnsRemainingLabel.text = numStr + " turn" + postFix + " remaining";
		NGUITools.SetActive(turnsRemainingLabel.gameObject, true);
	}
	
	/// <summary>
	/// turn is 1-based, so turn 1 uses turnLabels[0] and hiddenGemTurn[0]. A positive amount counts
	/// the label up to the amount and hides the gem; zero or less hides the label and shows the
	/// gem. The label's parent is shown in both cases.
	/// </summary>
	public void SetTurnWin(int turn, decimal winAmount) {
		if(winAmount > 0) {
			CountUpFormatLabel curLabel = turnLabels[turn-1].GetComponent<CountUpFormatLabel>();
			curLabel.targetValue = winAmount;
			curLabel.formatString = "#,##0";
			curLabel.enabled = true;
			NGUITools.SetActive(turnLabels[turn-1].gameObject, true);
			
			NGUITools.SetActive(hiddenGemTurn[turn-1], false);
		} else {
			NGUITools.SetActive(turnLabels[turn-1].gameObject, false);
			NGUITools.SetActive(hiddenGemTurn[turn-1], true);
		}
		NGUITools.SetActive(turnLabels[turn-1].gameObject.transform.parent.gameObject, true);
	}
	
	public void ShowHiddenCollect() {
		// Passing 0 takes the gem branch of SetTurnWin for the current turn.
		SetTurnWin(PressLuckManager.turn, 0);
		NGUITools.SetActive(hiddenItemCollectButton, true);
	}
	
	private void collectHidden() {
		Debug.LogWarning("...Fly hidden over to place.");
		// Invoke finds the method by its string name, so renaming HideHiddenCollect silently stops
		// this delayed call.
		Invoke("HideHiddenCollect", 1.0f);
	}
	
	private void HideHiddenCollect() {
		NGUITools.SetActive(hiddenItemCollectButton, false);
	}
	
	public void ShowDalneVex(decimal dalneVexAmount) {
		Debug.LogWarning(".... BIG WINNN! " + dalneVexAmount);
		// The amount is set on the reward before queueing so the window shows it when it opens.
		dalneVexReward.Amount = dalneVexAmount;
		WindowsManager.Instance.AddToQueue(DalneVexWindow);
		
		NGUITools.SetActive(instructionsScreen, false);
	} // ShowDalneVex
	
	public void ShowNormalCoinWin(decimal winAmount) {
		Debug.LogWarning("DEBUG: ShowNormalCoinWin " + winAmount);
		SetTurnWin(PressLuckManager.turn, winAmount);
		winReward.Amount = winAmount;
		WindowsManager.Instance.AddToQueue(WinWindow);
		
		NGUITools.SetActive(instructionsScreen, false);
	}
	
	public void ShowGameOver(decimal totalWinnings) {
		// Closes the per-turn windows so only the final window remains once it is dequeued.
		NGUITools.SetActive(WinWindow, false);
		NGUITools.SetActive(DalneVexWindow, false);
		Debug.LogWarning("~~~~~~~~~ " + totalWinnings);
		finalReward.Amount = totalWinnings;
		
		WindowsManager.Instance.AddToQueue(FinalWinWindow);
	} // ShowGameOver
	
	public void HideUI() {
		NGUITools.SetActive(WinWindow, false);
		NGUITools.SetActive(DalneVexWindow, false);
		NGUITools.SetActive(FinalWinWindow, false);
	} // HideUI
	
	public void ShowStopButton(bool show)
	{
		NGUITools.SetActive(stopButton, show);
	} // ShowStopButton
	
	private void resetForNextTurn() {
		// Like collectHidden, this depends on the string name "CleanUp" matching the method below.
		Invoke("CleanUp", 1.5f);
	} // resetForNextTurn
	
	private void CleanUp() {
		HideUI();
	} // CleanUp
} // class PressLuckGameUI
