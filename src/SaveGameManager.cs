/*
 * A self-generating singleton that opens progress-saving popups and reacts to the results of
 * server saves and imports. The AddObserver methods subscribe to NotificationCenter names at most
 * once each. Failures show localized error popups. A successful import opens SuccessProgressPopup,
 * whose OK calls showNewProgressInfo here. showSaveProgressAdvice schedules the save popup
 * DELAY_ADVICE seconds later.
 */
using static App;
using UnityEngine;

public class SaveGameManager : MonoSingletonSelfGenerating<SaveGameManager>
{
	/// <summary>
	/// The level must equal this exactly: level 30 schedules the advice, 31 does not.
	/// </summary>
	private const int LEVELUP_ADVICE  = 30;
	/// <summary>
	/// Seconds passed to Invoke.
	/// </summary>
	private const int DELAY_ADVICE    = 4;

	/// <summary>
	/// These flags stop repeated calls from registering the same observers again.
	/// </summary>
	private bool observerServerFail 	= false;
	private bool observerImport 		= false;

	public void AddObserverServerFail()
	{
		if (!observerServerFail)
		{
			NotificationCenter.DefaultCenter.AddObserver (this, "OnServerFailed");
			observerServerFail = true;
		}
	}
	
	public void AddObserverImport()
	{
		if (!observerImport)
		{
			NotificationCenter.DefaultCenter.AddObserver (this, "OnServerImportFailed");
			NotificationCenter.DefaultCenter.AddObserver (this, "OnServerImportResponded");
			observerImport = true;
		}
	}

	public void showNewProgressInfo()
	{
		SaveProgressPopUp popup = ConnectionlessPopupManager.GetWindow<SaveProgressPopUp>();
		
		OtherWindowsManager.Instance.ShowWindow(popup.gameObject,10);
		
		// Passing true picks the wording that puts the localized "new" word before each label.
		popup.updateProgressInformation(true);
	}
	
	public void showSaveProgressAdvice()
	{
        if (App.Player.level == LEVELUP_ADVICE)
        {
            // Invoke looks the method up by name, so renaming onInvokeShowSaveProgressPopup stops
            // it from running without a compile error.
            Invoke("onInvokeShowSaveProgressPopup", DELAY_ADVICE);
		}
	}

    private void onInvokeShowSaveProgressPopup()
    {
        // Opened in ConnectionlessPopupManager's WAIT mode.
        ConnectionlessPopupManager.EnableWindow<SaveProgressPopUp>(ConnectionlessPopupManager.PopUp.WAIT);
    }

	void OnServerFailed(Notification notif)
	{
		ErrorPopup.ShowErrorPopup(Localization.Localize("error_save_title"), Localization.Localize("error_save_message"), true);
	}

	private void OnServerImportResponded(Notification notif)
	{
		Debug.Log("OnServerResponded: RestoreProgressPopUp");
		ConnectionlessPopupManager.EnableWindow<SuccessProgressPopup>();
	}
	
	private void OnServerImportFailed(Notification notif)
	{
		Debug.Log("RestoreProgressPopUp OnServerFailed");
		ErrorPopup.ShowErrorPopup(Localization.Localize("error_restore_title"), Localization.Localize("error_restore_message") , true);
	}
}
