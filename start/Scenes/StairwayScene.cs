// The Stairway mini-game scene: CloudManager stacks rows of four clouds (CloudRow, CloudButton) from the machine's
// stairwayData; a tap on a cloud (CloudButtonClick) adds its value to Stairway_GameUI's total, a blank cloud ends
// the climb, and the results window's collect button ends the mini-game. Past the top row the big cloud
// (BigCloudRewardButton) pays the final bonus.
using UnityEngine;

namespace Start
{
	public static class StairwayScene
	{
		public const string Name = "MiniGame_Stairway";

		public static void Build()
		{
			GameObject root = MiniGameScene.Root();
			GameObject prefabs = MiniGameScene.Child(root, "Prefabs");
			prefabs.SetActive(false);

			GameObject uiObject = MiniGameScene.Child(root, "Stairway_GameUI");
			Stairway_GameUI ui = uiObject.AddComponent<Stairway_GameUI>();
			ui.winUI = MiniGameScene.Child(uiObject, "Win");
			ui.winUILabel = MiniGameScene.Label(ui.winUI, "WinLabel");
			ui.nextTurnUI = MiniGameScene.Child(uiObject, "NextTurn");
			ui.lostUI = MiniGameScene.Child(uiObject, "Lost");
			ui.resultUILabel = MiniGameScene.Label(uiObject, "TotalLabel");
			ui.finalWinUI = MiniGameScene.Child(uiObject, "FinalWin");
			ui.finalWinBonusLabel = MiniGameScene.Label(ui.finalWinUI, "BonusLabel");
			BigCloud(ui.finalWinUI);
			ui.finalWinUI.SetActive(false);
			GameObject results = MiniGameScene.Child(uiObject, "Results");
			ui.resultsWindow = results.AddComponent<UIPanel>();
			ui.finalResultsLabel = MiniGameScene.Label(results, "ResultsLabel");
			MiniGameScene.CollectButton(results, root);
			results.SetActive(false);
			ui.BGSound = new AudioClip();
			ui.winSounds = MiniGameScene.Clips(6);
			ui.collectSound = new AudioClip();

			GameObject panel = MiniGameScene.Child(root, "DragPanel");
			GameObject clouds = MiniGameScene.Child(panel, "Clouds");
			clouds.AddComponent<UITable>();
			CloudManager manager = clouds.AddComponent<CloudManager>();
			manager.cloudRowPrefab = Row(prefabs);
			manager.dragPanel = panel.AddComponent<UIPanel>();
			manager.background = MiniGameScene.Child(root, "Background");
			manager.stairway_GameUI = ui;
			manager.cloudWinSounds = MiniGameScene.Clips(6);
			MiniGameScene.FadeIn(root, clouds);
		}

		// A row: its clouds are named 1-4; the tap lands on each cloud's "Cloud" child.
		static CloudRow Row(GameObject prefabs)
		{
			GameObject row = MiniGameScene.Child(prefabs, "Row");
			row.AddComponent<UITable>().columns = 4;
			CloudRow cloudRow = row.AddComponent<CloudRow>();

			GameObject cloud = MiniGameScene.Child(prefabs, "CloudButton");
			CloudButton button = cloud.AddComponent<CloudButton>();
			button.spriteX = MiniGameScene.Child(cloud, "X");
			button.label = MiniGameScene.Label(cloud, "ValueLabel");
			GameObject tap = MiniGameScene.Button(cloud, "Cloud");
			button.button = tap.GetComponent<UIButton>();
			CloudButtonClick click = tap.AddComponent<CloudButtonClick>();
			click.particles = tap.AddComponent<ParticleSystem>();
			click.cloudSprite = tap.AddComponent<UISprite>();
			cloudRow.cloudPrefab = button;
			return cloudRow;
		}

		static void BigCloud(GameObject finalWin)
		{
			GameObject go = MiniGameScene.Button(finalWin, "BigCloud");
			BigCloudRewardButton big = go.AddComponent<BigCloudRewardButton>();
			big.particles = go.AddComponent<ParticleSystem>();
			big.cloudSprite = new UISprite[] { go.AddComponent<UISprite>() };
			big.coinStackManager = Inspector.Serialized(go.AddComponent<GeneralCoinStackManager>());
			big.collectButton = MiniGameScene.Child(finalWin, "BigCloudCollect");
		}
	}
}
