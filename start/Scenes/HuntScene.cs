// The Hunt mini-game scene: HuntManager plays up to three picks among nine hiding places (HuntButton); each
// shows its prize, a bomb ends the hunt; HuntGameUI shows the progress and the win (or sorry) window, whose
// collect button ends the mini-game.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	/// <summary>
	/// Builds the Hunt scene; MiniGameScene.Register hooks Build up under Name.
	/// </summary>
	public static class HuntScene
	{
		public const string Name = "MiniGame_Hunt";

		public static void Build()
		{
			// Root adds the MiniGameRoot, HuntManager and HuntGameUI children named after their
			// types, and a Windows child with its WindowsManager.
			GameObject root = MiniGameScene.Root(out HuntManager manager, out HuntGameUI ui, out GameObject windows);
			GameObject field = Child(root, "Field");
			// The array length drives the loop, so the places are named Place1 to Place9.
			manager.huntButtons = new HuntButton[9];
			for (int i = 0; i < manager.huntButtons.Length; i++)
			{
				manager.huntButtons[i] = Place(field, "Place" + (i + 1));
			}

			RewardsWindow reward;
			// Window returns this window inactive, with its RewardsWindow, amount label and close
			// button; the collect button added next is what ends the mini-game from it.
			GameObject win = MiniGameScene.Window(windows, "WinWindow", out reward);
			MiniGameScene.CollectButton(win, root);
			// These fields are set by name, so each string must stay in step with the HuntGameUI
			// member it names.
			Inspector.Set(ui, "WinWindow", win);
			Inspector.Set(ui, "winReward", reward);
			UILabel dalneVex = Label(win, "DalneVexLabel");
			dalneVex.gameObject.SetActive(false);
			Inspector.Set(ui, "dalneVexLabel", dalneVex);
			UILabel progress = Label(ui.gameObject, "Progress");
			progress.gameObject.SetActive(false);
			Inspector.Set(ui, "progressLabel", progress);
			GameObject sorry = Child(ui.gameObject, "SorryScreen");
			// The sorry screen gets its own collect button, so the hunt can end from either the
			// win window or this screen.
			MiniGameScene.CollectButton(sorry, root);
			sorry.SetActive(false);
			Inspector.Set(ui, "sorryScreen", sorry);
			ui.instructionsScreen = Child(ui.gameObject, "Instructions");
			ui.badScreen = Child(ui.gameObject, "BadScreen");
			Inspector.Set(ui, "badLabel", Label(ui.badScreen, "BadLabel"));
			ui.cameraShaker = Child(root, "Camera").AddComponent<shake>();
			TweenAlpha pain = Child(ui.gameObject, "Pain").AddComponent<TweenAlpha>();
			// Disabled so the tween does not run when the scene starts.
			pain.enabled = false;
			ui.painAlphas = new TweenAlpha[] { pain };
			// Comes last, once every part is wired; when the fade finishes it calls
			// HideBackgroundGame on the manager's object.
			MiniGameScene.FadeIn(root, manager.gameObject);
		}

		/// <summary>
		/// Builds one hiding place: a button holding a HuntButton, with BadImg, BackImg and Prize
		/// children, each hidden and set on the field of the same name.
		/// </summary>
		static HuntButton Place(GameObject field, string name)
		{
			GameObject go = Button(field, name);
			HuntButton button = go.AddComponent<HuntButton>();
			foreach (string part in new string[] { "BadImg", "BackImg", "Prize" })
			{
				GameObject child = Child(go, part);
				child.SetActive(false);
				Inspector.Set(button, part, child);
			}
			// Prize was created by the loop above, so the CreditsAmount label is placed under it.
			Inspector.Set(button, "CreditsAmount", Label(go.transform.Find("Prize").gameObject, "CreditsAmount"));
			return button;
		}
	}
}
