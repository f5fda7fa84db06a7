using UnityEngine;

/// <summary>
/// Maximum bet button.
/// </summary>
[RequireComponent(typeof(UIButton))]
public class MaxBetButton : MonoBehaviour
{
	// Whether the button should auto adjust bet to max isntead of use the Highest Affordable Bet.
	// NOTE: Unlike the Auto-Play maxbet toggle we can't use the inheritance and have a toggle.
	//       For the primary maxbet button we need this to be serialized and non-toggleable
	//       So that when you attempt to max bet at the Two Headed Monster level it's still auto adjust
	//       regardless of the current state of the maxbetbutton.
	[SerializeField] private bool isAutoAdjust;

	private void OnClick()
	{
		bool isHighestAffordableBet = (SlotsApp.getGame() == GlobalGameNames.GameNames.TWO_HEADED_MONSTER) || isAutoAdjust;
		
		if (isHighestAffordableBet)
		{
			MonoSingleton<GameControlUI>.Instance.OnHighestAffordableBetPress();
		}
		else
		{
			MonoSingleton<GameControlUI>.Instance.OnMaxBetPress();
		}
	}

}
