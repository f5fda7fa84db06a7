using UnityEngine;

/// <summary>
/// Show or hide a prefab based on the current game profile. 
/// </summary>
public class ShowBasedOnGameName : MonoBehaviour
{
	/// <summary>
	/// Array of all the games that we want to show this object for.
	/// Any object where destroySelf was not set to true will be hidden
	/// If this list is left empty the object will always be destroyed / hidden
	/// </summary>
	public GlobalGameNames.GameNames[]	showIfGame; 
	/// <summary>
	/// If set, this object will be destroyed if its not meant to be on this game.
	/// If unset the object will just be inactivated instead. 
	/// </summary>
	public bool							destroySelf; 
	/// <summary>
	/// For testing purposes only. 
	/// </summary>
	public GlobalGameNames.GameNames	testingGame = GlobalGameNames.GameNames.RR20_FreeCoins;
	public bool							onlyApplyToGameScene = true;
	
	void Start()
	{
		if (Game.currentScene == Game.GameScenes.game && onlyApplyToGameScene)
		{
			testingGame 			= SlotsApp.GetStaticGame();
		}
		else 
		{
			//editor case
			testingGame 			= SlotsApp.GetStaticGame();
		}
		bool hideObj = false;
		for(int i=0;i<showIfGame.Length;i++)
		{
			if (showIfGame[i] == testingGame)
			{
				hideObj = true;
			}
		}
		
		if (hideObj == false)
		{
			if (destroySelf == true)
			{
				NGUITools.Destroy(this.gameObject);
			}
			else
			{
				NGUITools.SetActive(this.gameObject, false);
			}

		}
		else
		{
			NGUITools.SetActive(this.gameObject, true);
		}
	}
}
