// The Tap mini-game scene: TapGameUI counts down to the start, then TapManager counts the taps on the tap button
// for ten seconds; the player picks one of the multiplier cards (TapButton), which multiplies the taps' worth, and
// the win (or sorry) window's collect button ends the mini-game.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class TapScene
	{
		public const string Name = "MiniGame_Tap";

		/// <summary>
		/// Most references go in through Inspector.Set, whose strings name the fields of TapGameUI,
		/// TapManager and TapButton, so renaming one of those fields means changing its string here
		/// too.
		/// </summary>
		public static void Build()
		{
			// Root hands back the scene's TapManager, its TapGameUI and the parent object that the
			// windows below are built under.
			GameObject root = MiniGameScene.Root(out TapManager manager, out TapGameUI ui, out GameObject windows);
			manager.tapSound = new AudioClip();
			manager.collectSound = new AudioClip();

			Inspector.Set(ui, "tapManager", manager);
			RewardsWindow reward;
			GameObject win = MiniGameScene.Window(windows, "WinWindow", out reward);
			MiniGameScene.CollectButton(win, root);
			Inspector.Set(ui, "WinWindow", win);
			Inspector.Set(ui, "winReward", reward);
			// The sorry screen gets its own collect button, so the mini-game can be ended from
			// either outcome; it starts hidden.
			GameObject sorry = Child(ui.gameObject, "SorryScreen");
			MiniGameScene.CollectButton(sorry, root);
			sorry.SetActive(false);
			Inspector.Set(ui, "sorryScreen", sorry);
			ui.instructionsScreen = Child(ui.gameObject, "Instructions");

			GameObject tapScreen = Child(ui.gameObject, "TapScreen");
			Inspector.Set(ui, "tapScreen", tapScreen);
			GameObject tap = Button(tapScreen, "TapHere");
			tap.AddComponent<UISprite>().spriteName = "button1";
			// The tap button carries four UIButtonMessage components in the order they are added
			// here: the first keeps its default trigger, the second fires on press and the third
			// on release.
			MiniGameScene.Send(tap, manager.gameObject, "tapButtonClicked");
			MiniGameScene.Send(tap, manager.gameObject, "tapButtonPressed");
			// The indices 1 and 2 depend on the order of the Send calls, so reordering those calls
			// would give the press and release triggers to the wrong messages.
			tap.GetComponents<UIButtonMessage>()[1].trigger = UIButtonMessage.Trigger.OnPress;
			MiniGameScene.Send(tap, manager.gameObject, "tapButtonReleased");
			tap.GetComponents<UIButtonMessage>()[2].trigger = UIButtonMessage.Trigger.OnRelease;
			// The fourth message goes to the UI rather than to the manager.
			MiniGameScene.Send(tap, ui.gameObject, "TapEffectActivate");
			Inspector.Set(ui, "tapButton", tap);
			UILabel taps = Label(tapScreen, "Taps");
			taps.gameObject.SetActive(false);
			Inspector.Set(ui, "winningsAmtIncrementLabel", taps);
			Inspector.Set(ui, "amtParticles", Child(tapScreen, "AmountParticles").AddComponent<ParticleSystem>());
			Inspector.Set(ui, "tapParticles", Child(tapScreen, "TapParticles").AddComponent<ParticleSystem>());
			// The three tap texts start inactive, each with its alpha tween disabled.
			GameObject[] texts = new GameObject[3];
			for (int i = 0; i < texts.Length; i++)
			{
				texts[i] = Child(tapScreen, "TapText" + (i + 1));
				texts[i].AddComponent<TweenAlpha>().enabled = false;
				texts[i].SetActive(false);
			}
			Inspector.Set(ui, "tapTexts", texts);
			// An empty array rather than null, so the path has no points.
			Inspector.Set(ui, "tapTrailPath", new GameObject[0]);
			Inspector.Set(ui, "tapInstruction", Hidden(ui.gameObject, "TapInstruction"));
			Inspector.Set(ui, "darkBG", Child(ui.gameObject, "DarkBG"));
			// The countdown label starts inactive, with its scale and alpha tweens disabled.
			UILabel countdown = Label(ui.gameObject, "Countdown");
			countdown.gameObject.AddComponent<TweenScale>().enabled = false;
			countdown.gameObject.AddComponent<TweenAlpha>().enabled = false;
			countdown.gameObject.SetActive(false);
			Inspector.Set(ui, "countdownToStartLabel", countdown);
			Inspector.Set(ui, "goLabel", Hidden(ui.gameObject, "Go"));
			GameObject timer = Hidden(ui.gameObject, "Timer");
			Inspector.Set(ui, "gameCountdownTimer", timer);
			Inspector.Set(ui, "gameCountdownTime", Label(timer, "TimeLeft"));
			UILabel timeUp = Label(ui.gameObject, "TimeUp");
			timeUp.gameObject.SetActive(false);
			Inspector.Set(ui, "timeUpLabel", timeUp);

			GameObject multipliers = Hidden(ui.gameObject, "MultiplierWindow");
			Inspector.Set(ui, "multiplierWindow", multipliers);
			ui.multiplierLabel = Label(multipliers, "MultiplierLabel");
			UILabel score = Label(multipliers, "Score");
			score.gameObject.AddComponent<CountUpFormatLabel>().enabled = false;
			Inspector.Set(ui, "multiplierScoreLabel", score);
			// Each of the three cards has a hidden value label, a back image and a highlighted
			// back that starts hidden; the whole array goes to the manager.
			TapButton[] cards = new TapButton[3];
			for (int i = 0; i < cards.Length; i++)
			{
				GameObject card = Button(multipliers, "Multiplier" + (i + 1));
				cards[i] = card.AddComponent<TapButton>();
				UILabel value = Label(card, "Value");
				value.gameObject.SetActive(false);
				Inspector.Set(cards[i], "valueLabel", value);
				Inspector.Set(cards[i], "BackImg", Child(card, "Back"));
				Inspector.Set(cards[i], "HighlightedBackImg", Hidden(card, "Highlighted"));
			}
			Inspector.Set(manager, "multiplierButtons", cards);
			// The fade-in is set up last, after every object it might cover has been built.
			MiniGameScene.FadeIn(root, manager.gameObject);
		}

		/// <summary>
		/// Creates a child with Child and deactivates it before returning it.
		/// </summary>
		static GameObject Hidden(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			go.SetActive(false);
			return go;
		}
	}
}
