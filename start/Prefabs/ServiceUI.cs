// The service parts of the lobby and game scenes: the game's sounds and music, the settings window (sound,
// notifications and high-roller toggles, languages, help and support) and its button. Art and audio are blank.
using EngineHost;
using pririto.plugins;
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static partial class ServiceUI
	{
		public static void Register()
		{
			Host.RegisterPrefab("prefabs/HelpContents", HelpContents);
		}

		// In both scenes: the languages the scene hands Localization, the sound state, high-roller mode and the settings;
		// in the game (under its camera) the full-screen reels and help; in the lobby the what's-new popup.
		public static GameObject Build(GameObject windows, GameObject gameCamera)
		{
			GameObject services = new GameObject("Services");
			GameObject templates = Child(services, "Templates");
			templates.SetActive(false);
			Languages(services);
			services.AddComponent<SoundStateManager>();
			services.AddComponent<HighRollerManager>();

			GameObject settings = Window(windows, "Settings");
			Text(settings, "Title", "Settings").gameObject.AddComponent<OnLocalizeChangeTextCase>().changeCaseTo = OnLocalizeChangeTextCase.CaseTypes.Upper;
			Text(settings, "Contact", "contact_us").gameObject.AddComponent<BindKeyAfterLocalize>();
			ToggleableButton sound = Toggle(settings, "Sound", null, null);
			Inspector.Set(sound, "isSavedState", true);
			Inspector.Set(sound, "savedStateKey", "AudioPlaybackEnabled");
			Inspector.Set(sound, "notificationName", "OnSoundOnOffToggled");
			Toggle(settings, "Notifications", "NotifyOn", "NotifyOff").gameObject.AddComponent<PushNotifier>().PushType = NotificationType.ALL;
			GameObject highRoller = Button(settings, "HighRoller");
			highRoller.AddComponent<ButtonToggleHighRoller>();
			Text(highRoller, "Label", "HighRoller");
			ShowOnHighRoller(highRoller, Text(highRoller, "Enabled", "On").gameObject, true);
			ShowOnHighRoller(highRoller, Text(highRoller, "Disabled", "Off").gameObject, false);

			GameObject languages = Window(windows, "Languages");
			UILocalizeParams title = Label(languages, "Title").gameObject.AddComponent<UILocalizeParams>();
			title.Key = "choose_language";
			title.Params = new string[] { "2" };
			GameObject grid = Child(languages, "Grid");
			grid.AddComponent<UIGrid>();
			LanguageRadioButtons radio = grid.AddComponent<LanguageRadioButtons>();
			radio.windowRoot = languages.transform;
			GameObject choice = Child(templates, "LanguageChoice");
			choice.AddComponent<BoxCollider>();
			radio.buttonPrefab = choice.AddComponent<UICheckbox>();
			Label(choice, "Label");
			Button(settings, "Language", "Language").AddComponent<UIButtonActivate>().target = languages;

			Button(settings, "FAQ", "FAQ").AddComponent<ButtonOpenFAQs>();
			Inspector.Serialized(Button(settings, "Support", "Support").AddComponent<ButtonOpenHelpShift>());
			Inspector.Serialized(Button(settings, "Email", "Email").AddComponent<OpenEmailButton>());
			Progress(windows, settings);
			CloseButton(settings);

			GameObject open = Button(services, "SettingsButton", "Settings");
			open.AddComponent<ButtonSounds>();
			open.AddComponent<SettingsAndHelpButton>().settingsWindow = settings;
			// The debug tools, which show on the company's devices only, and the trackers' audit overlay (off).
			GameObject debug = Child(services, "Debug");
			debug.AddComponent<AuditTracker>();
			Inspector.Serialized(Child(debug, "DebugTweakPanelInstantiator").AddComponent<DebugTweakPanelInstantiator>());
			GameObject trigger = Child(debug, "DebugGameTriggerBox");
			trigger.AddComponent<BoxCollider>();
			trigger.AddComponent<DebugGameTriggerBox>().debugObject = Child(trigger, "DebugObject");
			GameObject swipe = Child(debug, "DebugGameSwipeGesture");
			swipe.AddComponent<BoxCollider>();
			Inspector.Serialized(swipe.AddComponent<DebugGameSwipeGesture>());
			if (gameCamera != null)
			{
				FullScreen(gameCamera, services);
				Ratings(windows);
			}
			else
			{
				WhatsNew(windows, services);
				Quit(windows, services);
				DeeplinkScene(windows);
			}
			return services;
		}

		// The full-screen toggle (it hides the HUD through its tween), the manager with the reels' border and scale, the
		// help it loads, and the spin help a first-level player sees.
		static void FullScreen(GameObject gameCamera, GameObject services)
		{
			GameObject controls = gameCamera.transform.Find("GameControlUI").gameObject;
			TweenPosition hide = controls.AddComponent<TweenPosition>();
			hide.from = new Vector3(0f, -720f, 0f);
			hide.enabled = false;
			controls.AddComponent<HideSpinControlsTween>();
			// Not one of the controls it hides: it stays on the screen to bring them back.
			Button(gameCamera, "FullScreenButton").AddComponent<ButtonFullScreenHelpToggle>();

			GameObject go = Child(gameCamera, "FullScreen");
			go.SetActive(false);
			FullScreenManager manager = go.AddComponent<FullScreenManager>();
			manager.reelScale = gameCamera.transform.Find("ReelsManager");
			GameObject border = Child(gameCamera, "ReelsBorder");
			border.transform.localPosition = new Vector3(10f, 40f, 5f);
			manager.panelFG_ReelsBorder = border.transform;
			GameObject help = Child(go, "Help");
			help.AddComponent<FullScreenHelpInstantiator>().loadingScreen = Child(help, "Loading").AddComponent<UIPanel>();
			go.SetActive(true);

			// An overlay the queue shows, not one of its windows: it holds no other window back.
			GameObject spinHelp = Child(services, "SpinHelp");
			spinHelp.SetActive(false);
			Label(spinHelp, "Message").text = "Tap spin to play!";
			services.AddComponent<SpinHelp>().spinHelpPanel = spinHelp.AddComponent<UIPanel>();
		}

		// The full-screen help: the pay lines with their scroll bar, and the machine's pay table.
		static Object HelpContents()
		{
			GameObject go = new GameObject("HelpContents");
			go.AddComponent<FullScreenHelpContents>();
			Label(go, "Title").text = "Pay lines";
			GameObject bar = Child(go, "Scrollbar");
			bar.AddComponent<UIScrollBar>();
			bar.AddComponent<FullScreenHelpScrollbar>();
			Child(go, "Line").AddComponent<LineHelpBlock>();
			PaytablePrefab.Build(go);
			return go;
		}

		// The sound bank's clips (buttons, popups, the reels' stops) and its SoundManager's music (the lobby's, and the music
		// that picks it for the scene).
		public static void Sounds(SlotsSounds sounds)
		{
			sounds.general.buttonClick = Clip("ButtonClick");
			sounds.general.buttonBackClick = Clip("ButtonBackClick");
			sounds.general.popupOpen = Clip("PopupOpen");
			sounds.general.popupClose = Clip("PopupClose");
			sounds.reels.stop.sounds = new AudioClip[] { Clip("ReelStop") };
			sounds.soundManagerPrefab.soundConnections.Add(new SoundConnection("MainMenu", Clip("MainMenuMusic")));
			sounds.soundManagerPrefab.gameObject.AddComponent<SoundMusicManager>();
		}

		// Each machine's sound set: its background music and the reels' spinning loops.
		public static MachineSoundSet SoundSet(string levelName)
		{
			MachineSoundSet set = ScriptableObject.CreateInstance<MachineSoundSet>();
			set.backgroundMusic = Clip(levelName + "Music");
			for (int i = 0; i < set.spinningSounds.Length; i++)
			{
				set.spinningSounds[i] = Clip(levelName + "Spin" + i);
			}
			return set;
		}

		// The machine button's sound when a locked machine is tapped.
		public static MachineDisplay LockedSound(GameObject machine, MachineDisplayRoot root)
		{
			MachinePlaySound sound = Inspector.Serialized(machine.AddComponent<MachinePlaySound>());
			sound.displayRoot = root;
			Inspector.Set(sound, "clip", Clip("MachineLocked"));
			Inspector.Set(sound, "onlyConditionsToUpdate", new UpdateCondition[] { UpdateCondition.OnClickedLocked });
			Inspector.Set(sound, "stateChangeToCareAbout", MachineStateChange.Any);
			return sound;
		}

		// The machine button's reminder: adds the machine to the device's calendar.
		public static MachineDisplay Calendar(GameObject machine, MachineDisplayRoot root)
		{
			GameObject go = Child(machine, "AddToCalendar");
			go.AddComponent<BoxCollider>();
			AddToCalendarButton calendar = go.AddComponent<AddToCalendarButton>();
			calendar.displayRoot = root;
			return calendar;
		}

		// An on/off toggle: tapping the shown side raises its click event (and the notifier's function) and shows the other.
		static ToggleableButton Toggle(GameObject parent, string name, string onFunction, string offFunction)
		{
			GameObject go = Child(parent, name);
			Text(go, "Label", name);
			ToggleableButton toggle = go.AddComponent<ToggleableButton>();
			Inspector.Set(toggle, "OnButton", Side(go, "On", offFunction));
			Inspector.Set(toggle, "OffButton", Side(go, "Off", onFunction));
			return Inspector.Serialized(toggle);
		}

		static ButtonClickedEvent Side(GameObject toggle, string name, string function)
		{
			GameObject go = Button(toggle, name, name);
			if (function != null)
			{
				Message(go, toggle, function);
			}
			Message(go, go, "RaiseClicked");
			return go.AddComponent<ButtonClickedEvent>();
		}

		static void ShowOnHighRoller(GameObject button, GameObject target, bool state)
		{
			ActivateBasedOnHighRoller show = button.AddComponent<ActivateBasedOnHighRoller>();
			show.target = target;
			show.state = state;
		}

		static void Message(GameObject button, GameObject target, string function)
		{
			UIButtonMessage message = button.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = function;
		}

		static GameObject CloseButton(GameObject window)
		{
			GameObject close = Button(window, "Close", "Close");
			close.AddComponent<ButtonSounds>().sound = ButtonSounds.SoundType.Close;
			UIButtonActivate activate = close.AddComponent<UIButtonActivate>();
			activate.target = window;
			activate.state = false;
			return close;
		}

		static AudioClip Clip(string name)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			return clip;
		}

		// A popup under the window queue's root (inactive until shown), with the popup sounds.
		static GameObject Window(GameObject windows, string name)
		{
			GameObject go = Child(windows, name);
			go.AddComponent<PopupSounds>();
			go.SetActive(false);
			return go;
		}

		static GameObject Button(GameObject parent, string name, string key = null)
		{
			GameObject go = Child(parent, name);
			go.AddComponent<BoxCollider>();
			go.AddComponent<UIButton>();
			if (key != null)
			{
				Text(go, "Label", key);
			}
			return go;
		}

		// The languages a scene hands Localization (the lobby, the game and the clubs).
		public static void Languages(GameObject go)
		{
			Localization localization = go.AddComponent<Localization>();
			localization.startingLanguage = "English";
			localization.languages = new TextAsset[] { Resources.Load<TextAsset>("Localization/English"), Resources.Load<TextAsset>("Localization/Deutsch") };
		}

		// A label that shows the localized text of its key.
		static UILabel Text(GameObject parent, string name, string key)
		{
			UILabel label = Label(parent, name);
			label.gameObject.AddComponent<UILocalize>().key = key;
			return label;
		}
	}
}
