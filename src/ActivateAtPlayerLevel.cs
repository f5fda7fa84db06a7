/*
 * On each enable, shows the sprite only when the player's level equals playerLevel, and hides it
 * otherwise.
 */
using UnityEngine;

public class ActivateAtPlayerLevel : MonoBehaviour
{
	public UISprite sprite;
	
	int playerLevel = 5;	

	void Start()
    {	
	}
	
	void OnEnable()
	{
		if(App.Player.level == playerLevel)
		{
			if(sprite)
				sprite.enabled = true;
		}
		else
		{
			if(sprite)
				sprite.enabled = false;
		}
	}
}
