/*
 * On click, opens the bonus spin window, hides the main menu UI and starts bonus spins through
 * Game.
 */
using UnityEngine;

public class Button5BonusSpins : MonoBehaviour
{

    public GameObject bonusSpinWindow;

	void OnClick()
	{
	    NGUITools.SetActive(bonusSpinWindow, true);
        MonoSingleton<GameControlUI>.Instance.HideMainMenuUI();
        Game.InitBonusSpins();
	}

}
