/*
 * Shows the current bet on a label every frame. The number is the raw bet level, or the machine's
 * play price for that level when the bet popup displays multiplied bets. The text before the
 * number is either a fixed string or a localised string looked up by prependKey, and
 * appendWithText always follows it.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class SetLabelToBet : MonoBehaviour 
{
	public bool useLocalization;
	private UILabel label;
	public string prependWithText = string.Empty;
	public string appendWithText = string.Empty;
	public string prependKey = string.Empty;
	
	private void Awake()
	{
		label = this.GetComponent<UILabel>();
	}
	
	private void Update()
	{
		// Rebuilding the text every frame keeps the label current without any change notification.
		if(!useLocalization)
		{
			label.text = prependWithText + 
                    (BetPopupList.Instance.displayMultipliedBets ? MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.PlayPriceForBetLevel(MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection) : MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection)
                        .ToString (Game.numberFormatInt ) + 
					appendWithText;
		}
		else
		{
			label.text = Localization.Localize(prependKey, string.Empty) +
                    (BetPopupList.Instance.displayMultipliedBets ? MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.PlayPriceForBetLevel(MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection) : MonoSingletonSelfGenerating<SlotsEngine>.Instance.betLevelSelection)
                        .ToString(Game.numberFormatInt) +
					appendWithText;
		}
	}
}
