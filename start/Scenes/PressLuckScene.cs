// The Press Luck mini-game scene: PressLuckManager shuffles nine boxes (PressLuckBox) for three turns; the stop
// button picks the highlighted box. A box with credits shows the win window, a blank one a hidden item to collect
// (twenty of them bring the big win); PressLuckGameUI shows them through the scene's WindowsManager, and the final
// window's collect button ends the mini-game.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	/// <summary>
	/// Builds the Press Luck scene; MiniGameScene.Register hooks Build up under Name.
	/// </summary>
	public static class PressLuckScene
	{
		public const string Name = "MiniGame_Luck";

		public static void Build()
		{
			// Gives the scene root, the manager and UI children named after their types, and the
			// Windows holder with its WindowsManager.
			GameObject root = MiniGameScene.Root(out PressLuckManager manager, out PressLuckGameUI ui, out GameObject windows);
			// All four sounds are empty clips.
			manager.beepSound = new AudioClip();
			manager.winSound = new AudioClip();
			manager.BGLoop = new AudioClip();
			manager.collectSound = new AudioClip();
			GameObject board = Child(root, "Board");
			// The array length drives the loop, so the boxes are named Box1 to Box9.
			manager.pressLuckBoxes = new PressLuckBox[9];
			for (int i = 0; i < manager.pressLuckBoxes.Length; i++)
			{
				manager.pressLuckBoxes[i] = Box(board, "Box" + (i + 1));
			}

			RewardsWindow reward;
			GameObject win = MiniGameScene.Window(windows, "WinWindow", out reward);
			// This Close button both hides the window and sends handleNormalTurnCollect to the
			// manager, so collecting a turn's win carries the game on instead of ending it.
			MiniGameScene.Send(win.transform.Find("Close").gameObject, manager.gameObject, "handleNormalTurnCollect");
			Inspector.Set(ui, "WinWindow", win);
			Inspector.Set(ui, "winReward", reward);
			// The one reward variable is overwritten by each Window call, so each window's
			// Inspector.Set for its reward must come right after that call.
			GameObject dalneVex = MiniGameScene.Window(windows, "DalneVexWindow", out reward);
			MiniGameScene.Send(dalneVex.transform.Find("Close").gameObject, manager.gameObject, "handleDalneVexCollect");
			Inspector.Set(ui, "DalneVexWindow", dalneVex);
			Inspector.Set(ui, "dalneVexReward", reward);
			Inspector.Set(ui, "dalneVexLabel", Label(dalneVex, "DalneVexLabel"));
			GameObject final = MiniGameScene.Window(windows, "FinalWinWindow", out reward);
			// Only the final window gets the collect button that destroys the root and ends the
			// mini-game.
			MiniGameScene.CollectButton(final, root);
			Inspector.Set(ui, "FinalWinWindow", final);
			Inspector.Set(ui, "finalReward", reward);

			Inspector.Set(ui, "itemProgressLabel", Label(ui.gameObject, "ItemsFound"));
			ui.instructionsScreen = Child(ui.gameObject, "Instructions");
			// The stop button sends StopButtonPressed to the manager and starts hidden.
			GameObject stop = Button(ui.gameObject, "StopButton");
			MiniGameScene.Send(stop, manager.gameObject, "StopButtonPressed");
			stop.SetActive(false);
			Inspector.Set(ui, "stopButton", stop);
			// Both arrays are sized by PressLuckManager.numTurns; each turn gets an inactive Turn
			// object (Turn1, Turn2 and so on) with its win label and HiddenGem at the same index.
			UILabel[] turnLabels = new UILabel[PressLuckManager.numTurns];
			GameObject[] hiddenGems = new GameObject[PressLuckManager.numTurns];
			for (int turn = 0; turn < turnLabels.Length; turn++)
			{
				GameObject turnObject = Child(ui.gameObject, "Turn" + (turn + 1));
				turnLabels[turn] = Label(turnObject, "WinLabel");
				// The count-up on the turn's win label starts disabled.
				turnLabels[turn].gameObject.AddComponent<CountUpFormatLabel>().enabled = false;
				hiddenGems[turn] = Child(turnObject, "HiddenGem");
				turnObject.SetActive(false);
			}
			Inspector.Set(ui, "turnLabels", turnLabels);
			Inspector.Set(ui, "hiddenGemTurn", hiddenGems);
			UILabel turnsRemaining = Label(ui.gameObject, "TurnsRemaining");
			turnsRemaining.gameObject.SetActive(false);
			Inspector.Set(ui, "turnsRemainingLabel", turnsRemaining);
			GameObject hiddenCollect = Button(ui.gameObject, "HiddenItemCollect");
			MiniGameScene.Send(hiddenCollect, manager.gameObject, "handleHiddenItemCollect");
			// The button holds two UIButtonMessage components, so one tap sends
			// handleHiddenItemCollect to the manager and collectHidden to the UI.
			MiniGameScene.Send(hiddenCollect, ui.gameObject, "collectHidden");
			hiddenCollect.SetActive(false);
			Inspector.Set(ui, "hiddenItemCollectButton", hiddenCollect);
			// Added once every part is wired; when the fade ends, the manager gets
			// HideBackgroundGame.
			MiniGameScene.FadeIn(root, manager.gameObject);
		}

		/// <summary>
		/// Builds one box: a button holding a PressLuckBox, with its number label under a child
		/// named Value.
		/// </summary>
		static PressLuckBox Box(GameObject board, string name)
		{
			GameObject go = Button(board, name);
			PressLuckBox box = go.AddComponent<PressLuckBox>();
			Inspector.Set(box, "NumberLabel", Label(go, "Value"));
			// All seven parts start hidden and are set on the PressLuckBox field of the same name.
			foreach (string part in new string[] { "GoldenItem", "MoneyItem", "SelectedHighlight", "RevealedBack", "AwesomeFlashWin", "AwesomeSuperFlashWin", "HiddenItemInsteadOfZero" })
			{
				GameObject child = Child(go, part);
				child.SetActive(false);
				Inspector.Set(box, part, child);
			}
			return box;
		}
	}
}
