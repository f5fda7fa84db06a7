/*
 * The Hunt mini-game: up to three picks among the hiding places (HuntButton), each revealing a prize value,
 * and a bomb (0) ends the hunt. The scene's manager plays it on the buttons' taps and shows it through
 * HuntGameUI; sampleGame plays a round without the scene, for payout sampling.
 */
using UnityEngine;

public class HuntManager : MonoBehaviour
{
	static decimal[] values = { 0m, 0.08m, 0.12m, 0.2m };
	static int[] valueIndexes = { 0, 0, 1, 1, 1, 1, 2, 2, 2, 3, 3 };
	static int picks = 3;

	public HuntButton[] huntButtons;

	private HuntGameUI huntGameUI;
	private RandomSet roller = new RandomSet();
	private decimal winnings;
	private int picked;

	public void Start()
	{
		huntGameUI = FindObjectOfType(typeof(HuntGameUI)) as HuntGameUI;
		foreach (HuntButton button in huntButtons)
		{
			button.ButtonSelected += new System.EventHandler(HuntButtonPressed);
		}
		roller.addIntRange(0, valueIndexes.Length - 1);
		winnings = 0m;
		picked = 0;
	}

	void HuntButtonPressed(object sender, System.EventArgs e)
	{
		if (picked >= picks)
		{
			return;
		}
		picked++;
		huntGameUI.instructionsScreen.SetActive(false);
		HuntButton button = sender as HuntButton;
		button.collider.enabled = false;
		button.revealBackImg();
		decimal value = values[valueIndexes[roller.roll()]];
		if (value == 0m)
		{
			button.revealBadImg();
			huntGameUI.showBombLabel();
			picked = picks;
		}
		else
		{
			decimal prize = SlotsEngine.Instance.machine.calcMinigameWinnings(value, true);
			winnings += prize;
			button.revealCreditsAmount(prize);
			huntGameUI.ShowProgress(picked, picks);
		}
		if (picked >= picks)
		{
			SlotsEngine.Instance.machine.minigameCreditValue += winnings;
			huntGameUI.ShowResults(winnings);
		}
	}

	public void HideBackgroundGame()
	{
		if (GameControlUI.Instance != null)
		{
			GameControlUI.Instance.SuspendMainGame();
		}
	}

	public static decimal sampleGame()
	{
		RandomSet roller = new RandomSet();
		roller.addIntRange(0, valueIndexes.Length - 1);
		decimal winnings = 0m;
		for (int pick = 0; pick < picks; pick++)
		{
			decimal value = values[valueIndexes[roller.roll()]];
			if (value == 0m)
			{
				break;
			}
			winnings += SlotsEngine.Instance.machine.calcMinigameWinnings(value, true);
		}
		return winnings;
	}
}
