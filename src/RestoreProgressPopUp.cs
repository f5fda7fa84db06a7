/*
 * Collects a support id and link code to restore progress. OnEnable refuses to open when offline
 * or when the player id is a single space; in that second case it also requests a server data
 * flush. Otherwise it clears the inputs, sets hint labels and adds an overlay. The global
 * "sendRestoreProgressInfo" event runs sendRecoverRequest, which validates the inputs, registers
 * SaveGameManager's import observers, asks the server to import and closes the popup.
 */
using UnityEngine;
using pririto.plugins;
using static App;


public class RestoreProgressPopUp : MonoBehaviour
{
	[SerializeField]private UILabel supportIdLabel;
	[SerializeField]private UILabel linkCodeLabel;
	[SerializeField]private UILabel errorMessage;

	private string supportId = string.Empty;
	private string linkCode = string.Empty;
	private bool overlayAdded = false;

	public void Awake()
	{
		// Added in Awake and removed in OnDestroy, so the listener stays registered while the
		// popup is inactive.
		this.AddGlobalEventListener ("sendRestoreProgressInfo", sendRecoverRequest);
	}
	
	public void OnEnable()
	{	
		// Failing either the API check or the device check counts as offline.
		if(!ApiRequester.Reachable()|| Application.internetReachability == NetworkReachability.NotReachable)
		{
			ErrorPopup.ShowErrorPopup (Localization.Localize ("connection_failed"), Localization.Localize ("connected_internet"), true);
			
			// Deactivating runs OnDisable, where overlayAdded is false at this point, so no
			// overlay is removed.
			NGUITools.SetActive(gameObject,false);
			return;
		}

		if (App.Player.id == " ")
		{
			ErrorPopup.ShowErrorPopup (Localization.Localize ("connection_failed"), Localization.Localize ("connected_internet"), true);
			
			NGUITools.SetActive(gameObject,false);
			
			ServerHandler.Instance.RequestDataFlush(false);
			return;
		}

		// Clears values from an earlier opening so stale input is not sent again.
		supportId 	= string.Empty;
		linkCode  	= string.Empty;

		NGUITools.SetActive(errorMessage.gameObject,false);

		supportIdLabel.text = Localization.Localize("support_id")+" (ex. 1234-5678-9100)";
		linkCodeLabel.text  = Localization.Localize("link_code");

		SlotsEngine.Instance.AddOverlay();
		overlayAdded = true;
	}

	/// <summary>
	/// Any edit hides an earlier validation error.
	/// </summary>
	public void OnSupportIdInput(string input)
	{
		NGUITools.SetActive(errorMessage.gameObject,false);
		supportId = input;
	}

	public void OnLinkCodeInput(string input)
	{
		NGUITools.SetActive(errorMessage.gameObject,false);
		linkCode  = input;
	}

	public void sendRecoverRequest(IEventObject obj)
	{
		
		// Both fields must be non-empty before any other check.
		if (supportId.Length == 0 || linkCode.Length == 0)
		{
			//Not enough data
			errorMessage.text = Localization.Localize("invalid_code","Invalid Support Id or Link Code");
			NGUITools.SetActive(errorMessage.gameObject,true);
			return;
		}
		
		// Only checks that a dash is present: "1234-5678" passes and "123456789100" fails, while
		// the digit groups are not checked.
		if(!supportId.Contains("-"))
		{
			//Not enough data
			errorMessage.text = Localization.Localize("invalid_support_id_dash","Invalid Support Id, add dashes eg. 1234-5678-9100");
			NGUITools.SetActive(errorMessage.gameObject,true);
			return;
		}
		
		// Observers are registered before the request so SaveGameManager handles the reply;
		// repeated calls register them only once.
		SaveGameManager.Instance.AddObserverImport();
		
		ServerHandler.Instance.importProgress(supportId, linkCode);
		
		// Closing here runs OnDisable, which removes the overlay.
		NGUITools.SetActive(gameObject,false);
	}

	public void OnDisable()
	{
		if (overlayAdded)
		{
			overlayAdded = false;
			SlotsEngine.Instance.RemoveOverlay();
		}
	}

	private void OnDestroy()
	{
		this.RemoveGlobalEventListener ("sendRestoreProgressInfo", sendRecoverRequest);
	}
}
