// The service parts built in the first scene and kept across scenes: the splash's music loop, the back-key controller,
// the deeplink delegate and the prompts root (the app-update prompt), an extra root of each scene's window queue; the lobby's quit popup and
// what's-new popup.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static partial class ServiceUI
	{
		public static void Boot(GameObject splash)
		{
			MusicLoop loop = splash.AddComponent<MusicLoop>();
			loop.musicTrack = Clip("SplashMusic");
			loop.playOnClick = true;
			splash.AddComponent<BoxCollider>();
			splash.AddComponent<MusicLoopButton>();

			new GameObject("BackButtonController").AddComponent<BackButtonController>();
			new GameObject("DeeplinkDelegate").AddComponent<DeeplinkDelegate>();

			GameObject prompts = new GameObject("Prompts");
			prompts.tag = "OtherWindows";
			prompts.AddComponent<PersistentGameObject>();
			prompts.AddComponent<ConnectionlessPopupManager>();

			GameObject update = Window(prompts, "UpdateAppPrompt");
			UpdateAppPrompt prompt = update.AddComponent<UpdateAppPrompt>();
			Inspector.Set(prompt, "message", Label(update, "Message"));
			GameObject button = Button(update, "Update");
			Message(button, update, "updateClicked");
			Inspector.Set(prompt, "clickButton", Label(button, "Label"));
			CloseButton(update);
		}

		// The lobby's quit button (the back key's first choice there) and its "really quit?" popup.
		static void Quit(GameObject windows, GameObject services)
		{
			Inspector.Serialized(Button(services, "QuitButton", "Quit").AddComponent<QuitConfirmButton>());
			GameObject popup = Window(windows, "QuitConfirmPopup");
			popup.AddComponent<QuitConfirmPopup>();
			UILocalizeBasedOnGame question = Text(popup, "Message", "QuitQuestion").gameObject.AddComponent<UILocalizeBasedOnGame>();
			question.GameNames = new GlobalGameNames.GameNames[] { GlobalGameNames.GameNames.SLOTS };
			question.keys = new string[] { "quit_game" };
			question.defaultText = new string[] { string.Empty };
			question.keyParams = new string[] { "Slots" };
			OnLocalizeReplaceStringAll note = Text(popup, "Note", "quit_note").gameObject.AddComponent<OnLocalizeReplaceStringAll>();
			Inspector.Set(note, "oldValue", "{credits}");
			Inspector.Set(note, "newValue", "(credits)");
			Button(popup, "Quit", "Quit").AddComponent<QuitGameButton>();
			Message(Button(popup, "Cancel", "Cancel"), popup, "OnCancelPressed");
		}

		// The window a deeplink to a machine opens: it enters the machine.
		static void DeeplinkScene(GameObject windows)
		{
			Inspector.Serialized(Window(windows, "ShowSceneTrigger").AddComponent<ShowSceneTrigger>());
		}

		// Shown once (popupSeen<id>) to a player above level 1 when the lobby's data is ready.
		static void WhatsNew(GameObject windows, GameObject services)
		{
			GameObject window = Window(windows, "WhatsNew");
			Label(window, "Message").text = "New machines every week!";
			UpdatePopupManager manager = services.AddComponent<UpdatePopupManager>();
			manager.popupPanel = window.AddComponent<UIPanel>();
			Message(Button(window, "Dismiss", "Close"), services, "Dismiss");
		}
	}
}
