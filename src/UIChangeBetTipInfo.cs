/*
 * The tip shown when the player changes the bet: the new total bet. Refresh (on enable and on
 * each further bet change while it shows) writes it into the label.
 */
using UnityEngine;

public class UIChangeBetTipInfo : MonoSingleton<UIChangeBetTipInfo>
{
	public UILabel totalBetLabel;

	private void OnEnable()
	{
		Refresh();
	}

	public void Refresh()
	{
		SlotMachine machine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine;
		if (machine != null && totalBetLabel != null)
		{
			totalBetLabel.text = machine.currentPlayPrice.ToString(Game.numberFormatInt);
		}
	}
}
