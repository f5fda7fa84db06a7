/*
 * Forwards clicks on this object to the first ButtonBackToMenu found in the scene, looked up on
 * the first enable and kept afterwards.
 */
using UnityEngine;

public class ButtonBackToMenuClickForwarder : MonoBehaviour 
{
	private ButtonBackToMenu backToMenu;
	
	void OnEnable()
	{
		if (backToMenu != null) { return; }
		
		backToMenu = FindObjectOfType(typeof(ButtonBackToMenu)) as ButtonBackToMenu;
	}	
	
	void OnClick()
	{
		backToMenu.gameObject.SendMessage("OnClick");
	}	
}
