/// <summary>
/// Names the kinds of scratch card, from free credit amounts to a jackpot.
/// </summary>
public enum ScratchCardType {
	NONE,
	INSTANT_BONUS_UPSELL,
	FREE_CREDITS_10,
	FREE_CREDITS_25,
	FREE_CREDITS_50,
	JACKPOT
}
