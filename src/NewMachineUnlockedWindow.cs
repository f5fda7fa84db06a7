/*
 * Shown on level-up when the new level unlocks a machine: SetGame puts that machine's picture and
 * logo in the window. Games listed in disabledInGames don't use it. Close hides it.
 */
using UnityEngine;

public class NewMachineUnlockedWindow : MonoBehaviour
{
	public UISprite machineSprite;
	public UISprite logoSprite;
	public GlobalGameNames.GameNames[] disabledInGames = new GlobalGameNames.GameNames[0];

	private string machineName;

	public bool EnabledInThisGame()
	{
		return System.Array.IndexOf(disabledInGames, SlotsApp.getGame()) < 0;
	}

	public void SetGame(string machineName)
	{
		this.machineName = machineName;
		if (machineSprite != null)
		{
			machineSprite.spriteName = machineName;
		}
		if (logoSprite != null)
		{
			logoSprite.spriteName = machineName + "_title";
		}
	}

	public void OnClosePressed()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
