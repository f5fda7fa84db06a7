// The Press Luck mini-game scene: PressLuckManager shuffles nine boxes (PressLuckBox) for three turns; the stop
// button picks the highlighted box. A box with credits shows the win window, a blank one a hidden item to collect
// (twenty of them bring the big win); PressLuckGameUI shows them through the scene's WindowsManager, and the final
// window's collect button ends the mini-game.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class PressLuckScene
	{
		public const string Name = "MiniGame_Luck";

		public static void Build()
		{
			GameObject root = MiniGameScene.Root();
			GameObject managerObject = Child(root, "PressLuckManager");
			PressLuckManager manager = managerObject.AddComponent<PressLuckManager>();
			manager.beepSound = new AudioClip();
			manager.winSound = new AudioClip();
			manager.BGLoop = new AudioClip();
			manager.collectSound = new AudioClip();
			GameObject board = Child(root, "Board");
			manager.pressLuckBoxes = new PressLuckBox[9];
			for (int i = 0; i < manager.pressLuckBoxes.Length; i++)
			{
				manager.pressLuckBoxes[i] = Box(board, "Box" + (i + 1));
			}

			GameObject uiObject = Child(root, "PressLuckGameUI");
			PressLuckGameUI ui = uiObject.AddComponent<PressLuckGameUI>();
			GameObject windows = Child(root, "Windows");
			windows.AddComponent<WindowsManager>();
			RewardsWindow reward;
			GameObject win = MiniGameScene.Window(windows, "WinWindow", out reward);
			MiniGameScene.Send(win.transform.Find("Close").gameObject, managerObject, "handleNormalTurnCollect");
			Inspector.Set(ui, "WinWindow", win);
			Inspector.Set(ui, "winReward", reward);
			GameObject dalneVex = MiniGameScene.Window(windows, "DalneVexWindow", out reward);
			MiniGameScene.Send(dalneVex.transform.Find("Close").gameObject, managerObject, "handleDalneVexCollect");
			Inspector.Set(ui, "DalneVexWindow", dalneVex);
			Inspector.Set(ui, "dalneVexReward", reward);
			Inspector.Set(ui, "dalneVexLabel", Label(dalneVex, "DalneVexLabel"));
			GameObject final = MiniGameScene.Window(windows, "FinalWinWindow", out reward);
			MiniGameScene.CollectButton(final, root);
			Inspector.Set(ui, "FinalWinWindow", final);
			Inspector.Set(ui, "finalReward", reward);

			Inspector.Set(ui, "itemProgressLabel", Label(uiObject, "ItemsFound"));
			ui.instructionsScreen = Child(uiObject, "Instructions");
			GameObject stop = Button(uiObject, "StopButton");
			MiniGameScene.Send(stop, managerObject, "StopButtonPressed");
			stop.SetActive(false);
			Inspector.Set(ui, "stopButton", stop);
			UILabel[] turnLabels = new UILabel[PressLuckManager.numTurns];
			GameObject[] hiddenGems = new GameObject[PressLuckManager.numTurns];
			for (int turn = 0; turn < turnLabels.Length; turn++)
			{
				GameObject turnObject = Child(uiObject, "Turn" + (turn + 1));
				turnLabels[turn] = Label(turnObject, "WinLabel");
				turnLabels[turn].gameObject.AddComponent<CountUpFormatLabel>().enabled = false;
				hiddenGems[turn] = Child(turnObject, "HiddenGem");
				turnObject.SetActive(false);
			}
			Inspector.Set(ui, "turnLabels", turnLabels);
			Inspector.Set(ui, "hiddenGemTurn", hiddenGems);
			UILabel turnsRemaining = Label(uiObject, "TurnsRemaining");
			turnsRemaining.gameObject.SetActive(false);
			Inspector.Set(ui, "turnsRemainingLabel", turnsRemaining);
			GameObject hiddenCollect = Button(uiObject, "HiddenItemCollect");
			MiniGameScene.Send(hiddenCollect, managerObject, "handleHiddenItemCollect");
			MiniGameScene.Send(hiddenCollect, uiObject, "collectHidden");
			hiddenCollect.SetActive(false);
			Inspector.Set(ui, "hiddenItemCollectButton", hiddenCollect);
			MiniGameScene.FadeIn(root, managerObject);
		}

		static PressLuckBox Box(GameObject board, string name)
		{
			GameObject go = Button(board, name);
			PressLuckBox box = go.AddComponent<PressLuckBox>();
			Inspector.Set(box, "NumberLabel", Label(go, "Value"));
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
