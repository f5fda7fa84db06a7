// The Stairway mini-game scene: CloudManager stacks rows of four clouds (CloudRow, CloudButton) from the machine's
// stairwayData; a tap on a cloud (CloudButtonClick) adds its value to Stairway_GameUI's total, a blank cloud ends
// the climb, and the results window's collect button ends the mini-game. Past the top row the big cloud
// (BigCloudRewardButton) pays the final bonus.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class StairwayScene
	{
		public const string Name = "MiniGame_Stairway";

		public static void Build()
		{
			GameObject root = MiniGameScene.Root();
			GameObject prefabs = Child(root, "Prefabs");
			prefabs.SetActive(false);

			GameObject uiObject = Child(root, "Stairway_GameUI");
			Stairway_GameUI ui = uiObject.AddComponent<Stairway_GameUI>();
			ui.winUI = Child(uiObject, "Win");
			ui.winUILabel = Label(ui.winUI, "WinLabel");
			ui.nextTurnUI = Child(uiObject, "NextTurn");
			ui.lostUI = Child(uiObject, "Lost");
			ui.resultUILabel = Label(uiObject, "TotalLabel");
			ui.finalWinUI = Child(uiObject, "FinalWin");
			ui.finalWinBonusLabel = Label(ui.finalWinUI, "BonusLabel");
			BigCloud(ui.finalWinUI);
			ui.finalWinUI.SetActive(false);
			GameObject results = Child(uiObject, "Results");
			ui.resultsWindow = results.AddComponent<UIPanel>();
			ui.finalResultsLabel = Label(results, "ResultsLabel");
			MiniGameScene.CollectButton(results, root);
			results.SetActive(false);
			ui.BGSound = new AudioClip();
			ui.winSounds = MiniGameScene.Clips(6);
			ui.collectSound = new AudioClip();

			GameObject panel = Child(root, "DragPanel");
			GameObject clouds = Child(panel, "Clouds");
			clouds.AddComponent<UITable>();
			CloudManager manager = clouds.AddComponent<CloudManager>();
			manager.cloudRowPrefab = Row(prefabs);
			manager.dragPanel = panel.AddComponent<UIPanel>();
			manager.background = Child(root, "Background");
			manager.stairway_GameUI = ui;
			manager.cloudWinSounds = MiniGameScene.Clips(6);
			MiniGameScene.FadeIn(root, clouds);
		}

		// A row: its clouds are named 1-4; the tap lands on each cloud's "Cloud" child.
		static CloudRow Row(GameObject prefabs)
		{
			GameObject row = Child(prefabs, "Row");
			row.AddComponent<UITable>().columns = 4;
			CloudRow cloudRow = row.AddComponent<CloudRow>();

			GameObject cloud = Child(prefabs, "CloudButton");
			CloudButton button = cloud.AddComponent<CloudButton>();
			button.spriteX = Child(cloud, "X");
			button.label = Label(cloud, "ValueLabel");
			GameObject tap = Button(cloud, "Cloud");
			button.button = tap.GetComponent<UIButton>();
			CloudButtonClick click = tap.AddComponent<CloudButtonClick>();
			click.particles = tap.AddComponent<ParticleSystem>();
			click.cloudSprite = tap.AddComponent<UISprite>();
			cloudRow.cloudPrefab = button;
			return cloudRow;
		}

		static void BigCloud(GameObject finalWin)
		{
			GameObject go = Button(finalWin, "BigCloud");
			BigCloudRewardButton big = go.AddComponent<BigCloudRewardButton>();
			big.particles = go.AddComponent<ParticleSystem>();
			big.cloudSprite = new UISprite[] { go.AddComponent<UISprite>() };
			big.coinStackManager = Inspector.Serialized(go.AddComponent<GeneralCoinStackManager>());
			big.collectButton = Child(finalWin, "BigCloudCollect");
		}
	}
}
