// The settings' save and restore progress: the popups that mail the player's support id and link code, and that
// take back the progress the server keeps under them, with the success popup.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static partial class ServiceUI
	{
		static void Progress(GameObject windows, GameObject settings)
		{
			GameObject save = Window(windows, "SaveProgressPopUp");
			Inspector.Set(save.AddComponent<SaveProgressPopUp>(), "linkCodeInfoLabel", Label(save, "Info"));
			Dispatch(Button(save, "Send", "Send"), "sendSaveProgressInfo");
			CloseButton(save);

			GameObject restore = Window(windows, "RestoreProgressPopUp");
			RestoreProgressPopUp popup = restore.AddComponent<RestoreProgressPopUp>();
			Inspector.Set(popup, "supportIdLabel", Input(restore, "SupportId", "OnSupportIdInput"));
			Inspector.Set(popup, "linkCodeLabel", Input(restore, "LinkCode", "OnLinkCodeInput"));
			Inspector.Set(popup, "errorMessage", Label(restore, "Error"));
			Dispatch(Button(restore, "Send", "Send"), "sendRestoreProgressInfo");
			CloseButton(restore);

			GameObject success = Window(windows, "SuccessProgressPopup");
			success.AddComponent<QueuedWindow>();
			success.AddComponent<SuccessProgressPopup>();
			Text(success, "Message", "RestoreSuccess");
			GameObject ok = Button(success, "OK", "OK");
			Message(ok, success, "onClickOK");
			UIButtonActivate hide = ok.AddComponent<UIButtonActivate>();
			hide.target = success;
			hide.state = false;

			OpenFromSettings(settings, "SaveProgress", save);
			OpenFromSettings(settings, "RestoreProgress", restore);
		}

		// A text field: its description label, and the input a tap selects, whose text Return hands the popup.
		static UILabel Input(GameObject window, string name, string function)
		{
			GameObject go = Child(window, name);
			go.AddComponent<BoxCollider>();
			UIInput input = go.AddComponent<UIInput>();
			input.label = Label(go, "Text");
			input.eventReceiver = window;
			input.functionName = function;
			return Label(go, "Description");
		}

		// A button that dispatches this global event.
		static void Dispatch(GameObject button, string eventName)
		{
			OnClickDispatchEvent dispatch = button.AddComponent<OnClickDispatchEvent>();
			Inspector.Set(dispatch, "eventName", eventName);
			Inspector.Set(dispatch, "local", false);
		}

		// A settings button that closes the settings and opens this window.
		static void OpenFromSettings(GameObject settings, string name, GameObject window)
		{
			GameObject button = Button(settings, name, name);
			button.AddComponent<UIButtonActivate>().target = window;
			UIButtonActivate close = button.AddComponent<UIButtonActivate>();
			close.target = settings;
			close.state = false;
		}
	}
}
