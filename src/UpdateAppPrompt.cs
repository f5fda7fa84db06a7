/*
 * A prompt asking the player to update, which opens a stored URL on click. Show fills the message
 * and button texts, stores the URL, activates the window and shows or hides the close button.
 * Instance and closeButton are resolved lazily. After the URL opens, the window closes only when
 * its close button is active, so a prompt shown with hideCloseButton stays up.
 */
using UnityEngine;

public class UpdateAppPrompt : MonoBehaviour 
{
	[SerializeField]protected UILabel message;
	[SerializeField]protected UILabel clickButton;	

	private UIButtonActivate _closeButton;
	protected UIButtonActivate closeButton
	{
		get
		{
			// Caches the first UIButtonActivate among the children; it logs an error when there is
			// none and a warning when the one found is already on.
			if(null == _closeButton)
			{
				_closeButton = GetComponentInChildren<UIButtonActivate>();
				if (null == _closeButton) {
					Debug.LogError ("Hotfix way of finding close button has failed for some reason. Investigate UpdateAppPrompt window hierarchy.");
				} else if (_closeButton.state) { //Hey we found an activated toggle and are in main menu. Something's wrong.
					Debug.LogWarning ("Hotfix way of finding close button has likely found the wrong UIButtonActivate. Investigate UpdateAppPrompt window hierarchy.");
				}
			}
			return _closeButton;
		}
	}

	/// <summary>
	/// Cached after the first lookup; a null result is looked up again on the next access.
	/// </summary>
	static UpdateAppPrompt _Instance = null;
	public static UpdateAppPrompt Instance 
	{
		get 
		{
			if(null == _Instance) 
			{
				_Instance = ConnectionlessPopupManager.GetWindow<UpdateAppPrompt>();
			}
			
			return _Instance;
		}
	}

	string Url = string.Empty; 
	public static void Show(string message, string button, string url, bool hideCloseButton = false)
	{
		// Does nothing when the window cannot be found.
		if(null == Instance)
			return;

		Instance.Url = url;

		Instance.message.text = message;
		Instance.clickButton.text = button;
		NGUITools.SetActive(Instance.gameObject, true);
		NGUITools.SetActive(Instance.closeButton.gameObject, !hideCloseButton);
	}
	
	public void updateClicked()
	{
		Application.OpenURL(Url);

		if(closeButton.gameObject.activeInHierarchy)
			NGUITools.SetActive(Instance.gameObject, false);
	}
}
