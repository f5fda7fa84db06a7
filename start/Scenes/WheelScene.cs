// The Wheel mini-game scene: WheelManager puts sixteen values on the wedges (WheelWedge) of the wheel (GameWheel),
// every fifth game the mega values; the spin button rolls a value and the wheel turns to its wedge (its rotation
// tween calls SpinComplete), and WheelGameUI shows the mega progress and the win through the scene's
// WindowsManager; the win window's collect button ends the mini-game.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class WheelScene
	{
		public const string Name = "MiniGame_Wheel";

		public static void Build()
		{
			GameObject root = MiniGameScene.Root(out WheelManager manager, out WheelGameUI ui, out GameObject windows);
			manager.spinSound = new AudioClip();
			manager.winSound = new AudioClip();
			manager.collectSound = new AudioClip();
			manager.miniGameLoadAtlas = manager.gameObject.AddComponent<MiniGameLoadAtlas>();
			manager.miniGameLoadAtlas.miniGame = LevelManager.MiniGame.Wheel;

			GameObject wheelObject = Child(root, "Wheel");
			manager.gameWheel = wheelObject.AddComponent<GameWheel>();
			SpecialTweenRotation rotate = wheelObject.AddComponent<SpecialTweenRotation>();
			rotate.duration = 3f;
			rotate.eventReceiver = manager.gameObject;
			rotate.callWhenFinished = "SpinComplete";
			rotate.enabled = false;
			Inspector.Set(manager.gameWheel, "rotateTween", rotate);
			manager.wheelWedges = new WheelWedge[16];
			for (int i = 0; i < manager.wheelWedges.Length; i++)
			{
				manager.wheelWedges[i] = Wedge(wheelObject, "Wedge" + i.ToString("00"));
			}
			MiniGameScene.Send(Button(root, "SpinWheel"), manager.gameObject, "SpinClicked");

			ui.instructionsScreen = Child(ui.gameObject, "Instructions");
			RewardsWindow reward;
			GameObject win = MiniGameScene.Window(windows, "WinWindow", out reward);
			MiniGameScene.CollectButton(win, root);
			Inspector.Set(ui, "WinWindow", win);
			Inspector.Set(ui, "winReward", reward);
			Inspector.Set(ui, "MegaNotification", MiniGameScene.Window(windows, "MegaNotification", out reward));
			GameObject progress = MiniGameScene.Window(windows, "MegaProgress", out reward);
			Inspector.Set(ui, "MegaProgress", progress);
			Inspector.Set(ui, "MegaProgressLabel", Label(progress, "ProgressLabel"));
			MiniGameScene.FadeIn(root, manager.gameObject);
		}

		static WheelWedge Wedge(GameObject wheel, string name)
		{
			GameObject go = Child(wheel, name);
			WheelWedge wedge = go.AddComponent<WheelWedge>();
			Color[] colors = new Color[] { Color.blue, Color.green, Color.yellow, Color.red };
			Inspector.Set(wedge, "standardColors", colors);
			Inspector.Set(wedge, "megaColors", colors);
			Inspector.Set(wedge, "label", Label(go, "ValueLabel"));
			Inspector.Set(wedge, "colorSprite", go.AddComponent<UISprite>());
			GameObject splash = Child(go, "WinSplash");
			splash.SetActive(false);
			Inspector.Set(wedge, "winSplash", splash);
			UILabel[] metric = new UILabel[3];
			for (int i = 0; i < metric.Length; i++)
			{
				metric[i] = Label(go, "Metric" + i);
			}
			Inspector.Set(wedge, "labelGroup", metric);
			return wedge;
		}
	}
}
