/*
 * Copies the jackpot multiplier and total text into two labels, then forces the game's jackpot UI
 * to redraw.
 */
using UnityEngine;

public class JackpotMultiplierManager : MonoBehaviour {
	public UILabel multiplierLabel;
	public UILabel jackpotAmountLabel;

	public TweenScale scaleTween;

	public void updateUI() {
		// With "#.#", 2.5 shows as x2.5, 3 shows as x3, and 0 shows as a bare x.
		multiplierLabel.text = "x" + Game.jackpot.BetMultiplier.ToString("#.#");
		jackpotAmountLabel.text = Game.jackpot.TotalText;
		MonoSingleton<GameControlUI>.Instance.uiJackPot.forcedUIUpdate();
	}
}
