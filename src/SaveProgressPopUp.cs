/*
 * Shows the player's support id and link code so progress can be restored elsewhere. OnEnable
 * closes the popup with an error when offline. Otherwise it makes SaveGameManager listen for
 * server failures, requests a data flush, fills the label and adds an overlay that OnDisable
 * removes. The global "sendSaveProgressInfo" event mails the same two values through
 * ContactsPlugin.
 */
using UnityEngine;
using static App;
using pririto.plugins;


public class SaveProgressPopUp : MonoBehaviour 
{
	[SerializeField]private UILabel linkCodeInfoLabel;
	private bool overlayAdded = false;

	public void Awake()
	{
		// Registered for the object's lifetime and removed in OnDestroy.
		this.AddGlobalEventListener ("sendSaveProgressInfo", sendSaveProgressInfo);
	}

	public void OnEnable()
	{	
		if(!ApiRequester.Reachable()|| Application.internetReachability == NetworkReachability.NotReachable)
		{
			ErrorPopup.ShowErrorPopup (Localization.Localize ("connection_failed"), Localization.Localize ("connected_internet"), true);

			NGUITools.SetActive(gameObject,false);
			return;
		}

		// Registered before the flush so a failure is reported through SaveGameManager's error
		// popup.
		SaveGameManager.Instance.AddObserverServerFail();
		
		//Request a flush from the server
		ServerHandler.Instance.RequestDataFlush();
		updateProgressInformation();

		SlotsEngine.Instance.AddOverlay();
		overlayAdded = true;
	}

	public void updateProgressInformation(bool isNewInformation = false)
	{
		// {0} and {2} are the localized labels and {1} and {3} their values, giving for example
		// "Support Id: 1234-5678-9100\nLink Code: ABCD".
		string text = "{0}: {1}\n{2}: {3}";
		if (isNewInformation)
		{
			text = Localization.Localize("new_lower")+" {0}: {1}\n"+Localization.Localize("new_lower")+" {2}: {3}";
		}

		linkCodeInfoLabel.text = string.Format(text,Localization.Localize("support_id"),App.Player.support,Localization.Localize("link_code"),App.Player.linkCode);
	}

	public void sendSaveProgressInfo(IEventObject obj)
	{
		// The subject template receives the game name as {0}; the body receives the support id as
		// {0} and the link code as {1}.
		string subject = string.Format(Localization.Localize("save_progress_mail_subject"),Config.gameName);
		string message = string.Format(Localization.Localize("save_progress_mail_body"),App.Player.support,App.Player.linkCode);

		Debug.Log ("SaveProgressPopUp : sendSaveProgressInfo " + subject);
		ContactsPlugin.sendMail(subject, message);
	}
	
	public void OnDisable()
	{
		// Removes only an overlay this popup added, keeping every add paired with one remove.
		if (overlayAdded)
		{
			overlayAdded = false;
			SlotsEngine.Instance.RemoveOverlay();
		}
	}

	private void OnDestroy()
	{
		this.RemoveGlobalEventListener ("sendSaveProgressInfo", sendSaveProgressInfo);
	}
}
