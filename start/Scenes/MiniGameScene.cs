// The mini-game scenes ("MiniGame_" + the level's miniGame) that GameControlUI loads additively over the slots game.
// Each is a MiniGameRoot holding the game's UI; its last window's collect button destroys the root, which posts
// "OnMiniGameComplete" and lets the spin pay what the game added to the machine's minigameCreditValue. A fade-in on
// the root tells the game's manager to suspend the main game (HideBackgroundGame). Art and audio are blank.
using EngineHost;
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class MiniGameScene
	{
		public static void Register()
		{
			Host.RegisterScene(StairwayScene.Name, StairwayScene.Build);
			Host.RegisterScene(PressLuckScene.Name, PressLuckScene.Build);
			Host.RegisterScene(TapScene.Name, TapScene.Build);
			Host.RegisterScene(WheelScene.Name, WheelScene.Build);
			Host.RegisterScene(HuntScene.Name, HuntScene.Build);
		}

		public static GameObject Root()
		{
			GameObject root = new GameObject("MiniGameRoot");
			root.AddComponent<MiniGameRoot>();
			root.AddComponent<UIPanel>();
			return root;
		}

		// The root with the game's manager and UI (children named after their types) and the Windows of the scene's
		// WindowsManager.
		public static GameObject Root<TManager, TUI>(out TManager manager, out TUI ui, out GameObject windows) where TManager : Component where TUI : Component
		{
			GameObject root = Root();
			manager = Child(root, typeof(TManager).Name).AddComponent<TManager>();
			ui = Child(root, typeof(TUI).Name).AddComponent<TUI>();
			windows = Child(root, "Windows");
			windows.AddComponent<WindowsManager>();
			return root;
		}

		// Once the root has faded in, the manager suspends the main game.
		public static void FadeIn(GameObject root, GameObject manager)
		{
			TweenAlpha fade = root.AddComponent<TweenAlpha>();
			fade.from = 0f;
			fade.to = 1f;
			fade.duration = 0.5f;
			fade.eventReceiver = manager;
			fade.callWhenFinished = "HideBackgroundGame";
		}

		// The button that ends the mini-game: it destroys the root.
		public static GameObject CollectButton(GameObject parent, GameObject root)
		{
			GameObject button = Button(parent, "Collect");
			Send(button, root, "DestroySelfNoDelay");
			return button;
		}

		// A tap on the button sends the message to the target (a method the game's scenes call from a button).
		public static void Send(GameObject button, GameObject target, string functionName)
		{
			UIButtonMessage message = button.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = functionName;
		}

		// A window of the scene's WindowsManager queue (its children, shown one at a time); its collect button closes it.
		public static GameObject Window(GameObject windows, string name, out RewardsWindow reward)
		{
			GameObject window = Child(windows, name);
			reward = window.AddComponent<RewardsWindow>();
			reward.amountLabel = Label(window, "AmountLabel");
			UIButtonActivate close = Button(window, "Close").AddComponent<UIButtonActivate>();
			close.target = window;
			close.state = false;
			window.SetActive(false);
			return window;
		}

		public static AudioClip[] Clips(int count)
		{
			AudioClip[] clips = new AudioClip[count];
			for (int i = 0; i < count; i++)
			{
				clips[i] = new AudioClip();
			}
			return clips;
		}
	}
}
