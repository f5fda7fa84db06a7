/*
 * Quits the application when clicked, with OnQuitGamePressed as a separate entry point;
 * Application.Quit has no effect in the editor.
 */
using UnityEngine;

public class QuitGameButton : MonoBehaviour
{
	public void OnClick()
	{	
		OnQuitGamePressed();
	}

	public void OnQuitGamePressed()
	{
		Application.Quit();
	}
}
